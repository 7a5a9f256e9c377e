-- Stand-in for SQL Server's master catalog, written for this project: only spt_values, whose rows the
-- program counts (numbering days with ROW_NUMBER), so it gets 2048 rows.
CREATE TABLE spt_values (name NVARCHAR(35), number INT, type NCHAR(3), low INT, high INT, status INT);
WITH RECURSIVE n(i) AS (SELECT 0 UNION ALL SELECT i + 1 FROM n WHERE i < 2047)
INSERT INTO spt_values SELECT NULL, i, 'P', NULL, NULL, 0 FROM n;
