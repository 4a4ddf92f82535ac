-- Part of the SQL Server stand-in: the keys of the mockups' tables as the ERP has them, where the tables generated from
-- Core.Business's mappings differ.

-- [ERP.MockupTreatmentSummaries] is mapped by MockupTreatment.Summary (and its Entity, ForPOFabric, ForProcess), whose
-- identity is MockupTreatmentSummaryId, and by MockupTreatment.Costing, a read model that keeps the identity
-- MockupTreatmentId of BaseMockupTreatment; the generated table joins both into one key, which no insert can fill.
-- A summary row is keyed by its own identity; MockupTreatmentId only names the mockup treatment it was made from.
ALTER TABLE `ERP.MockupTreatmentSummaries` DROP PRIMARY KEY, MODIFY `MockupTreatmentId` INT NULL,
    MODIFY `MockupTreatmentSummaryId` INT NOT NULL AUTO_INCREMENT PRIMARY KEY;
