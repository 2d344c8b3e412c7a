-- Rate contracts: a supplier's agreed rates for a store (RateContract), one row an item (RateContractMappingMAP, RefId = the contract).
-- IsDeleted = 1 is a live row (GetItemsBySupplierAndStoreId keeps contracts with "IsDeleted == true"); a delete sets IsDeleted = 0.
CREATE TABLE RateContract (
  Id INT AUTO_INCREMENT PRIMARY KEY,
  StoreId INT NOT NULL DEFAULT 0,
  SupplierId INT NOT NULL DEFAULT 0,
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

CREATE TABLE RateContractMappingMAP (
  Id INT AUTO_INCREMENT PRIMARY KEY,
  RefId INT NOT NULL DEFAULT 0,
  ItemId INT NOT NULL DEFAULT 0,
  Qty INT NOT NULL DEFAULT 0,
  UnitRate DECIMAL(18,2) NOT NULL DEFAULT 0,
  FromDate DATE,
  ToDate DATE,
  MRP DECIMAL(18,2) NOT NULL DEFAULT 0,
  Tax DECIMAL(18,2) NOT NULL DEFAULT 0,
  TaxId INT NOT NULL DEFAULT 0,
  Discount DECIMAL(18,2) NOT NULL DEFAULT 0,
  IsValid BIT(1) NOT NULL DEFAULT 1,
  IsActive BIT(1) NOT NULL DEFAULT 1,
  IsDeleted BIT(1) NOT NULL DEFAULT 1,
  CreatedBy INT NOT NULL DEFAULT 0,
  CreatedAt DATETIME NOT NULL,
  ModifiedBy INT NOT NULL DEFAULT 0,
  ModifiedAt DATETIME NOT NULL
);

DELIMITER //
CREATE PROCEDURE CREATERateContractMAS(IN Id INT, IN StoreId INT, IN SupplierId INT, IN ModifiedBy INT, IN ModifiedAt DATETIME, IN CreatedBy INT,
  IN CreatedAt DATETIME, IN HospitalId INT, IN BranchId INT, IN IsActive BIT(1), IN EntityId INT)
BEGIN
  INSERT INTO RateContract (StoreId, SupplierId, HospitalId, BranchId, EntityId, IsActive, IsDeleted, CreatedBy, CreatedAt, ModifiedBy, ModifiedAt)
  VALUES (StoreId, SupplierId, IFNULL(HospitalId, 0), IFNULL(BranchId, 0), IFNULL(EntityId, 0), IFNULL(IsActive, 1), 1,
          IFNULL(CreatedBy, 0), NOW(), IFNULL(ModifiedBy, 0), NOW());
  SELECT LAST_INSERT_ID();
END //

CREATE PROCEDURE UPDATERateContractMAS(IN Id INT, IN StoreId INT, IN SupplierId INT, IN ModifiedBy INT, IN ModifiedAt DATETIME, IN CreatedBy INT,
  IN CreatedAt DATETIME, IN HospitalId INT, IN BranchId INT, IN IsActive BIT(1))
BEGIN
  UPDATE RateContract r
     SET r.StoreId = StoreId, r.SupplierId = SupplierId, r.HospitalId = IFNULL(HospitalId, r.HospitalId), r.BranchId = IFNULL(BranchId, r.BranchId),
         r.IsActive = IFNULL(IsActive, r.IsActive), r.ModifiedBy = IFNULL(ModifiedBy, r.ModifiedBy), r.ModifiedAt = NOW()
   WHERE r.Id = Id AND r.IsDeleted = 1;
  SELECT ROW_COUNT();
END //

CREATE PROCEDURE GETRateContractMASByID(IN Id INT)
BEGIN
  SELECT r.Id, r.StoreId, r.SupplierId, r.HospitalId, r.BranchId, r.EntityId, r.IsActive, r.IsDeleted, r.CreatedBy, r.CreatedAt, r.ModifiedBy, r.ModifiedAt
    FROM RateContract r WHERE r.Id = Id AND r.IsDeleted = 1;
END //

CREATE PROCEDURE ListRateContractMAS()
BEGIN
  SELECT r.Id, r.StoreId, r.SupplierId, r.HospitalId, r.BranchId, r.EntityId, r.IsActive, r.IsDeleted, r.CreatedBy, r.CreatedAt, r.ModifiedBy, r.ModifiedAt
    FROM RateContract r WHERE r.IsDeleted = 1 ORDER BY r.Id;
END //

-- A store's contracts with the store's and the supplier's names and the number of items each holds.
CREATE PROCEDURE ListRateContractMASCustom(IN StoreId INT)
BEGIN
  SELECT r.Id, r.StoreId, r.SupplierId, s.Name AS StoreName, sp.Name AS SupplierName,
         (SELECT COUNT(*) FROM RateContractMappingMAP m WHERE m.RefId = r.Id AND m.IsDeleted = 1) AS ItemCount,
         r.IsActive, ROW_NUMBER() OVER (ORDER BY r.Id) AS RowNumber
    FROM RateContract r
    LEFT JOIN StoreMAS s ON s.Id = r.StoreId
    LEFT JOIN SupplierMAS sp ON sp.Id = r.SupplierId
   WHERE r.StoreId = StoreId AND r.IsDeleted = 1
   ORDER BY r.Id;
END //

CREATE PROCEDURE DELETERateContractMASByID(IN Id INT)
BEGIN
  UPDATE RateContract r SET r.IsDeleted = 0 WHERE r.Id = Id AND r.IsDeleted = 1;
  SELECT ROW_COUNT();
END //

CREATE PROCEDURE CREATERateContractMappingMAP(IN Id INT, IN ItemId INT, IN RefId INT, IN Qty INT, IN UnitRate DECIMAL(18,2), IN FromDate DATE,
  IN ToDate DATE, IN MRP DECIMAL(18,2), IN Tax DECIMAL(18,2), IN TaxId INT, IN Discount DECIMAL(18,2), IN ModifiedBy INT, IN ModifiedAt DATETIME,
  IN CreatedBy INT, IN CreatedAt DATETIME, IN IsActive BIT(1), IN IsValid BIT(1))
BEGIN
  INSERT INTO RateContractMappingMAP (RefId, ItemId, Qty, UnitRate, FromDate, ToDate, MRP, Tax, TaxId, Discount, IsValid, IsActive, IsDeleted,
                                      CreatedBy, CreatedAt, ModifiedBy, ModifiedAt)
  VALUES (RefId, ItemId, IFNULL(Qty, 0), IFNULL(UnitRate, 0), FromDate, ToDate, IFNULL(MRP, 0), IFNULL(Tax, 0), IFNULL(TaxId, 0), IFNULL(Discount, 0),
          IFNULL(IsValid, 1), IFNULL(IsActive, 1), 1, IFNULL(CreatedBy, 0), NOW(), IFNULL(ModifiedBy, 0), NOW());
  SELECT LAST_INSERT_ID();
END //

CREATE PROCEDURE UPDATERateContractMappingMAP(IN Id INT, IN ItemId INT, IN RefId INT, IN Qty INT, IN UnitRate DECIMAL(18,2), IN FromDate DATE,
  IN ToDate DATE, IN MRP DECIMAL(18,2), IN Tax DECIMAL(18,2), IN TaxId INT, IN Discount DECIMAL(18,2), IN ModifiedBy INT, IN ModifiedAt DATETIME,
  IN CreatedBy INT, IN CreatedAt DATETIME, IN IsActive BIT(1), IN IsValid BIT(1))
BEGIN
  UPDATE RateContractMappingMAP m
     SET m.ItemId = ItemId, m.RefId = RefId, m.Qty = IFNULL(Qty, 0), m.UnitRate = IFNULL(UnitRate, 0), m.FromDate = FromDate, m.ToDate = ToDate,
         m.MRP = IFNULL(MRP, 0), m.Tax = IFNULL(Tax, 0), m.TaxId = IFNULL(TaxId, 0), m.Discount = IFNULL(Discount, 0),
         m.IsValid = IFNULL(IsValid, m.IsValid), m.IsActive = IFNULL(IsActive, m.IsActive), m.ModifiedBy = IFNULL(ModifiedBy, m.ModifiedBy), m.ModifiedAt = NOW()
   WHERE m.Id = Id AND m.IsDeleted = 1;
  SELECT ROW_COUNT();
END //

-- The columns every read of a mapping row gives (the dates as yyyy-MM-dd text, as the DTO holds them), with the contract's supplier.
CREATE PROCEDURE ListRateContractMappingMAP()
BEGIN
  SELECT m.Id, m.RefId, m.ItemId, m.Qty, m.UnitRate, DATE_FORMAT(m.FromDate, '%Y-%m-%d') AS FromDate, DATE_FORMAT(m.ToDate, '%Y-%m-%d') AS ToDate,
         m.MRP, m.Tax, m.TaxId, m.Discount, m.IsValid, m.IsActive, m.IsDeleted, m.CreatedBy, m.CreatedAt, m.ModifiedBy, m.ModifiedAt, r.SupplierId
    FROM RateContractMappingMAP m LEFT JOIN RateContract r ON r.Id = m.RefId
   WHERE m.IsDeleted = 1 ORDER BY m.Id;
END //

CREATE PROCEDURE GetRateContractMappingMAPById(IN Id INT)
BEGIN
  SELECT m.Id, m.RefId, m.ItemId, m.Qty, m.UnitRate, DATE_FORMAT(m.FromDate, '%Y-%m-%d') AS FromDate, DATE_FORMAT(m.ToDate, '%Y-%m-%d') AS ToDate,
         m.MRP, m.Tax, m.TaxId, m.Discount, m.IsValid, m.IsActive, m.IsDeleted, m.CreatedBy, m.CreatedAt, m.ModifiedBy, m.ModifiedAt
    FROM RateContractMappingMAP m WHERE m.Id = Id AND m.IsDeleted = 1;
END //

-- The rows of a contract (the caller keeps the last one it reads).
CREATE PROCEDURE GetByRateContractId(IN Id INT)
BEGIN
  SELECT m.Id, m.RefId, m.ItemId, m.Qty, m.UnitRate, DATE_FORMAT(m.FromDate, '%Y-%m-%d') AS FromDate, DATE_FORMAT(m.ToDate, '%Y-%m-%d') AS ToDate,
         m.MRP, m.Tax, m.TaxId, m.Discount, m.IsValid, m.IsActive, m.IsDeleted, m.CreatedBy, m.CreatedAt, m.ModifiedBy, m.ModifiedAt
    FROM RateContractMappingMAP m WHERE m.RefId = Id AND m.IsDeleted = 1 ORDER BY m.Id;
END //

CREATE PROCEDURE GetRateContractMappingMAPByItemId(IN Id INT)
BEGIN
  SELECT m.Id, m.RefId, m.ItemId, m.Qty, m.UnitRate, DATE_FORMAT(m.FromDate, '%Y-%m-%d') AS FromDate, DATE_FORMAT(m.ToDate, '%Y-%m-%d') AS ToDate,
         m.MRP, m.Tax, m.TaxId, m.Discount, m.IsValid, m.IsActive, m.IsDeleted, m.CreatedBy, m.CreatedAt, m.ModifiedBy, m.ModifiedAt, r.SupplierId
    FROM RateContractMappingMAP m LEFT JOIN RateContract r ON r.Id = m.RefId
   WHERE m.ItemId = Id AND m.IsDeleted = 1 ORDER BY m.Id;
END //

CREATE PROCEDURE DELETERateContractMappingMAPByID(IN Id INT)
BEGIN
  UPDATE RateContractMappingMAP m SET m.IsDeleted = 0 WHERE m.Id = Id AND m.IsDeleted = 1;
  SELECT ROW_COUNT();
END //
DELIMITER ;
