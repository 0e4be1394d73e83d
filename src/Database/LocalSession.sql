-- Local session database (SQL Server Compact file, kept by the stand-in in stubs/SqlServerCe as SQLite).
-- The build makes sensors_v3.sdf (default session) and sensors.sdf (template for Source > Local > New) from it.
-- Data_<DID>_<DataFormat> tables are created by the program on first use.
CREATE TABLE Info (DID nvarchar(11) NULL, TTL nvarchar(100) NULL, DES nvarchar(100) NULL, TYP nvarchar(100) NULL,
  PFil nvarchar(11) NULL, STT tinyint NULL, SID nvarchar(11) NULL, FirmVer tinyint NULL,
  M1 integer NULL, DOF1 float NULL, COF1 float NULL,
  M2 integer NULL, DOF2 float NULL, COF2 float NULL,
  M3 integer NULL, DOF3 float NULL, COF3 float NULL,
  M4 integer NULL, DOF4 float NULL, COF4 float NULL,
  M5 integer NULL, DOF5 float NULL, COF5 float NULL,
  M6 integer NULL, DOF6 float NULL, COF6 float NULL,
  M7 integer NULL, DOF7 float NULL, COF7 float NULL,
  M8 integer NULL, DOF8 float NULL, COF8 float NULL,
  M9 integer NULL, DOF9 float NULL, COF9 float NULL,
  M10 integer NULL, DOF10 float NULL, COF10 float NULL,
  Last_Update datetime NULL, idInfo int NULL);
CREATE TABLE TempCalib (DID nvarchar(11) NULL, Time datetime NULL, DataFormat int NULL, COF float NULL, DOF float NULL, SRC_DF int NULL);
CREATE TABLE Log (Error_Code nvarchar(100) NULL, Message ntext NULL, Minor_Err nvarchar(100) NULL, Source nvarchar(100) NULL,
  Inner_Exception ntext NULL, Command nvarchar(100) NULL, Err_Param nvarchar(100) NULL, Time datetime NULL);
CREATE TABLE Data (SiteID smallint NULL, DeviceID int NULL, SeqNo tinyint NULL, Time datetime NULL, DataFormat int NULL, Value int NULL);
