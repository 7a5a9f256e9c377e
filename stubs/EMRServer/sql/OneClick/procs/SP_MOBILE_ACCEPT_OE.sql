-- Stand-in for OneClick's SP_MOBILE_ACCEPT_OE, written for this project: check-ins with their patient and
-- staff, newest first. Each filter parameter NULL = no filter; @StartDate/@EndDate bound the accept time.
SELECT A.accept_id AS AcceptId, A.accept_date AS AcceptDate, A.pnt_uid AS PatientId,
       A.accept_status AS AcceptStatus, A.accept_seq AS AcceptSeq, A.remark AS Remark,
       A.register_date AS RegisterDate, A.oralexam_yn AS OralexamYn,
       A.treat_start_time AS TreatStartTime, A.treat_end_time AS TreatEndTime, A.return_home_time AS ReturnHomeTime,
       A.doctor_uid AS DoctorId, D.staff_name AS DoctorName, A.hygienist_uid AS HygienistId, H.staff_name AS HygienistName,
       A.chair_id AS ChairId, A.rsv_identify_uid AS RsvIdentifyId, A.rsv_contents AS RsvContents,
       P.pnt_name AS PatientName, A.new_old AS PatientNewOld, P.chart_no AS RegistrationNo,
       P.birth_date AS BirthDate, P.mobile AS Phone, P.email AS Email,
       A.work_image_id AS WorkImageId, A.work_image_file_name AS WorkImageFileName, A.status_seq AS StatusSeq
FROM TB_ACCEPT A
LEFT JOIN TB_PATIENT_INFO P ON P.pnt_uid = A.pnt_uid
LEFT JOIN TB_STAFF_INFO D ON D.staff_uid = A.doctor_uid
LEFT JOIN TB_STAFF_INFO H ON H.staff_uid = A.hygienist_uid
WHERE (@StartDate IS NULL OR A.accept_date >= @StartDate)
  AND (@EndDate IS NULL OR A.accept_date <= @EndDate)
  AND (@AcceptStatus IS NULL OR A.accept_status = @AcceptStatus)
  AND (@PatientId IS NULL OR A.pnt_uid = @PatientId)
  AND (@DoctorId IS NULL OR A.doctor_uid = @DoctorId)
  AND (@HygienistId IS NULL OR A.hygienist_uid = @HygienistId)
ORDER BY A.accept_date DESC
