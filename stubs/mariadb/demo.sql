-- Demo accounts for trying the program against the local MariaDB server (run by stubs/mariadb/setup.sh --demo,
-- after the account databases `Admin` and `demo` got src/Database/ServerAccount.sql).
-- Sites AA-BB (North Bridge) and CC-DD (South Bridge). "Admin" (password admin) sees every site; "demo"
-- (password demo) may see AA-BB only (CC-DD is listed but not enabled). Samples every 5 minutes over the last 3 days,
-- their sequence numbers counting up with time and one packet in a hundred lost.
DELETE FROM `Admin`.Accounts;
INSERT INTO `Admin`.Accounts (UserName,Password,SID,SIDName,AccountType,Email1,Enable) VALUES
 ('Admin','admin','AA-BB','North Bridge','Administrator','admin@localhost',1),
 ('Admin','admin','CC-DD','South Bridge','Administrator','admin@localhost',1);
DELETE FROM `demo`.Accounts;
INSERT INTO `demo`.Accounts (UserName,Password,SID,SIDName,AccountType,Email1,Enable) VALUES
 ('demo','demo','AA-BB','North Bridge','User','demo@localhost',1),
 ('demo','demo','CC-DD','South Bridge','User','demo@localhost',0);

DELIMITER //
CREATE OR REPLACE PROCEDURE brimedex.demo_account(db VARCHAR(64))
BEGIN
  SET @s = CONCAT('DELETE FROM `', db, '`.Info');
  PREPARE st FROM @s; EXECUTE st; DEALLOCATE PREPARE st;
  SET @s = CONCAT('INSERT INTO `', db, '`.Info (DID,TTL,DES,TYP,STT,SID,FirmVer,M1,COF1,DOF1,M2,COF2,DOF2,M3,COF3,DOF3,M4,COF4,DOF4,M5,COF5,DOF5) VALUES ',
    '(''01-02-03-04'',''Tilt pier 1'',''Tilt, pier 1'',''Tilt'',1,''AA-BB'',2,2001,0.01,0,2002,0.01,0,2003,0.01,0,3002,1,0,3003,0.02,0),',
    '(''01-02-03-05'',''Strain girder 1'',''Strain, girder 1'',''Strain'',1,''AA-BB'',2,1,1,0,3002,1,0,3003,0.02,0,0,1,0,0,1,0),',
    '(''01-02-03-07'',''Joint displacement'',''Displacement, expansion joint'',''Displacement'',1,''AA-BB'',2,5003,0.01,0,3002,1,0,3003,0.02,0,0,1,0,0,1,0),',
    '(''01-02-03-08'',''Tilt pier 7'',''Tilt, pier 7'',''Tilt'',1,''CC-DD'',2,2001,0.01,0,2002,0.01,0,0,1,0,0,1,0,0,1,0)');
  PREPARE st FROM @s; EXECUTE st; DEALLOCATE PREPARE st;
  SET @s = CONCAT('DELETE FROM `', db, '`.QuantityList');
  PREPARE st FROM @s; EXECUTE st; DEALLOCATE PREPARE st;
  SET @s = CONCAT('INSERT INTO `', db, '`.QuantityList (SID,DID,DataFormat,THRLL,THRL,THRH,THRHH) VALUES ',
    '(''AA-BB'',''01-02-03-04'',2001,-9,-6,6,9),(''AA-BB'',''01-02-03-07'',5003,5,10,30,35)');
  PREPARE st FROM @s; EXECUTE st; DEALLOCATE PREPARE st;
  SET @s = CONCAT('DELETE FROM `', db, '`.Status');
  PREPARE st FROM @s; EXECUTE st; DEALLOCATE PREPARE st;
  SET @s = CONCAT('INSERT INTO `', db, '`.Status (DeviceID,SiteID,Quantity,AlertType,Status,`Interval`,Coef,LowLow,Low,High,HighHigh,`Count`,LastUpdateDateTime,`Max`,`Min`,Average) VALUES ',
    '(16909060,43707,2001,1,2,''1 hour'',0.01,-9,-6,6,9,12,UTC_TIMESTAMP() - INTERVAL 1 HOUR,7.2,-3.1,1.4),',
    '(16909060,43707,2001,1,0,''1 hour'',0.01,-9,-6,6,9,12,UTC_TIMESTAMP(),4.8,-2.5,1.1)');
  PREPARE st FROM @s; EXECUTE st; DEALLOCATE PREPARE st;
  SET @s = CONCAT('DELETE FROM `', db, '`.Alert');
  PREPARE st FROM @s; EXECUTE st; DEALLOCATE PREPARE st;
  SET @s = CONCAT('INSERT INTO `', db, '`.Alert (DeviceID,SiteID,Quantity,AlertType,Status,`Interval`,Coef,LowLow,Low,High,HighHigh,LastUpdateDateTime,Activated) VALUES ',
    '(16909060,43707,2001,1,2,''1 hour'',0.01,-9,-6,6,9,UTC_TIMESTAMP(),1)');
  PREPARE st FROM @s; EXECUTE st; DEALLOCATE PREPARE st;
  SET @s = CONCAT('DELETE FROM `', db, '`.AlertGen');
  PREPARE st FROM @s; EXECUTE st; DEALLOCATE PREPARE st;
  SET @s = CONCAT('INSERT INTO `', db, '`.AlertGen (Activated,AlertType,AlertStatus,AlertInterval,SiteID1,DeviceID1,Quantity1,Coef1,',
    'ALARM_HH_1,ALARM_LL_1,WARNING_HH_1,WARNING_LL_1,Email1,LastModifBy,LastModifDateTime) VALUES ',
    '(''1'',1,0,''1 hour'',''AA-BB'',''01-02-03-04'',''2001'',''0.01'',''9'',''-9'',''6'',''-6'',''admin@localhost'',''Admin'',''2026-01-01 00:00:00'')');
  PREPARE st FROM @s; EXECUTE st; DEALLOCATE PREPARE st;
  SET @s = CONCAT('DELETE FROM `', db, '`.AlertStatus');
  PREPARE st FROM @s; EXECUTE st; DEALLOCATE PREPARE st;
  SET @s = CONCAT('INSERT INTO `', db, '`.AlertStatus (idAlert,DeviceID,SiteID,Quantity,Status,AlertType,LastUpdateTime) VALUES ',
    '(1,16909060,43707,2001,2,1,UTC_TIMESTAMP() - INTERVAL 1 HOUR),(1,16909060,43707,2001,0,1,UTC_TIMESTAMP())');
  PREPARE st FROM @s; EXECUTE st; DEALLOCATE PREPARE st;
END//
CREATE OR REPLACE PROCEDURE brimedex.demo_samples(db VARCHAR(64), tbl VARCHAR(64), base DOUBLE, amp DOUBLE, period DOUBLE)
BEGIN
  SET @s = CONCAT('CREATE DATABASE IF NOT EXISTS `', db, '`');
  PREPARE st FROM @s; EXECUTE st; DEALLOCATE PREPARE st;
  SET @s = CONCAT('CREATE TABLE IF NOT EXISTS `', db, '`.`', tbl, '` (`Time` DATETIME NOT NULL, `Value` INT NOT NULL, ',
    '`SeqNo` TINYINT UNSIGNED NOT NULL, `Optional` INT NOT NULL DEFAULT 0, KEY (`Time`))');
  PREPARE st FROM @s; EXECUTE st; DEALLOCATE PREPARE st;
  SET @s = CONCAT('DELETE FROM `', db, '`.`', tbl, '`');
  PREPARE st FROM @s; EXECUTE st; DEALLOCATE PREPARE st;
  SET @s = CONCAT('INSERT INTO `', db, '`.`', tbl, '` SELECT UTC_TIMESTAMP() - INTERVAL seq*300 SECOND, ',
    'ROUND(', base, ' + ', amp, '*SIN(seq/', period, ') + ', amp, '*0.1*SIN(seq*1.7)), (863 - seq) % 256, 0 ',
    'FROM seq_0_to_863 WHERE seq % 100 <> 37');
  PREPARE st FROM @s; EXECUTE st; DEALLOCATE PREPARE st;
END//
DELIMITER ;

CALL brimedex.demo_account('Admin');
CALL brimedex.demo_account('demo');
CALL brimedex.demo_samples('Data_AABB', 'Data.01020304.AABB.2001', 0, 500, 24);
CALL brimedex.demo_samples('Data_AABB', 'Data.01020304.AABB.2002', 100, 300, 36);
CALL brimedex.demo_samples('Data_AABB', 'Data.01020304.AABB.2003', -200, 50, 12);
CALL brimedex.demo_samples('Data_AABB', 'Data.01020304.AABB.3002', 18, 6, 288);
CALL brimedex.demo_samples('Data_AABB', 'Data.01020304.AABB.3003', 180, 4, 144);
CALL brimedex.demo_samples('Data_AABB', 'Data.01020305.AABB.1', 400, 300, 20);
CALL brimedex.demo_samples('Data_AABB', 'Data.01020307.AABB.5003', 2000, 800, 30);
CALL brimedex.demo_samples('Data_CCDD', 'Data.01020308.CCDD.2001', 0, 400, 40);
CALL brimedex.demo_samples('Data_CCDD', 'Data.01020308.CCDD.2002', 50, 250, 30);
DROP PROCEDURE brimedex.demo_account;
DROP PROCEDURE brimedex.demo_samples;
