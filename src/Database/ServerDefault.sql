-- Server settings the program's statements need (UTC times; no ONLY_FULL_GROUP_BY), and the default database
-- the connection string names, holding the unqualified `Data` table.
SET GLOBAL time_zone = '+00:00';
SET GLOBAL sql_mode = 'STRICT_TRANS_TABLES,ERROR_FOR_DIVISION_BY_ZERO,NO_AUTO_CREATE_USER,NO_ENGINE_SUBSTITUTION';
CREATE DATABASE IF NOT EXISTS `brimedex`;
USE `brimedex`;
CREATE TABLE IF NOT EXISTS `Data` (
  `SiteID` INT UNSIGNED NOT NULL, `DeviceID` INT UNSIGNED NOT NULL, `SeqNo` TINYINT UNSIGNED NOT NULL,
  `Time` DATETIME NOT NULL, `DataFormat` INT UNSIGNED NOT NULL, `Value` INT NOT NULL,
  KEY (`DeviceID`,`DataFormat`,`Time`));
-- One database per site, Data_<SID hex without dash>, with one table per device and data format:
--   CREATE TABLE `Data.<DID hex>.<SID hex>.<DataFormat>` (`Time` DATETIME NOT NULL, `Value` INT NOT NULL,
--     `SeqNo` TINYINT UNSIGNED NOT NULL, `Optional` INT NOT NULL DEFAULT 0, KEY (`Time`));
