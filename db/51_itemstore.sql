-- Item-store mapping: which items (of which category, i.e. product type) a store keeps, where (room, rack, row, box)
-- and below which stock (ReOrderLevel) it must re-order them. A delete clears IsActive (every caller reads IsActive) and IsDeleted (1 = live).
CREATE TABLE ItemStoreMappingMAP (
  Id INT AUTO_INCREMENT PRIMARY KEY,
  StoreId INT NOT NULL,
  ItemCategoryId INT NOT NULL DEFAULT 0,
  ItemId INT NOT NULL,
  RoomId INT NOT NULL DEFAULT 0,
  RackId INT NOT NULL DEFAULT 0,
  RowId INT NOT NULL DEFAULT 0,
  BoxId INT NOT NULL DEFAULT 0,
  ReOrderLevel INT NOT NULL DEFAULT 0,
  HospitalId INT NOT NULL DEFAULT 0,
  BranchId INT NOT NULL DEFAULT 0,
  CreatedBy INT NOT NULL DEFAULT 0,
  CreatedAt DATETIME NOT NULL,
  ModifiedBy INT NOT NULL DEFAULT 0,
  ModifiedAt DATETIME NOT NULL,
  IsActive BIT(1) NOT NULL DEFAULT 1,
  IsDeleted BIT(1) NOT NULL DEFAULT 1,
  StockInHand INT NOT NULL DEFAULT 0,
  StockValue DECIMAL(18,2) NOT NULL DEFAULT 0,
  EntityId INT NOT NULL DEFAULT 0
);

DELIMITER //
CREATE PROCEDURE CREATEItemStoreMappingMAP(IN Id INT, IN StoreId INT, IN ItemCategoryId INT, IN ItemId INT, IN RoomId INT, IN RackId INT, IN RowId INT,
  IN BoxId INT, IN ReOrderLevel INT, IN HospitalId INT, IN BranchId INT, IN CreatedBy INT, IN CreatedAt DATETIME, IN ModifiedBy INT,
  IN ModifiedAt DATETIME, IN IsActive BIT(1), IN EntityId INT)
BEGIN
  INSERT INTO ItemStoreMappingMAP (StoreId, ItemCategoryId, ItemId, RoomId, RackId, RowId, BoxId, ReOrderLevel, HospitalId, BranchId,
                                   CreatedBy, CreatedAt, ModifiedBy, ModifiedAt, IsActive, EntityId)
  VALUES (StoreId, IFNULL(ItemCategoryId, 0), ItemId, IFNULL(RoomId, 0), IFNULL(RackId, 0), IFNULL(RowId, 0), IFNULL(BoxId, 0), IFNULL(ReOrderLevel, 0),
          IFNULL(HospitalId, 0), IFNULL(BranchId, 0), IFNULL(CreatedBy, 0), NOW(), IFNULL(ModifiedBy, 0), NOW(), IFNULL(IsActive, 1), IFNULL(EntityId, 0));
  SELECT LAST_INSERT_ID();
END //

CREATE PROCEDURE UPDATEItemStoreMappingMAP(IN Id INT, IN StoreId INT, IN ItemCategoryId INT, IN ItemId INT, IN RoomId INT, IN RackId INT, IN RowId INT,
  IN BoxId INT, IN ReOrderLevel INT, IN HospitalId INT, IN BranchId INT, IN CreatedBy INT, IN CreatedAt DATETIME, IN ModifiedBy INT,
  IN ModifiedAt DATETIME, IN IsActive BIT(1))
BEGIN
  UPDATE ItemStoreMappingMAP s
     SET s.StoreId = StoreId, s.ItemCategoryId = IFNULL(ItemCategoryId, 0), s.ItemId = ItemId, s.RoomId = IFNULL(RoomId, 0), s.RackId = IFNULL(RackId, 0),
         s.RowId = IFNULL(RowId, 0), s.BoxId = IFNULL(BoxId, 0), s.ReOrderLevel = IFNULL(ReOrderLevel, 0), s.HospitalId = IFNULL(HospitalId, s.HospitalId),
         s.BranchId = IFNULL(BranchId, s.BranchId), s.ModifiedBy = IFNULL(ModifiedBy, 0), s.ModifiedAt = NOW(), s.IsActive = IFNULL(IsActive, s.IsActive)
   WHERE s.Id = Id AND s.IsDeleted = 1;
  SELECT ROW_COUNT();
END //

CREATE PROCEDURE GETItemStoreMappingMAPByID(IN Id INT)
BEGIN
  SELECT s.Id, s.StoreId, s.ItemCategoryId, s.ItemId, s.RoomId, s.RackId, s.RowId, s.BoxId, s.ReOrderLevel, s.HospitalId, s.BranchId,
         s.CreatedBy, s.CreatedAt, s.ModifiedBy, s.ModifiedAt, s.IsActive
    FROM ItemStoreMappingMAP s WHERE s.Id = Id AND s.IsDeleted = 1;
END //

CREATE PROCEDURE ListItemStoreMappingMAP()
BEGIN
  SELECT s.Id, s.StoreId, s.ItemCategoryId, s.ItemId, s.RoomId, s.RackId, s.RowId, s.BoxId, s.ReOrderLevel, s.HospitalId, s.BranchId,
         s.CreatedBy, s.CreatedAt, s.ModifiedBy, s.ModifiedAt, s.IsActive, s.IsDeleted, s.StockInHand, s.StockValue
    FROM ItemStoreMappingMAP s WHERE s.IsDeleted = 1 ORDER BY s.Id;
END //

CREATE PROCEDURE DELETEItemStoreMappingMAPByID(IN Id INT)
BEGIN
  UPDATE ItemStoreMappingMAP s SET s.IsActive = 0, s.IsDeleted = 0, s.ModifiedAt = NOW() WHERE s.Id = Id AND s.IsDeleted = 1;
  SELECT ROW_COUNT();
END //

-- Takes every item of a category out of a store.
CREATE PROCEDURE DELETEItemStoreMappingByStoreIdCategoryId(IN StoreId INT, IN CategoryId INT)
BEGIN
  UPDATE ItemStoreMappingMAP s SET s.IsActive = 0, s.IsDeleted = 0, s.ModifiedAt = NOW()
   WHERE s.StoreId = StoreId AND s.ItemCategoryId = CategoryId AND s.IsDeleted = 1;
  SELECT ROW_COUNT();
END //

-- The items of a store whose stock (ItemStockIn less ItemStockOut, db/50_item.sql) is under their re-order level,
-- with what to order (ItemQuantity = ReOrderLevel less the stock), their units, pack size, HSN code,
-- sales and purchase tax percentages (TaxMAS.TaxType 0 = sales, 1 = purchase, as TaxMASBL names them) and active rate contracts.
CREATE PROCEDURE GetReOrderLevelItemCustom(IN StoreId INT)
BEGIN
  SELECT i.Code AS ItemCode, h.HSNCode, x.ReOrderLevel, i.MRP, i.PackSizeId, i.HSNId, i.UnitId AS SalesUnit, su.Name AS SalesUnitName,
         i.OrderUnitId AS PurchaseUnit, pu.Name AS PurchaseUnitName, i.SalesPrice, i.PurchasePrice, i.Id AS ItemId, i.Name AS Itemname1,
         x.ItemCategoryId AS CategoryId, p.Name AS ItemCategory1, i.PurchasePrice AS UnitRate, x.StockIn,
         (SELECT SUM(t.TaxPercentage) FROM HSNTaxLinkMAS l JOIN TaxMAS t ON t.Id = l.TaxId WHERE l.HSNId = i.HSNId AND l.IsActive = 1 AND t.TaxType = 1)
           AS PurchasePercentage,
         (SELECT SUM(t.TaxPercentage) FROM HSNTaxLinkMAS l JOIN TaxMAS t ON t.Id = l.TaxId WHERE l.HSNId = i.HSNId AND l.IsActive = 1 AND t.TaxType = 0)
           AS SalesPercentage,
         ps.Name AS PackSizename1, x.StockOut, x.StockIn - x.StockOut AS StockInHand, x.ReOrderLevel - (x.StockIn - x.StockOut) AS ItemQuantity,
         (SELECT COUNT(*) FROM RateContractMappingMAP r WHERE r.ItemId = i.Id AND r.IsDeleted = 1) AS RateContractCount, i.ProductId AS ItemProductId
    FROM (SELECT s.ItemId, s.ItemCategoryId, s.ReOrderLevel, ItemStockIn(s.ItemId, s.StoreId, 0) AS StockIn, ItemStockOut(s.ItemId, s.StoreId, 0) AS StockOut
            FROM ItemStoreMappingMAP s WHERE s.StoreId = StoreId AND s.IsActive = 1 AND s.IsDeleted = 1) x
    JOIN ItemMAS i ON i.Id = x.ItemId AND i.IsDeleted = 1
    LEFT JOIN HSNMAS h ON h.Id = i.HSNId
    LEFT JOIN UnitMAS su ON su.Id = i.UnitId
    LEFT JOIN UnitMAS pu ON pu.Id = i.OrderUnitId
    LEFT JOIN ProductTypeMAS p ON p.Id = x.ItemCategoryId
    LEFT JOIN PackSizeMAS ps ON ps.Id = i.PackSizeId
   WHERE x.ReOrderLevel > x.StockIn - x.StockOut
   ORDER BY i.Name;
END //
DELIMITER ;
