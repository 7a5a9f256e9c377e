-- Stand-in for the DentWeb chart database (SQL Server catalog "DentWeb"), written for this project; not the
-- vendor's schema. Column types use SQL Server names so that EMRServer sends them as the program reads them.
-- Dates are text: 'yyyyMMdd', times 'HHmm', 접수시각 'yyyyMMddHHmmss', 예약시각 'yyyyMMddHHmm'.
-- Other stand-ins (the DentWebMedia.exe stand-in) write to these tables too: keep to them.
--
--   TB_병원기본정보         the clinic (sz요양기관번호, sz사업자등록번호, n병원구분 1 = 치과의원)  → USP_병원기본정보읽기
--   TB_진료시간설정         clinic hours, 'HHmmHHmm' terms ('' = none) per weekday, n시간간격 slot minutes,
--                           sz정기휴무일 'week+weekday;...' (week 0 = every week, weekday 0 = Sunday .. 6)
--                                                                                             → USP_진료시간읽어오기
--   TB_직원소속부서분류     departments (nID, sz부서, n순서)
--   TB_직원                 staff (nID SMALLINT, n소속부서, n직종 1 원장 2 의사 3 위생사, sz입사일, sz퇴사일 '' = active)
--                                                                                             → view PUB_V직원정보
--   TB_환자                 patients (n환자ID, sz차트번호, b성별 1 = 여, sz생년월일, sz주민번호 13 digits,
--                           sz휴대폰번호 with dashes, n담당의사, ...)                       → view PUB_V환자정보
--   TB_예약                 reservations (nID identity, n환자ID 0 = new patient named by sz신환이름/sz신환전화,
--                           sz예약시각, n담당의사, n소요시간 minutes, n예약종류, n이행현황, sz예약내용, sz메모)
--                                                                                             → view PUB_V예약정보
--   TB_접수                 check-ins (nID identity, n환자ID, sz접수시각, n상태 0 접수 1 준비완료 2 진료중
--                           3 진료완료 4 수납완료, n담당의사, n담당직원, n체어, sz접수내용, sz예약시각, b신환여부)
--                                                                      → view VW_접수목록, procedure PUB_P접수목록
--   TB_공휴일               clinic holidays (sz날짜, sz내용)
--   TB_개인별휴무일         staff absences (n담당의사, n구분 1 연차 = whole day, 2 비번 3 강의 4 학회 5 검진 6 반차 =
--                           sz시작시각..sz종료시각, sz시작날짜..sz종료날짜, n요일 weekday mask 0 = every day, sz내용)

CREATE TABLE TB_병원기본정보 (
    nID               INTEGER PRIMARY KEY,
    sz요양기관번호    NVARCHAR(10) NOT NULL,
    sz사업자등록번호  NVARCHAR(12),
    n병원구분         TINYINT NOT NULL DEFAULT 1,
    sz치과이름        NVARCHAR(100),
    sz대표자이름      NVARCHAR(50),
    sz주소            NVARCHAR(200),
    sz전화번호        NVARCHAR(20)
);

CREATE TABLE TB_진료시간설정 (
    nID               INTEGER PRIMARY KEY,
    n시간간격         TINYINT NOT NULL,
    sz진료시간        NVARCHAR(8) NOT NULL,
    sz점심시간        NVARCHAR(8) NOT NULL DEFAULT '',
    sz저녁시간        NVARCHAR(8) NOT NULL DEFAULT '',
    sz일요일진료시간  NVARCHAR(8) NOT NULL DEFAULT '',
    sz일요일점심시간  NVARCHAR(8) NOT NULL DEFAULT '',
    sz일요일저녁시간  NVARCHAR(8) NOT NULL DEFAULT '',
    sz월요일진료시간  NVARCHAR(8) NOT NULL DEFAULT '',
    sz월요일점심시간  NVARCHAR(8) NOT NULL DEFAULT '',
    sz월요일저녁시간  NVARCHAR(8) NOT NULL DEFAULT '',
    sz화요일진료시간  NVARCHAR(8) NOT NULL DEFAULT '',
    sz화요일점심시간  NVARCHAR(8) NOT NULL DEFAULT '',
    sz화요일저녁시간  NVARCHAR(8) NOT NULL DEFAULT '',
    sz수요일진료시간  NVARCHAR(8) NOT NULL DEFAULT '',
    sz수요일점심시간  NVARCHAR(8) NOT NULL DEFAULT '',
    sz수요일저녁시간  NVARCHAR(8) NOT NULL DEFAULT '',
    sz목요일진료시간  NVARCHAR(8) NOT NULL DEFAULT '',
    sz목요일점심시간  NVARCHAR(8) NOT NULL DEFAULT '',
    sz목요일저녁시간  NVARCHAR(8) NOT NULL DEFAULT '',
    sz금요일진료시간  NVARCHAR(8) NOT NULL DEFAULT '',
    sz금요일점심시간  NVARCHAR(8) NOT NULL DEFAULT '',
    sz금요일저녁시간  NVARCHAR(8) NOT NULL DEFAULT '',
    sz토요일진료시간  NVARCHAR(8) NOT NULL DEFAULT '',
    sz토요일점심시간  NVARCHAR(8) NOT NULL DEFAULT '',
    sz토요일저녁시간  NVARCHAR(8) NOT NULL DEFAULT '',
    sz정기휴무일      NVARCHAR(50) NOT NULL DEFAULT '',
    b12시간제표시     BIT NOT NULL DEFAULT 0,
    sz예약표표시시간  NVARCHAR(8) NOT NULL DEFAULT ''
);

CREATE TABLE TB_직원소속부서분류 (
    nID     INT PRIMARY KEY,
    sz부서  NVARCHAR(50) NOT NULL,
    n순서   INT NOT NULL DEFAULT 0
);

CREATE TABLE TB_직원 (
    nID        SMALLINT PRIMARY KEY,
    sz이름     NVARCHAR(50) NOT NULL,
    n소속부서  INT NOT NULL DEFAULT 0,
    n직종      TINYINT NOT NULL,
    sz입사일   NVARCHAR(8) NOT NULL DEFAULT '',
    sz퇴사일   NVARCHAR(8) NOT NULL DEFAULT ''
);

CREATE VIEW PUB_V직원정보 AS
SELECT nID, sz이름, n소속부서, n직종, sz입사일, sz퇴사일 FROM TB_직원;

CREATE TABLE TB_환자 (
    n환자ID         INT PRIMARY KEY NOT NULL,
    sz차트번호      NVARCHAR(20) NOT NULL DEFAULT '',
    sz이름          NVARCHAR(50) NOT NULL,
    b성별           BIT NOT NULL DEFAULT 0,
    sz생년월일      NVARCHAR(8) NOT NULL DEFAULT '',
    sz주민번호      NVARCHAR(13) NOT NULL DEFAULT '',
    n담당의사       SMALLINT NOT NULL DEFAULT 0,
    sz휴대폰번호    NVARCHAR(20) NOT NULL DEFAULT '',
    sz보호자휴대폰  NVARCHAR(20) NOT NULL DEFAULT '',
    sz전화번호      NVARCHAR(20) NOT NULL DEFAULT '',
    sz우편번호      NVARCHAR(10) NOT NULL DEFAULT '',
    sz주소          NVARCHAR(200) NOT NULL DEFAULT '',
    b개인정보동의   BIT NOT NULL DEFAULT 0,
    sz최종내원일    NVARCHAR(8) NOT NULL DEFAULT '',
    sz등록시각      NVARCHAR(14) NOT NULL DEFAULT ''
);

CREATE VIEW PUB_V환자정보 AS
SELECT n환자ID, sz차트번호, sz이름, b성별, sz생년월일, n담당의사, sz휴대폰번호, sz보호자휴대폰, sz전화번호,
       sz우편번호, sz주소, b개인정보동의, sz최종내원일, sz등록시각
FROM TB_환자;

CREATE TABLE TB_예약 (
    nID          INTEGER PRIMARY KEY AUTOINCREMENT,
    n환자ID      INT NOT NULL DEFAULT 0,
    sz예약시각   NVARCHAR(12) NOT NULL,
    n담당의사    SMALLINT NOT NULL DEFAULT 0,
    n소요시간    INT NOT NULL DEFAULT 30,
    n예약종류    TINYINT NOT NULL DEFAULT 0,
    n이행현황    TINYINT NOT NULL DEFAULT 0,
    sz예약내용   NVARCHAR(200) NOT NULL DEFAULT '',
    sz메모       NVARCHAR(200) NOT NULL DEFAULT '',
    sz신환이름   NVARCHAR(50) NOT NULL DEFAULT '',
    sz신환전화   NVARCHAR(20) NOT NULL DEFAULT ''
);

CREATE VIEW PUB_V예약정보 AS
SELECT R.nID, R.n환자ID, R.sz예약시각, R.n담당의사, R.n소요시간, R.n예약종류, R.n이행현황, R.sz예약내용, R.sz메모,
       CASE WHEN R.n환자ID = 0 THEN R.sz신환이름 ELSE P.sz이름 END AS sz이름,
       CASE WHEN R.n환자ID = 0 THEN R.sz신환전화 ELSE P.sz휴대폰번호 END AS sz전화
FROM TB_예약 R
LEFT JOIN TB_환자 P ON P.n환자ID = R.n환자ID;

CREATE TABLE TB_접수 (
    nID          INTEGER PRIMARY KEY AUTOINCREMENT,
    n환자ID      INT NOT NULL,
    sz접수시각   NVARCHAR(14) NOT NULL,
    n상태        TINYINT NOT NULL DEFAULT 0,
    n담당의사    SMALLINT NOT NULL DEFAULT 0,
    n담당직원    SMALLINT NOT NULL DEFAULT 0,
    n체어        SMALLINT NOT NULL DEFAULT 0,
    sz접수내용   NVARCHAR(200) NOT NULL DEFAULT '',
    sz예약시각   NVARCHAR(12) NOT NULL DEFAULT '',
    b신환여부    BIT NOT NULL DEFAULT 0
);

CREATE VIEW VW_접수목록 AS
SELECT nID, n환자ID, sz접수시각, n상태, n담당의사, n담당직원, n체어, sz접수내용, sz예약시각, b신환여부 FROM TB_접수;

CREATE TABLE TB_공휴일 (
    sz날짜  NVARCHAR(8) PRIMARY KEY,
    sz내용  NVARCHAR(100) NOT NULL DEFAULT ''
);

CREATE TABLE TB_개인별휴무일 (
    nID          INTEGER PRIMARY KEY AUTOINCREMENT,
    n담당의사    SMALLINT NOT NULL,
    n구분        TINYINT NOT NULL,
    sz시작날짜   NVARCHAR(8) NOT NULL,
    sz종료날짜   NVARCHAR(8) NOT NULL,
    sz시작시각   NVARCHAR(4) NOT NULL DEFAULT '0000',
    sz종료시각   NVARCHAR(4) NOT NULL DEFAULT '2359',
    n요일        TINYINT NOT NULL DEFAULT 0,
    sz내용       NVARCHAR(200) NOT NULL DEFAULT ''
);
