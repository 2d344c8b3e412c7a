-- Item classification: product types (item categories), their groups and sub groups, units and unit conversions,
-- pack sizes, generics, item configurations and their types.
-- The code reads IsDeleted = 1 as a live row (its duplicate checks, child checks and lists keep rows "IsDeleted == true"),
-- so rows are created with IsDeleted = 1 and a delete sets IsDeleted = 0.
CREATE TABLE ProductTypeMAS (
  Id INT AUTO_INCREMENT PRIMARY KEY,
  Code VARCHAR(50),
  Name VARCHAR(200) NOT NULL,
  Prefix VARCHAR(50),
  StartValue INT NOT NULL DEFAULT 0,
  CurrentValue INT NOT NULL DEFAULT 0,
  IsActive BIT(1) NOT NULL DEFAULT 1,
  IsDeleted BIT(1) NOT NULL DEFAULT 1,
  ModifiedBy INT NOT NULL DEFAULT 0,
  ModifiedAt DATETIME NOT NULL,
  CreatedBy INT NOT NULL DEFAULT 0,
  CreatedAt DATETIME NOT NULL,
  HospitalId INT NOT NULL DEFAULT 0,
  BranchId INT NOT NULL DEFAULT 0,
  EntityId INT NOT NULL DEFAULT 0,
  NoDuration BIT(1) NOT NULL DEFAULT 0
);

CREATE TABLE GroupMAS (
  Id INT AUTO_INCREMENT PRIMARY KEY,
  Name VARCHAR(200) NOT NULL,
  Code VARCHAR(50),
  ParentId INT NOT NULL,
  ModifiedBy INT NOT NULL DEFAULT 0,
  ModifiedAt DATETIME NOT NULL,
  CreatedBy INT NOT NULL DEFAULT 0,
  CreatedAt DATETIME NOT NULL,
  HospitalId INT NOT NULL DEFAULT 0,
  BranchId INT NOT NULL DEFAULT 0,
  IsActive BIT(1) NOT NULL DEFAULT 1,
  IsDeleted BIT(1) NOT NULL DEFAULT 1,
  EntityId INT NOT NULL DEFAULT 0
);

CREATE TABLE SubGroupMAS (
  Id INT AUTO_INCREMENT PRIMARY KEY,
  Name VARCHAR(200) NOT NULL,
  Code VARCHAR(50),
  GroupId INT NOT NULL,
  IsActive BIT(1) NOT NULL DEFAULT 1,
  IsDeleted BIT(1) NOT NULL DEFAULT 1,
  ModifiedBy INT NOT NULL DEFAULT 0,
  ModifiedAt DATETIME NOT NULL,
  CreatedBy INT NOT NULL DEFAULT 0,
  CreatedAt DATETIME NOT NULL,
  HospitalId INT NOT NULL DEFAULT 0,
  BranchId INT NOT NULL DEFAULT 0,
  EntityId INT NOT NULL DEFAULT 0
);

CREATE TABLE UnitMAS (
  Id INT AUTO_INCREMENT PRIMARY KEY,
  Code VARCHAR(50),
  Name VARCHAR(200) NOT NULL,
  ModifiedBy INT NOT NULL DEFAULT 0,
  ModifiedAt DATETIME NOT NULL,
  CreatedBy INT NOT NULL DEFAULT 0,
  CreatedAt DATETIME NOT NULL,
  HospitalId INT NOT NULL DEFAULT 0,
  BranchId INT NOT NULL DEFAULT 0,
  IsActive BIT(1) NOT NULL DEFAULT 1,
  IsDeleted BIT(1) NOT NULL DEFAULT 1,
  EntityId INT NOT NULL DEFAULT 0
);

CREATE TABLE UnitConversion (
  Id INT AUTO_INCREMENT PRIMARY KEY,
  Fromunit INT NOT NULL,
  Tounit INT NOT NULL,
  ConversionFactor DECIMAL(18,4) NOT NULL DEFAULT 0,
  description VARCHAR(500),
  HospitalId INT NOT NULL DEFAULT 0,
  IsDeleted BIT(1) NOT NULL DEFAULT 1,
  IsActive BIT(1) NOT NULL DEFAULT 1
);

CREATE TABLE PackSizeMAS (
  Id INT AUTO_INCREMENT PRIMARY KEY,
  Code VARCHAR(50),
  Name VARCHAR(200) NOT NULL,
  Qty DOUBLE NOT NULL DEFAULT 0,
  IsActive BIT(1) NOT NULL DEFAULT 1,
  IsDeleted BIT(1) NOT NULL DEFAULT 1,
  ModifiedBy INT NOT NULL DEFAULT 0,
  ModifiedAt DATETIME NOT NULL,
  CreatedBy INT NOT NULL DEFAULT 0,
  CreatedAt DATETIME NOT NULL,
  HospitalId INT NOT NULL DEFAULT 0,
  BranchId INT NOT NULL DEFAULT 0,
  EntityId INT NOT NULL DEFAULT 0
);

CREATE TABLE ItemGenericMAS (
  Id INT AUTO_INCREMENT PRIMARY KEY,
  GenericName VARCHAR(200) NOT NULL,
  GenericCode VARCHAR(50) NOT NULL,
  Remarks VARCHAR(500) NOT NULL,
  ModifiedBy INT NOT NULL DEFAULT 0,
  ModifiedAt DATETIME NOT NULL,
  CreatedBy INT NOT NULL DEFAULT 0,
  CreatedAt DATETIME NOT NULL,
  HospitalId INT NOT NULL,
  BranchId INT NOT NULL,
  IsActive BIT(1) NOT NULL DEFAULT 1,
  IsDeleted BIT(1) NOT NULL DEFAULT 1,
  EntityId INT NOT NULL DEFAULT 0
);

CREATE TABLE ItemConfigurationType (
  Id INT AUTO_INCREMENT PRIMARY KEY,
  Type VARCHAR(200) NOT NULL,
  IsDeleted BIT(1) NOT NULL DEFAULT 1
);
-- The types are fixed (no job creates them).
INSERT INTO ItemConfigurationType (Type) VALUES ('Strength'), ('Dosage Form'), ('Route');

CREATE TABLE ItemConfiguration (
  Id INT AUTO_INCREMENT PRIMARY KEY,
  ICTypeId INT NOT NULL,
  Name VARCHAR(200) NOT NULL,
  Description VARCHAR(500),
  IsActive BIT(1) NOT NULL DEFAULT 1,
  IsDeleted BIT(1) NOT NULL DEFAULT 1,
  CreatedBy INT NOT NULL DEFAULT 0,
  CreatedAt DATETIME NOT NULL,
  ModifiedBy INT NOT NULL DEFAULT 0,
  ModifiedAt DATETIME NOT NULL,
  HospitalId INT NOT NULL DEFAULT 0
);

DELIMITER //
-- Product types
CREATE PROCEDURE CREATEProductTypeMAS(IN Id INT, IN Code VARCHAR(50), IN Name VARCHAR(200), IN Prefix VARCHAR(50), IN StartValue INT,
  IN IsActive BIT(1), IN ModifiedBy INT, IN ModifiedAt DATETIME, IN CreatedBy INT, IN CreatedAt DATETIME, IN HospitalId INT, IN BranchId INT,
  IN EntityId INT, IN NoDuration BIT(1))
BEGIN
  INSERT INTO ProductTypeMAS (Code, Name, Prefix, StartValue, IsActive, ModifiedBy, ModifiedAt, CreatedBy, CreatedAt, HospitalId, BranchId, EntityId, NoDuration)
  VALUES (Code, Name, Prefix, IFNULL(StartValue, 0), IFNULL(IsActive, 1), IFNULL(ModifiedBy, 0), IFNULL(ModifiedAt, NOW()), IFNULL(CreatedBy, 0),
          IFNULL(CreatedAt, NOW()), IFNULL(HospitalId, 0), IFNULL(BranchId, 0), IFNULL(EntityId, 0), IFNULL(NoDuration, 0));
  SELECT LAST_INSERT_ID();
END //

CREATE PROCEDURE UPDATEProductTypeMAS(IN Id INT, IN Code VARCHAR(50), IN Name VARCHAR(200), IN Prefix VARCHAR(50), IN IsActive BIT(1),
  IN ModifiedBy INT, IN ModifiedAt DATETIME, IN CreatedBy INT, IN CreatedAt DATETIME, IN HospitalId INT, IN BranchId INT, IN NoDuration BIT(1))
BEGIN
  UPDATE ProductTypeMAS p
     SET p.Code = Code, p.Name = Name, p.Prefix = Prefix, p.IsActive = IFNULL(IsActive, p.IsActive), p.ModifiedBy = IFNULL(ModifiedBy, p.ModifiedBy),
         p.ModifiedAt = IFNULL(ModifiedAt, NOW()), p.HospitalId = IFNULL(HospitalId, p.HospitalId), p.BranchId = IFNULL(BranchId, p.BranchId),
         p.NoDuration = IFNULL(NoDuration, p.NoDuration)
   WHERE p.Id = Id AND p.IsDeleted = 1;
  SELECT ROW_COUNT();
END //

CREATE PROCEDURE GETProductTypeMASByID(IN Id INT)
BEGIN
  SELECT p.Id, p.Code, p.Name, p.Prefix, p.StartValue, p.CurrentValue, p.IsActive, p.IsDeleted, p.ModifiedBy, p.ModifiedAt, p.CreatedBy, p.CreatedAt,
         p.HospitalId, p.BranchId, p.EntityId, p.NoDuration
    FROM ProductTypeMAS p WHERE p.Id = Id AND p.IsDeleted = 1;
END //

-- The start value a new product type can take: the next after the highest in use.
CREATE PROCEDURE GetProductStartValue()
BEGIN
  SELECT IFNULL(MAX(p.StartValue), 0) + 1 AS StartValue FROM ProductTypeMAS p WHERE p.IsDeleted = 1;
END //

CREATE PROCEDURE ListProductTypeMAS()
BEGIN
  SELECT p.Id, p.Code, p.Name, p.Prefix, p.StartValue, p.CurrentValue, p.IsActive, p.IsDeleted, p.ModifiedBy, p.ModifiedAt, p.CreatedBy, p.CreatedAt,
         p.HospitalId, p.BranchId, p.EntityId, p.NoDuration
    FROM ProductTypeMAS p WHERE p.IsDeleted = 1 ORDER BY p.Id;
END //

CREATE PROCEDURE DELETEProductTypeMASByID(IN Id INT)
BEGIN
  UPDATE ProductTypeMAS p SET p.IsDeleted = 0 WHERE p.Id = Id AND p.IsDeleted = 1;
  SELECT ROW_COUNT();
END //

CREATE PROCEDURE ActiveProductTypeMASByID(IN Id INT, IN Status BIT(1))
BEGIN
  UPDATE ProductTypeMAS p SET p.IsActive = Status WHERE p.Id = Id AND p.IsDeleted = 1;
  SELECT ROW_COUNT();
END //

-- Groups (ParentId = the product type)
CREATE PROCEDURE CREATEGroupMAS(IN Id INT, IN Name VARCHAR(200), IN Code VARCHAR(50), IN ParentId INT, IN ModifiedBy INT, IN ModifiedAt DATETIME,
  IN CreatedBy INT, IN CreatedAt DATETIME, IN HospitalId INT, IN BranchId INT, IN IsActive BIT(1), IN EntityId INT)
BEGIN
  INSERT INTO GroupMAS (Name, Code, ParentId, ModifiedBy, ModifiedAt, CreatedBy, CreatedAt, HospitalId, BranchId, IsActive, EntityId)
  VALUES (Name, Code, ParentId, IFNULL(ModifiedBy, 0), IFNULL(ModifiedAt, NOW()), IFNULL(CreatedBy, 0), IFNULL(CreatedAt, NOW()),
          IFNULL(HospitalId, 0), IFNULL(BranchId, 0), IFNULL(IsActive, 1), IFNULL(EntityId, 0));
  SELECT LAST_INSERT_ID();
END //

CREATE PROCEDURE UPDATEGroupMAS(IN Id INT, IN Name VARCHAR(200), IN Code VARCHAR(50), IN ParentId INT, IN ModifiedBy INT, IN ModifiedAt DATETIME,
  IN CreatedBy INT, IN CreatedAt DATETIME, IN HospitalId INT, IN BranchId INT, IN IsActive BIT(1))
BEGIN
  UPDATE GroupMAS g
     SET g.Name = Name, g.Code = Code, g.ParentId = ParentId, g.ModifiedBy = IFNULL(ModifiedBy, g.ModifiedBy), g.ModifiedAt = IFNULL(ModifiedAt, NOW()),
         g.HospitalId = IFNULL(HospitalId, g.HospitalId), g.BranchId = IFNULL(BranchId, g.BranchId), g.IsActive = IFNULL(IsActive, g.IsActive)
   WHERE g.Id = Id AND g.IsDeleted = 1;
  SELECT ROW_COUNT();
END //

CREATE PROCEDURE GETGroupMASByID(IN Id INT)
BEGIN
  SELECT g.Id, g.Name, g.Code, g.ParentId, g.ModifiedBy, g.ModifiedAt, g.CreatedBy, g.CreatedAt, g.HospitalId, g.BranchId, g.IsActive, g.IsDeleted, g.EntityId
    FROM GroupMAS g WHERE g.Id = Id AND g.IsDeleted = 1;
END //

CREATE PROCEDURE ListGroupMAS()
BEGIN
  SELECT g.Id, g.Name, g.Code, g.ParentId, g.ModifiedBy, g.ModifiedAt, g.CreatedBy, g.CreatedAt, g.HospitalId, g.BranchId, g.IsActive, g.IsDeleted, g.EntityId
    FROM GroupMAS g WHERE g.IsDeleted = 1 ORDER BY g.Id;
END //

-- The groups of a product type created between two dates; PageSize 0 = all, PageNum counts from 1.
CREATE PROCEDURE ListGroupMASByProductTypeMAS(IN ID INT, IN StartDate DATETIME, IN EndDate DATETIME, IN PageNum INT, IN PageSize INT)
BEGIN
  SELECT t.* FROM (
    SELECT g.Id, g.Name, g.Code, g.ParentId, g.ModifiedBy, g.ModifiedAt, g.CreatedBy, g.CreatedAt, g.HospitalId, g.BranchId, g.IsActive, g.IsDeleted,
           g.EntityId, ROW_NUMBER() OVER (ORDER BY g.Id) AS RowNumber
      FROM GroupMAS g WHERE g.ParentId = ID AND g.IsDeleted = 1 AND g.CreatedAt BETWEEN StartDate AND EndDate) t
   WHERE IFNULL(PageSize, 0) = 0 OR t.RowNumber BETWEEN (PageNum - 1) * PageSize + 1 AND PageNum * PageSize
   ORDER BY t.Id;
END //

CREATE PROCEDURE DELETEGroupMASByID(IN Id INT)
BEGIN
  UPDATE GroupMAS g SET g.IsDeleted = 0 WHERE g.Id = Id AND g.IsDeleted = 1;
  SELECT ROW_COUNT();
END //

CREATE PROCEDURE ActiveGroupMASByID(IN Id INT, IN Status BIT(1))
BEGIN
  UPDATE GroupMAS g SET g.IsActive = Status WHERE g.Id = Id AND g.IsDeleted = 1;
  SELECT ROW_COUNT();
END //
-- Sub groups (GroupId = the group)
CREATE PROCEDURE CREATESubGroupMAS(IN Id INT, IN Name VARCHAR(200), IN Code VARCHAR(50), IN GroupId INT, IN IsActive BIT(1), IN ModifiedBy INT,
  IN ModifiedAt DATETIME, IN CreatedBy INT, IN CreatedAt DATETIME, IN HospitalId INT, IN BranchId INT, IN EntityId INT)
BEGIN
  INSERT INTO SubGroupMAS (Name, Code, GroupId, IsActive, ModifiedBy, ModifiedAt, CreatedBy, CreatedAt, HospitalId, BranchId, EntityId)
  VALUES (Name, Code, GroupId, IFNULL(IsActive, 1), IFNULL(ModifiedBy, 0), IFNULL(ModifiedAt, NOW()), IFNULL(CreatedBy, 0), IFNULL(CreatedAt, NOW()),
          IFNULL(HospitalId, 0), IFNULL(BranchId, 0), IFNULL(EntityId, 0));
  SELECT LAST_INSERT_ID();
END //

CREATE PROCEDURE UPDATESubGroupMAS(IN Id INT, IN Name VARCHAR(200), IN Code VARCHAR(50), IN GroupId INT, IN IsActive BIT(1), IN ModifiedBy INT,
  IN ModifiedAt DATETIME, IN CreatedBy INT, IN CreatedAt DATETIME, IN HospitalId INT, IN BranchId INT)
BEGIN
  UPDATE SubGroupMAS s
     SET s.Name = Name, s.Code = Code, s.GroupId = GroupId, s.IsActive = IFNULL(IsActive, s.IsActive), s.ModifiedBy = IFNULL(ModifiedBy, s.ModifiedBy),
         s.ModifiedAt = IFNULL(ModifiedAt, NOW()), s.HospitalId = IFNULL(HospitalId, s.HospitalId), s.BranchId = IFNULL(BranchId, s.BranchId)
   WHERE s.Id = Id AND s.IsDeleted = 1;
  SELECT ROW_COUNT();
END //

CREATE PROCEDURE GETSubGroupMASByID(IN Id INT)
BEGIN
  SELECT s.Id, s.Name, s.Code, s.GroupId, s.IsActive, s.IsDeleted, s.ModifiedBy, s.ModifiedAt, s.CreatedBy, s.CreatedAt, s.HospitalId, s.BranchId, s.EntityId
    FROM SubGroupMAS s WHERE s.Id = Id AND s.IsDeleted = 1;
END //

CREATE PROCEDURE ListSubGroupMAS()
BEGIN
  SELECT s.Id, s.Name, s.Code, s.GroupId, s.IsActive, s.IsDeleted, s.ModifiedBy, s.ModifiedAt, s.CreatedBy, s.CreatedAt, s.HospitalId, s.BranchId, s.EntityId,
         ROW_NUMBER() OVER (ORDER BY s.Id) AS RowNumber
    FROM SubGroupMAS s WHERE s.IsDeleted = 1 ORDER BY s.Id;
END //

-- The sub groups of a group created between two dates; PageSize 0 = all, PageNum counts from 1.
CREATE PROCEDURE ListSubGroupMASByGroupMAS(IN ID INT, IN StartDate DATETIME, IN EndDate DATETIME, IN PageNum INT, IN PageSize INT)
BEGIN
  SELECT t.* FROM (
    SELECT s.Id, s.Name, s.Code, s.GroupId, s.IsActive, s.IsDeleted, s.ModifiedBy, s.ModifiedAt, s.CreatedBy, s.CreatedAt, s.HospitalId, s.BranchId,
           s.EntityId, ROW_NUMBER() OVER (ORDER BY s.Id) AS RowNumber
      FROM SubGroupMAS s WHERE s.GroupId = ID AND s.IsDeleted = 1 AND s.CreatedAt BETWEEN StartDate AND EndDate) t
   WHERE IFNULL(PageSize, 0) = 0 OR t.RowNumber BETWEEN (PageNum - 1) * PageSize + 1 AND PageNum * PageSize
   ORDER BY t.Id;
END //

CREATE PROCEDURE DELETESubGroupMASByID(IN Id INT)
BEGIN
  UPDATE SubGroupMAS s SET s.IsDeleted = 0 WHERE s.Id = Id AND s.IsDeleted = 1;
  SELECT ROW_COUNT();
END //

CREATE PROCEDURE ActiveSubGroupMASByID(IN Id INT, IN Status BIT(1))
BEGIN
  UPDATE SubGroupMAS s SET s.IsActive = Status WHERE s.Id = Id AND s.IsDeleted = 1;
  SELECT ROW_COUNT();
END //

-- Units
CREATE PROCEDURE CREATEUnitMAS(IN Id INT, IN Code VARCHAR(50), IN Name VARCHAR(200), IN ModifiedBy INT, IN ModifiedAt DATETIME, IN CreatedBy INT,
  IN CreatedAt DATETIME, IN HospitalId INT, IN BranchId INT, IN IsActive BIT(1), IN EntityId INT)
BEGIN
  INSERT INTO UnitMAS (Code, Name, ModifiedBy, ModifiedAt, CreatedBy, CreatedAt, HospitalId, BranchId, IsActive, EntityId)
  VALUES (Code, Name, IFNULL(ModifiedBy, 0), IFNULL(ModifiedAt, NOW()), IFNULL(CreatedBy, 0), IFNULL(CreatedAt, NOW()), IFNULL(HospitalId, 0),
          IFNULL(BranchId, 0), IFNULL(IsActive, 1), IFNULL(EntityId, 0));
  SELECT LAST_INSERT_ID();
END //

CREATE PROCEDURE UPDATEUnitMAS(IN Id INT, IN Code VARCHAR(50), IN Name VARCHAR(200), IN ModifiedBy INT, IN ModifiedAt DATETIME, IN CreatedBy INT,
  IN CreatedAt DATETIME, IN HospitalId INT, IN BranchId INT, IN IsActive BIT(1))
BEGIN
  UPDATE UnitMAS u
     SET u.Code = Code, u.Name = Name, u.ModifiedBy = IFNULL(ModifiedBy, u.ModifiedBy), u.ModifiedAt = IFNULL(ModifiedAt, NOW()),
         u.HospitalId = IFNULL(HospitalId, u.HospitalId), u.BranchId = IFNULL(BranchId, u.BranchId), u.IsActive = IFNULL(IsActive, u.IsActive)
   WHERE u.Id = Id AND u.IsDeleted = 1;
  SELECT ROW_COUNT();
END //

CREATE PROCEDURE GETUnitMASByID(IN Id INT)
BEGIN
  SELECT u.Id, u.Code, u.Name, u.ModifiedBy, u.ModifiedAt, u.CreatedBy, u.CreatedAt, u.HospitalId, u.BranchId, u.IsActive, u.IsDeleted, u.EntityId
    FROM UnitMAS u WHERE u.Id = Id AND u.IsDeleted = 1;
END //

CREATE PROCEDURE ListUnitMAS()
BEGIN
  SELECT u.Id, u.Code, u.Name, u.ModifiedBy, u.ModifiedAt, u.CreatedBy, u.CreatedAt, u.HospitalId, u.BranchId, u.IsActive, u.IsDeleted, u.EntityId,
         ROW_NUMBER() OVER (ORDER BY u.Id) AS RowNumber
    FROM UnitMAS u WHERE u.IsDeleted = 1 ORDER BY u.Id;
END //

CREATE PROCEDURE DELETEUnitMASByID(IN Id INT)
BEGIN
  UPDATE UnitMAS u SET u.IsDeleted = 0 WHERE u.Id = Id AND u.IsDeleted = 1;
  SELECT ROW_COUNT();
END //

CREATE PROCEDURE ActiveUnitMASByID(IN Id INT, IN Status BIT(1))
BEGIN
  UPDATE UnitMAS u SET u.IsActive = Status WHERE u.Id = Id AND u.IsDeleted = 1;
  SELECT ROW_COUNT();
END //

-- Unit conversions (Fromunit, Tounit = units)
CREATE PROCEDURE CreateUnitConversion(IN Id INT, IN Fromunit INT, IN Tounit INT, IN ConversionFactor DECIMAL(18,4), IN description VARCHAR(500),
  IN HospitalId INT, IN IsDeleted BIT(1), IN IsActive BIT(1))
BEGIN
  INSERT INTO UnitConversion (Fromunit, Tounit, ConversionFactor, description, HospitalId, IsDeleted, IsActive)
  VALUES (Fromunit, Tounit, IFNULL(ConversionFactor, 0), description, IFNULL(HospitalId, 0), 1, IFNULL(IsActive, 1));
  SELECT LAST_INSERT_ID();
END //

CREATE PROCEDURE UpdateUnitConversion(IN Id INT, IN Fromunit INT, IN Tounit INT, IN ConversionFactor DECIMAL(18,4), IN description VARCHAR(500),
  IN HospitalId INT, IN IsDeleted BIT(1), IN IsActive BIT(1))
BEGIN
  UPDATE UnitConversion c
     SET c.Fromunit = Fromunit, c.Tounit = Tounit, c.ConversionFactor = IFNULL(ConversionFactor, c.ConversionFactor), c.description = description,
         c.HospitalId = IFNULL(HospitalId, c.HospitalId), c.IsActive = IFNULL(IsActive, c.IsActive)
   WHERE c.Id = Id AND c.IsDeleted = 1;
  SELECT ROW_COUNT();
END //

CREATE PROCEDURE GetUnitConversionById(IN Id INT)
BEGIN
  SELECT c.Id, c.Fromunit, c.Tounit, c.ConversionFactor, c.description, c.HospitalId, c.IsDeleted, c.IsActive
    FROM UnitConversion c WHERE c.Id = Id AND c.IsDeleted = 1;
END //

CREATE PROCEDURE ListUnitConversion()
BEGIN
  SELECT c.Id, c.Fromunit, c.Tounit, c.ConversionFactor, c.description, c.HospitalId, c.IsDeleted, c.IsActive
    FROM UnitConversion c WHERE c.IsDeleted = 1 ORDER BY c.Id;
END //

CREATE PROCEDURE DeleteUnitConversionByID(IN Id INT)
BEGIN
  UPDATE UnitConversion c SET c.IsDeleted = 0 WHERE c.Id = Id AND c.IsDeleted = 1;
  SELECT ROW_COUNT();
END //

CREATE PROCEDURE ActiveUnitConversionByID(IN Id INT, IN Status BIT(1))
BEGIN
  UPDATE UnitConversion c SET c.IsActive = Status WHERE c.Id = Id AND c.IsDeleted = 1;
  SELECT ROW_COUNT();
END //

-- Pack sizes
CREATE PROCEDURE CREATEPackSizeMAS(IN Id INT, IN Code VARCHAR(50), IN Name VARCHAR(200), IN Qty DOUBLE, IN IsActive BIT(1), IN ModifiedBy INT,
  IN ModifiedAt DATETIME, IN CreatedBy INT, IN CreatedAt DATETIME, IN HospitalId INT, IN BranchId INT, IN EntityId INT)
BEGIN
  INSERT INTO PackSizeMAS (Code, Name, Qty, IsActive, ModifiedBy, ModifiedAt, CreatedBy, CreatedAt, HospitalId, BranchId, EntityId)
  VALUES (Code, Name, IFNULL(Qty, 0), IFNULL(IsActive, 1), IFNULL(ModifiedBy, 0), IFNULL(ModifiedAt, NOW()), IFNULL(CreatedBy, 0), IFNULL(CreatedAt, NOW()),
          IFNULL(HospitalId, 0), IFNULL(BranchId, 0), IFNULL(EntityId, 0));
  SELECT LAST_INSERT_ID();
END //

CREATE PROCEDURE UPDATEPackSizeMAS(IN Id INT, IN Code VARCHAR(50), IN Name VARCHAR(200), IN Qty DOUBLE, IN IsActive BIT(1), IN ModifiedBy INT,
  IN ModifiedAt DATETIME, IN CreatedBy INT, IN CreatedAt DATETIME, IN HospitalId INT, IN BranchId INT)
BEGIN
  UPDATE PackSizeMAS k
     SET k.Code = Code, k.Name = Name, k.Qty = IFNULL(Qty, k.Qty), k.IsActive = IFNULL(IsActive, k.IsActive), k.ModifiedBy = IFNULL(ModifiedBy, k.ModifiedBy),
         k.ModifiedAt = IFNULL(ModifiedAt, NOW()), k.HospitalId = IFNULL(HospitalId, k.HospitalId), k.BranchId = IFNULL(BranchId, k.BranchId)
   WHERE k.Id = Id AND k.IsDeleted = 1;
  SELECT ROW_COUNT();
END //

CREATE PROCEDURE GETPackSizeMASByID(IN Id INT)
BEGIN
  SELECT k.Id, k.Code, k.Name, k.Qty, k.IsActive, k.IsDeleted, k.ModifiedBy, k.ModifiedAt, k.CreatedBy, k.CreatedAt, k.HospitalId, k.BranchId, k.EntityId
    FROM PackSizeMAS k WHERE k.Id = Id AND k.IsDeleted = 1;
END //

CREATE PROCEDURE ListPackSizeMAS()
BEGIN
  SELECT k.Id, k.Code, k.Name, k.Qty, k.IsActive, k.IsDeleted, k.ModifiedBy, k.ModifiedAt, k.CreatedBy, k.CreatedAt, k.HospitalId, k.BranchId, k.EntityId,
         ROW_NUMBER() OVER (ORDER BY k.Id) AS RowNumber
    FROM PackSizeMAS k WHERE k.IsDeleted = 1 ORDER BY k.Id;
END //

CREATE PROCEDURE DELETEPackSizeMASByID(IN Id INT)
BEGIN
  UPDATE PackSizeMAS k SET k.IsDeleted = 0 WHERE k.Id = Id AND k.IsDeleted = 1;
  SELECT ROW_COUNT();
END //

CREATE PROCEDURE ActivePackSizeMASByID(IN Id INT, IN Status BIT(1))
BEGIN
  UPDATE PackSizeMAS k SET k.IsActive = Status WHERE k.Id = Id AND k.IsDeleted = 1;
  SELECT ROW_COUNT();
END //

-- Generics
CREATE PROCEDURE CREATEItemGenericMAS(IN Id INT, IN GenericName VARCHAR(200), IN GenericCode VARCHAR(50), IN Remarks VARCHAR(500), IN ModifiedBy INT,
  IN ModifiedAt DATETIME, IN CreatedBy INT, IN CreatedAt DATETIME, IN HospitalId INT, IN BranchId INT, IN IsActive BIT(1), IN EntityId INT)
BEGIN
  INSERT INTO ItemGenericMAS (GenericName, GenericCode, Remarks, ModifiedBy, ModifiedAt, CreatedBy, CreatedAt, HospitalId, BranchId, IsActive, EntityId)
  VALUES (GenericName, GenericCode, Remarks, IFNULL(ModifiedBy, 0), IFNULL(ModifiedAt, NOW()), IFNULL(CreatedBy, 0), IFNULL(CreatedAt, NOW()),
          HospitalId, BranchId, IFNULL(IsActive, 1), IFNULL(EntityId, 0));
  SELECT LAST_INSERT_ID();
END //

CREATE PROCEDURE UPDATEItemGenericMAS(IN Id INT, IN GenericName VARCHAR(200), IN GenericCode VARCHAR(50), IN Remarks VARCHAR(500), IN ModifiedBy INT,
  IN ModifiedAt DATETIME, IN CreatedBy INT, IN CreatedAt DATETIME, IN HospitalId INT, IN BranchId INT, IN IsActive BIT(1))
BEGIN
  UPDATE ItemGenericMAS i
     SET i.GenericName = GenericName, i.GenericCode = GenericCode, i.Remarks = Remarks, i.ModifiedBy = IFNULL(ModifiedBy, i.ModifiedBy),
         i.ModifiedAt = IFNULL(ModifiedAt, NOW()), i.HospitalId = HospitalId, i.BranchId = BranchId, i.IsActive = IFNULL(IsActive, i.IsActive)
   WHERE i.Id = Id AND i.IsDeleted = 1;
  SELECT ROW_COUNT();
END //

CREATE PROCEDURE GETItemGenericMASByID(IN Id INT)
BEGIN
  SELECT i.Id, i.GenericName, i.GenericCode, i.Remarks, i.ModifiedBy, i.ModifiedAt, i.CreatedBy, i.CreatedAt, i.HospitalId, i.BranchId, i.IsActive,
         i.IsDeleted, i.EntityId
    FROM ItemGenericMAS i WHERE i.Id = Id AND i.IsDeleted = 1;
END //

CREATE PROCEDURE ListItemGenericMAS()
BEGIN
  SELECT i.Id, i.GenericName, i.GenericCode, i.Remarks, i.ModifiedBy, i.ModifiedAt, i.CreatedBy, i.CreatedAt, i.HospitalId, i.BranchId, i.IsActive,
         i.IsDeleted, i.EntityId
    FROM ItemGenericMAS i WHERE i.IsDeleted = 1 ORDER BY i.Id;
END //

CREATE PROCEDURE DELETEItemGenericMASByID(IN Id INT)
BEGIN
  UPDATE ItemGenericMAS i SET i.IsDeleted = 0 WHERE i.Id = Id AND i.IsDeleted = 1;
  SELECT ROW_COUNT();
END //

CREATE PROCEDURE ActiveItemGenericMASByID(IN Id INT, IN Status BIT(1))
BEGIN
  UPDATE ItemGenericMAS i SET i.IsActive = Status WHERE i.Id = Id AND i.IsDeleted = 1;
  SELECT ROW_COUNT();
END //

-- Item configurations (ICTypeId = the configuration type)
CREATE PROCEDURE ListItemConfigurationType()
BEGIN
  SELECT t.Id, t.Type, t.IsDeleted FROM ItemConfigurationType t WHERE t.IsDeleted = 1 ORDER BY t.Id;
END //

CREATE PROCEDURE CreateItemConfiguration(IN Id INT, IN ICTypeId INT, IN Name VARCHAR(200), IN Description VARCHAR(500), IN CreatedAt DATETIME,
  IN CreatedBy INT, IN HospitalId INT)
BEGIN
  INSERT INTO ItemConfiguration (ICTypeId, Name, Description, CreatedAt, CreatedBy, ModifiedAt, ModifiedBy, HospitalId)
  VALUES (ICTypeId, Name, Description, IFNULL(CreatedAt, NOW()), IFNULL(CreatedBy, 0), IFNULL(CreatedAt, NOW()), IFNULL(CreatedBy, 0), IFNULL(HospitalId, 0));
  SELECT LAST_INSERT_ID();
END //

CREATE PROCEDURE UpdateItemConfiguration(IN Id INT, IN ICTypeId INT, IN Name VARCHAR(200), IN Description VARCHAR(500), IN ModifiedAt DATETIME,
  IN ModifiedBy INT, IN HospitalId INT)
BEGIN
  UPDATE ItemConfiguration c
     SET c.ICTypeId = ICTypeId, c.Name = Name, c.Description = Description, c.ModifiedAt = IFNULL(ModifiedAt, NOW()),
         c.ModifiedBy = IFNULL(ModifiedBy, c.ModifiedBy), c.HospitalId = IFNULL(HospitalId, c.HospitalId)
   WHERE c.Id = Id AND c.IsDeleted = 1;
  SELECT ROW_COUNT();
END //

CREATE PROCEDURE GetItemConfigurationById(IN Id INT)
BEGIN
  SELECT c.Id, c.ICTypeId, c.Name, c.Description, c.IsActive, c.IsDeleted, c.HospitalId FROM ItemConfiguration c WHERE c.Id = Id AND c.IsDeleted = 1;
END //

CREATE PROCEDURE ListItemConfiguration()
BEGIN
  SELECT c.Id, c.ICTypeId, c.Name, c.Description, c.IsActive, c.IsDeleted, c.HospitalId FROM ItemConfiguration c WHERE c.IsDeleted = 1 ORDER BY c.Id;
END //

CREATE PROCEDURE DeleteItemConfigurationByID(IN Id INT)
BEGIN
  UPDATE ItemConfiguration c SET c.IsDeleted = 0 WHERE c.Id = Id AND c.IsDeleted = 1;
  SELECT ROW_COUNT();
END //

CREATE PROCEDURE ActiveItemConfigurationByID(IN Id INT, IN Status BIT(1))
BEGIN
  UPDATE ItemConfiguration c SET c.IsActive = Status WHERE c.Id = Id AND c.IsDeleted = 1;
  SELECT ROW_COUNT();
END //
DELIMITER ;
