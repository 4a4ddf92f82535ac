-- Part of the SQL Server stand-in: the stored procedures of CRM (partners), written from their callers in Core.Business (Entities/CRM/Partner.Db.cs, Partner_DataSource.cs, Partner.Api.cs, BasePartner.cs).
DELIMITER $$

-- The partners that meet the filters of Partner.DataSource, into the temporary table `tmp_CRM_Partners_Found`:
-- GetData and GetData_Count share it, so the total counts the rows that are paged. A name is looked for in the
-- name, code and phone; a user (with a type, 0 = any) through [CRM.Partners.Users]; 0 and NULL filter nothing;
-- activated = 1 keeps the activated partners only.
CREATE PROCEDURE `sp_CRM_Partners_Find`(IN pCompanyId INT, IN pName VARCHAR(300), IN pUserId INT, IN pPartnerUserType TINYINT,
    IN pSourceId INT, IN pGroupId INT, IN pTypeId INT, IN pIsCustomer TINYINT, IN pIsSupplier TINYINT, IN pNationalityId INT,
    IN pQualityAgreementId INT, IN pEnterpriseSizeId INT, IN pActivated TINYINT)
BEGIN
    DROP TEMPORARY TABLE IF EXISTS `tmp_CRM_Partners_Found`;
    CREATE TEMPORARY TABLE `tmp_CRM_Partners_Found` (`PartnerId` INT PRIMARY KEY)
    SELECT e.`PartnerId`
    FROM `CRM.Partners` e
    WHERE (pCompanyId = 0 OR e.`CompanyId` = pCompanyId)
      AND (IFNULL(pName, '') = '' OR e.`Name` LIKE CONCAT('%', pName, '%') OR e.`Code` LIKE CONCAT('%', pName, '%')
           OR e.`Phone` LIKE CONCAT('%', pName, '%'))
      AND (pUserId = 0 OR EXISTS (SELECT 1 FROM `CRM.Partners.Users` pu WHERE pu.`PartnerId` = e.`PartnerId`
           AND pu.`UserId` = pUserId AND (pPartnerUserType = 0 OR pu.`PartnerUserType` = pPartnerUserType)))
      AND (pSourceId = 0 OR e.`SourceId` = pSourceId)
      AND (pGroupId = 0 OR e.`GroupId` = pGroupId)
      AND (pTypeId = 0 OR e.`TypeId` = pTypeId)
      AND (pIsCustomer IS NULL OR e.`IsCustomer` = pIsCustomer)
      AND (pIsSupplier IS NULL OR e.`IsSupplier` = pIsSupplier)
      AND (pNationalityId = 0 OR e.`NationalityId` = pNationalityId)
      AND (pQualityAgreementId = 0 OR e.`QualityAgreementId` = pQualityAgreementId)
      AND (pEnterpriseSizeId = 0 OR e.`EnterpriseSizeId` = pEnterpriseSizeId)
      AND (pActivated = 0 OR e.`Activated` = 1);
END$$

-- One page of partners (Partner.Db.GetData): sorted by pFieldOrder when it is a column of [CRM.Partners] (in the
-- direction pDir), by PartnerId DESC otherwise; pStart rows skipped, at most pLength read. With the company's name,
-- the creator's and modifier's user names and the country's name in the language pLanguageId.
CREATE PROCEDURE `sp_CRM_Partners_GetData`(IN pCompanyId INT, IN pName VARCHAR(300), IN pUserId INT, IN pPartnerUserType TINYINT,
    IN pSourceId INT, IN pGroupId INT, IN pTypeId INT, IN pIsCustomer TINYINT, IN pIsSupplier TINYINT, IN pNationalityId INT,
    IN pLanguageId INT, IN pQualityAgreementId INT, IN pEnterpriseSizeId INT, IN pStart INT, IN pLength INT,
    IN pFieldOrder VARCHAR(128), IN pDir VARCHAR(10), IN pActivated TINYINT)
BEGIN
    DECLARE orderBy VARCHAR(200) DEFAULT 'e.`PartnerId` DESC';
    DECLARE skip INT DEFAULT GREATEST(IFNULL(pStart, 0), 0);
    CALL `sp_CRM_Partners_Find`(pCompanyId, pName, pUserId, pPartnerUserType, pSourceId, pGroupId, pTypeId, pIsCustomer,
        pIsSupplier, pNationalityId, pQualityAgreementId, pEnterpriseSizeId, pActivated);
    SET orderBy = `fn_StandIn_OrderBy`('CRM.Partners', 'e.', pFieldOrder, pDir, orderBy);
    SET @sql = CONCAT('SELECT e.*, co.`Name` AS `CompanyName2`, u1.`UserName` AS `CreatedByUserName`, u2.`UserName` AS `UpdatedByUserName`, nt.`NationName`',
        ' FROM `tmp_CRM_Partners_Found` f JOIN `CRM.Partners` e ON e.`PartnerId` = f.`PartnerId`',
        ' LEFT JOIN `Companies` co ON co.`CompanyId` = e.`CompanyId`',
        ' LEFT JOIN `Users` u1 ON u1.`UserId` = e.`CreatedByUserId`',
        ' LEFT JOIN `Users` u2 ON u2.`UserId` = e.`UpdatedByUserId`',
        ' LEFT JOIN `ST.Configs.Locations.Nationalities.Languages` nt ON nt.`NationalityId` = e.`NationalityId` AND nt.`LanguageId` = ?',
        ' ORDER BY ', orderBy, ' LIMIT ?, ?');
    PREPARE stmt FROM @sql;
    EXECUTE stmt USING pLanguageId, skip, pLength;
    DEALLOCATE PREPARE stmt;
    DROP TEMPORARY TABLE `tmp_CRM_Partners_Found`;
END$$

-- How many partners meet the filters of sp_CRM_Partners_GetData (Partner.Db.GetDataCount).
CREATE PROCEDURE `sp_CRM_Partners_GetData_Count`(IN pCompanyId INT, IN pName VARCHAR(300), IN pUserId INT, IN pPartnerUserType TINYINT,
    IN pSourceId INT, IN pGroupId INT, IN pTypeId INT, IN pIsCustomer TINYINT, IN pIsSupplier TINYINT, IN pNationalityId INT,
    IN pQualityAgreementId INT, IN pEnterpriseSizeId INT, IN pActivated TINYINT)
BEGIN
    CALL `sp_CRM_Partners_Find`(pCompanyId, pName, pUserId, pPartnerUserType, pSourceId, pGroupId, pTypeId, pIsCustomer,
        pIsSupplier, pNationalityId, pQualityAgreementId, pEnterpriseSizeId, pActivated);
    SELECT COUNT(*) FROM `tmp_CRM_Partners_Found`;
    DROP TEMPORARY TABLE `tmp_CRM_Partners_Found`;
END$$

-- One partner by its key (BasePartner.GetByKey), with the company's name and the creator's and modifier's user names.
CREATE PROCEDURE `sp_CRM_Partners_GetByPartnerId`(IN pPartnerId INT)
BEGIN
    SELECT e.*, co.`Name` AS `CompanyName2`, u1.`UserName` AS `CreatedByUserName`, u2.`UserName` AS `UpdatedByUserName`
    FROM `CRM.Partners` e
    LEFT JOIN `Companies` co ON co.`CompanyId` = e.`CompanyId`
    LEFT JOIN `Users` u1 ON u1.`UserId` = e.`CreatedByUserId`
    LEFT JOIN `Users` u2 ON u2.`UserId` = e.`UpdatedByUserId`
    WHERE e.`PartnerId` = pPartnerId;
END$$

-- The partners with this phone number, oldest first (Partner.Db.GetByPhone reads the first).
CREATE PROCEDURE `sp_CRM_Partners_GetByPhone`(IN pPhone VARCHAR(30))
BEGIN
    SELECT e.*, co.`Name` AS `CompanyName2`
    FROM `CRM.Partners` e
    LEFT JOIN `Companies` co ON co.`CompanyId` = e.`CompanyId`
    WHERE e.`Phone` = pPhone
    ORDER BY e.`PartnerId`;
END$$

-- The partner's information for the API (Partner.Api.PartnerInfo) by phone, oldest first, and by key. No mapped
-- table holds a partner's province, district or ward ids or a company code, so those columns are not given.
CREATE PROCEDURE `sp_CRM_Partners_Api_GetByPhone`(IN pPhone VARCHAR(30))
BEGIN
    SELECT e.`PartnerId`, e.`Name`, e.`Code`, e.`Address`, e.`Phone`, e.`Email`, e.`TaxCode`, e.`CompanyName`, e.`ContactName`,
        e.`Deputy`, e.`Anniversary`, e.`CompanyAddress`, co.`Name` AS `PartnerOfCompanyName`, e.`Summary_Total_Order`,
        e.`Summary_Total_Purchase_Money`, e.`Summary_Debt`, e.`Summary_Point`
    FROM `CRM.Partners` e
    LEFT JOIN `Companies` co ON co.`CompanyId` = e.`CompanyId`
    WHERE e.`Phone` = pPhone
    ORDER BY e.`PartnerId`;
END$$

CREATE PROCEDURE `sp_CRM_Partners_Api_GetByPartnerId`(IN pPartnerId INT)
BEGIN
    SELECT e.`PartnerId`, e.`Name`, e.`Code`, e.`Address`, e.`Phone`, e.`Email`, e.`TaxCode`, e.`CompanyName`, e.`ContactName`,
        e.`Deputy`, e.`Anniversary`, e.`CompanyAddress`, co.`Name` AS `PartnerOfCompanyName`, e.`Summary_Total_Order`,
        e.`Summary_Total_Purchase_Money`, e.`Summary_Debt`, e.`Summary_Point`
    FROM `CRM.Partners` e
    LEFT JOIN `Companies` co ON co.`CompanyId` = e.`CompanyId`
    WHERE e.`PartnerId` = pPartnerId;
END$$

-- How many partners the company has (Partner.Db.GetTotal), and how many it added on one day.
CREATE PROCEDURE `sp_CRM_Partners_GetTotal`(IN pCompanyId INT)
BEGIN
    SELECT COUNT(*) FROM `CRM.Partners` WHERE `CompanyId` = pCompanyId;
END$$

CREATE PROCEDURE `sp_CRM_Partners_GetTotalInDate`(IN pCompanyId INT, IN pDay INT, IN pMonth INT, IN pYear INT)
BEGIN
    SELECT COUNT(*) FROM `CRM.Partners`
    WHERE `CompanyId` = pCompanyId AND YEAR(`CreatedDate`) = pYear AND MONTH(`CreatedDate`) = pMonth AND DAY(`CreatedDate`) = pDay;
END$$

DELIMITER ;
