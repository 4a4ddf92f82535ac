-- Part of the SQL Server stand-in: the stored procedures of the outgoing messages (e-mails, SMS, push notifications), written from their callers in Core.Business (Entities/Send/Send.cs, FireBase.cs).

-- No entity of Core.Business maps a notification, its recipients or a user's mobile app (the app's login carries
-- its Firebase token, Core.Api.Drivers AppLogin.Request.TokenFirebase), yet sp_Send_FireBases_InsertFromNotifycations
-- reads them: these three tables are the least it needs.
CREATE TABLE `Notifications` (
    `NotificationId` INT NOT NULL AUTO_INCREMENT PRIMARY KEY,
    `CompanyId` INT NULL,
    `Title` LONGTEXT NULL,
    `Content` LONGTEXT NULL,
    `CreatedByUserId` INT NULL,
    `CreatedDate` DATETIME(3) NULL
);
CREATE TABLE `Notifications.Users` (
    `NotificationId` INT NOT NULL,
    `UserId` INT NOT NULL,
    PRIMARY KEY (`NotificationId`, `UserId`)
);
CREATE TABLE `Users.Mobiles` (
    `UserId` INT NOT NULL PRIMARY KEY,
    `TokenFireBase` LONGTEXT NULL,
    `LastLoginDate` DATETIME(3) NULL
);

DELIMITER $$

-- The messages of one queue table (its name as Core.Business maps it, e.g. [Send.Emails]) still to be sent: not
-- sent, not cancelled, due (no DateNeedSend or one that has come), the earliest due first.
CREATE PROCEDURE `sp_Send_GetData`(IN pTableName VARCHAR(128))
BEGIN
    DECLARE tableName VARCHAR(128) DEFAULT TRIM(BOTH ']' FROM TRIM(BOTH '[' FROM TRIM(pTableName)));
    IF EXISTS (SELECT 1 FROM information_schema.COLUMNS WHERE TABLE_SCHEMA = DATABASE() AND TABLE_NAME = tableName
               AND COLUMN_NAME = 'SendOk') THEN
        SET @sql = CONCAT('SELECT * FROM `', tableName, '` WHERE IFNULL(`SendOk`, 0) = 0 AND IFNULL(`Cancel`, 0) = 0',
            ' AND (`DateNeedSend` IS NULL OR `DateNeedSend` <= NOW()) ORDER BY IFNULL(`DateNeedSend`, `CreatedDate`)');
        PREPARE stmt FROM @sql;
        EXECUTE stmt;
        DEALLOCATE PREPARE stmt;
    END IF;
END$$

-- Queues a push notification (FireBase.Db.InsertFromNotifycations): one [Send.FireBases] row per recipient whose
-- mobile app has a Firebase token, due now, for the notification's company and with its title and content. A
-- recipient who has not logged in on the app for more than pDays days gets none (pDays 0: everyone gets one).
CREATE PROCEDURE `sp_Send_FireBases_InsertFromNotifycations`(IN pNotificationId INT, IN pDays INT)
BEGIN
    INSERT INTO `Send.FireBases` (`TokenFireBase`, `Title`, `Body`, `CompanyId`, `DateNeedSend`, `TotalSend`, `TotalFail`,
        `SendOk`, `Cancel`, `CreatedByUserId`, `ObjectId`, `ObjectType`, `CreatedDate`)
    SELECT m.`TokenFireBase`, n.`Title`, n.`Content`, n.`CompanyId`, NOW(), 0, 0, 0, 0, n.`CreatedByUserId`, 0, 0, NOW()
    FROM `Notifications` n
    JOIN `Notifications.Users` nu ON nu.`NotificationId` = n.`NotificationId`
    JOIN `Users.Mobiles` m ON m.`UserId` = nu.`UserId`
    WHERE n.`NotificationId` = pNotificationId
      AND IFNULL(m.`TokenFireBase`, '') <> ''
      AND (pDays <= 0 OR m.`LastLoginDate` >= NOW() - INTERVAL pDays DAY);
END$$

DELIMITER ;
