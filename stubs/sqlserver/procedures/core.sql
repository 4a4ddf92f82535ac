-- Part of the SQL Server stand-in: the stored procedures of Core.Business's root entities (weak passwords, languages,
-- the rights of a company's service packages), written from their callers (Entities/Admin/WeakPassword.cs,
-- Entities/Language.cs, Entities/PackageServiceModule.cs via Per.GetPermissionOfCompany), and the columns and table
-- they and their callers need that no entity maps.

-- The failed logins in a row of a user: IUserLogin.TotalLoginFail, read from the user row that the web
-- application's IUserLogin.DoLogin returns (IUserLoginExtension.RequestLogin locks the login at 5). Core.Business's
-- User does not map it.
ALTER TABLE `Users` ADD `TotalLoginFail` INT NOT NULL DEFAULT 0;

-- The service packages a company has (no entity maps them): sp_PackageServiceModules_GetByCompanyId gives the
-- modules of every package of the company.
CREATE TABLE `Companies.PackageServices` (
    `CompanyId` INT NOT NULL,
    `PackageServiceId` INT NOT NULL,
    PRIMARY KEY (`CompanyId`, `PackageServiceId`)
);

DELIMITER $$

-- The ORDER BY of a procedure that sorts by a column its caller names (the procedures of every file here): that column
-- of pTable, after pAlias ('e.' or ''), in the direction pDir (DESC, else ASC), when the table has it; else pDefault.
CREATE FUNCTION `fn_StandIn_OrderBy`(pTable VARCHAR(128), pAlias VARCHAR(10), pColumn VARCHAR(128), pDir VARCHAR(10),
    pDefault VARCHAR(200)) RETURNS VARCHAR(200) READS SQL DATA
BEGIN
    IF EXISTS (SELECT 1 FROM information_schema.COLUMNS WHERE TABLE_SCHEMA = DATABASE()
               AND TABLE_NAME = pTable AND COLUMN_NAME = pColumn) THEN
        RETURN CONCAT(pAlias, '`', pColumn, '`', IF(UPPER(TRIM(pDir)) = 'DESC', ' DESC', ' ASC'));
    END IF;
    RETURN pDefault;
END$$

-- The modules (one right each) of every package the company has, one row per module (PackageServiceModule
-- .GetByCompanyId).
CREATE PROCEDURE `sp_PackageServiceModules_GetByCompanyId`(IN pCompanyId INT)
BEGIN
    SELECT m.*
    FROM `PackageServiceModules` m
    JOIN `Companies.PackageServices` cp ON cp.`PackageServiceId` = m.`PackageServiceId`
    WHERE cp.`CompanyId` = pCompanyId
    ORDER BY m.`PackageServiceModuleId`;
END$$

-- The languages (Language.GetLanguages), in their display order.
CREATE PROCEDURE `sp_Languages_GetData`()
BEGIN
    SELECT * FROM `Languages` ORDER BY `Stt`, `LanguageId`;
END$$

-- One page of weak passwords (WeakPassword.DataSource): those containing pName (all when it is empty), sorted by
-- pFieldOrder when it is a column of [Core.WeakPasswords] (in the direction pDir), by WeakPasswordId DESC otherwise;
-- pStart rows skipped, at most pLength read; Row numbers the rows in that order.
CREATE PROCEDURE `sp_Core_WeakPasswords_GetData`(IN pName VARCHAR(300), IN pStart INT, IN pLength INT,
    IN pFieldOrder VARCHAR(128), IN pDir VARCHAR(10))
BEGIN
    DECLARE orderBy VARCHAR(200) DEFAULT 'e.`WeakPasswordId` DESC';
    DECLARE skip INT DEFAULT GREATEST(IFNULL(pStart, 0), 0);
    SET orderBy = `fn_StandIn_OrderBy`('Core.WeakPasswords', 'e.', pFieldOrder, pDir, orderBy);
    SET @sql = CONCAT('SELECT e.*, ROW_NUMBER() OVER (ORDER BY ', orderBy, ') AS `Row` FROM `Core.WeakPasswords` e',
        ' WHERE IFNULL(?, '''') = '''' OR e.`Password` LIKE CONCAT(''%'', ?, ''%'')',
        ' ORDER BY ', orderBy, ' LIMIT ?, ?');
    PREPARE stmt FROM @sql;
    EXECUTE stmt USING pName, pName, skip, pLength;
    DEALLOCATE PREPARE stmt;
END$$

-- How many weak passwords contain pName (all when it is empty).
CREATE PROCEDURE `sp_CRM_Core_WeakPasswords_GetData_Count`(IN pName VARCHAR(300))
BEGIN
    SELECT COUNT(*) FROM `Core.WeakPasswords` e WHERE IFNULL(pName, '') = '' OR e.`Password` LIKE CONCAT('%', pName, '%');
END$$

DELIMITER ;
