-- Part of the SQL Server stand-in: the stored procedures of the fabric and trim inspection jobs (none so far), written from their callers, and the columns their given SQL names that no entity maps.

-- An appearance test's measures of its roll, summed into the lot by FabricInspectionLot.ItemSummary.Update
-- (NetM, ActualQuantity, TotalDefectMajor, QuantityMajor, AvgDefectMajor); no mapping of the table carries them.
-- The table's name is over 64 characters: this is TSql's short form of it.
ALTER TABLE `ERP.IPO.Fabrics.Masters.Groups.InspectionRequests.Appea~67ED3024`
    ADD COLUMN IF NOT EXISTS `NetM` DECIMAL(24, 6) NULL,
    ADD COLUMN IF NOT EXISTS `ActualQuantity` DECIMAL(24, 6) NULL,
    ADD COLUMN IF NOT EXISTS `TotalDefectMajor` INT NULL,
    ADD COLUMN IF NOT EXISTS `QuantityMajor` DECIMAL(24, 6) NULL,
    ADD COLUMN IF NOT EXISTS `AvgDefectMajor` DECIMAL(24, 6) NULL;

-- A fabric master group's "L/D code_option", LDCode + '_' + LDShadeband (null when either is), which
-- ForFabricStockin.Query selects and searches as a column of the group table; no mapping carries it.
ALTER TABLE `ERP.IPO.Fabrics.Masters.Groups`
    ADD COLUMN IF NOT EXISTS `LDCodeOption` LONGTEXT AS (CONCAT(`LDCode`, '_', `LDShadeband`)) VIRTUAL;
