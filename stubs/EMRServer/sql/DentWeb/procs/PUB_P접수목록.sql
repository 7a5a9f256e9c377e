-- Stand-in for DentWeb's PUB_P접수목록, written for this project: check-ins whose sz접수시각 starts with @sz날짜
-- (e.g. '20' or today's 'yyyyMMdd'), with the patient's name, phones, sex and birth date, in time order.
SELECT A.nID, A.n상태, P.sz차트번호, P.sz이름, A.b신환여부, A.sz접수시각, A.sz예약시각, A.n담당의사,
       P.sz전화번호, P.sz휴대폰번호, A.sz접수내용 AS 접수내용, A.n환자ID, A.n담당직원 AS 담당직원, A.n체어 AS 체어,
       P.b성별, P.sz생년월일
FROM VW_접수목록 A
LEFT JOIN PUB_V환자정보 P ON P.n환자ID = A.n환자ID
WHERE A.sz접수시각 LIKE IFNULL(@sz날짜, '') || '%'
ORDER BY A.sz접수시각
