-- Stand-in for OneClick's SP_MOBILE_SETTING_DEPARTMENT, written for this project: departments in use.
SELECT department_id AS Id, department_name AS Name, display_order AS DisplayOrderId
FROM TB_DEPARTMENT
WHERE use_yn = 'Y'
ORDER BY display_order, department_id
