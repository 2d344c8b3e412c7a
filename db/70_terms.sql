-- Purchase terms masters: payment terms, delivery terms, delivery modes and other terms (a supplier names one of each).
-- The code reads IsDeleted = 1 as a live row (its duplicate checks and the supplier checks keep rows "IsDeleted == true"),
-- so rows are created with IsDeleted = 1 and a delete sets IsDeleted = 0. Lists hold inactive rows too (Active turns them back on).
CREATE TABLE PaymentTermsMAS (
  Id INT AUTO_INCREMENT PRIMARY KEY,
  PaymentTermsCode VARCHAR(50),
  PaymentTermsDesc VARCHAR(200),
  NoofDays INT NOT NULL DEFAULT 0,
  PercentageOfAdvance DOUBLE NOT NULL DEFAULT 0,
  HospitalId INT NOT NULL DEFAULT 0,
  BranchId INT NOT NULL DEFAULT 0,
  EntityId INT NOT NULL DEFAULT 0,
  IsActive BIT(1) NOT NULL DEFAULT 1,
  IsDeleted BIT(1) NOT NULL DEFAULT 1,
  CreatedBy INT NOT NULL DEFAULT 0,
  CreatedAt DATETIME NOT NULL,
  ModifiedBy INT NOT NULL DEFAULT 0,
  ModifiedAt DATETIME NOT NULL
);

CREATE TABLE DeliveryTermsMAS (
  Id INT AUTO_INCREMENT PRIMARY KEY,
  DeliTermsCode VARCHAR(50),
  DeliTermsDesc VARCHAR(200),
  HospitalId INT NOT NULL DEFAULT 0,
  BranchId INT NOT NULL DEFAULT 0,
  EntityId INT NOT NULL DEFAULT 0,
  IsActive BIT(1) NOT NULL DEFAULT 1,
  IsDeleted BIT(1) NOT NULL DEFAULT 1,
  CreatedBy INT NOT NULL DEFAULT 0,
  CreatedAt DATETIME NOT NULL,
  ModifiedBy INT NOT NULL DEFAULT 0,
  ModifiedAt DATETIME NOT NULL
);

CREATE TABLE DeliveryModeMAS (
  Id INT AUTO_INCREMENT PRIMARY KEY,
  DeliveryModeCode VARCHAR(50),
  DeliveryModeDesc VARCHAR(200),
  HospitalId INT NOT NULL DEFAULT 0,
  BranchId INT NOT NULL DEFAULT 0,
  EntityId INT NOT NULL DEFAULT 0,
  IsActive BIT(1) NOT NULL DEFAULT 1,
  IsDeleted BIT(1) NOT NULL DEFAULT 1,
  CreatedBy INT NOT NULL DEFAULT 0,
  CreatedAt DATETIME NOT NULL,
  ModifiedBy INT NOT NULL DEFAULT 0,
  ModifiedAt DATETIME NOT NULL
);

CREATE TABLE OtherTermsMAS (
  Id INT AUTO_INCREMENT PRIMARY KEY,
  OtherTermCode VARCHAR(50),
  OtherTermDesc VARCHAR(200),
  HospitalId INT NOT NULL DEFAULT 0,
  BranchId INT NOT NULL DEFAULT 0,
  EntityId INT NOT NULL DEFAULT 0,
  IsActive BIT(1) NOT NULL DEFAULT 1,
  IsDeleted BIT(1) NOT NULL DEFAULT 1,
  CreatedBy INT NOT NULL DEFAULT 0,
  CreatedAt DATETIME NOT NULL,
  ModifiedBy INT NOT NULL DEFAULT 0,
  ModifiedAt DATETIME NOT NULL
);

DELIMITER //
-- PaymentTermsMAS
CREATE PROCEDURE CREATEPaymentTermsMAS(IN Id INT, IN PaymentTermsCode VARCHAR(50), IN PaymentTermsDesc VARCHAR(200), IN NoofDays INT, IN PercentageOfAdvance DOUBLE,
  IN ModifiedBy INT, IN ModifiedAt DATETIME, IN CreatedBy INT, IN CreatedAt DATETIME, IN HospitalId INT, IN BranchId INT, IN IsActive BIT(1), IN EntityId INT)
BEGIN
  INSERT INTO PaymentTermsMAS (PaymentTermsCode, PaymentTermsDesc, NoofDays, PercentageOfAdvance, HospitalId, BranchId, EntityId, IsActive, IsDeleted, CreatedBy, CreatedAt, ModifiedBy, ModifiedAt)
  VALUES (PaymentTermsCode, PaymentTermsDesc, IFNULL(NoofDays, 0), IFNULL(PercentageOfAdvance, 0), IFNULL(HospitalId, 0), IFNULL(BranchId, 0), IFNULL(EntityId, 0), IFNULL(IsActive, 1), 1,
          IFNULL(CreatedBy, 0), NOW(), IFNULL(ModifiedBy, 0), NOW());
  SELECT LAST_INSERT_ID();
END //

CREATE PROCEDURE UPDATEPaymentTermsMAS(IN Id INT, IN PaymentTermsCode VARCHAR(50), IN PaymentTermsDesc VARCHAR(200), IN NoofDays INT, IN PercentageOfAdvance DOUBLE,
  IN ModifiedBy INT, IN ModifiedAt DATETIME, IN CreatedBy INT, IN CreatedAt DATETIME, IN HospitalId INT, IN BranchId INT, IN IsActive BIT(1))
BEGIN
  UPDATE PaymentTermsMAS p
     SET p.PaymentTermsCode = PaymentTermsCode, p.PaymentTermsDesc = PaymentTermsDesc, p.NoofDays = IFNULL(NoofDays, 0), p.PercentageOfAdvance = IFNULL(PercentageOfAdvance, 0),
         p.HospitalId = IFNULL(HospitalId, p.HospitalId), p.BranchId = IFNULL(BranchId, p.BranchId), p.IsActive = IFNULL(IsActive, p.IsActive),
         p.ModifiedBy = IFNULL(ModifiedBy, p.ModifiedBy), p.ModifiedAt = NOW()
   WHERE p.Id = Id AND p.IsDeleted = 1;
  SELECT ROW_COUNT();
END //

CREATE PROCEDURE GETPaymentTermsMASByID(IN Id INT)
BEGIN
  SELECT p.Id, p.PaymentTermsCode, p.PaymentTermsDesc, p.NoofDays, p.PercentageOfAdvance, p.HospitalId, p.BranchId, p.EntityId, p.IsActive, p.IsDeleted, p.CreatedBy, p.CreatedAt, p.ModifiedBy, p.ModifiedAt
    FROM PaymentTermsMAS p WHERE p.Id = Id AND p.IsDeleted = 1;
END //

CREATE PROCEDURE ListPaymentTermsMAS()
BEGIN
  SELECT p.Id, p.PaymentTermsCode, p.PaymentTermsDesc, p.NoofDays, p.PercentageOfAdvance, p.HospitalId, p.BranchId, p.EntityId, p.IsActive, p.IsDeleted, p.CreatedBy, p.CreatedAt, p.ModifiedBy, p.ModifiedAt,
         ROW_NUMBER() OVER (ORDER BY p.Id) AS RowNumber
    FROM PaymentTermsMAS p WHERE p.IsDeleted = 1 ORDER BY p.Id;
END //

CREATE PROCEDURE DELETEPaymentTermsMASByID(IN Id INT)
BEGIN
  UPDATE PaymentTermsMAS p SET p.IsDeleted = 0 WHERE p.Id = Id AND p.IsDeleted = 1;
  SELECT ROW_COUNT();
END //

CREATE PROCEDURE ActivePaymentTermsMASByID(IN Id INT, IN Status BIT(1))
BEGIN
  UPDATE PaymentTermsMAS p SET p.IsActive = Status WHERE p.Id = Id AND p.IsDeleted = 1;
  SELECT ROW_COUNT();
END //

-- DeliveryTermsMAS
CREATE PROCEDURE CREATEDeliveryTermsMAS(IN Id INT, IN DeliTermsCode VARCHAR(50), IN DeliTermsDesc VARCHAR(200),
  IN ModifiedBy INT, IN ModifiedAt DATETIME, IN CreatedBy INT, IN CreatedAt DATETIME, IN HospitalId INT, IN BranchId INT, IN IsActive BIT(1), IN EntityId INT)
BEGIN
  INSERT INTO DeliveryTermsMAS (DeliTermsCode, DeliTermsDesc, HospitalId, BranchId, EntityId, IsActive, IsDeleted, CreatedBy, CreatedAt, ModifiedBy, ModifiedAt)
  VALUES (DeliTermsCode, DeliTermsDesc, IFNULL(HospitalId, 0), IFNULL(BranchId, 0), IFNULL(EntityId, 0), IFNULL(IsActive, 1), 1,
          IFNULL(CreatedBy, 0), NOW(), IFNULL(ModifiedBy, 0), NOW());
  SELECT LAST_INSERT_ID();
END //

CREATE PROCEDURE UPDATEDeliveryTermsMAS(IN Id INT, IN DeliTermsCode VARCHAR(50), IN DeliTermsDesc VARCHAR(200),
  IN ModifiedBy INT, IN ModifiedAt DATETIME, IN CreatedBy INT, IN CreatedAt DATETIME, IN HospitalId INT, IN BranchId INT, IN IsActive BIT(1))
BEGIN
  UPDATE DeliveryTermsMAS d
     SET d.DeliTermsCode = DeliTermsCode, d.DeliTermsDesc = DeliTermsDesc,
         d.HospitalId = IFNULL(HospitalId, d.HospitalId), d.BranchId = IFNULL(BranchId, d.BranchId), d.IsActive = IFNULL(IsActive, d.IsActive),
         d.ModifiedBy = IFNULL(ModifiedBy, d.ModifiedBy), d.ModifiedAt = NOW()
   WHERE d.Id = Id AND d.IsDeleted = 1;
  SELECT ROW_COUNT();
END //

CREATE PROCEDURE GETDeliveryTermsMASByID(IN Id INT)
BEGIN
  SELECT d.Id, d.DeliTermsCode, d.DeliTermsDesc, d.HospitalId, d.BranchId, d.EntityId, d.IsActive, d.IsDeleted, d.CreatedBy, d.CreatedAt, d.ModifiedBy, d.ModifiedAt
    FROM DeliveryTermsMAS d WHERE d.Id = Id AND d.IsDeleted = 1;
END //

CREATE PROCEDURE ListDeliveryTermsMAS()
BEGIN
  SELECT d.Id, d.DeliTermsCode, d.DeliTermsDesc, d.HospitalId, d.BranchId, d.EntityId, d.IsActive, d.IsDeleted, d.CreatedBy, d.CreatedAt, d.ModifiedBy, d.ModifiedAt,
         ROW_NUMBER() OVER (ORDER BY d.Id) AS RowNumber
    FROM DeliveryTermsMAS d WHERE d.IsDeleted = 1 ORDER BY d.Id;
END //

CREATE PROCEDURE DELETEDeliveryTermsMASByID(IN Id INT)
BEGIN
  UPDATE DeliveryTermsMAS d SET d.IsDeleted = 0 WHERE d.Id = Id AND d.IsDeleted = 1;
  SELECT ROW_COUNT();
END //

CREATE PROCEDURE ActiveDeliveryTermsMASByID(IN Id INT, IN Status BIT(1))
BEGIN
  UPDATE DeliveryTermsMAS d SET d.IsActive = Status WHERE d.Id = Id AND d.IsDeleted = 1;
  SELECT ROW_COUNT();
END //

-- DeliveryModeMAS
CREATE PROCEDURE CREATEDeliveryModeMAS(IN Id INT, IN DeliveryModeCode VARCHAR(50), IN DeliveryModeDesc VARCHAR(200),
  IN ModifiedBy INT, IN ModifiedAt DATETIME, IN CreatedBy INT, IN CreatedAt DATETIME, IN HospitalId INT, IN BranchId INT, IN IsActive BIT(1), IN EntityId INT)
BEGIN
  INSERT INTO DeliveryModeMAS (DeliveryModeCode, DeliveryModeDesc, HospitalId, BranchId, EntityId, IsActive, IsDeleted, CreatedBy, CreatedAt, ModifiedBy, ModifiedAt)
  VALUES (DeliveryModeCode, DeliveryModeDesc, IFNULL(HospitalId, 0), IFNULL(BranchId, 0), IFNULL(EntityId, 0), IFNULL(IsActive, 1), 1,
          IFNULL(CreatedBy, 0), NOW(), IFNULL(ModifiedBy, 0), NOW());
  SELECT LAST_INSERT_ID();
END //

CREATE PROCEDURE UPDATEDeliveryModeMAS(IN Id INT, IN DeliveryModeCode VARCHAR(50), IN DeliveryModeDesc VARCHAR(200),
  IN ModifiedBy INT, IN ModifiedAt DATETIME, IN CreatedBy INT, IN CreatedAt DATETIME, IN HospitalId INT, IN BranchId INT, IN IsActive BIT(1))
BEGIN
  UPDATE DeliveryModeMAS m
     SET m.DeliveryModeCode = DeliveryModeCode, m.DeliveryModeDesc = DeliveryModeDesc,
         m.HospitalId = IFNULL(HospitalId, m.HospitalId), m.BranchId = IFNULL(BranchId, m.BranchId), m.IsActive = IFNULL(IsActive, m.IsActive),
         m.ModifiedBy = IFNULL(ModifiedBy, m.ModifiedBy), m.ModifiedAt = NOW()
   WHERE m.Id = Id AND m.IsDeleted = 1;
  SELECT ROW_COUNT();
END //

CREATE PROCEDURE GETDeliveryModeMASByID(IN Id INT)
BEGIN
  SELECT m.Id, m.DeliveryModeCode, m.DeliveryModeDesc, m.HospitalId, m.BranchId, m.EntityId, m.IsActive, m.IsDeleted, m.CreatedBy, m.CreatedAt, m.ModifiedBy, m.ModifiedAt
    FROM DeliveryModeMAS m WHERE m.Id = Id AND m.IsDeleted = 1;
END //

CREATE PROCEDURE ListDeliveryModeMAS()
BEGIN
  SELECT m.Id, m.DeliveryModeCode, m.DeliveryModeDesc, m.HospitalId, m.BranchId, m.EntityId, m.IsActive, m.IsDeleted, m.CreatedBy, m.CreatedAt, m.ModifiedBy, m.ModifiedAt,
         ROW_NUMBER() OVER (ORDER BY m.Id) AS RowNumber
    FROM DeliveryModeMAS m WHERE m.IsDeleted = 1 ORDER BY m.Id;
END //

CREATE PROCEDURE DELETEDeliveryModeMASByID(IN Id INT)
BEGIN
  UPDATE DeliveryModeMAS m SET m.IsDeleted = 0 WHERE m.Id = Id AND m.IsDeleted = 1;
  SELECT ROW_COUNT();
END //

CREATE PROCEDURE ActiveDeliveryModeMASByID(IN Id INT, IN Status BIT(1))
BEGIN
  UPDATE DeliveryModeMAS m SET m.IsActive = Status WHERE m.Id = Id AND m.IsDeleted = 1;
  SELECT ROW_COUNT();
END //

-- OtherTermsMAS
CREATE PROCEDURE CREATEOtherTermsMAS(IN Id INT, IN OtherTermCode VARCHAR(50), IN OtherTermDesc VARCHAR(200),
  IN ModifiedBy INT, IN ModifiedAt DATETIME, IN CreatedBy INT, IN CreatedAt DATETIME, IN HospitalId INT, IN BranchId INT, IN IsActive BIT(1), IN EntityId INT)
BEGIN
  INSERT INTO OtherTermsMAS (OtherTermCode, OtherTermDesc, HospitalId, BranchId, EntityId, IsActive, IsDeleted, CreatedBy, CreatedAt, ModifiedBy, ModifiedAt)
  VALUES (OtherTermCode, OtherTermDesc, IFNULL(HospitalId, 0), IFNULL(BranchId, 0), IFNULL(EntityId, 0), IFNULL(IsActive, 1), 1,
          IFNULL(CreatedBy, 0), NOW(), IFNULL(ModifiedBy, 0), NOW());
  SELECT LAST_INSERT_ID();
END //

CREATE PROCEDURE UPDATEOtherTermsMAS(IN Id INT, IN OtherTermCode VARCHAR(50), IN OtherTermDesc VARCHAR(200),
  IN ModifiedBy INT, IN ModifiedAt DATETIME, IN CreatedBy INT, IN CreatedAt DATETIME, IN HospitalId INT, IN BranchId INT, IN IsActive BIT(1))
BEGIN
  UPDATE OtherTermsMAS o
     SET o.OtherTermCode = OtherTermCode, o.OtherTermDesc = OtherTermDesc,
         o.HospitalId = IFNULL(HospitalId, o.HospitalId), o.BranchId = IFNULL(BranchId, o.BranchId), o.IsActive = IFNULL(IsActive, o.IsActive),
         o.ModifiedBy = IFNULL(ModifiedBy, o.ModifiedBy), o.ModifiedAt = NOW()
   WHERE o.Id = Id AND o.IsDeleted = 1;
  SELECT ROW_COUNT();
END //

CREATE PROCEDURE GETOtherTermsMASByID(IN Id INT)
BEGIN
  SELECT o.Id, o.OtherTermCode, o.OtherTermDesc, o.HospitalId, o.BranchId, o.EntityId, o.IsActive, o.IsDeleted, o.CreatedBy, o.CreatedAt, o.ModifiedBy, o.ModifiedAt
    FROM OtherTermsMAS o WHERE o.Id = Id AND o.IsDeleted = 1;
END //

CREATE PROCEDURE ListOtherTermsMAS()
BEGIN
  SELECT o.Id, o.OtherTermCode, o.OtherTermDesc, o.HospitalId, o.BranchId, o.EntityId, o.IsActive, o.IsDeleted, o.CreatedBy, o.CreatedAt, o.ModifiedBy, o.ModifiedAt,
         ROW_NUMBER() OVER (ORDER BY o.Id) AS RowNumber
    FROM OtherTermsMAS o WHERE o.IsDeleted = 1 ORDER BY o.Id;
END //

CREATE PROCEDURE DELETEOtherTermsMASByID(IN Id INT)
BEGIN
  UPDATE OtherTermsMAS o SET o.IsDeleted = 0 WHERE o.Id = Id AND o.IsDeleted = 1;
  SELECT ROW_COUNT();
END //

CREATE PROCEDURE ActiveOtherTermsMASByID(IN Id INT, IN Status BIT(1))
BEGIN
  UPDATE OtherTermsMAS o SET o.IsActive = Status WHERE o.Id = Id AND o.IsDeleted = 1;
  SELECT ROW_COUNT();
END //

DELIMITER ;
