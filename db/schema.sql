-- DCI Mail database: schemas MES1 (people, departments, proxies) and MES4 (mail),
-- with exactly the tables and columns that the SQL in src/ reads and writes,
-- and the functions mes1.GET_MAIL_ID and mes1.msg_send.
-- Written for MariaDB in Oracle mode (sql_mode=ORACLE, lower_case_table_names=1, utf8mb4),
-- which stands in for the Oracle server here (stubs/mariadb/start.sh).
-- Loading it drops and re-creates both schemas; db/sample.sql then fills them.
-- In Oracle mode DATE is a DATETIME (SYSDATE keeps the time) and BLOB is a LONGBLOB.
SET sql_mode = ORACLE;

DROP DATABASE IF EXISTS mes1;
DROP DATABASE IF EXISTS mes4;
CREATE DATABASE mes1 CHARACTER SET utf8mb4 COLLATE utf8mb4_general_ci;
CREATE DATABASE mes4 CHARACTER SET utf8mb4 COLLATE utf8mb4_general_ci;

-- ---------------------------------------------------------------- MES1

-- Employees. adduser inserts only EMP_NO, EMP_NAME, EMP_PWD, EMP_IP.
CREATE TABLE mes1.C_EMP (
    EMP_NO          VARCHAR2(20)  NOT NULL PRIMARY KEY,
    EMP_NAME        VARCHAR2(50)  NOT NULL,
    EMP_PWD         VARCHAR2(50),
    EMP_IP          VARCHAR2(50),
    DEPART_UNICODE  VARCHAR2(20),
    ONLINE_FLAG     VARCHAR2(1)   DEFAULT '0'
);
CREATE INDEX C_EMP_NAME_IX ON mes1.C_EMP (EMP_NAME);

-- Employee details: the employee's Lotus Notes mail address (adduser inserts only EMP_NO).
CREATE TABLE mes1.C_EMP_DETAIL (
    EMP_NO      VARCHAR2(20)  NOT NULL PRIMARY KEY,
    NOTES_MAIL  VARCHAR2(200)
);

-- Departments: DEPART_LAYER '0' is the root (one), '1' below it, '2' below those.
CREATE TABLE mes1.C_DEPART (
    DEPART_UNICODE      VARCHAR2(20)  NOT NULL PRIMARY KEY,
    DEPART_NAME         VARCHAR2(100) NOT NULL,
    PRE_DEPART_UNICODE  VARCHAR2(20),
    DEPART_LAYER        VARCHAR2(1)   NOT NULL,
    DEPART_SORT         NUMBER(5)     DEFAULT 0
);

-- Administrative roles.
CREATE TABLE mes1.C_EIT_ROLE (
    EIT_ROLE_UNICODE  VARCHAR2(20)  NOT NULL PRIMARY KEY,
    EIT_ROLE_NAME     VARCHAR2(100) NOT NULL
);

-- Business codes.
CREATE TABLE mes1.C_BUSINESS_CONFIG (
    BUSINESS_CODE  VARCHAR2(20)  NOT NULL PRIMARY KEY,
    BUSINESS_NAME  VARCHAR2(100) NOT NULL
);

-- Projects.
CREATE TABLE mes1.C_EIT_PROJECT (
    PROJECT_UNICODE  VARCHAR2(20)  NOT NULL PRIMARY KEY,
    PROJECT_NAME     VARCHAR2(100) NOT NULL
);

-- Project districts.
CREATE TABLE mes1.C_EIT_PROJECT_DISTRICT (
    PROJECT_DISTRICT_UNICODE  VARCHAR2(20)  NOT NULL PRIMARY KEY,
    PROJECT_DISTRICT_NAME     VARCHAR2(100) NOT NULL,
    PROJECT_UNICODE           VARCHAR2(20)
);

-- Proxies: EMP_NO's role EIT_ROLE_UNICODE in BELONG_TYPE_UNICODE (a department, business
-- code, project or project district) is handled by PROXY_EMP_NO.
-- PROXY_LEVEL 0..3 (first..fourth proxy), PROXY_VALID_FLAG 0 invalid / 1 valid.
CREATE TABLE mes1.C_EIT_ROLE_PROXY (
    EMP_NO               VARCHAR2(20) NOT NULL,
    BELONG_TYPE_UNICODE  VARCHAR2(20) NOT NULL,
    EIT_ROLE_UNICODE     VARCHAR2(20) NOT NULL,
    PROXY_EMP_NO         VARCHAR2(20) NOT NULL,
    PROXY_LEVEL          NUMBER(1)    DEFAULT 0 NOT NULL,
    PROXY_VALID_FLAG     NUMBER(1)    DEFAULT 1 NOT NULL
);
CREATE INDEX C_EIT_ROLE_PROXY_IX ON mes1.C_EIT_ROLE_PROXY (EMP_NO);

-- What mes1.msg_send was asked to send: one row per notification.
CREATE TABLE mes1.R_MSG_SEND (
    MSG_SEQ    INT            NOT NULL AUTO_INCREMENT PRIMARY KEY,
    EMP_NO     VARCHAR2(100),
    PORT       VARCHAR2(20),
    MSG        VARCHAR2(2000),
    SEND_TIME  DATE           DEFAULT SYSDATE
);

-- Counter behind mes1.GET_MAIL_ID.
CREATE SEQUENCE mes1.MAIL_ID_SEQ START WITH 1 INCREMENT BY 1 NOCACHE;

-- ---------------------------------------------------------------- MES4

-- Received mail: one row per receiver (receivers of one mail share MAIL_UNICODE).
-- FILE_FLAG '0' no attachment, '1' with attachments.
CREATE TABLE mes4.R_MAIL_INFO (
    MAIL_UNICODE          VARCHAR2(17)   NOT NULL,
    MAIL_SENDER_EMP_NO    VARCHAR2(100),
    MAIL_RECEIVER_EMP_NO  VARCHAR2(100),
    MAIL_SUBJECT          VARCHAR2(1000),
    MAIL_CONTENT          BLOB,
    FILE_FLAG             VARCHAR2(1)    DEFAULT '0',
    RECEIVER_TIME         DATE           DEFAULT SYSDATE
);
CREATE INDEX R_MAIL_INFO_ID_IX ON mes4.R_MAIL_INFO (MAIL_UNICODE);
CREATE INDEX R_MAIL_INFO_RECV_IX ON mes4.R_MAIL_INFO (MAIL_RECEIVER_EMP_NO);

-- Attachments of received mail. NewMail inserts (MAIL_UNICODE, FILE_NAME) and fills FILE_BODY later.
CREATE TABLE mes4.R_MAIL_FILE_BODY (
    MAIL_UNICODE  VARCHAR2(17)  NOT NULL,
    FILE_NAME     VARCHAR2(500),
    FILE_BODY     BLOB
);
CREATE INDEX R_MAIL_FILE_BODY_IX ON mes4.R_MAIL_FILE_BODY (MAIL_UNICODE);

-- Sent mail, one row per mail; RECEIVER_EMP_NAME is the comma-separated list of receiver names.
-- SEND_FLAG 0 shown in the sent box, 1 deleted from it.
CREATE TABLE mes4.R_SEND_INFO (
    MAIL_UNICODE       VARCHAR2(17)   NOT NULL,
    RECEIVER_EMP_NAME  VARCHAR2(4000),
    SENDER_EMP_NO      VARCHAR2(100),
    MAIL_SUBJECT       VARCHAR2(1000),
    MAIL_CONTENT       BLOB,
    FILE_FLAG          VARCHAR2(1)    DEFAULT '0',
    SEND_TIME          DATE           DEFAULT SYSDATE,
    SEND_FLAG          VARCHAR2(1)    DEFAULT '0'
);
CREATE INDEX R_SEND_INFO_ID_IX ON mes4.R_SEND_INFO (MAIL_UNICODE);
CREATE INDEX R_SEND_INFO_SENDER_IX ON mes4.R_SEND_INFO (SENDER_EMP_NO);

-- Attachments of sent mail: same column order as R_MAIL_FILE_BODY
-- (NewMail copies with INSERT INTO MES4.R_SEND_FILE_BODY SELECT * FROM MES4.R_MAIL_FILE_BODY).
CREATE TABLE mes4.R_SEND_FILE_BODY (
    MAIL_UNICODE    VARCHAR2(17)  NOT NULL,
    MAIL_FILE_NAME  VARCHAR2(500),
    MAIL_FILE_BODY  BLOB
);
CREATE INDEX R_SEND_FILE_BODY_IX ON mes4.R_SEND_FILE_BODY (MAIL_UNICODE);

-- ---------------------------------------------------------------- functions

DELIMITER //

-- A new 17-character mail id: yyyymmddhh24miss and a 3-digit counter
-- (unique for up to 1000 ids a second).
CREATE FUNCTION mes1.GET_MAIL_ID RETURN VARCHAR2 AS
BEGIN
    RETURN TO_CHAR(SYSDATE, 'YYYYMMDDHH24MISS')
        || LPAD(MOD(NEXTVAL(mes1.MAIL_ID_SEQ), 1000), 3, '0');
END;
//

-- Oracle's msg_send tells the employee's machine (UDP port p_port) about p_msg.
-- A database here can't send to the network: record the notification and return '0'.
CREATE FUNCTION mes1.msg_send(p_emp VARCHAR2, p_port VARCHAR2, p_msg VARCHAR2) RETURN VARCHAR2 AS
BEGIN
    INSERT INTO mes1.R_MSG_SEND (EMP_NO, PORT, MSG, SEND_TIME) VALUES (p_emp, p_port, p_msg, SYSDATE);
    RETURN '0';
END;
//

DELIMITER ;
