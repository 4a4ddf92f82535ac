-- Part of the SQL Server stand-in: the stored procedures of orders and styles (Entities/ERP/PO), written from their
-- callers, and the columns their given SQL names that no entity maps.

-- Style.ForReference.Query reads PantoneOfSupplier and SentPurDate of a style fabric's lab dips (its ViewLabdip);
-- Style.LabDip and Fabric.LabdipForBoard map the other columns of the table.
ALTER TABLE `ERP.PurchaseOrders.Styles.Fabrics.LabDips`
    ADD COLUMN `PantoneOfSupplier` LONGTEXT NULL,
    ADD COLUMN `SentPurDate` DATETIME(3) NULL;

DELIMITER $$

-- Style.Online.Db.UpdateUnInspectByPurchaseOrderId: the un-inspect flag of every style of the order.
CREATE PROCEDURE `sp_ERP_PurchaseOrders_Styles_UpdateUnInspectByPurchaseOrderId`(IN `pPurchaseOrderId` INT, IN `pUnInspect` TINYINT(1))
BEGIN
    UPDATE `ERP.PurchaseOrders.Styles` s SET s.`UnInspect` = `pUnInspect` WHERE s.`PurchaseOrderId` = `pPurchaseOrderId`;
END$$

-- Style.Online.Db.UpdateUnInspectAndReceivedDateOfBoardByPurchaseOrderId: the flag of every style of the order, and
-- on the order's board rows the flag and the date they were received (now). The name is TSql's short form of
-- sp_ERP_PurchaseOrders_Styles_UpdateUnInspectAndReceivedDateOfBoardByPurchaseOrderId (83 characters).
CREATE PROCEDURE `sp_ERP_PurchaseOrders_Styles_UpdateUnInspectAndReceived~749BAFA7`(IN `pPurchaseOrderId` INT, IN `pUnInspect` TINYINT(1))
BEGIN
    UPDATE `ERP.PurchaseOrders.Styles` s SET s.`UnInspect` = `pUnInspect` WHERE s.`PurchaseOrderId` = `pPurchaseOrderId`;
    UPDATE `ERP.PurchaseOrders.Styles.BoardOnlines` b SET b.`UnInspect` = `pUnInspect`, b.`ReceivedDate` = NOW(3)
        WHERE b.`PurchaseOrderId` = `pPurchaseOrderId`;
END$$

DELIMITER ;
