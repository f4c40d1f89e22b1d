-- Oracle stand-in: the Oracle built-ins that MariaDB 10.11 lacks, as stored functions in a
-- database of their own (the connection's default; the command path in
-- stubs/ServiceModel/OracleSql.cs qualifies the calls with it). Loading twice is harmless.
CREATE DATABASE IF NOT EXISTS ORACLE_STANDIN;
USE ORACLE_STANDIN;
SET SESSION sql_mode = 'STRICT_TRANS_TABLES,ERROR_FOR_DIVISION_BY_ZERO,NO_ENGINE_SUBSTITUTION';
DELIMITER //

-- TO_DATE(text, format): reads the fields of the format (YYYY, YY, MM, DD, HH24, HH, MI, SS)
-- in order from the digit groups of the text; separators may differ, as in Oracle.
CREATE OR REPLACE FUNCTION TO_DATE(s VARCHAR(100), f VARCHAR(100)) RETURNS DATETIME DETERMINISTIC NO SQL
BEGIN
  DECLARE y, m, d INT DEFAULT 1;
  DECLARE h, mi, sec INT DEFAULT 0;
  DECLARE i, j INT DEFAULT 1;
  DECLARE tok, v VARCHAR(10);
  IF s IS NULL OR TRIM(s) = '' THEN RETURN NULL; END IF;
  SET f = UPPER(f);
  WHILE j <= CHAR_LENGTH(f) DO
    SET tok = CASE WHEN SUBSTR(f, j, 4) IN ('HH24', 'YYYY') THEN SUBSTR(f, j, 4)
                   WHEN SUBSTR(f, j, 4) = 'HH12' THEN 'HH12'
                   WHEN SUBSTR(f, j, 2) IN ('YY', 'MM', 'DD', 'HH', 'MI', 'SS') THEN SUBSTR(f, j, 2) END;
    IF tok IS NULL THEN
      SET j = j + 1;
    ELSE
      SET j = j + CHAR_LENGTH(tok), v = '';
      WHILE i <= CHAR_LENGTH(s) AND SUBSTR(s, i, 1) NOT BETWEEN '0' AND '9' DO SET i = i + 1; END WHILE;
      WHILE i <= CHAR_LENGTH(s) AND CHAR_LENGTH(v) < IF(tok = 'YYYY', 4, 2) AND SUBSTR(s, i, 1) BETWEEN '0' AND '9' DO
        SET v = CONCAT(v, SUBSTR(s, i, 1)), i = i + 1;
      END WHILE;
      IF v = '' THEN
        SET j = CHAR_LENGTH(f) + 1;
      ELSE
        CASE LEFT(tok, 2)
          WHEN 'YY' THEN SET y = IF(tok = 'YY', 2000 + v, v);
          WHEN 'MM' THEN SET m = v;
          WHEN 'DD' THEN SET d = v;
          WHEN 'HH' THEN SET h = v;
          WHEN 'MI' THEN SET mi = v;
          ELSE SET sec = v;
        END CASE;
      END IF;
    END IF;
  END WHILE;
  IF TRIM(SUBSTR(s, i)) <> '' OR m NOT BETWEEN 1 AND 12 OR d < 1
     OR d > DAY(LAST_DAY(CONCAT(LPAD(y, 4, '0'), '-', m, '-01'))) OR h > 23 OR mi > 59 OR sec > 59 THEN
    SIGNAL SQLSTATE '22007' SET MESSAGE_TEXT = 'TO_DATE: the text does not match the date format';
  END IF;
  RETURN CAST(CONCAT(LPAD(y, 4, '0'), '-', m, '-', d, ' ', h, ':', mi, ':', sec) AS DATETIME);
END//

-- TO_NUMBER(text): the number that the text spells; an error for anything else, as in Oracle.
CREATE OR REPLACE FUNCTION TO_NUMBER(s VARCHAR(100)) RETURNS DECIMAL(38,10) DETERMINISTIC NO SQL
BEGIN
  IF s IS NULL OR TRIM(s) = '' THEN RETURN NULL; END IF;
  IF TRIM(s) NOT REGEXP '^[+-]?([0-9]+[.]?[0-9]*|[.][0-9]+)([eE][+-]?[0-9]+)?$' THEN
    SIGNAL SQLSTATE '22007' SET MESSAGE_TEXT = 'TO_NUMBER: invalid number';
  END IF;
  RETURN CAST(TRIM(s) AS DOUBLE);
END//

-- TRUNC(date): the date at midnight.
CREATE OR REPLACE FUNCTION TRUNC(d DATETIME) RETURNS DATETIME DETERMINISTIC NO SQL
  RETURN CAST(DATE(d) AS DATETIME)//

-- TRUNC(date, format): the date cut to the year, quarter, month, day, hour or minute.
CREATE OR REPLACE FUNCTION TRUNC_DATE(d DATETIME, f VARCHAR(10)) RETURNS DATETIME DETERMINISTIC NO SQL
BEGIN
  SET f = UPPER(TRIM(f));
  RETURN CASE
    WHEN f IN ('YYYY', 'YYY', 'YY', 'Y', 'YEAR', 'SYYYY') THEN CAST(MAKEDATE(YEAR(d), 1) AS DATETIME)
    WHEN f = 'Q' THEN CAST(MAKEDATE(YEAR(d), 1) AS DATETIME) + INTERVAL (QUARTER(d) - 1) * 3 MONTH
    WHEN f IN ('MM', 'MON', 'MONTH', 'RM') THEN CAST(DATE_FORMAT(d, '%Y-%m-01') AS DATETIME)
    WHEN f IN ('DD', 'DDD', 'J') THEN CAST(DATE(d) AS DATETIME)
    WHEN f IN ('HH', 'HH12', 'HH24') THEN CAST(DATE_FORMAT(d, '%Y-%m-%d %H:00:00') AS DATETIME)
    WHEN f = 'MI' THEN CAST(DATE_FORMAT(d, '%Y-%m-%d %H:%i:00') AS DATETIME)
  END;
END//

DELIMITER ;
