-- Stand-in sample clinic for the OneClick catalog, written for this project. Dates are relative to today:
-- "mon" is the first Monday after today (1 to 7 days ahead), so the coming week always has the
-- reservations, the absences and the holiday below.
CREATE TEMP TABLE d AS
SELECT date('now', 'localtime') AS today, date('now', 'localtime', '+1 day', 'weekday 1') AS mon;

INSERT INTO TB_HOSPITAL_INFORMATION (rest_no, buss_no, lcs_no, hosp_name, hosp_div, cap_name, resi_no, addr, detail_addr, tel, open_date, close_date)
VALUES ('31600123', '123-45-67890', '2015-0123', '햇살치과의원', 1, '김태양', '7505051234567', '서울특별시 강남구 테헤란로 123', '햇살빌딩 4층', '02-555-1234', '2015-03-02 00:00:00', NULL),
       ('31600123', '123-45-67890', '2010-0456', '햇살치과의원', 1, '김태양', '7505051234567', '서울특별시 강남구 역삼로 45', '2층', '02-555-0000', '2010-01-04 00:00:00', '2015-02-27 00:00:00');

INSERT INTO TB_DEPARTMENT (department_id, department_name, display_order, use_yn)
VALUES (1, '보존과', 1, 'Y'), (2, '교정과', 2, 'Y');

INSERT INTO TB_STAFF_INFO (staff_uid, staff_name, delete_yn, position_cd, department_id, treatment_part_id, resv_staff_yn)
VALUES (1, '김태양', 'N', 1, 1, 1, 'Y'),
       (2, '이하늘', 'N', 2, 1, 1, 'Y'),
       (3, '박바다', 'N', 2, 2, 2, 'Y'),
       (4, '최미소', 'N', 3, 1, 1, 'N'),
       (5, '정대원', 'Y', 2, 2, 2, 'Y');

INSERT INTO TB_PATIENT_INFO (pnt_uid, chart_no, pnt_name, resi_no, sex, birth_date, mobile, email, zip_code, addr, detail_addr, reg_date)
VALUES (1, '00001', '홍길동', '8503151234567', 'M', '1985-03-15 00:00:00', '01011112222', 'hong@example.com', '06234', '서울특별시 강남구 역삼동 1', '101호', '2020-05-11 10:00:00'),
       (2, '00002', '김영희', '9007222345678', 'F', '1990-07-22 00:00:00', '01022223333', NULL, '06235', '서울특별시 강남구 역삼동 2', '202호', '2021-02-03 11:30:00'),
       (3, '00003', '이철수', '7811051456789', 'M', '1978-11-05 00:00:00', '01033334444', NULL, '06236', '서울특별시 서초구 서초동 3', NULL, '2022-08-19 15:00:00'),
       (4, '00004', '박민지', '0102284567890', 'F', '2001-02-28 00:00:00', '01044445555', NULL, '06237', '서울특별시 송파구 잠실동 4', NULL, '2023-01-09 09:20:00'),
       (5, '00005', '최준호', '1009103678901', 'M', '2010-09-10 00:00:00', '01055556666', NULL, '06238', '서울특별시 강동구 천호동 5', NULL, '2024-06-14 16:40:00');

-- today's check-ins (3 patients, statuses 0/1/2) and earlier visits of patient 1
INSERT INTO TB_ACCEPT (accept_date, pnt_uid, accept_status, accept_seq, doctor_uid, hygienist_uid, chair_id, remark, register_date, treat_start_time, treat_end_time, return_home_time, rsv_contents, new_old, status_seq)
SELECT today || ' 09:10:00', 1, 0, 1, 1, 4, 1, '정기검진', today || ' 09:10:00', NULL, NULL, NULL, NULL, 'O', 1 FROM d UNION ALL
SELECT today || ' 09:40:00', 2, 1, 2, 2, 4, 2, '충치치료', today || ' 09:40:00', NULL, NULL, NULL, NULL, 'O', 2 FROM d UNION ALL
SELECT today || ' 10:05:00', 3, 2, 3, 3, NULL, 3, '교정상담', today || ' 10:05:00', today || ' 10:15:00', NULL, NULL, NULL, 'O', 3 FROM d UNION ALL
SELECT date(mon, '-14 day') || ' 10:30:00', 1, 4, 1, 1, 4, 1, '스케일링', date(mon, '-14 day') || ' 10:30:00', date(mon, '-14 day') || ' 10:35:00', date(mon, '-14 day') || ' 11:00:00', date(mon, '-14 day') || ' 11:10:00', '스케일링 예약', 'O', 1 FROM d UNION ALL
SELECT date(today, '-30 day') || ' 14:00:00', 1, 4, 1, 2, 4, 2, '충치치료', date(today, '-30 day') || ' 14:00:00', date(today, '-30 day') || ' 14:05:00', date(today, '-30 day') || ' 14:40:00', date(today, '-30 day') || ' 14:50:00', NULL, 'O', 1 FROM d UNION ALL
SELECT date(today, '-90 day') || ' 11:00:00', 1, 4, 1, 1, NULL, 1, '초진', date(today, '-90 day') || ' 11:00:00', date(today, '-90 day') || ' 11:10:00', date(today, '-90 day') || ' 11:40:00', date(today, '-90 day') || ' 11:50:00', NULL, 'N', 1 FROM d;

-- reservations: three in the coming week, one past
INSERT INTO TB_RESERVATION (pnt_uid, rsv_date, doctor_uid, rsv_treat_time, rsv_contents)
SELECT 1, mon || ' 10:00:00', 1, 30, '정기검진' FROM d UNION ALL
SELECT 2, mon || ' 11:00:00', 2, 30, '충치치료' FROM d UNION ALL
SELECT 3, date(mon, '+4 day') || ' 15:30:00', 3, 30, '교정 조정' FROM d UNION ALL
SELECT 1, date(mon, '-14 day') || ' 10:30:00', 1, 30, '스케일링' FROM d;

-- hours: 09:00-18:00, lunch 13:00-14:00, 30-minute slots; Wednesday until 21:00 with dinner 18:00-19:00;
-- Saturday 09:00-14:00 without lunch; Sunday closed
INSERT INTO TB_RSV_DEFAULT_TIME_TABLE VALUES (1, 4, '09001800', 'Y', '13001400', 'N', '18001900', 'N');
INSERT INTO TB_RSV_DAILY_TIME_TABLE VALUES
    (1, 'Y', '09001800', 'Y', '13001400', 'N', '18001900', 'N'),
    (2, 'Y', '09001800', 'Y', '13001400', 'N', '18001900', 'N'),
    (3, 'Y', '09002100', 'Y', '13001400', 'Y', '18001900', 'N'),
    (4, 'Y', '09001800', 'Y', '13001400', 'N', '18001900', 'N'),
    (5, 'Y', '09001800', 'Y', '13001400', 'N', '18001900', 'N'),
    (6, 'Y', '09001400', 'N', '13001400', 'N', '18001900', 'N'),
    (7, 'N', '09001800', 'N', '13001400', 'N', '18001900', 'Y');

-- clinic holiday on Thursday of the coming week
INSERT INTO TB_RSV_HOLIDAY (start_date, end_date, description)
SELECT date(mon, '+3 day') || ' 00:00:00', date(mon, '+3 day') || ' 00:00:00', '개원기념일 휴진' FROM d;

INSERT INTO TB_COMMON_CODE_INFO (group_cd, uid, uid_name, use_yn)
VALUES ('OD', 1, '휴가', 'Y'), ('OD', 2, '연차', 'Y'), ('OD', 3, '비번', 'Y'), ('OD', 4, '반차', 'Y'),
       ('OD', 5, '강의', 'Y'), ('OD', 6, '학회', 'Y'), ('OD', 7, '검진', 'Y'), ('OD', 8, '기타', 'Y');

-- doctor 2 off all Wednesday (연차); doctor 1 away Tuesday 14:00-16:00 (강의)
INSERT INTO TB_RSV_OFFDAY_MANAGE (staff_uid, offday_div_cd, begin_date, end_date, offday_listvalue, begin_time, end_time, remark)
SELECT 2, 2, date(mon, '+2 day') || ' 00:00:00', date(mon, '+2 day') || ' 00:00:00', 0, 9 * 36000000000, 18 * 36000000000, '' FROM d UNION ALL
SELECT 1, 5, date(mon, '+1 day') || ' 00:00:00', date(mon, '+1 day') || ' 00:00:00', 0, 14 * 36000000000, 16 * 36000000000, '외부 강의' FROM d;
