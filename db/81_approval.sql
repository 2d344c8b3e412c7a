-- Authorisation levels (AuthorizeMAS: who approves which document type, at which level, between which amounts)
-- and the approvals given on a transaction (EntityTransactionApproval: one row an approver's answer at a level).
CREATE TABLE AuthorizeMAS (
  Id INT AUTO_INCREMENT PRIMARY KEY,
  DocType VARCHAR(500) NULL,
  Category INT NOT NULL DEFAULT 0,
  `Condition` VARCHAR(500) NULL,
  Condition1 VARCHAR(500) NULL,
  MinAmount DECIMAL(18,2) NOT NULL DEFAULT 0,
  MaxAmount DECIMAL(18,2) NOT NULL DEFAULT 0,
  RoleId INT NOT NULL DEFAULT 0,
  Level INT NOT NULL DEFAULT 0,
  SLA INT NOT NULL DEFAULT 0,
  SLAType VARCHAR(500) NULL,
  CreatedBy INT NOT NULL DEFAULT 0,
  CreatedAt DATETIME NOT NULL DEFAULT '0001-01-01',
  ModifiedBy INT NOT NULL DEFAULT 0,
  ModifiedAt DATETIME NOT NULL DEFAULT '0001-01-01',
  HospitalId INT NOT NULL DEFAULT 0,
  BranchId INT NOT NULL DEFAULT 0,
  IsActive BIT(1) NOT NULL DEFAULT 1
);

CREATE TABLE EntityTransactionApproval (
  ID INT AUTO_INCREMENT PRIMARY KEY,
  EntityID INT NOT NULL DEFAULT 0,
  TransactionID BIGINT NOT NULL DEFAULT 0,
  ApproverID INT NOT NULL DEFAULT 0,
  DateOfApproval INT NOT NULL DEFAULT 0,
  ApprovalStatus VARCHAR(500) NULL,
  ApprovalLevel SMALLINT NOT NULL DEFAULT 0,
  CreatedBy INT NOT NULL DEFAULT 0,
  CreatedAt DATETIME NOT NULL DEFAULT '0001-01-01',
  ModifiedBy INT NOT NULL DEFAULT 0,
  ModifiedAt DATETIME NOT NULL DEFAULT '0001-01-01'
);

DELIMITER //
CREATE PROCEDURE CREATEAuthorizeMAS(IN Id INT, IN DocType VARCHAR(500), IN Category INT, IN `Condition` VARCHAR(500), IN Condition1 VARCHAR(500), IN MinAmount DECIMAL(18,2), IN MaxAmount DECIMAL(18,2), IN RoleId INT, IN Level INT, IN SLA INT, IN SLAType VARCHAR(500), IN CreatedBy INT, IN CreatedAt DATETIME, IN ModifiedBy INT, IN ModifiedAt DATETIME, IN HospitalId INT, IN BranchId INT, IN IsActive BIT(1))
BEGIN
  INSERT INTO AuthorizeMAS (DocType, Category, `Condition`, Condition1, MinAmount, MaxAmount, RoleId, Level, SLA, SLAType, CreatedBy, CreatedAt, ModifiedBy, ModifiedAt, HospitalId, BranchId, IsActive)
  VALUES (DocType, IFNULL(Category, 0), `Condition`, Condition1, IFNULL(MinAmount, 0), IFNULL(MaxAmount, 0), IFNULL(RoleId, 0), IFNULL(Level, 0), IFNULL(SLA, 0), SLAType, IFNULL(CreatedBy, 0), NOW(), IFNULL(ModifiedBy, 0), NOW(), IFNULL(HospitalId, 0), IFNULL(BranchId, 0), IFNULL(IsActive, 0));
  SELECT LAST_INSERT_ID();
END //

CREATE PROCEDURE UPDATEAuthorizeMAS(IN Id INT, IN DocType VARCHAR(500), IN Category INT, IN `Condition` VARCHAR(500), IN Condition1 VARCHAR(500), IN MinAmount DECIMAL(18,2), IN MaxAmount DECIMAL(18,2), IN RoleId INT, IN Level INT, IN SLA INT, IN SLAType VARCHAR(500), IN CreatedBy INT, IN CreatedAt DATETIME, IN ModifiedBy INT, IN ModifiedAt DATETIME, IN HospitalId INT, IN BranchId INT, IN IsActive BIT(1))
BEGIN
  UPDATE AuthorizeMAS a
     SET a.DocType = DocType,
         a.Category = IFNULL(Category, a.Category),
         a.`Condition` = `Condition`,
         a.Condition1 = Condition1,
         a.MinAmount = IFNULL(MinAmount, a.MinAmount),
         a.MaxAmount = IFNULL(MaxAmount, a.MaxAmount),
         a.RoleId = IFNULL(RoleId, a.RoleId),
         a.Level = IFNULL(Level, a.Level),
         a.SLA = IFNULL(SLA, a.SLA),
         a.SLAType = SLAType,
         a.ModifiedBy = IFNULL(ModifiedBy, a.ModifiedBy),
         a.ModifiedAt = NOW(),
         a.HospitalId = IFNULL(HospitalId, a.HospitalId),
         a.BranchId = IFNULL(BranchId, a.BranchId),
         a.IsActive = IFNULL(IsActive, a.IsActive)
   WHERE a.Id = Id;
  SELECT ROW_COUNT();
END //

CREATE PROCEDURE GETAuthorizeMASByID(IN Id INT)
BEGIN
  SELECT a.Id, a.DocType, a.Category, a.`Condition`, a.Condition1, a.MinAmount, a.MaxAmount, a.RoleId, a.Level, a.SLA, a.SLAType, a.CreatedBy, a.CreatedAt, a.ModifiedBy, a.ModifiedAt, a.HospitalId, a.BranchId, a.IsActive FROM AuthorizeMAS a WHERE a.Id = Id AND a.IsActive = 1;
END //

CREATE PROCEDURE ListAuthorizeMAS()
BEGIN
  SELECT a.Id, a.DocType, a.Category, a.`Condition`, a.Condition1, a.MinAmount, a.MaxAmount, a.RoleId, a.Level, a.SLA, a.SLAType, a.CreatedBy, a.CreatedAt, a.ModifiedBy, a.ModifiedAt, a.HospitalId, a.BranchId, a.IsActive FROM AuthorizeMAS a WHERE a.IsActive = 1 ORDER BY a.DocType, a.Level, a.Id;
END //

CREATE PROCEDURE DELETEAuthorizeMASByID(IN Id INT)
BEGIN
  UPDATE AuthorizeMAS a SET a.IsActive = 0, a.ModifiedAt = NOW() WHERE a.Id = Id AND a.IsActive = 1;
  SELECT ROW_COUNT();
END //

CREATE PROCEDURE CREATEEntityTransactionApproval(IN ID INT, IN EntityID INT, IN TransactionID BIGINT, IN ApproverID INT, IN DateOfApproval INT, IN ApprovalStatus VARCHAR(500), IN ApprovalLevel SMALLINT, IN CreatedBy INT, IN CreatedAt DATETIME, IN ModifiedBy INT, IN ModifiedAt DATETIME)
BEGIN
  INSERT INTO EntityTransactionApproval (EntityID, TransactionID, ApproverID, DateOfApproval, ApprovalStatus, ApprovalLevel, CreatedBy, CreatedAt, ModifiedBy, ModifiedAt)
  VALUES (IFNULL(EntityID, 0), IFNULL(TransactionID, 0), IFNULL(ApproverID, 0), IFNULL(DateOfApproval, 0), ApprovalStatus, IFNULL(ApprovalLevel, 0), IFNULL(CreatedBy, 0), NOW(), IFNULL(ModifiedBy, 0), NOW());
  SELECT LAST_INSERT_ID();
END //

CREATE PROCEDURE UPDATEEntityTransactionApproval(IN ID INT, IN EntityID INT, IN TransactionID BIGINT, IN ApproverID INT, IN DateOfApproval INT, IN ApprovalStatus VARCHAR(500), IN ApprovalLevel SMALLINT, IN CreatedBy INT, IN CreatedAt DATETIME, IN ModifiedBy INT, IN ModifiedAt DATETIME)
BEGIN
  UPDATE EntityTransactionApproval e
     SET e.EntityID = IFNULL(EntityID, e.EntityID),
         e.TransactionID = IFNULL(TransactionID, e.TransactionID),
         e.ApproverID = IFNULL(ApproverID, e.ApproverID),
         e.DateOfApproval = IFNULL(DateOfApproval, e.DateOfApproval),
         e.ApprovalStatus = ApprovalStatus,
         e.ApprovalLevel = IFNULL(ApprovalLevel, e.ApprovalLevel),
         e.ModifiedBy = IFNULL(ModifiedBy, e.ModifiedBy),
         e.ModifiedAt = NOW()
   WHERE e.ID = ID;
  SELECT ROW_COUNT();
END //

CREATE PROCEDURE GETEntityTransactionApprovalByID(IN Id INT)
BEGIN
  SELECT e.ID, e.EntityID, e.TransactionID, e.ApproverID, e.DateOfApproval, e.ApprovalStatus, e.ApprovalLevel, e.CreatedBy, e.CreatedAt, e.ModifiedBy, e.ModifiedAt FROM EntityTransactionApproval e WHERE e.ID = Id;
END //

CREATE PROCEDURE ListEntityTransactionApproval()
BEGIN
  SELECT e.ID, e.EntityID, e.TransactionID, e.ApproverID, e.DateOfApproval, e.ApprovalStatus, e.ApprovalLevel, e.CreatedBy, e.CreatedAt, e.ModifiedBy, e.ModifiedAt FROM EntityTransactionApproval e ORDER BY e.ID;
END //

CREATE PROCEDURE DELETEEntityTransactionApprovalByID(IN Id INT)
BEGIN
  DELETE FROM EntityTransactionApproval WHERE EntityTransactionApproval.ID = Id;
  SELECT ROW_COUNT();
END //
DELIMITER ;
