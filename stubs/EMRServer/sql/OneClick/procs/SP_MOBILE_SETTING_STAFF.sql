-- Stand-in for OneClick's SP_MOBILE_SETTING_STAFF, written for this project: staff not deleted whose
-- position_cd is in @PositionCodes (comma-separated, e.g. '1,2'; NULL = every position).
SELECT staff_uid AS Id, staff_name AS Name, delete_yn AS DeleteYn, position_cd AS PositionCode,
       department_id AS DepartmentId, treatment_part_id AS TreatmentPartId, resv_staff_yn AS ResvStaffYn
FROM TB_STAFF_INFO
WHERE delete_yn = 'N'
  AND (@PositionCodes IS NULL OR ',' || replace(@PositionCodes, ' ', '') || ',' LIKE '%,' || position_cd || ',%')
ORDER BY position_cd, staff_uid
