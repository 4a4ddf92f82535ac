-- Part of the SQL Server stand-in: the stored procedures of the ERP's object timelines, written from their caller in
-- Core.Business (Entities/ERP/Timeline.cs, Timeline.Db.Get).
DELIMITER $$

-- The latest pTop entries of one object's timeline (company, object id and type), newest first; a pTimelineId above
-- 0 gives the entries before that one (the next page of an already shown timeline).
CREATE PROCEDURE `sp_ERP_Timelines_GetTop`(IN pCompanyId INT, IN pObjectId INT, IN pObjectType TINYINT, IN pTop INT,
    IN pTimelineId INT)
BEGIN
    SELECT e.*
    FROM `ERP.Timelines` e
    WHERE e.`CompanyId` = pCompanyId AND e.`ObjectId` = pObjectId AND e.`ObjectType` = pObjectType
      AND (IFNULL(pTimelineId, 0) <= 0 OR e.`TimelineId` < pTimelineId)
    ORDER BY e.`TimelineId` DESC
    LIMIT pTop;
END$$

DELIMITER ;
