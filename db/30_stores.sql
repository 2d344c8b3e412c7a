-- Stores and their locations: store types, stores, rooms, racks, rows, boxes, the store-to-store mappings
-- and the item categories a store keeps.
-- IsDeleted is 1 while a row is live (the BLs keep rows with IsDeleted == true): a delete sets it to 0.
CREATE TABLE StoreTypeMAS (
  Id INT AUTO_INCREMENT PRIMARY KEY,
  StoreTypeName VARCHAR(200) NOT NULL,
  IsActive BIT(1) NOT NULL DEFAULT 1,
  IsDeleted BIT(1) NOT NULL DEFAULT 1,
  CreatedBy INT NOT NULL DEFAULT 0,
  CreatedAt DATETIME NOT NULL DEFAULT CURRENT_TIMESTAMP,
  ModifiedBy INT NOT NULL DEFAULT 0,
  ModifiedAt DATETIME NOT NULL DEFAULT CURRENT_TIMESTAMP
);
-- The BLs name the kinds by id: 1 main store, 2 dependent store, 3 sub store.
INSERT INTO StoreTypeMAS (Id, StoreTypeName) VALUES (1, 'Main Store'), (2, 'Dependent Store'), (3, 'Sub Store');

CREATE TABLE StoreMAS (
  Id INT AUTO_INCREMENT PRIMARY KEY,
  Name VARCHAR(200) NOT NULL,
  StoreTypeId INT NULL,
  Code VARCHAR(100) NULL,
  IsActive BIT(1) NOT NULL DEFAULT 1,
  IsDeleted BIT(1) NOT NULL DEFAULT 1,
  CreatedBy INT NOT NULL DEFAULT 0,
  CreatedAt DATETIME NOT NULL DEFAULT CURRENT_TIMESTAMP,
  ModifiedBy INT NOT NULL DEFAULT 0,
  ModifiedAt DATETIME NOT NULL DEFAULT CURRENT_TIMESTAMP,
  HospitalId INT NOT NULL DEFAULT 0,
  BranchId INT NOT NULL DEFAULT 0,
  IsBranchId INT NOT NULL DEFAULT 0,
  ManagedBy INT NOT NULL DEFAULT 0,
  TransactionBilling BIT(1) NOT NULL DEFAULT 0,
  Remarks VARCHAR(1000) NULL,
  EntityId INT NOT NULL DEFAULT 0
);

CREATE TABLE RoomMAS (
  Id INT AUTO_INCREMENT PRIMARY KEY,
  Name VARCHAR(200) NOT NULL,
  StoreId INT NOT NULL,
  IsActive BIT(1) NOT NULL DEFAULT 1,
  IsDeleted BIT(1) NOT NULL DEFAULT 1,
  ModifiedBy INT NOT NULL DEFAULT 0,
  ModifiedAt DATETIME NOT NULL DEFAULT CURRENT_TIMESTAMP,
  CreatedBy INT NOT NULL DEFAULT 0,
  CreatedAt DATETIME NOT NULL DEFAULT CURRENT_TIMESTAMP,
  HospitalId INT NOT NULL DEFAULT 0,
  BranchId INT NOT NULL DEFAULT 0,
  EntityId INT NOT NULL DEFAULT 0
);

CREATE TABLE RackMAS (
  Id INT AUTO_INCREMENT PRIMARY KEY,
  Name VARCHAR(200) NOT NULL,
  StoreId INT NOT NULL,
  RoomId INT NOT NULL DEFAULT 0,
  RowId INT NOT NULL DEFAULT 0,
  IsActive BIT(1) NOT NULL DEFAULT 1,
  IsDeleted BIT(1) NOT NULL DEFAULT 1,
  ModifiedBy INT NOT NULL DEFAULT 0,
  ModifiedAt DATETIME NOT NULL DEFAULT CURRENT_TIMESTAMP,
  CreatedBy INT NOT NULL DEFAULT 0,
  CreatedAt DATETIME NOT NULL DEFAULT CURRENT_TIMESTAMP,
  HospitalId INT NOT NULL DEFAULT 0,
  BranchId INT NOT NULL DEFAULT 0,
  EntityId INT NOT NULL DEFAULT 0
);

CREATE TABLE RowMAS (
  Id INT AUTO_INCREMENT PRIMARY KEY,
  Name VARCHAR(200) NOT NULL,
  StoreId INT NOT NULL,
  RoomId INT NOT NULL DEFAULT 0,
  RackId INT NOT NULL DEFAULT 0,
  IsActive BIT(1) NOT NULL DEFAULT 1,
  IsDeleted BIT(1) NOT NULL DEFAULT 1,
  ModifiedBy INT NOT NULL DEFAULT 0,
  ModifiedAt DATETIME NOT NULL DEFAULT CURRENT_TIMESTAMP,
  CreatedBy INT NOT NULL DEFAULT 0,
  CreatedAt DATETIME NOT NULL DEFAULT CURRENT_TIMESTAMP,
  HospitalId INT NOT NULL DEFAULT 0,
  BranchId INT NOT NULL DEFAULT 0,
  EntityId INT NOT NULL DEFAULT 0
);

CREATE TABLE BoxMAS (
  Id INT AUTO_INCREMENT PRIMARY KEY,
  BoxName VARCHAR(200) NOT NULL,
  StoreId INT NOT NULL,
  RackId INT NOT NULL DEFAULT 0,
  RoomId INT NOT NULL DEFAULT 0,
  RowId INT NOT NULL DEFAULT 0,
  ModifiedBy INT NOT NULL DEFAULT 0,
  ModifiedAt DATETIME NOT NULL DEFAULT CURRENT_TIMESTAMP,
  CreatedBy INT NOT NULL DEFAULT 0,
  CreatedAt DATETIME NOT NULL DEFAULT CURRENT_TIMESTAMP,
  HospitalId INT NOT NULL DEFAULT 0,
  BranchId INT NOT NULL DEFAULT 0,
  IsActive BIT(1) NOT NULL DEFAULT 1,
  IsDeleted BIT(1) NOT NULL DEFAULT 1,
  EntityId INT NOT NULL DEFAULT 0
);

-- StoreId is the upper store, StoreMappingId the store mapped under it.
CREATE TABLE StoreMappingMAP (
  Id INT AUTO_INCREMENT PRIMARY KEY,
  StoreId INT NOT NULL,
  StoreMappingId INT NOT NULL,
  SubDepartmentId INT NOT NULL DEFAULT 0,
  DepartmentId INT NOT NULL DEFAULT 0,
  CreatedBy INT NOT NULL DEFAULT 0,
  CreatedAt DATETIME NOT NULL DEFAULT CURRENT_TIMESTAMP,
  ModifiedBy INT NOT NULL DEFAULT 0,
  ModifiedAt DATETIME NOT NULL DEFAULT CURRENT_TIMESTAMP,
  IsActive BIT(1) NOT NULL DEFAULT 1,
  IsDeleted BIT(1) NOT NULL DEFAULT 1
);

CREATE TABLE StoreCategoryMapping (
  Id INT AUTO_INCREMENT PRIMARY KEY,
  StoreId INT NOT NULL,
  ItemCategoryId INT NOT NULL,
  ModifiedBy INT NOT NULL DEFAULT 0,
  ModifiedAt DATETIME NOT NULL DEFAULT CURRENT_TIMESTAMP,
  CreatedBy INT NOT NULL DEFAULT 0,
  CreatedAt DATETIME NOT NULL DEFAULT CURRENT_TIMESTAMP,
  IsActive BIT(1) NOT NULL DEFAULT 1,
  IsDeleted BIT(1) NOT NULL DEFAULT 1,
  EntityId INT NOT NULL DEFAULT 0
);

DELIMITER //
-- Store types
CREATE PROCEDURE CREATEStoreTypeMAS(IN Id INT, IN StoreTypeName VARCHAR(200), IN IsActive BIT(1), IN CreatedBy INT, IN CreatedAt DATETIME, IN ModifiedBy INT, IN ModifiedAt DATETIME)
BEGIN
  INSERT INTO StoreTypeMAS (StoreTypeName, IsActive, CreatedBy, CreatedAt, ModifiedBy, ModifiedAt)
  VALUES (StoreTypeName, IFNULL(IsActive, 1), IFNULL(CreatedBy, 0), IFNULL(CreatedAt, NOW()), IFNULL(ModifiedBy, 0), IFNULL(ModifiedAt, NOW()));
  SELECT LAST_INSERT_ID();
END //

CREATE PROCEDURE UPDATEStoreTypeMAS(IN Id INT, IN StoreTypeName VARCHAR(200), IN IsActive BIT(1), IN CreatedBy INT, IN CreatedAt DATETIME, IN ModifiedBy INT, IN ModifiedAt DATETIME)
BEGIN
  UPDATE StoreTypeMAS t
     SET t.StoreTypeName = StoreTypeName, t.IsActive = IFNULL(IsActive, t.IsActive), t.ModifiedBy = IFNULL(ModifiedBy, 0), t.ModifiedAt = IFNULL(ModifiedAt, NOW())
   WHERE t.Id = Id AND t.IsDeleted = 1;
  SELECT ROW_COUNT();
END //

CREATE PROCEDURE GETStoreTypeMASByID(IN Id INT)
BEGIN
  SELECT t.Id, t.StoreTypeName, t.IsActive, t.IsDeleted, t.CreatedBy, t.CreatedAt, t.ModifiedBy, t.ModifiedAt FROM StoreTypeMAS t WHERE t.Id = Id AND t.IsDeleted = 1;
END //

CREATE PROCEDURE ListStoreTypeMAS()
BEGIN
  SELECT t.Id, t.StoreTypeName, t.IsActive, t.IsDeleted, t.CreatedBy, t.CreatedAt, t.ModifiedBy, t.ModifiedAt FROM StoreTypeMAS t WHERE t.IsDeleted = 1 ORDER BY t.Id;
END //

CREATE PROCEDURE DELETEStoreTypeMASByID(IN Id INT)
BEGIN
  UPDATE StoreTypeMAS t SET t.IsDeleted = 0 WHERE t.Id = Id AND t.IsDeleted = 1;
  SELECT ROW_COUNT();
END //

-- Stores
CREATE PROCEDURE CREATEStoreMAS(IN Id INT, IN Name VARCHAR(200), IN StoreTypeId INT, IN Code VARCHAR(100), IN IsActive BIT(1), IN CreatedBy INT, IN CreatedAt DATETIME,
  IN ModifiedBy INT, IN ModifiedAt DATETIME, IN HospitalId INT, IN BranchId INT, IN IsBranchId INT, IN ManagedBy INT, IN TransactionBilling BIT(1), IN Remarks VARCHAR(1000), IN EntityId INT)
BEGIN
  INSERT INTO StoreMAS (Name, StoreTypeId, Code, IsActive, CreatedBy, CreatedAt, ModifiedBy, ModifiedAt, HospitalId, BranchId, IsBranchId, ManagedBy, TransactionBilling, Remarks, EntityId)
  VALUES (Name, StoreTypeId, Code, IFNULL(IsActive, 1), IFNULL(CreatedBy, 0), IFNULL(CreatedAt, NOW()), IFNULL(ModifiedBy, 0), IFNULL(ModifiedAt, NOW()),
          IFNULL(HospitalId, 0), IFNULL(BranchId, 0), IFNULL(IsBranchId, 0), IFNULL(ManagedBy, 0), IFNULL(TransactionBilling, 0), Remarks, IFNULL(EntityId, 0));
  SELECT LAST_INSERT_ID();
END //

CREATE PROCEDURE UPDATEStoreMAS(IN Id INT, IN Name VARCHAR(200), IN StoreTypeId INT, IN Code VARCHAR(100), IN IsActive BIT(1), IN CreatedBy INT, IN CreatedAt DATETIME,
  IN ModifiedBy INT, IN ModifiedAt DATETIME, IN HospitalId INT, IN BranchId INT, IN IsBranchId INT, IN ManagedBy INT, IN TransactionBilling BIT(1), IN Remarks VARCHAR(1000))
BEGIN
  UPDATE StoreMAS s
     SET s.Name = Name, s.StoreTypeId = StoreTypeId, s.Code = Code, s.IsActive = IFNULL(IsActive, s.IsActive), s.ModifiedBy = IFNULL(ModifiedBy, 0), s.ModifiedAt = IFNULL(ModifiedAt, NOW()),
         s.HospitalId = IFNULL(HospitalId, 0), s.BranchId = IFNULL(BranchId, 0), s.IsBranchId = IFNULL(IsBranchId, 0), s.ManagedBy = IFNULL(ManagedBy, 0),
         s.TransactionBilling = IFNULL(TransactionBilling, 0), s.Remarks = Remarks
   WHERE s.Id = Id AND s.IsDeleted = 1;
  SELECT ROW_COUNT();
END //

CREATE PROCEDURE GETStoreMASByID(IN Id INT)
BEGIN
  SELECT s.Id, s.Name, s.StoreTypeId, s.Code, s.IsActive, s.IsDeleted, s.CreatedBy, s.CreatedAt, s.ModifiedBy, s.ModifiedAt, s.HospitalId, s.BranchId,
         s.IsBranchId, s.ManagedBy, s.TransactionBilling, s.Remarks
    FROM StoreMAS s WHERE s.Id = Id AND s.IsDeleted = 1;
END //

CREATE PROCEDURE ListStoreMAS()
BEGIN
  SELECT s.Id, s.Name, s.StoreTypeId, s.Code, s.IsActive, s.IsDeleted, s.CreatedBy, s.CreatedAt, s.ModifiedBy, s.ModifiedAt, s.HospitalId, s.BranchId,
         s.IsBranchId, s.ManagedBy, s.TransactionBilling, s.Remarks
    FROM StoreMAS s WHERE s.IsDeleted = 1 ORDER BY s.Id;
END //

CREATE PROCEDURE ListStoreMASByStoreTypeMAS(IN ID INT, IN StartDate DATETIME, IN EndDate DATETIME, IN PageNum INT, IN PageSize INT)
BEGIN
  DECLARE n INT DEFAULT IF(IFNULL(PageSize, 0) > 0, PageSize, 2147483647);
  DECLARE skip INT DEFAULT IF(IFNULL(PageSize, 0) > 0, GREATEST(IFNULL(PageNum, 1) - 1, 0) * PageSize, 0);
  SELECT s.Id, s.Name, s.StoreTypeId, s.Code, s.IsActive, s.IsDeleted, s.CreatedBy, s.CreatedAt, s.ModifiedBy, s.ModifiedAt, s.HospitalId, s.BranchId,
         s.IsBranchId, s.ManagedBy, s.TransactionBilling, s.Remarks
    FROM StoreMAS s WHERE s.StoreTypeId = ID AND s.IsDeleted = 1 AND s.CreatedAt BETWEEN StartDate AND EndDate ORDER BY s.Id LIMIT n OFFSET skip;
END //

CREATE PROCEDURE DELETEStoreMASByID(IN Id INT)
BEGIN
  UPDATE StoreMAS s SET s.IsDeleted = 0 WHERE s.Id = Id AND s.IsDeleted = 1;
  SELECT ROW_COUNT();
END //

CREATE PROCEDURE ActiveStoreMASByID(IN Id INT, IN Status BIT(1))
BEGIN
  UPDATE StoreMAS s SET s.IsActive = Status WHERE s.Id = Id AND s.IsDeleted = 1;
  SELECT ROW_COUNT();
END //

-- A store with the stores mapped to it (main, dependent and sub stores, as ids and names) and its stock figures.
CREATE PROCEDURE GetStoreDetailsById(IN StoreId INT)
BEGIN
  -- the items the store holds now, with the date each last moved in or out of it: NonMovingN counts those idle for N days
  DROP TEMPORARY TABLE IF EXISTS StoreItems;
  CREATE TEMPORARY TABLE StoreItems AS
    SELECT d.ItemId, GREATEST(MAX(m.DocDate), IFNULL((SELECT MAX(om.DocDate) FROM StockOutDetailsTD od JOIN StockOutMasterTM om ON om.Id = od.RefId
                                  WHERE om.StoreId = StoreId AND od.ItemId = d.ItemId AND od.IsActive = 1 AND om.IsActive = 1), '0001-01-01')) AS LastOut
      FROM StockInDetailsTD d JOIN StockInMasterTM m ON m.Id = d.RefId
     WHERE m.StoreId = StoreId AND d.IsActive = 1 AND m.IsActive = 1
     GROUP BY d.ItemId HAVING StockInHandOf(StoreId, d.ItemId) > 0;
  SELECT s.Name, s.Code, s.ManagedBy, s.Remarks,
    (SELECT GROUP_CONCAT(c.Name ORDER BY c.Id) FROM StoreMappingMAP m JOIN StoreMAS c ON c.Id = m.StoreMappingId
      WHERE m.StoreId = s.Id AND c.StoreTypeId = 3 AND m.IsDeleted = 1 AND c.IsDeleted = 1) AS SubStore,
    (SELECT GROUP_CONCAT(c.Name ORDER BY c.Id) FROM StoreMappingMAP m JOIN StoreMAS c ON c.Id = m.StoreMappingId
      WHERE m.StoreId = s.Id AND c.StoreTypeId = 2 AND m.IsDeleted = 1 AND c.IsDeleted = 1) AS DepStore,
    (SELECT GROUP_CONCAT(p.Name ORDER BY p.Id) FROM StoreMappingMAP m JOIN StoreMAS p ON p.Id = m.StoreId
      WHERE m.StoreMappingId = s.Id AND m.IsDeleted = 1 AND p.IsDeleted = 1) AS MainStore,
    (SELECT GROUP_CONCAT(c.Id ORDER BY c.Id) FROM StoreMappingMAP m JOIN StoreMAS c ON c.Id = m.StoreMappingId
      WHERE m.StoreId = s.Id AND c.StoreTypeId = 3 AND m.IsDeleted = 1 AND c.IsDeleted = 1) AS SubStoreId,
    (SELECT GROUP_CONCAT(c.Id ORDER BY c.Id) FROM StoreMappingMAP m JOIN StoreMAS c ON c.Id = m.StoreMappingId
      WHERE m.StoreId = s.Id AND c.StoreTypeId = 2 AND m.IsDeleted = 1 AND c.IsDeleted = 1) AS DepStoreId,
    (SELECT GROUP_CONCAT(p.Id ORDER BY p.Id) FROM StoreMappingMAP m JOIN StoreMAS p ON p.Id = m.StoreId
      WHERE m.StoreMappingId = s.Id AND m.IsDeleted = 1 AND p.IsDeleted = 1) AS MainStoreId,
    IFNULL(i.Qty, 0) - IFNULL(o.Qty, 0) AS TotalQuantity, IFNULL(i.Amount, 0) - IFNULL(o.Amount, 0) AS TotalValue,
    IFNULL(i.Expiry60, 0) AS Expiry60, IFNULL(i.Expiry45, 0) AS Expiry45, IFNULL(i.Expiry30, 0) AS Expiry30, IFNULL(i.Expiry14, 0) AS Expiry14, IFNULL(i.Expiry7, 0) AS Expiry7,
    (SELECT COUNT(*) FROM StoreItems h WHERE h.LastOut < NOW() - INTERVAL 200 DAY) AS NonMoving200,
    (SELECT COUNT(*) FROM StoreItems h WHERE h.LastOut < NOW() - INTERVAL 100 DAY) AS NonMoving100,
    (SELECT COUNT(*) FROM StoreItems h WHERE h.LastOut < NOW() - INTERVAL 50 DAY) AS NonMoving50,
    (SELECT COUNT(*) FROM ItemStoreMappingMAP ism WHERE ism.StoreId = s.Id AND ism.IsActive = 1 AND ism.IsDeleted = 1
        AND StockInHandOf(s.Id, ism.ItemId) < ism.ReOrderLevel) AS LowStock
  FROM StoreMAS s
  LEFT JOIN (SELECT SUM(d.Qty + d.FreeQty) AS Qty, SUM((d.Qty + d.FreeQty) * d.UnitRate) AS Amount,
                    SUM(d.ExpiryDate BETWEEN NOW() AND NOW() + INTERVAL 60 DAY) AS Expiry60, SUM(d.ExpiryDate BETWEEN NOW() AND NOW() + INTERVAL 45 DAY) AS Expiry45,
                    SUM(d.ExpiryDate BETWEEN NOW() AND NOW() + INTERVAL 30 DAY) AS Expiry30, SUM(d.ExpiryDate BETWEEN NOW() AND NOW() + INTERVAL 14 DAY) AS Expiry14,
                    SUM(d.ExpiryDate BETWEEN NOW() AND NOW() + INTERVAL 7 DAY) AS Expiry7
               FROM StockInDetailsTD d JOIN StockInMasterTM m ON m.Id = d.RefId WHERE m.StoreId = StoreId AND d.IsActive = 1 AND m.IsActive = 1) i ON 1 = 1
  LEFT JOIN (SELECT SUM(d.Qty) AS Qty, SUM(d.Qty * d.UnitRate) AS Amount
               FROM StockOutDetailsTD d JOIN StockOutMasterTM m ON m.Id = d.RefId WHERE m.StoreId = StoreId AND d.IsActive = 1 AND m.IsActive = 1) o ON 1 = 1
  WHERE s.Id = StoreId AND s.IsDeleted = 1;
END //

-- Rooms
CREATE PROCEDURE CREATERoomMAS(IN Id INT, IN Name VARCHAR(200), IN StoreId INT, IN IsActive BIT(1), IN ModifiedBy INT, IN ModifiedAt DATETIME, IN CreatedBy INT, IN CreatedAt DATETIME,
  IN HospitalId INT, IN BranchId INT, IN EntityId INT)
BEGIN
  INSERT INTO RoomMAS (Name, StoreId, IsActive, ModifiedBy, ModifiedAt, CreatedBy, CreatedAt, HospitalId, BranchId, EntityId)
  VALUES (Name, StoreId, IFNULL(IsActive, 1), IFNULL(ModifiedBy, 0), IFNULL(ModifiedAt, NOW()), IFNULL(CreatedBy, 0), IFNULL(CreatedAt, NOW()), IFNULL(HospitalId, 0), IFNULL(BranchId, 0), IFNULL(EntityId, 0));
  SELECT LAST_INSERT_ID();
END //

CREATE PROCEDURE UPDATERoomMAS(IN Id INT, IN Name VARCHAR(200), IN StoreId INT, IN IsActive BIT(1), IN ModifiedBy INT, IN ModifiedAt DATETIME, IN CreatedBy INT, IN CreatedAt DATETIME,
  IN HospitalId INT, IN BranchId INT)
BEGIN
  UPDATE RoomMAS r
     SET r.Name = Name, r.StoreId = StoreId, r.IsActive = IFNULL(IsActive, r.IsActive), r.ModifiedBy = IFNULL(ModifiedBy, 0), r.ModifiedAt = IFNULL(ModifiedAt, NOW()),
         r.HospitalId = IFNULL(HospitalId, 0), r.BranchId = IFNULL(BranchId, 0)
   WHERE r.Id = Id AND r.IsDeleted = 1;
  SELECT ROW_COUNT();
END //

CREATE PROCEDURE GETRoomMASByID(IN Id INT)
BEGIN
  SELECT r.Id, r.Name, r.StoreId, r.IsActive, r.IsDeleted, r.ModifiedBy, r.ModifiedAt, r.CreatedBy, r.CreatedAt, r.HospitalId, r.BranchId
    FROM RoomMAS r WHERE r.Id = Id AND r.IsDeleted = 1;
END //

CREATE PROCEDURE ListRoomMAS()
BEGIN
  SELECT r.Id, r.Name, r.StoreId, r.IsActive, r.IsDeleted, r.ModifiedBy, r.ModifiedAt, r.CreatedBy, r.CreatedAt, r.HospitalId, r.BranchId
    FROM RoomMAS r WHERE r.IsDeleted = 1 ORDER BY r.Id;
END //

CREATE PROCEDURE ListRoomMASByStoreMAS(IN ID INT, IN StartDate DATETIME, IN EndDate DATETIME, IN PageNum INT, IN PageSize INT)
BEGIN
  DECLARE n INT DEFAULT IF(IFNULL(PageSize, 0) > 0, PageSize, 2147483647);
  DECLARE skip INT DEFAULT IF(IFNULL(PageSize, 0) > 0, GREATEST(IFNULL(PageNum, 1) - 1, 0) * PageSize, 0);
  SELECT r.Id, r.Name, r.StoreId, r.IsActive, r.IsDeleted, r.ModifiedBy, r.ModifiedAt, r.CreatedBy, r.CreatedAt, r.HospitalId, r.BranchId
    FROM RoomMAS r WHERE r.StoreId = ID AND r.IsDeleted = 1 AND r.CreatedAt BETWEEN StartDate AND EndDate ORDER BY r.Id LIMIT n OFFSET skip;
END //

CREATE PROCEDURE DELETERoomMASByID(IN Id INT)
BEGIN
  UPDATE RoomMAS r SET r.IsDeleted = 0 WHERE r.Id = Id AND r.IsDeleted = 1;
  SELECT ROW_COUNT();
END //

CREATE PROCEDURE ActiveRoomMASByID(IN Id INT, IN Status BIT(1))
BEGIN
  UPDATE RoomMAS r SET r.IsActive = Status WHERE r.Id = Id AND r.IsDeleted = 1;
  SELECT ROW_COUNT();
END //

-- Racks
CREATE PROCEDURE CREATERackMAS(IN Id INT, IN Name VARCHAR(200), IN StoreId INT, IN RoomId INT, IN RowId INT, IN IsActive BIT(1), IN ModifiedBy INT, IN ModifiedAt DATETIME,
  IN CreatedBy INT, IN CreatedAt DATETIME, IN HospitalId INT, IN BranchId INT, IN EntityId INT)
BEGIN
  INSERT INTO RackMAS (Name, StoreId, RoomId, RowId, IsActive, ModifiedBy, ModifiedAt, CreatedBy, CreatedAt, HospitalId, BranchId, EntityId)
  VALUES (Name, StoreId, IFNULL(RoomId, 0), IFNULL(RowId, 0), IFNULL(IsActive, 1), IFNULL(ModifiedBy, 0), IFNULL(ModifiedAt, NOW()), IFNULL(CreatedBy, 0), IFNULL(CreatedAt, NOW()),
          IFNULL(HospitalId, 0), IFNULL(BranchId, 0), IFNULL(EntityId, 0));
  SELECT LAST_INSERT_ID();
END //

CREATE PROCEDURE UPDATERackMAS(IN Id INT, IN Name VARCHAR(200), IN StoreId INT, IN RoomId INT, IN RowId INT, IN IsActive BIT(1), IN ModifiedBy INT, IN ModifiedAt DATETIME,
  IN CreatedBy INT, IN CreatedAt DATETIME, IN HospitalId INT, IN BranchId INT)
BEGIN
  UPDATE RackMAS r
     SET r.Name = Name, r.StoreId = StoreId, r.RoomId = IFNULL(RoomId, 0), r.RowId = IFNULL(RowId, 0), r.IsActive = IFNULL(IsActive, r.IsActive),
         r.ModifiedBy = IFNULL(ModifiedBy, 0), r.ModifiedAt = IFNULL(ModifiedAt, NOW()), r.HospitalId = IFNULL(HospitalId, 0), r.BranchId = IFNULL(BranchId, 0)
   WHERE r.Id = Id AND r.IsDeleted = 1;
  SELECT ROW_COUNT();
END //

CREATE PROCEDURE GETRackMASByID(IN Id INT)
BEGIN
  SELECT r.Id, r.Name, r.StoreId, r.RoomId, r.RowId, r.IsActive, r.IsDeleted, r.ModifiedBy, r.ModifiedAt, r.CreatedBy, r.CreatedAt, r.HospitalId, r.BranchId
    FROM RackMAS r WHERE r.Id = Id AND r.IsDeleted = 1;
END //

CREATE PROCEDURE ListRackMAS()
BEGIN
  SELECT r.Id, r.Name, r.StoreId, r.RoomId, r.RowId, r.IsActive, r.IsDeleted, r.ModifiedBy, r.ModifiedAt, r.CreatedBy, r.CreatedAt, r.HospitalId, r.BranchId
    FROM RackMAS r WHERE r.IsDeleted = 1 ORDER BY r.Id;
END //

CREATE PROCEDURE DELETERackMASByID(IN Id INT)
BEGIN
  UPDATE RackMAS r SET r.IsDeleted = 0 WHERE r.Id = Id AND r.IsDeleted = 1;
  SELECT ROW_COUNT();
END //

CREATE PROCEDURE ActiveRackMASByID(IN Id INT, IN Status BIT(1))
BEGIN
  UPDATE RackMAS r SET r.IsActive = Status WHERE r.Id = Id AND r.IsDeleted = 1;
  SELECT ROW_COUNT();
END //

-- Rows
CREATE PROCEDURE CREATERowMAS(IN Id INT, IN Name VARCHAR(200), IN StoreId INT, IN RoomId INT, IN RackId INT, IN IsActive BIT(1), IN ModifiedBy INT, IN ModifiedAt DATETIME,
  IN CreatedBy INT, IN CreatedAt DATETIME, IN HospitalId INT, IN BranchId INT, IN EntityId INT)
BEGIN
  INSERT INTO RowMAS (Name, StoreId, RoomId, RackId, IsActive, ModifiedBy, ModifiedAt, CreatedBy, CreatedAt, HospitalId, BranchId, EntityId)
  VALUES (Name, StoreId, IFNULL(RoomId, 0), IFNULL(RackId, 0), IFNULL(IsActive, 1), IFNULL(ModifiedBy, 0), IFNULL(ModifiedAt, NOW()), IFNULL(CreatedBy, 0), IFNULL(CreatedAt, NOW()),
          IFNULL(HospitalId, 0), IFNULL(BranchId, 0), IFNULL(EntityId, 0));
  SELECT LAST_INSERT_ID();
END //

CREATE PROCEDURE UPDATERowMAS(IN Id INT, IN Name VARCHAR(200), IN StoreId INT, IN RoomId INT, IN RackId INT, IN IsActive BIT(1), IN ModifiedBy INT, IN ModifiedAt DATETIME,
  IN CreatedBy INT, IN CreatedAt DATETIME, IN HospitalId INT, IN BranchId INT)
BEGIN
  UPDATE RowMAS r
     SET r.Name = Name, r.StoreId = StoreId, r.RoomId = IFNULL(RoomId, 0), r.RackId = IFNULL(RackId, 0), r.IsActive = IFNULL(IsActive, r.IsActive),
         r.ModifiedBy = IFNULL(ModifiedBy, 0), r.ModifiedAt = IFNULL(ModifiedAt, NOW()), r.HospitalId = IFNULL(HospitalId, 0), r.BranchId = IFNULL(BranchId, 0)
   WHERE r.Id = Id AND r.IsDeleted = 1;
  SELECT ROW_COUNT();
END //

CREATE PROCEDURE GETRowMASByID(IN Id INT)
BEGIN
  SELECT r.Id, r.Name, r.StoreId, r.RoomId, r.RackId, r.IsActive, r.IsDeleted, r.ModifiedBy, r.ModifiedAt, r.CreatedBy, r.CreatedAt, r.HospitalId, r.BranchId
    FROM RowMAS r WHERE r.Id = Id AND r.IsDeleted = 1;
END //

CREATE PROCEDURE ListRowMAS()
BEGIN
  SELECT r.Id, r.Name, r.StoreId, r.RoomId, r.RackId, r.IsActive, r.IsDeleted, r.ModifiedBy, r.ModifiedAt, r.CreatedBy, r.CreatedAt, r.HospitalId, r.BranchId
    FROM RowMAS r WHERE r.IsDeleted = 1 ORDER BY r.Id;
END //

CREATE PROCEDURE ListRowMASByStoreMAS(IN ID INT, IN StartDate DATETIME, IN EndDate DATETIME, IN PageNum INT, IN PageSize INT)
BEGIN
  DECLARE n INT DEFAULT IF(IFNULL(PageSize, 0) > 0, PageSize, 2147483647);
  DECLARE skip INT DEFAULT IF(IFNULL(PageSize, 0) > 0, GREATEST(IFNULL(PageNum, 1) - 1, 0) * PageSize, 0);
  SELECT r.Id, r.Name, r.StoreId, r.RoomId, r.RackId, r.IsActive, r.IsDeleted, r.ModifiedBy, r.ModifiedAt, r.CreatedBy, r.CreatedAt, r.HospitalId, r.BranchId
    FROM RowMAS r WHERE r.StoreId = ID AND r.IsDeleted = 1 AND r.CreatedAt BETWEEN StartDate AND EndDate ORDER BY r.Id LIMIT n OFFSET skip;
END //

CREATE PROCEDURE ListRowMASByRoomMAS(IN ID INT, IN StartDate DATETIME, IN EndDate DATETIME, IN PageNum INT, IN PageSize INT)
BEGIN
  DECLARE n INT DEFAULT IF(IFNULL(PageSize, 0) > 0, PageSize, 2147483647);
  DECLARE skip INT DEFAULT IF(IFNULL(PageSize, 0) > 0, GREATEST(IFNULL(PageNum, 1) - 1, 0) * PageSize, 0);
  SELECT r.Id, r.Name, r.StoreId, r.RoomId, r.RackId, r.IsActive, r.IsDeleted, r.ModifiedBy, r.ModifiedAt, r.CreatedBy, r.CreatedAt, r.HospitalId, r.BranchId
    FROM RowMAS r WHERE r.RoomId = ID AND r.IsDeleted = 1 AND r.CreatedAt BETWEEN StartDate AND EndDate ORDER BY r.Id LIMIT n OFFSET skip;
END //

CREATE PROCEDURE DELETERowMASByID(IN Id INT)
BEGIN
  UPDATE RowMAS r SET r.IsDeleted = 0 WHERE r.Id = Id AND r.IsDeleted = 1;
  SELECT ROW_COUNT();
END //

CREATE PROCEDURE ActiveRowMASByID(IN Id INT, IN Status BIT(1))
BEGIN
  UPDATE RowMAS r SET r.IsActive = Status WHERE r.Id = Id AND r.IsDeleted = 1;
  SELECT ROW_COUNT();
END //

-- Boxes
CREATE PROCEDURE CREATEBoxMAS(IN Id INT, IN BoxName VARCHAR(200), IN StoreId INT, IN RackId INT, IN RoomId INT, IN RowId INT, IN ModifiedBy INT, IN ModifiedAt DATETIME,
  IN CreatedBy INT, IN CreatedAt DATETIME, IN HospitalId INT, IN BranchId INT, IN IsActive BIT(1), IN EntityId INT)
BEGIN
  INSERT INTO BoxMAS (BoxName, StoreId, RackId, RoomId, RowId, ModifiedBy, ModifiedAt, CreatedBy, CreatedAt, HospitalId, BranchId, IsActive, EntityId)
  VALUES (BoxName, StoreId, IFNULL(RackId, 0), IFNULL(RoomId, 0), IFNULL(RowId, 0), IFNULL(ModifiedBy, 0), IFNULL(ModifiedAt, NOW()), IFNULL(CreatedBy, 0), IFNULL(CreatedAt, NOW()),
          IFNULL(HospitalId, 0), IFNULL(BranchId, 0), IFNULL(IsActive, 1), IFNULL(EntityId, 0));
  SELECT LAST_INSERT_ID();
END //

CREATE PROCEDURE UPDATEBoxMAS(IN Id INT, IN BoxName VARCHAR(200), IN StoreId INT, IN RackId INT, IN RoomId INT, IN RowId INT, IN ModifiedBy INT, IN ModifiedAt DATETIME,
  IN CreatedBy INT, IN CreatedAt DATETIME, IN HospitalId INT, IN BranchId INT, IN IsActive BIT(1))
BEGIN
  UPDATE BoxMAS b
     SET b.BoxName = BoxName, b.StoreId = StoreId, b.RackId = IFNULL(RackId, 0), b.RoomId = IFNULL(RoomId, 0), b.RowId = IFNULL(RowId, 0),
         b.ModifiedBy = IFNULL(ModifiedBy, 0), b.ModifiedAt = IFNULL(ModifiedAt, NOW()), b.HospitalId = IFNULL(HospitalId, 0), b.BranchId = IFNULL(BranchId, 0),
         b.IsActive = IFNULL(IsActive, b.IsActive)
   WHERE b.Id = Id AND b.IsDeleted = 1;
  SELECT ROW_COUNT();
END //

CREATE PROCEDURE GETBoxMASByID(IN Id INT)
BEGIN
  SELECT b.Id, b.BoxName, b.StoreId, b.RackId, b.RoomId, b.RowId, b.ModifiedBy, b.ModifiedAt, b.CreatedBy, b.CreatedAt, b.HospitalId, b.BranchId, b.IsActive, b.IsDeleted
    FROM BoxMAS b WHERE b.Id = Id AND b.IsDeleted = 1;
END //

CREATE PROCEDURE ListBoxMAS()
BEGIN
  SELECT b.Id, b.BoxName, b.StoreId, b.RackId, b.RoomId, b.RowId, b.ModifiedBy, b.ModifiedAt, b.CreatedBy, b.CreatedAt, b.HospitalId, b.BranchId, b.IsActive, b.IsDeleted
    FROM BoxMAS b WHERE b.IsDeleted = 1 ORDER BY b.Id;
END //

CREATE PROCEDURE ListBoxMASByStoreMAS(IN ID INT, IN StartDate DATETIME, IN EndDate DATETIME, IN PageNum INT, IN PageSize INT)
BEGIN
  DECLARE n INT DEFAULT IF(IFNULL(PageSize, 0) > 0, PageSize, 2147483647);
  DECLARE skip INT DEFAULT IF(IFNULL(PageSize, 0) > 0, GREATEST(IFNULL(PageNum, 1) - 1, 0) * PageSize, 0);
  SELECT b.Id, b.BoxName, b.StoreId, b.RackId, b.RoomId, b.RowId, b.ModifiedBy, b.ModifiedAt, b.CreatedBy, b.CreatedAt, b.HospitalId, b.BranchId, b.IsActive, b.IsDeleted
    FROM BoxMAS b WHERE b.StoreId = ID AND b.IsDeleted = 1 AND b.CreatedAt BETWEEN StartDate AND EndDate ORDER BY b.Id LIMIT n OFFSET skip;
END //

CREATE PROCEDURE ListBoxMASByRackMAS(IN ID INT, IN StartDate DATETIME, IN EndDate DATETIME, IN PageNum INT, IN PageSize INT)
BEGIN
  DECLARE n INT DEFAULT IF(IFNULL(PageSize, 0) > 0, PageSize, 2147483647);
  DECLARE skip INT DEFAULT IF(IFNULL(PageSize, 0) > 0, GREATEST(IFNULL(PageNum, 1) - 1, 0) * PageSize, 0);
  SELECT b.Id, b.BoxName, b.StoreId, b.RackId, b.RoomId, b.RowId, b.ModifiedBy, b.ModifiedAt, b.CreatedBy, b.CreatedAt, b.HospitalId, b.BranchId, b.IsActive, b.IsDeleted
    FROM BoxMAS b WHERE b.RackId = ID AND b.IsDeleted = 1 AND b.CreatedAt BETWEEN StartDate AND EndDate ORDER BY b.Id LIMIT n OFFSET skip;
END //

CREATE PROCEDURE ListBoxMASByRoomMAS(IN ID INT, IN StartDate DATETIME, IN EndDate DATETIME, IN PageNum INT, IN PageSize INT)
BEGIN
  DECLARE n INT DEFAULT IF(IFNULL(PageSize, 0) > 0, PageSize, 2147483647);
  DECLARE skip INT DEFAULT IF(IFNULL(PageSize, 0) > 0, GREATEST(IFNULL(PageNum, 1) - 1, 0) * PageSize, 0);
  SELECT b.Id, b.BoxName, b.StoreId, b.RackId, b.RoomId, b.RowId, b.ModifiedBy, b.ModifiedAt, b.CreatedBy, b.CreatedAt, b.HospitalId, b.BranchId, b.IsActive, b.IsDeleted
    FROM BoxMAS b WHERE b.RoomId = ID AND b.IsDeleted = 1 AND b.CreatedAt BETWEEN StartDate AND EndDate ORDER BY b.Id LIMIT n OFFSET skip;
END //

CREATE PROCEDURE ListBoxMASByRowMAS(IN ID INT, IN StartDate DATETIME, IN EndDate DATETIME, IN PageNum INT, IN PageSize INT)
BEGIN
  DECLARE n INT DEFAULT IF(IFNULL(PageSize, 0) > 0, PageSize, 2147483647);
  DECLARE skip INT DEFAULT IF(IFNULL(PageSize, 0) > 0, GREATEST(IFNULL(PageNum, 1) - 1, 0) * PageSize, 0);
  SELECT b.Id, b.BoxName, b.StoreId, b.RackId, b.RoomId, b.RowId, b.ModifiedBy, b.ModifiedAt, b.CreatedBy, b.CreatedAt, b.HospitalId, b.BranchId, b.IsActive, b.IsDeleted
    FROM BoxMAS b WHERE b.RowId = ID AND b.IsDeleted = 1 AND b.CreatedAt BETWEEN StartDate AND EndDate ORDER BY b.Id LIMIT n OFFSET skip;
END //

CREATE PROCEDURE DELETEBoxMASByID(IN Id INT)
BEGIN
  UPDATE BoxMAS b SET b.IsDeleted = 0 WHERE b.Id = Id AND b.IsDeleted = 1;
  SELECT ROW_COUNT();
END //

CREATE PROCEDURE ActiveBoxMASByID(IN Id INT, IN Status BIT(1))
BEGIN
  UPDATE BoxMAS b SET b.IsActive = Status WHERE b.Id = Id AND b.IsDeleted = 1;
  SELECT ROW_COUNT();
END //

-- Store mappings
CREATE PROCEDURE CREATEStoreMappingMAP(IN Id INT, IN StoreId INT, IN StoreMappingId INT, IN SubDepartmentId INT, IN DepartmentId INT, IN CreatedBy INT, IN CreatedAt DATETIME,
  IN ModifiedBy INT, IN ModifiedAt DATETIME, IN IsActive BIT(1))
BEGIN
  INSERT INTO StoreMappingMAP (StoreId, StoreMappingId, SubDepartmentId, DepartmentId, CreatedBy, CreatedAt, ModifiedBy, ModifiedAt, IsActive)
  VALUES (StoreId, StoreMappingId, IFNULL(SubDepartmentId, 0), IFNULL(DepartmentId, 0), IFNULL(CreatedBy, 0), IFNULL(CreatedAt, NOW()), IFNULL(ModifiedBy, 0), IFNULL(ModifiedAt, NOW()), IFNULL(IsActive, 1));
  SELECT LAST_INSERT_ID();
END //

CREATE PROCEDURE UPDATEStoreMappingMAP(IN Id INT, IN StoreId INT, IN StoreMappingId INT, IN SubDepartmentId INT, IN DepartmentId INT, IN CreatedBy INT, IN CreatedAt DATETIME,
  IN ModifiedBy INT, IN ModifiedAt DATETIME, IN IsActive BIT(1))
BEGIN
  UPDATE StoreMappingMAP m
     SET m.StoreId = StoreId, m.StoreMappingId = StoreMappingId, m.SubDepartmentId = IFNULL(SubDepartmentId, 0), m.DepartmentId = IFNULL(DepartmentId, 0),
         m.ModifiedBy = IFNULL(ModifiedBy, 0), m.ModifiedAt = IFNULL(ModifiedAt, NOW()), m.IsActive = IFNULL(IsActive, m.IsActive)
   WHERE m.Id = Id AND m.IsDeleted = 1;
  SELECT ROW_COUNT();
END //

CREATE PROCEDURE GETStoreMappingMAPByID(IN Id INT)
BEGIN
  SELECT m.Id, m.StoreId, m.StoreMappingId, m.SubDepartmentId, m.DepartmentId, m.CreatedBy, m.CreatedAt, m.ModifiedBy, m.ModifiedAt, m.IsActive, m.IsDeleted
    FROM StoreMappingMAP m WHERE m.Id = Id AND m.IsDeleted = 1;
END //

CREATE PROCEDURE ListStoreMappingMAP()
BEGIN
  SELECT m.Id, m.StoreId, m.StoreMappingId, m.SubDepartmentId, m.DepartmentId, m.CreatedBy, m.CreatedAt, m.ModifiedBy, m.ModifiedAt, m.IsActive, m.IsDeleted
    FROM StoreMappingMAP m WHERE m.IsDeleted = 1 ORDER BY m.Id;
END //

CREATE PROCEDURE ListStoreMappingMAPByStoreMAS(IN ID INT, IN StartDate DATETIME, IN EndDate DATETIME, IN PageNum INT, IN PageSize INT)
BEGIN
  DECLARE n INT DEFAULT IF(IFNULL(PageSize, 0) > 0, PageSize, 2147483647);
  DECLARE skip INT DEFAULT IF(IFNULL(PageSize, 0) > 0, GREATEST(IFNULL(PageNum, 1) - 1, 0) * PageSize, 0);
  SELECT m.Id, m.StoreId, m.StoreMappingId, m.SubDepartmentId, m.DepartmentId, m.CreatedBy, m.CreatedAt, m.ModifiedBy, m.ModifiedAt, m.IsActive, m.IsDeleted
    FROM StoreMappingMAP m WHERE m.StoreId = ID AND m.IsDeleted = 1 AND m.CreatedAt BETWEEN StartDate AND EndDate ORDER BY m.Id LIMIT n OFFSET skip;
END //

CREATE PROCEDURE DELETEStoreMappingMAPByID(IN Id INT)
BEGIN
  UPDATE StoreMappingMAP m SET m.IsDeleted = 0 WHERE m.Id = Id AND m.IsDeleted = 1;
  SELECT ROW_COUNT();
END //

-- Item categories of a store
CREATE PROCEDURE CreateStoreCategoryMapping(IN Id INT, IN StoreId INT, IN ItemCategoryId INT, IN ModifiedBy INT, IN ModifiedAt DATETIME, IN CreatedBy INT, IN CreatedAt DATETIME,
  IN IsActive BIT(1), IN EntityId INT)
BEGIN
  INSERT INTO StoreCategoryMapping (StoreId, ItemCategoryId, ModifiedBy, ModifiedAt, CreatedBy, CreatedAt, IsActive, EntityId)
  VALUES (StoreId, ItemCategoryId, IFNULL(ModifiedBy, 0), IFNULL(ModifiedAt, NOW()), IFNULL(CreatedBy, 0), IFNULL(CreatedAt, NOW()), IFNULL(IsActive, 1), IFNULL(EntityId, 0));
  SELECT LAST_INSERT_ID();
END //

CREATE PROCEDURE UpdateStoreCategoryMapping(IN Id INT, IN StoreId INT, IN ItemCategoryId INT, IN IsActive BIT(1), IN ModifiedBy INT, IN ModifiedAt DATETIME, IN CreatedBy INT, IN CreatedAt DATETIME)
BEGIN
  UPDATE StoreCategoryMapping c
     SET c.StoreId = StoreId, c.ItemCategoryId = ItemCategoryId, c.IsActive = IFNULL(IsActive, c.IsActive), c.ModifiedBy = IFNULL(ModifiedBy, 0), c.ModifiedAt = IFNULL(ModifiedAt, NOW())
   WHERE c.Id = Id AND c.IsDeleted = 1;
  SELECT ROW_COUNT();
END //

CREATE PROCEDURE GetStoreCategoryMappingById(IN Id INT)
BEGIN
  SELECT c.Id, c.StoreId, c.ItemCategoryId, c.ModifiedBy, c.ModifiedAt, c.CreatedBy, c.CreatedAt, c.IsActive, c.IsDeleted
    FROM StoreCategoryMapping c WHERE c.Id = Id AND c.IsDeleted = 1;
END //

CREATE PROCEDURE ListStoreCategoryMapping()
BEGIN
  SELECT c.Id, c.StoreId, c.ItemCategoryId, c.ModifiedBy, c.ModifiedAt, c.CreatedBy, c.CreatedAt, c.IsActive, c.IsDeleted
    FROM StoreCategoryMapping c WHERE c.IsDeleted = 1 ORDER BY c.Id;
END //

CREATE PROCEDURE DeleteStoreCategoryMappingByID(IN Id INT)
BEGIN
  UPDATE StoreCategoryMapping c SET c.IsDeleted = 0 WHERE c.Id = Id AND c.IsDeleted = 1;
  SELECT ROW_COUNT();
END //
DELIMITER ;
