-- Stand-in for OneClick's SP_MOBILE_PATIENT, written for this project: patients matching @Keyword (name part,
-- phone part, chart number or patient id); NULL or '' = every patient. BirthDate is 'yyyy-MM-dd' text;
-- ResiNo is the resident number's first 7 digits (birth date and sex digit), as the program pads it with '*'.
SELECT pnt_uid AS PatientId, pnt_name AS Name, substr(resi_no, 1, 7) AS ResiNo, substr(birth_date, 1, 10) AS BirthDate, mobile AS Phone
FROM TB_PATIENT_INFO
WHERE delete_yn = 'N'
  AND (@Keyword IS NULL OR @Keyword = ''
       OR pnt_name LIKE '%' || @Keyword || '%'
       OR mobile LIKE '%' || replace(@Keyword, '-', '') || '%'
       OR chart_no = @Keyword
       OR CAST(pnt_uid AS TEXT) = @Keyword)
ORDER BY pnt_uid
