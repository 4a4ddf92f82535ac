-- Part of the SQL Server stand-in: the stored procedures of cutting dockets, written from their callers in Core.Business
-- (Entities/ERP/CuttingDockets/CuttingDocket.ForState.cs).

DELIMITER $$

-- CuttingDocket.ForState.Get(companyId, wt, userId): how many of a company's cutting dockets stand in each state (a row a
-- state that has any, columns State and Total), counting only dockets of orders of the work type p_WorkType (every work
-- type when 0) and only dockets the user p_UserId took part in, as creator, sender to the technical team, receiver or
-- sender back to the merchandiser (every docket when 0).
CREATE PROCEDURE `sp_ERP_CuttingDocket_CountState_1`(IN p_CompanyId INT, IN p_WorkType INT, IN p_UserId INT)
BEGIN
    SELECT cd.`State` AS `State`, COUNT(*) AS `Total`
    FROM `ERP.CuttingDocket` cd
    LEFT JOIN `ERP.PurchaseOrders` po ON po.`PurchaseOrderId` = cd.`PurchaseOrderId`
    WHERE cd.`CompanyId` = p_CompanyId
        AND (IFNULL(p_WorkType, 0) = 0 OR po.`WorkType` = p_WorkType)
        AND (IFNULL(p_UserId, 0) = 0
            OR p_UserId IN (cd.`CreatedByUserId`, cd.`SentTechnicalBy`, cd.`TechnicalReceivedBy`, cd.`SentMerBy`))
    GROUP BY cd.`State`
    ORDER BY cd.`State`;
END$$

DELIMITER ;
