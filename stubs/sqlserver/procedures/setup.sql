-- Part of the SQL Server stand-in: the stored procedures of a company's set-up (links, document numbers), written
-- from their callers in Core.Business (Entities/Link.cs, Entities/Identity.cs).

-- Identity.Db.Get keys a counter by company, module, day and entity value; no entity maps the day, so the column is
-- added here.
ALTER TABLE `Core.Indentities` ADD `Date` DATE NULL;

DELIMITER $$

-- Link.DataSource.GetEntities: one page of a company's links, whose name holds p_Name (all when empty), sorted by
-- p_FieldOrder (a column of the table, else the newest first) in the direction p_Dir.
CREATE PROCEDURE `sp_Core_Links_GetData`(IN p_CompanyId INT, IN p_Name VARCHAR(4000), IN p_Start INT, IN p_Length INT,
    IN p_FieldOrder VARCHAR(128), IN p_Dir VARCHAR(10))
BEGIN
    DECLARE v_Order VARCHAR(200) DEFAULT '`LinkId` DESC';
    SET v_Order = `fn_StandIn_OrderBy`('Core.Links', '', p_FieldOrder, p_Dir, v_Order);
    SET @sql = CONCAT('SELECT * FROM `Core.Links` WHERE `CompanyId` = ? AND (? IS NULL OR ? = '''' OR `Name` LIKE CONCAT(''%'', ?, ''%''))',
        ' ORDER BY ', v_Order, ' LIMIT ?, ?');
    SET @companyId = p_CompanyId, @name = p_Name, @start = GREATEST(IFNULL(p_Start, 0), 0), @length = IFNULL(p_Length, 2147483647);
    PREPARE statement FROM @sql;
    EXECUTE statement USING @companyId, @name, @name, @name, @start, @length;
    DEALLOCATE PREPARE statement;
END$$

-- Link.DataSource.GetTotal: how many links the same filter selects.
CREATE PROCEDURE `sp_Core_Links_GetData_Count`(IN p_CompanyId INT, IN p_Name VARCHAR(4000))
BEGIN
    SELECT COUNT(*) FROM `Core.Links`
    WHERE `CompanyId` = p_CompanyId AND (p_Name IS NULL OR p_Name = '' OR `Name` LIKE CONCAT('%', p_Name, '%'));
END$$

-- Identity.Db.Get (GetCode, GetIdentityNumber): the counter of a company's module on a day for an entity value as it
-- stands (no row when it has none yet), and the number it hands out taken: the counter goes one up, or starts at 1.
CREATE PROCEDURE `sp_Core_Indentities_Get_2`(IN p_CompanyId INT, IN p_EntityType INT, IN p_Date DATETIME,
    IN p_EntityValue VARCHAR(4000))
BEGIN
    DECLARE v_IdentityId INT DEFAULT NULL;
    SELECT `IdentityId` INTO v_IdentityId FROM `Core.Indentities`
    WHERE `CompanyId` = p_CompanyId AND `EntityType` = p_EntityType AND `Date` = DATE(p_Date)
        AND IFNULL(`EntityValue`, '') = IFNULL(p_EntityValue, '')
    LIMIT 1 FOR UPDATE;
    SELECT * FROM `Core.Indentities` WHERE `IdentityId` = v_IdentityId;
    IF v_IdentityId IS NULL THEN
        INSERT INTO `Core.Indentities` (`CompanyId`, `EntityType`, `CurrentValue`, `EntityValue`, `Date`)
        VALUES (p_CompanyId, p_EntityType, 1, p_EntityValue, DATE(p_Date));
    ELSE
        UPDATE `Core.Indentities` SET `CurrentValue` = `CurrentValue` + 1 WHERE `IdentityId` = v_IdentityId;
    END IF;
END$$

DELIMITER ;
