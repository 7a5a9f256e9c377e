-- Stand-in for OneClick's log database (catalog "OneClickLog"), written for this project; reached from the
-- OneClick connection as OneClickLog.dbo.TB_WORK_LOG.
--   TB_WORK_LOG  work log rows (USER_ID, PNT_UID, DESCRIPTION, IP, WORK_DATE, DATA_KEY)
CREATE TABLE TB_WORK_LOG (
    LOG_ID       INTEGER PRIMARY KEY AUTOINCREMENT,
    USER_ID      NVARCHAR(20),
    PNT_UID      INT,
    DESCRIPTION  NVARCHAR(200),
    IP           NVARCHAR(100),
    WORK_DATE    DATETIME,
    DATA_KEY     NVARCHAR(50)
);
