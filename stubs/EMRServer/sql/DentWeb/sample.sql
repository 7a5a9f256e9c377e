-- Stand-in sample clinic for the DentWeb catalog, written for this project (the same clinic as the OneClick
-- sample). Dates are relative to today: "mon" is the first Monday after today (1 to 7 days ahead).
CREATE TEMP TABLE d AS
SELECT date('now', 'localtime') AS today, date('now', 'localtime', '+1 day', 'weekday 1') AS mon;

INSERT INTO TB_병원기본정보 (nID, sz요양기관번호, sz사업자등록번호, n병원구분, sz치과이름, sz대표자이름, sz주소, sz전화번호)
VALUES (1, '31600123', '123-45-67890', 1, '햇살치과의원', '김태양', '서울특별시 강남구 테헤란로 123 햇살빌딩 4층', '02-555-1234');

-- 09:00-18:00, lunch 13:00-14:00, 30-minute slots; Wednesday until 21:00 with dinner 18:00-19:00;
-- Saturday 09:00-14:00; Sunday closed ('' hours and the regular closed day "0+0" = every Sunday)
INSERT INTO TB_진료시간설정 (nID, n시간간격, sz진료시간, sz점심시간, sz저녁시간,
    sz월요일진료시간, sz월요일점심시간, sz화요일진료시간, sz화요일점심시간,
    sz수요일진료시간, sz수요일점심시간, sz수요일저녁시간, sz목요일진료시간, sz목요일점심시간,
    sz금요일진료시간, sz금요일점심시간, sz토요일진료시간, sz정기휴무일, b12시간제표시, sz예약표표시시간)
VALUES (1, 30, '09001800', '13001400', '',
    '09001800', '13001400', '09001800', '13001400',
    '09002100', '13001400', '18001900', '09001800', '13001400',
    '09001800', '13001400', '09001400', '0+0', 0, '');

INSERT INTO TB_직원소속부서분류 (nID, sz부서, n순서) VALUES (1, '보존과', 1), (2, '교정과', 2);

INSERT INTO TB_직원 (nID, sz이름, n소속부서, n직종, sz입사일, sz퇴사일)
VALUES (1, '김태양', 1, 1, '20150302', ''),
       (2, '이하늘', 1, 2, '20180301', ''),
       (3, '박바다', 2, 2, '20200601', ''),
       (4, '최미소', 1, 3, '20190415', ''),
       (5, '정대원', 2, 2, '20160104', '20231231');

INSERT INTO TB_환자 (n환자ID, sz차트번호, sz이름, b성별, sz생년월일, sz주민번호, n담당의사, sz휴대폰번호, sz보호자휴대폰,
                     sz전화번호, sz우편번호, sz주소, b개인정보동의, sz최종내원일, sz등록시각)
VALUES (1, '000001', '홍길동', 0, '19850315', '8503151234567', 1, '010-1111-2222', '', '02-111-2222', '06234', '서울특별시 강남구 역삼동 1 101호', 1, '', '20200511100000'),
       (2, '000002', '김영희', 1, '19900722', '9007222345678', 2, '010-2222-3333', '', '', '06235', '서울특별시 강남구 역삼동 2 202호', 1, '', '20210203113000'),
       (3, '000003', '이철수', 0, '19781105', '7811051456789', 3, '010-3333-4444', '', '', '06236', '서울특별시 서초구 서초동 3', 1, '', '20220819150000'),
       (4, '000004', '박민지', 1, '20010228', '0102284567890', 1, '010-4444-5555', '010-4444-0000', '', '06237', '서울특별시 송파구 잠실동 4', 0, '', '20230109092000'),
       (5, '000005', '최준호', 0, '20100910', '1009103678901', 3, '010-5555-6666', '010-5555-0000', '', '06238', '서울특별시 강동구 천호동 5', 1, '', '20240614164000');

-- today's check-ins (3 patients, 접수 / 준비완료 / 진료중) and earlier visits of patient 1
INSERT INTO TB_접수 (n환자ID, sz접수시각, n상태, n담당의사, n담당직원, n체어, sz접수내용, sz예약시각, b신환여부)
SELECT 1, strftime('%Y%m%d', today) || '091000', 0, 1, 4, 1, '정기검진', '', 0 FROM d UNION ALL
SELECT 2, strftime('%Y%m%d', today) || '094000', 1, 2, 4, 2, '충치치료', '', 0 FROM d UNION ALL
SELECT 3, strftime('%Y%m%d', today) || '100500', 2, 3, 0, 3, '교정상담', '', 0 FROM d UNION ALL
SELECT 1, strftime('%Y%m%d', mon, '-14 day') || '103000', 4, 1, 4, 1, '스케일링', strftime('%Y%m%d', mon, '-14 day') || '1030', 0 FROM d UNION ALL
SELECT 1, strftime('%Y%m%d', today, '-30 day') || '140000', 4, 2, 4, 2, '충치치료', '', 0 FROM d UNION ALL
SELECT 1, strftime('%Y%m%d', today, '-90 day') || '110000', 4, 1, 0, 1, '초진', '', 1 FROM d;

UPDATE TB_환자 SET sz최종내원일 = (SELECT substr(max(sz접수시각), 1, 8) FROM TB_접수 J WHERE J.n환자ID = TB_환자.n환자ID)
WHERE n환자ID IN (SELECT n환자ID FROM TB_접수);

-- reservations: four in the coming week (one for a new patient), one past
INSERT INTO TB_예약 (n환자ID, sz예약시각, n담당의사, n소요시간, n예약종류, n이행현황, sz예약내용, sz메모, sz신환이름, sz신환전화)
SELECT 1, strftime('%Y%m%d', mon) || '1000', 1, 30, 0, 0, '정기검진', '', '', '' FROM d UNION ALL
SELECT 2, strftime('%Y%m%d', mon) || '1100', 2, 30, 0, 0, '충치치료', '', '', '' FROM d UNION ALL
SELECT 0, strftime('%Y%m%d', mon, '+1 day') || '0930', 3, 30, 0, 0, '신환 상담', '', '신환자', '010-9999-0000' FROM d UNION ALL
SELECT 3, strftime('%Y%m%d', mon, '+4 day') || '1530', 3, 30, 0, 0, '교정 조정', '', '', '' FROM d UNION ALL
SELECT 1, strftime('%Y%m%d', mon, '-14 day') || '1030', 1, 30, 0, 1, '스케일링', '', '', '' FROM d;

-- clinic holiday on Thursday of the coming week
INSERT INTO TB_공휴일 (sz날짜, sz내용) SELECT strftime('%Y%m%d', mon, '+3 day'), '개원기념일' FROM d;

-- doctor 2 off all Wednesday (연차); doctor 1 away Tuesday 14:00-16:00 (강의)
INSERT INTO TB_개인별휴무일 (n담당의사, n구분, sz시작날짜, sz종료날짜, sz시작시각, sz종료시각, n요일, sz내용)
SELECT 2, 1, strftime('%Y%m%d', mon, '+2 day'), strftime('%Y%m%d', mon, '+2 day'), '0900', '1800', 0, '' FROM d UNION ALL
SELECT 1, 3, strftime('%Y%m%d', mon, '+1 day'), strftime('%Y%m%d', mon, '+1 day'), '1400', '1600', 0, '외부 강의' FROM d;
