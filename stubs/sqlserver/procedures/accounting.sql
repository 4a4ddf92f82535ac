-- Part of the SQL Server stand-in: the stored procedures of accounting (the chart of accounts, currencies), written
-- from their callers in Core.Business (Entities/Acc/Account.cs, Entities/Acc/Currency.cs).

DELIMITER $$

-- Account.Db.GetData (Account.Tree, Account.DataSource): a company's chart of accounts.
CREATE PROCEDURE `sp_Acc_Accounts_GetData`(IN p_CompanyId INT)
BEGIN
    SELECT * FROM `Acc.Accounts` WHERE `CompanyId` = p_CompanyId ORDER BY `Code`, `AccountId`;
END$$

-- Account.Db.GetByObiect: the account kept for an object (its type and id).
CREATE PROCEDURE `sp_Acc_Accounts_GetDataByObject`(IN p_ObjectType INT, IN p_ObjectId INT)
BEGIN
    SELECT * FROM `Acc.Accounts` WHERE `ObjectType` = p_ObjectType AND `ObjectId` = p_ObjectId ORDER BY `AccountId`;
END$$

-- Account.Db.GetByObjectTypes: a company's accounts of the object types p_ObjectTypes ("1,4"), whose code, name or
-- alias holds p_Keyword (all when empty), of the last level or not as p_MarkLastLevel says (either when null).
CREATE PROCEDURE `sp_Acc_Accounts_GetByObjectTypes`(IN p_CompanyId INT, IN p_ObjectTypes VARCHAR(4000),
    IN p_Keyword VARCHAR(4000), IN p_MarkLastLevel TINYINT(1))
BEGIN
    SELECT * FROM `Acc.Accounts`
    WHERE `CompanyId` = p_CompanyId AND FIND_IN_SET(`ObjectType`, REPLACE(p_ObjectTypes, ' ', '')) > 0
        AND (p_Keyword IS NULL OR p_Keyword = '' OR `Code` LIKE CONCAT('%', p_Keyword, '%')
            OR `Name` LIKE CONCAT('%', p_Keyword, '%') OR `Alias` LIKE CONCAT('%', p_Keyword, '%'))
        AND (p_MarkLastLevel IS NULL OR `MarkLastLevel` = p_MarkLastLevel)
    ORDER BY `Code`, `AccountId`;
END$$

-- Account.AcountIdInParent.Get: the account and every account under it, at any depth.
CREATE PROCEDURE `sp_Acc_Accounts_SelectAccountIdInParent`(IN p_AccountId INT)
BEGIN
    WITH RECURSIVE tree AS (
        SELECT `AccountId` FROM `Acc.Accounts` WHERE `AccountId` = p_AccountId
        UNION
        SELECT a.`AccountId` FROM `Acc.Accounts` a JOIN tree t ON a.`ParentAccountId` = t.`AccountId`
    )
    SELECT `AccountId` FROM tree ORDER BY `AccountId`;
END$$

-- Currency.DataSource.GetEntities: one page of the currencies whose name holds p_Name (all when empty), sorted by
-- p_FieldOrder (a column of the table, else the newest first) in the direction p_Dir.
CREATE PROCEDURE `sp_Acc_Currencies_GetData`(IN p_Name VARCHAR(4000), IN p_Start INT, IN p_Length INT,
    IN p_FieldOrder VARCHAR(128), IN p_Dir VARCHAR(10))
BEGIN
    DECLARE v_Order VARCHAR(200) DEFAULT '`CurrencyId` DESC';
    SET v_Order = `fn_StandIn_OrderBy`('Acc.Currencies', '', p_FieldOrder, p_Dir, v_Order);
    SET @sql = CONCAT('SELECT * FROM `Acc.Currencies` WHERE (? IS NULL OR ? = '''' OR `Name` LIKE CONCAT(''%'', ?, ''%''))',
        ' ORDER BY ', v_Order, ' LIMIT ?, ?');
    SET @name = p_Name, @start = GREATEST(IFNULL(p_Start, 0), 0), @length = IFNULL(p_Length, 2147483647);
    PREPARE statement FROM @sql;
    EXECUTE statement USING @name, @name, @name, @start, @length;
    DEALLOCATE PREPARE statement;
END$$

-- Currency.DataSource.GetTotal: how many currencies the same name filter selects.
CREATE PROCEDURE `sp_Acc_Currencies_GetData_Count`(IN p_Name VARCHAR(4000))
BEGIN
    SELECT COUNT(*) FROM `Acc.Currencies` WHERE p_Name IS NULL OR p_Name = '' OR `Name` LIKE CONCAT('%', p_Name, '%');
END$$

DELIMITER ;
