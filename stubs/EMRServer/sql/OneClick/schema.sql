-- Stand-in for the OneClick chart database (SQL Server catalog "OneClick"), written for this project; not the
-- vendor's schema. Column types use SQL Server names so that EMRServer sends them as the program reads them.
-- Dates and times are text 'yyyy-MM-dd HH:mm:ss'. Other stand-ins write to these tables too: keep to them.
--
--   TB_HOSPITAL_INFORMATION  the clinic (rest_no = 요양기관번호, buss_no = 사업자번호); close_date NULL = the open row
--   TB_DEPARTMENT            departments (department_id, department_name, display_order, use_yn)
--   TB_STAFF_INFO            staff (staff_uid, position_cd 1 원장 2 치과의사 3 위생사, treatment_part_id = the
--                            department a doctor books under, resv_staff_yn 'Y' = bookable, delete_yn 'Y' = gone)
--   TB_PATIENT_INFO          patients (pnt_uid identity, resi_no 13 digits, birth_date, mobile digits only)
--   TB_ACCEPT                check-ins (accept_id identity, accept_date, pnt_uid, accept_status 0 접수 1 준비완료
--                            2 진료중 3 진료완료 4 수납완료, doctor_uid, hygienist_uid, chair_id, remark, ...)
--   TB_RESERVATION           reservations (rsv_identify_uid identity, pnt_uid, rsv_date, doctor_uid, rsv_treat_time min)
--   TB_RSV_DEFAULT_TIME_TABLE clinic hours; terms are 'HHmmHHmm'; rsv_time_unit_div 1 10 2 15 3 20 4 30 5 60 minutes
--   TB_RSV_DAILY_TIME_TABLE  hours per weekday, rsv_daily_time_id 1..7 = Monday..Sunday; dayoff_yn 'Y' = closed
--   TB_RSV_HOLIDAY           clinic holidays (start_date .. end_date, description)
--   TB_COMMON_CODE_INFO      codes; group_cd 'OD' = kinds of staff absence (uid 1..2 full day, 3.. part of a day)
--   TB_RSV_OFFDAY_MANAGE     staff absences: begin_date..end_date, offday_listvalue weekday mask (0 = every day),
--                            begin_time/end_time BIGINT ticks (seconds x 10^7)
-- Procedures (procs/*.sql): SP_MOBILE_SETTING_DEPARTMENT, SP_MOBILE_SETTING_STAFF, SP_MOBILE_PATIENT,
-- SP_MOBILE_ACCEPT_OE, SP_MOBILE_ACCEPT_DELETE, SP_MOBILE_RSV_TIME_DEFAULT.

CREATE TABLE TB_HOSPITAL_INFORMATION (
    hosp_seq     INTEGER PRIMARY KEY AUTOINCREMENT,
    rest_no      NVARCHAR(10) NOT NULL,
    buss_no      NVARCHAR(12),
    lcs_no       NVARCHAR(20),
    hosp_name    NVARCHAR(100),
    hosp_div     INT NOT NULL DEFAULT 1,
    cap_name     NVARCHAR(50),
    resi_no      NVARCHAR(13),
    addr         NVARCHAR(200),
    detail_addr  NVARCHAR(200),
    tel          NVARCHAR(20),
    open_date    DATETIME,
    close_date   DATETIME
);

CREATE TABLE TB_DEPARTMENT (
    department_id    INT PRIMARY KEY,
    department_name  NVARCHAR(50) NOT NULL,
    display_order    INT NOT NULL DEFAULT 0,
    use_yn           NVARCHAR(1) NOT NULL DEFAULT 'Y'
);

CREATE TABLE TB_STAFF_INFO (
    staff_uid          INT PRIMARY KEY,
    staff_name         NVARCHAR(50) NOT NULL,
    delete_yn          NVARCHAR(1) NOT NULL DEFAULT 'N',
    position_cd        INT NOT NULL,
    department_id      INT NOT NULL,
    treatment_part_id  INT NOT NULL,
    resv_staff_yn      NVARCHAR(1) NOT NULL DEFAULT 'N'
);

CREATE TABLE TB_PATIENT_INFO (
    pnt_uid      INTEGER PRIMARY KEY AUTOINCREMENT,
    chart_no     NVARCHAR(20),
    pnt_name     NVARCHAR(50) NOT NULL,
    resi_no      NVARCHAR(13),
    sex          NVARCHAR(1),
    birth_date   DATETIME,
    mobile       NVARCHAR(20),
    tel          NVARCHAR(20),
    email        NVARCHAR(100),
    zip_code     NVARCHAR(10),
    addr         NVARCHAR(200),
    detail_addr  NVARCHAR(200),
    sms_yn       NVARCHAR(1) NOT NULL DEFAULT 'Y',
    reg_date     DATETIME DEFAULT (datetime('now', 'localtime')),
    delete_yn    NVARCHAR(1) NOT NULL DEFAULT 'N'
);

CREATE TABLE TB_ACCEPT (
    accept_id             INTEGER PRIMARY KEY AUTOINCREMENT,
    accept_date           DATETIME NOT NULL,
    pnt_uid               INT NOT NULL,
    accept_status         INT NOT NULL DEFAULT 0,
    accept_seq            INT,
    doctor_uid            INT,
    hygienist_uid         INT,
    chair_id              INT,
    remark                NVARCHAR(200),
    register_date         DATETIME DEFAULT (datetime('now', 'localtime')),
    oralexam_yn           NVARCHAR(1) NOT NULL DEFAULT 'N',
    treat_start_time      DATETIME,
    treat_end_time        DATETIME,
    return_home_time      DATETIME,
    rsv_identify_uid      INT,
    rsv_contents          NVARCHAR(200),
    new_old               NVARCHAR(1) NOT NULL DEFAULT 'O',
    work_image_id         INT,
    work_image_file_name  NVARCHAR(200),
    status_seq            INT
);

CREATE TABLE TB_RESERVATION (
    rsv_identify_uid  INTEGER PRIMARY KEY AUTOINCREMENT,
    pnt_uid           INT NOT NULL,
    rsv_date          DATETIME NOT NULL,
    doctor_uid        INT,
    rsv_treat_time    INT NOT NULL DEFAULT 30,
    rsv_contents      NVARCHAR(200),
    rsv_status        INT NOT NULL DEFAULT 0,
    reg_date          DATETIME DEFAULT (datetime('now', 'localtime'))
);

CREATE TABLE TB_RSV_DEFAULT_TIME_TABLE (
    rsv_default_time_id  INTEGER PRIMARY KEY,
    rsv_time_unit_div    INT NOT NULL,
    treat_time_term      NVARCHAR(8) NOT NULL,
    use_lunch_time_yn    NVARCHAR(1) NOT NULL,
    lunch_time_term      NVARCHAR(8) NOT NULL,
    use_dinner_time_yn   NVARCHAR(1) NOT NULL,
    dinner_time_term     NVARCHAR(8) NOT NULL,
    use_sunday_yn        NVARCHAR(1) NOT NULL
);

CREATE TABLE TB_RSV_DAILY_TIME_TABLE (
    rsv_daily_time_id   INT PRIMARY KEY,
    use_yn              NVARCHAR(1) NOT NULL,
    treat_time_term     NVARCHAR(8) NOT NULL,
    use_lunch_time_yn   NVARCHAR(1) NOT NULL,
    lunch_time_term     NVARCHAR(8) NOT NULL,
    use_dinner_time_yn  NVARCHAR(1) NOT NULL,
    dinner_time_term    NVARCHAR(8) NOT NULL,
    dayoff_yn           NVARCHAR(1) NOT NULL DEFAULT 'N'
);

CREATE TABLE TB_RSV_HOLIDAY (
    holiday_id   INTEGER PRIMARY KEY AUTOINCREMENT,
    start_date   DATETIME NOT NULL,
    end_date     DATETIME NOT NULL,
    description  NVARCHAR(100)
);

CREATE TABLE TB_COMMON_CODE_INFO (
    group_cd  NVARCHAR(10) NOT NULL,
    uid       INT NOT NULL,
    uid_name  NVARCHAR(50) NOT NULL,
    use_yn    NVARCHAR(1) NOT NULL DEFAULT 'Y',
    PRIMARY KEY (group_cd, uid)
);

CREATE TABLE TB_RSV_OFFDAY_MANAGE (
    offday_id         INTEGER PRIMARY KEY AUTOINCREMENT,
    staff_uid         INT NOT NULL,
    offday_div_cd     INT NOT NULL,
    begin_date        DATETIME NOT NULL,
    end_date          DATETIME NOT NULL,
    offday_listvalue  INT NOT NULL DEFAULT 0,
    begin_time        BIGINT NOT NULL DEFAULT 0,
    end_time          BIGINT NOT NULL DEFAULT 0,
    remark            NVARCHAR(200)
);
