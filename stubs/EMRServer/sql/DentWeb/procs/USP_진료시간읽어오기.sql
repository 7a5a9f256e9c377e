-- Stand-in for DentWeb's USP_진료시간읽어오기, written for this project: the clinic's hours ('HHmmHHmm' terms).
SELECT n시간간격, sz진료시간, sz점심시간, sz저녁시간,
       sz일요일진료시간, sz월요일진료시간, sz화요일진료시간, sz수요일진료시간, sz목요일진료시간, sz금요일진료시간, sz토요일진료시간,
       sz일요일점심시간, sz월요일점심시간, sz화요일점심시간, sz수요일점심시간, sz목요일점심시간, sz금요일점심시간, sz토요일점심시간,
       sz일요일저녁시간, sz월요일저녁시간, sz화요일저녁시간, sz수요일저녁시간, sz목요일저녁시간, sz금요일저녁시간, sz토요일저녁시간,
       sz정기휴무일, b12시간제표시, sz예약표표시시간
FROM TB_진료시간설정
ORDER BY nID
LIMIT 1
