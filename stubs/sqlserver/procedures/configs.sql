-- Part of the SQL Server stand-in: the stored procedures of the ERP's master data (fabric and trim supplier quotes),
-- written from their callers in Core.Business (Entities/ERP/Configs/Fabric.cs, Trim.cs, TrimSupplier.cs), and the
-- columns the callers' SQL names that no entity maps.

-- Fabric.DataSourceForRelation joins the relations table on its FabricId and reads its FabricRelationId (the fabric
-- a relation row links and the fabric it is related to); the Relation entity maps only the supplier-quote side.
ALTER TABLE `ERP.Configs.Fabrics.Relations` ADD `FabricId` INT NULL, ADD `FabricRelationId` INT NULL;

DELIMITER $$

-- The fabric supplier quotes whose ids are in pIds (comma-joined, as FabricSupplierExcel.DataSourceNew
-- .GetEntitiesRelation passes FabricSupplierRelationIds), one row per price tier, with the columns of the Excel
-- export (DataSourceNew): the fabric's code and lookup names, the supplier, the country in language pLanguageId,
-- the other fee type and the tier's MOQ, prices, currencies, shipping type and unit.
CREATE PROCEDURE `sp_ERP_Configs_Fabrics_Suppliers_GetDataForReportRelation`(IN pIds LONGTEXT, IN pLanguageId INT)
BEGIN
    SELECT e.*, f.`Code` `FabricCode`, f.`Remark`, f.`IsActivate`, f.`Weight`, p.`Name` `PartnerName`, p.`Code` `PartnerCode`,
        nl.`NationName`, oft.`Name` `OtherFeeTypeName`, ko.`Name` `KindOfFabricName`, fws.`Name` `StructureName`,
        fwp.`Name` `WeaveParameterName`, fy.`Name` `FabricYarnName`, fyc.`Name` `FabricCompositionName`,
        h.`Name` `HandFeelName`, fu.`Name` `UnitName`, fc.`Name` `ColorName`, fd.`MOQFrom`, fd.`MOQTo`,
        fd.`SamplePrice`, fd.`BulkPrice`, fd.`ShippingType`, fd.`BulkCurrencyId`, fd.`SampleCurrencyId`,
        fd.`UnitId` `DetailUnitId`
    FROM `ERP.Configs.Fabrics.Suppliers` e
    INNER JOIN `ERP.Configs.Fabrics` f ON f.`FabricId` = e.`FabricId`
    INNER JOIN `ERP.Configs.Fabrics.Suppliers.Details` fd ON fd.`FabricSupplierId` = e.`FabricSupplierId`
    LEFT JOIN `CRM.Partners` p ON p.`PartnerId` = e.`PartnerId`
    LEFT JOIN `ST.Configs.Locations.Nationalities.Languages` nl ON nl.`NationalityId` = e.`NationalityId` AND nl.`LanguageId` = pLanguageId
    LEFT JOIN `ERP.Configs.Fabrics.OtherFeeTypes` oft ON oft.`OtherFeeTypeId` = e.`OtherFeeTypeId`
    LEFT JOIN `ERP.Configs.Fabrics.Kinds` ko ON ko.`KindOfFabricId` = f.`KindOfFabricId`
    LEFT JOIN `ERP.Configs.Fabrics.WeaveStructures` fws ON fws.`FabricStructureId` = f.`FabricStructureId`
    LEFT JOIN `ERP.Configs.Fabrics.WeaveParameters` fwp ON fwp.`WeaveParameterId` = f.`WeaveParameterId`
    LEFT JOIN `ERP.Configs.Fabrics.Yarns` fy ON fy.`FabricYarnId` = f.`FabricYarnId`
    LEFT JOIN `ERP.Configs.Fabrics.YarnCompositions` fyc ON fyc.`FabricCompositionId` = f.`FabricCompositionId`
    LEFT JOIN `ERP.Configs.Fabrics.HandFeels` h ON h.`HandFeelId` = f.`HandFeelId`
    LEFT JOIN `ERP.Configs.Units` fu ON fu.`UnitId` = f.`UnitId`
    LEFT JOIN `ERP.Configs.Fabrics.Colors` fc ON fc.`FabricColorId` = f.`FabricColorId`
    WHERE FIND_IN_SET(e.`FabricSupplierId`, REPLACE(IFNULL(pIds, ''), ' ', '')) > 0
    ORDER BY e.`FabricSupplierId`, fd.`Stt`, fd.`FabricSupplierDetailId`;
END$$

-- Removes the development links of one fabric supplier quote (FabricSupplierDevelopment.Db): the procedure
-- sp_ERP_Configs_Fabrics_Suppliers_Developments_DeleteByFabricSupplierId, under TSql's short form (70 characters).
CREATE PROCEDURE `sp_ERP_Configs_Fabrics_Suppliers_Developments_DeleteByF~13D34D1C`(IN pFabricSupplierId INT)
BEGIN
    DELETE FROM `ERP.Configs.Fabrics.Suppliers.Developments` WHERE `FabricSupplierId` = pFabricSupplierId;
END$$

-- Removes the development links of one trim supplier quote (Trim.TrimSupplierDevelopment.Db.DeleteByTrimSupplierId;
-- the name says fabric, the caller gives a trim supplier id): the procedure
-- sp_ERP_Configs_Trims_Suppliers_Developments_DeleteByFabricSupplierId, under TSql's short form (68 characters).
CREATE PROCEDURE `sp_ERP_Configs_Trims_Suppliers_Developments_DeleteByFab~533351A3`(IN pTrimSupplierId INT)
BEGIN
    DELETE FROM `ERP.Configs.Trims.Suppliers.Developments` WHERE `TrimSupplierId` = pTrimSupplierId;
END$$

-- The rows of the trim supplier report (TrimSupplierExcel.DataSource) into the temporary table
-- `tmp_ERP_Configs_Trims_Suppliers_Report` (quote and price tier ids), so GetDataForReport and its _Count share the
-- filters: the quotes of the company, one row per price tier (a quote without tiers once). A filter of 0 (or NULL)
-- filters nothing; pNumberOfExpiryDay > 0 keeps the quotes whose price expires within that many days (or has
-- expired); pIsAllCustomer = 1 keeps the quotes for all customers; pKeySearch is looked for in the trim name, the
-- supplier's trim code and the trim code. pLanguageId names the language of the country the report shows.
CREATE PROCEDURE `sp_ERP_Configs_Trims_Suppliers_FindForReport`(IN pCompanyId INT, IN pPartnerId INT, IN pCustomerId INT,
    IN pTrimId INT, IN pNationalityId INT, IN pNumberOfExpiryDay INT, IN pLeadTimeWithGreigeType TINYINT,
    IN pKindOfTrimId INT, IN pTypeOfTrimId INT, IN pTrimCompositionId INT, IN pColorId INT, IN pUnitId INT,
    IN pShippingType TINYINT, IN pIsAllCustomer TINYINT, IN pKeySearch VARCHAR(500))
BEGIN
    DROP TEMPORARY TABLE IF EXISTS `tmp_ERP_Configs_Trims_Suppliers_Report`;
    CREATE TEMPORARY TABLE `tmp_ERP_Configs_Trims_Suppliers_Report`
    SELECT e.`TrimSupplierId`, d.`TrimSupplierDetailId`
    FROM `ERP.Configs.Trims.Suppliers` e
    INNER JOIN `ERP.Configs.Trims` t ON t.`TrimId` = e.`TrimId`
    LEFT JOIN `ERP.Configs.Trims.Suppliers.Details` d ON d.`TrimSupplierId` = e.`TrimSupplierId`
    WHERE e.`CompanyId` = pCompanyId
      AND (IFNULL(pPartnerId, 0) = 0 OR e.`PartnerId` = pPartnerId)
      AND (IFNULL(pCustomerId, 0) = 0 OR e.`CustomerId` = pCustomerId)
      AND (IFNULL(pTrimId, 0) = 0 OR e.`TrimId` = pTrimId)
      AND (IFNULL(pNationalityId, 0) = 0 OR e.`NationalityId` = pNationalityId)
      AND (IFNULL(pNumberOfExpiryDay, 0) <= 0 OR e.`PriceExpiryDate` <= CURDATE() + INTERVAL pNumberOfExpiryDay DAY)
      AND (IFNULL(pLeadTimeWithGreigeType, 0) = 0 OR e.`LeadTimeWithGreigeType` = pLeadTimeWithGreigeType)
      AND (IFNULL(pKindOfTrimId, 0) = 0 OR t.`KindOfTrimId` = pKindOfTrimId)
      AND (IFNULL(pTypeOfTrimId, 0) = 0 OR t.`TypeOfTrimId` = pTypeOfTrimId)
      AND (IFNULL(pTrimCompositionId, 0) = 0 OR t.`TrimCompositionId` = pTrimCompositionId)
      AND (IFNULL(pColorId, 0) = 0 OR t.`ColorId` = pColorId)
      AND (IFNULL(pUnitId, 0) = 0 OR t.`UnitId` = pUnitId)
      AND (IFNULL(pShippingType, 0) = 0 OR d.`ShippingType` = pShippingType)
      AND (IFNULL(pIsAllCustomer, 0) = 0 OR e.`IsAllCustomer` = 1)
      AND (IFNULL(pKeySearch, '') = '' OR e.`Name` LIKE CONCAT('%', pKeySearch, '%')
           OR e.`TrimCodeBySupplier` LIKE CONCAT('%', pKeySearch, '%') OR t.`Code` LIKE CONCAT('%', pKeySearch, '%'));
END$$

-- One page of the trim supplier report: pStart rows skipped, at most pLength read, sorted by pFieldOrder (a column of
-- the trim supplier table, else the newest quote first) in the direction pDir. Each row is the quote with the trim's
-- code, lookup ids and names, dimensions and unit ids (the trim's UnitId, its LxWxH unit as DimensionId), the
-- supplier, the customer, the country in language pLanguageId, the other fee type and the tier's MOQ, unit, prices,
-- currencies and shipping type.
CREATE PROCEDURE `sp_ERP_Configs_Trims_Suppliers_GetDataForReport`(IN pCompanyId INT, IN pPartnerId INT, IN pCustomerId INT,
    IN pTrimId INT, IN pNationalityId INT, IN pLanguageId INT, IN pNumberOfExpiryDay INT, IN pLeadTimeWithGreigeType TINYINT,
    IN pKindOfTrimId INT, IN pTypeOfTrimId INT, IN pTrimCompositionId INT, IN pColorId INT, IN pUnitId INT,
    IN pShippingType TINYINT, IN pIsAllCustomer TINYINT, IN pKeySearch VARCHAR(500), IN pStart INT, IN pLength INT,
    IN pFieldOrder VARCHAR(128), IN pDir VARCHAR(10))
BEGIN
    DECLARE vOrder VARCHAR(200) DEFAULT 'e.`TrimSupplierId` DESC';
    CALL `sp_ERP_Configs_Trims_Suppliers_FindForReport`(pCompanyId, pPartnerId, pCustomerId, pTrimId, pNationalityId,
        pNumberOfExpiryDay, pLeadTimeWithGreigeType, pKindOfTrimId, pTypeOfTrimId, pTrimCompositionId, pColorId, pUnitId,
        pShippingType, pIsAllCustomer, pKeySearch);
    SET vOrder = `fn_StandIn_OrderBy`('ERP.Configs.Trims.Suppliers', 'e.', pFieldOrder, pDir, vOrder);
    SET @vStart = GREATEST(IFNULL(pStart, 0), 0), @vLength = GREATEST(IFNULL(pLength, 0), 0), @vLanguageId = pLanguageId;
    SET @vSql = CONCAT('SELECT e.*, t.`Code` `TrimCode`, t.`Code`, t.`KindOfTrimId`, t.`TypeOfTrimId`, t.`TrimCompositionId`,
            tk.`Name` `KindOfTrimName`, tt.`Name` `TypeOfTrimName`, tc.`Name` `TrimCompositionName`, t.`Length`, t.`Width`,
            t.`Height`, t.`Dimension`, t.`WeightFrom`, t.`WeightTo`, t.`Thickness`, t.`PhotoFirst`, t.`Photo`,
            t.`DescDetail`, t.`Remark`, cl.`Name` `ColorName`, t.`UnitId`, t.`LxWxHUnitId` `DimensionId`, t.`WeightUnitId`,
            t.`ThicknessUnitId`, p.`Name` `PartnerName`, p.`Code` `PartnerCode`, c.`Name` `CustomerName`, nl.`NationName`,
            oft.`Name` `OtherFeeTypeName`, d.`MOQFrom`, d.`MOQTo`, d.`UnitId` `DetailUnitId`, d.`SamplePrice`,
            d.`BulkPrice`, d.`BulkCurrencyId`, d.`SampleCurrencyId`, d.`ShippingType`
        FROM `tmp_ERP_Configs_Trims_Suppliers_Report` k
        INNER JOIN `ERP.Configs.Trims.Suppliers` e ON e.`TrimSupplierId` = k.`TrimSupplierId`
        INNER JOIN `ERP.Configs.Trims` t ON t.`TrimId` = e.`TrimId`
        LEFT JOIN `ERP.Configs.Trims.Suppliers.Details` d ON d.`TrimSupplierDetailId` = k.`TrimSupplierDetailId`
        LEFT JOIN `ERP.Configs.Trims.Kinds` tk ON tk.`KindOfTrimId` = t.`KindOfTrimId`
        LEFT JOIN `ERP.Configs.Trims.Types` tt ON tt.`TypeOfTrimId` = t.`TypeOfTrimId`
        LEFT JOIN `ERP.Configs.Trims.Compositions` tc ON tc.`TrimCompositionId` = t.`TrimCompositionId`
        LEFT JOIN `ERP.Configs.Colors` cl ON cl.`ColorId` = t.`ColorId`
        LEFT JOIN `CRM.Partners` p ON p.`PartnerId` = e.`PartnerId`
        LEFT JOIN `CRM.Partners` c ON c.`PartnerId` = e.`CustomerId`
        LEFT JOIN `ST.Configs.Locations.Nationalities.Languages` nl ON nl.`NationalityId` = e.`NationalityId` AND nl.`LanguageId` = ?
        LEFT JOIN `ERP.Configs.Fabrics.OtherFeeTypes` oft ON oft.`OtherFeeTypeId` = e.`OtherFeeTypeId`
        ORDER BY ', vOrder, ', d.`Stt`, k.`TrimSupplierDetailId` LIMIT ?, ?');
    PREPARE vPage FROM @vSql;
    EXECUTE vPage USING @vLanguageId, @vStart, @vLength;
    DEALLOCATE PREPARE vPage;
END$$

-- How many rows the trim supplier report has with the same filters (no paging, no sort).
CREATE PROCEDURE `sp_ERP_Configs_Trims_Suppliers_GetDataForReport_Count`(IN pCompanyId INT, IN pPartnerId INT,
    IN pCustomerId INT, IN pTrimId INT, IN pNationalityId INT, IN pLanguageId INT, IN pNumberOfExpiryDay INT,
    IN pLeadTimeWithGreigeType TINYINT, IN pKindOfTrimId INT, IN pTypeOfTrimId INT, IN pTrimCompositionId INT,
    IN pColorId INT, IN pUnitId INT, IN pShippingType TINYINT, IN pIsAllCustomer TINYINT, IN pKeySearch VARCHAR(500))
BEGIN
    CALL `sp_ERP_Configs_Trims_Suppliers_FindForReport`(pCompanyId, pPartnerId, pCustomerId, pTrimId, pNationalityId,
        pNumberOfExpiryDay, pLeadTimeWithGreigeType, pKindOfTrimId, pTypeOfTrimId, pTrimCompositionId, pColorId, pUnitId,
        pShippingType, pIsAllCustomer, pKeySearch);
    SELECT COUNT(*) FROM `tmp_ERP_Configs_Trims_Suppliers_Report`;
END$$

DELIMITER ;
