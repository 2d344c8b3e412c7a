-- Items (the item master: what the stores keep) and the item lists and stock figures the item jobs read.
-- IsDeleted = 1 marks a live row, as every caller reads it (lists keep the rows with IsDeleted == true); a delete sets it to 0.
-- Stock of an item in a store = stock in (Qty + FreeQty of active StockInDetailsTD rows under active StockInMasterTM of that store)
-- less stock out (Qty of active StockOutDetailsTD rows under active StockOutMasterTM of that store), as ItemStoreMappingMAPBL counts it.
-- A stock-in row's barcode number is its RefBarCodeNo when set (the barcode it came under), else its own Id; stock out names it in BarCodeNo.

CREATE TABLE ItemMAS (
  Id INT AUTO_INCREMENT PRIMARY KEY,
  Code VARCHAR(100),
  Name VARCHAR(300) NOT NULL,
  StandardRate DOUBLE NOT NULL DEFAULT 0,
  ItemTypeId INT NOT NULL DEFAULT 0,
  UnitId INT NOT NULL DEFAULT 0,
  ItemGroupId INT NOT NULL DEFAULT 0,
  SubGroupId INT NOT NULL DEFAULT 0,
  BatchRequired BIT(1) NOT NULL DEFAULT 0,
  ExpiryDtRequired BIT(1) NOT NULL DEFAULT 0,
  SalesPrice DOUBLE NOT NULL DEFAULT 0,
  PackSizeId INT NOT NULL DEFAULT 0,
  GenericId INT NOT NULL DEFAULT 0,
  ManufatureId INT NOT NULL DEFAULT 0,
  VatOn VARCHAR(50),
  HospitalId INT NOT NULL DEFAULT 0,
  BranchId INT NOT NULL DEFAULT 0,
  IsConsignee BIT(1) NOT NULL DEFAULT 0,
  IsNonChargable INT NOT NULL DEFAULT 0,
  MarkupPercentage INT NOT NULL DEFAULT 0,
  NoMrp BIT(1) NOT NULL DEFAULT 0,
  AutoConsumed BIT(1) NOT NULL DEFAULT 0,
  Asset BIT(1) NOT NULL DEFAULT 0,
  HighValueFlag BIT(1) NOT NULL DEFAULT 0,
  ScheduledItem BIT(1) NOT NULL DEFAULT 0,
  NarcoticItem BIT(1) NOT NULL DEFAULT 0,
  CriticalMedicine BIT(1) NOT NULL DEFAULT 0,
  DrugFormulary BIT(1) NOT NULL DEFAULT 0,
  OrderUnitId INT NOT NULL DEFAULT 0,
  IsxrayFilm BIT(1) NOT NULL DEFAULT 0,
  DispenseInNumber BIT(1) NOT NULL DEFAULT 0,
  IsNoBarcode BIT(1) NOT NULL DEFAULT 0,
  ScheduledInvItemId INT NOT NULL DEFAULT 0,
  HSNId INT NOT NULL DEFAULT 0,
  IsGSTExempt BIT(1) NOT NULL DEFAULT 0,
  IsCAPEX BIT(1) NOT NULL DEFAULT 0,
  PurchasePrice DOUBLE NOT NULL DEFAULT 0,
  MRP DOUBLE NOT NULL DEFAULT 0,
  Alike BIT(1) NOT NULL DEFAULT 0,
  ProductId VARCHAR(100),
  AvgLandingCost DECIMAL(18,2) NOT NULL DEFAULT 0,
  IsActive BIT(1) NOT NULL DEFAULT 1,
  IsDeleted BIT(1) NOT NULL DEFAULT 1
);

DELIMITER //
CREATE PROCEDURE CREATEItemMAS(IN Id INT, IN Code VARCHAR(100), IN Name VARCHAR(300), IN StandardRate DOUBLE, IN ItemTypeId INT, IN UnitId INT, IN
  ItemGroupId INT, IN SubGroupId INT, IN BatchRequired BIT(1), IN ExpiryDtRequired BIT(1), IN SalesPrice DOUBLE, IN PackSizeId INT, IN GenericId INT,
  IN ManufatureId INT, IN VatOn VARCHAR(50), IN HospitalId INT, IN BranchId INT, IN IsConsignee BIT(1), IN IsNonChargable INT, IN MarkupPercentage
  INT, IN NoMrp BIT(1), IN AutoConsumed BIT(1), IN Asset BIT(1), IN HighValueFlag BIT(1), IN ScheduledItem BIT(1), IN NarcoticItem BIT(1), IN
  CriticalMedicine BIT(1), IN DrugFormulary BIT(1), IN OrderUnitId INT, IN IsxrayFilm BIT(1), IN DispenseInNumber BIT(1), IN IsNoBarcode BIT(1), IN
  ScheduledInvItemId INT, IN HSNId INT, IN IsGSTExempt BIT(1), IN IsCAPEX BIT(1), IN PurchasePrice DOUBLE, IN MRP DOUBLE, IN Alike BIT(1), IN
  ProductId VARCHAR(100), IN AvgLandingCost DECIMAL(18,2), IN IsActive BIT(1))
BEGIN
  INSERT INTO ItemMAS (Code, Name, StandardRate, ItemTypeId, UnitId, ItemGroupId, SubGroupId, BatchRequired, ExpiryDtRequired, SalesPrice, PackSizeId,
    GenericId, ManufatureId, VatOn, HospitalId, BranchId, IsConsignee, IsNonChargable, MarkupPercentage, NoMrp, AutoConsumed, Asset, HighValueFlag,
    ScheduledItem, NarcoticItem, CriticalMedicine, DrugFormulary, OrderUnitId, IsxrayFilm, DispenseInNumber, IsNoBarcode, ScheduledInvItemId, HSNId,
    IsGSTExempt, IsCAPEX, PurchasePrice, MRP, Alike, ProductId, AvgLandingCost, IsActive)
  VALUES (Code, Name, IFNULL(StandardRate, 0), IFNULL(ItemTypeId, 0), IFNULL(UnitId, 0), IFNULL(ItemGroupId, 0), IFNULL(SubGroupId, 0),
    IFNULL(BatchRequired, 0), IFNULL(ExpiryDtRequired, 0), IFNULL(SalesPrice, 0), IFNULL(PackSizeId, 0), IFNULL(GenericId, 0), IFNULL(ManufatureId,
    0), VatOn, IFNULL(HospitalId, 0), IFNULL(BranchId, 0), IFNULL(IsConsignee, 0), IFNULL(IsNonChargable, 0), IFNULL(MarkupPercentage, 0),
    IFNULL(NoMrp, 0), IFNULL(AutoConsumed, 0), IFNULL(Asset, 0), IFNULL(HighValueFlag, 0), IFNULL(ScheduledItem, 0), IFNULL(NarcoticItem, 0),
    IFNULL(CriticalMedicine, 0), IFNULL(DrugFormulary, 0), IFNULL(OrderUnitId, 0), IFNULL(IsxrayFilm, 0), IFNULL(DispenseInNumber, 0),
    IFNULL(IsNoBarcode, 0), IFNULL(ScheduledInvItemId, 0), IFNULL(HSNId, 0), IFNULL(IsGSTExempt, 0), IFNULL(IsCAPEX, 0), IFNULL(PurchasePrice, 0),
    IFNULL(MRP, 0), IFNULL(Alike, 0), ProductId, IFNULL(AvgLandingCost, 0), IFNULL(IsActive, 1));
  SELECT LAST_INSERT_ID();
END //

-- An item sent by the HMS: created as it comes, answered with its Id and ItemTypeId.
CREATE PROCEDURE CreateHMSItemMAS(IN Id INT, IN Code VARCHAR(100), IN Name VARCHAR(300), IN StandardRate DOUBLE, IN ItemTypeId INT, IN UnitId INT, IN
  ItemGroupId INT, IN SubGroupId INT, IN BatchRequired BIT(1), IN ExpiryDtRequired BIT(1), IN SalesPrice DOUBLE, IN PackSizeId INT, IN GenericId INT,
  IN ManufatureId INT, IN VatOn VARCHAR(50), IN HospitalId INT, IN BranchId INT, IN IsConsignee BIT(1), IN IsNonChargable INT, IN MarkupPercentage
  INT, IN NoMrp BIT(1), IN AutoConsumed BIT(1), IN Asset BIT(1), IN HighValueFlag BIT(1), IN ScheduledItem BIT(1), IN NarcoticItem BIT(1), IN
  CriticalMedicine BIT(1), IN DrugFormulary BIT(1), IN OrderUnitId INT, IN IsxrayFilm BIT(1), IN DispenseInNumber BIT(1), IN IsNoBarcode BIT(1), IN
  ScheduledInvItemId INT, IN HSNId INT, IN IsGSTExempt BIT(1), IN IsCAPEX BIT(1), IN PurchasePrice DOUBLE, IN MRP DOUBLE, IN Alike BIT(1), IN
  ProductId VARCHAR(100), IN AvgLandingCost DECIMAL(18,2), IN IsActive BIT(1))
BEGIN
  INSERT INTO ItemMAS (Code, Name, StandardRate, ItemTypeId, UnitId, ItemGroupId, SubGroupId, BatchRequired, ExpiryDtRequired, SalesPrice, PackSizeId,
    GenericId, ManufatureId, VatOn, HospitalId, BranchId, IsConsignee, IsNonChargable, MarkupPercentage, NoMrp, AutoConsumed, Asset, HighValueFlag,
    ScheduledItem, NarcoticItem, CriticalMedicine, DrugFormulary, OrderUnitId, IsxrayFilm, DispenseInNumber, IsNoBarcode, ScheduledInvItemId, HSNId,
    IsGSTExempt, IsCAPEX, PurchasePrice, MRP, Alike, ProductId, AvgLandingCost, IsActive)
  VALUES (Code, Name, IFNULL(StandardRate, 0), IFNULL(ItemTypeId, 0), IFNULL(UnitId, 0), IFNULL(ItemGroupId, 0), IFNULL(SubGroupId, 0),
    IFNULL(BatchRequired, 0), IFNULL(ExpiryDtRequired, 0), IFNULL(SalesPrice, 0), IFNULL(PackSizeId, 0), IFNULL(GenericId, 0), IFNULL(ManufatureId,
    0), VatOn, IFNULL(HospitalId, 0), IFNULL(BranchId, 0), IFNULL(IsConsignee, 0), IFNULL(IsNonChargable, 0), IFNULL(MarkupPercentage, 0),
    IFNULL(NoMrp, 0), IFNULL(AutoConsumed, 0), IFNULL(Asset, 0), IFNULL(HighValueFlag, 0), IFNULL(ScheduledItem, 0), IFNULL(NarcoticItem, 0),
    IFNULL(CriticalMedicine, 0), IFNULL(DrugFormulary, 0), IFNULL(OrderUnitId, 0), IFNULL(IsxrayFilm, 0), IFNULL(DispenseInNumber, 0),
    IFNULL(IsNoBarcode, 0), IFNULL(ScheduledInvItemId, 0), IFNULL(HSNId, 0), IFNULL(IsGSTExempt, 0), IFNULL(IsCAPEX, 0), IFNULL(PurchasePrice, 0),
    IFNULL(MRP, 0), IFNULL(Alike, 0), ProductId, IFNULL(AvgLandingCost, 0), IFNULL(IsActive, 1));
  SELECT i.Id, i.ItemTypeId FROM ItemMAS i WHERE i.Id = LAST_INSERT_ID();
END //

CREATE PROCEDURE UPDATEItemMAS(IN Id INT, IN Code VARCHAR(100), IN Name VARCHAR(300), IN StandardRate DOUBLE, IN ItemTypeId INT, IN UnitId INT, IN
  ItemGroupId INT, IN SubGroupId INT, IN BatchRequired BIT(1), IN ExpiryDtRequired BIT(1), IN SalesPrice DOUBLE, IN PackSizeId INT, IN GenericId INT,
  IN ManufatureId INT, IN VatOn VARCHAR(50), IN HospitalId INT, IN BranchId INT, IN IsConsignee BIT(1), IN IsNonChargable INT, IN MarkupPercentage
  INT, IN NoMrp BIT(1), IN AutoConsumed BIT(1), IN Asset BIT(1), IN HighValueFlag BIT(1), IN ScheduledItem BIT(1), IN NarcoticItem BIT(1), IN
  CriticalMedicine BIT(1), IN DrugFormulary BIT(1), IN OrderUnitId INT, IN IsxrayFilm BIT(1), IN DispenseInNumber BIT(1), IN IsNoBarcode BIT(1), IN
  ScheduledInvItemId INT, IN HSNId INT, IN IsGSTExempt BIT(1), IN IsCAPEX BIT(1), IN PurchasePrice DOUBLE, IN MRP DOUBLE, IN Alike BIT(1), IN
  ProductId VARCHAR(100), IN AvgLandingCost DECIMAL(18,2), IN IsActive BIT(1))
BEGIN
  UPDATE ItemMAS i
     SET i.Code = Code, i.Name = Name, i.StandardRate = IFNULL(StandardRate, i.StandardRate), i.ItemTypeId = IFNULL(ItemTypeId, i.ItemTypeId),
       i.UnitId = IFNULL(UnitId, i.UnitId), i.ItemGroupId = IFNULL(ItemGroupId, i.ItemGroupId), i.SubGroupId = IFNULL(SubGroupId, i.SubGroupId),
       i.BatchRequired = IFNULL(BatchRequired, i.BatchRequired), i.ExpiryDtRequired = IFNULL(ExpiryDtRequired, i.ExpiryDtRequired), i.SalesPrice =
       IFNULL(SalesPrice, i.SalesPrice), i.PackSizeId = IFNULL(PackSizeId, i.PackSizeId), i.GenericId = IFNULL(GenericId, i.GenericId), i.ManufatureId
       = IFNULL(ManufatureId, i.ManufatureId), i.VatOn = VatOn, i.HospitalId = IFNULL(HospitalId, i.HospitalId), i.BranchId = IFNULL(BranchId,
       i.BranchId), i.IsConsignee = IFNULL(IsConsignee, i.IsConsignee), i.IsNonChargable = IFNULL(IsNonChargable, i.IsNonChargable),
       i.MarkupPercentage = IFNULL(MarkupPercentage, i.MarkupPercentage), i.NoMrp = IFNULL(NoMrp, i.NoMrp), i.AutoConsumed = IFNULL(AutoConsumed,
       i.AutoConsumed), i.Asset = IFNULL(Asset, i.Asset), i.HighValueFlag = IFNULL(HighValueFlag, i.HighValueFlag), i.ScheduledItem =
       IFNULL(ScheduledItem, i.ScheduledItem), i.NarcoticItem = IFNULL(NarcoticItem, i.NarcoticItem), i.CriticalMedicine = IFNULL(CriticalMedicine,
       i.CriticalMedicine), i.DrugFormulary = IFNULL(DrugFormulary, i.DrugFormulary), i.OrderUnitId = IFNULL(OrderUnitId, i.OrderUnitId), i.IsxrayFilm
       = IFNULL(IsxrayFilm, i.IsxrayFilm), i.DispenseInNumber = IFNULL(DispenseInNumber, i.DispenseInNumber), i.IsNoBarcode = IFNULL(IsNoBarcode,
       i.IsNoBarcode), i.ScheduledInvItemId = IFNULL(ScheduledInvItemId, i.ScheduledInvItemId), i.HSNId = IFNULL(HSNId, i.HSNId), i.IsGSTExempt =
       IFNULL(IsGSTExempt, i.IsGSTExempt), i.IsCAPEX = IFNULL(IsCAPEX, i.IsCAPEX), i.PurchasePrice = IFNULL(PurchasePrice, i.PurchasePrice), i.MRP =
       IFNULL(MRP, i.MRP), i.Alike = IFNULL(Alike, i.Alike), i.ProductId = ProductId, i.AvgLandingCost = IFNULL(AvgLandingCost, i.AvgLandingCost),
       i.IsActive = IFNULL(IsActive, i.IsActive)
   WHERE i.Id = Id AND i.IsDeleted = 1;
  SELECT ROW_COUNT();
END //

CREATE PROCEDURE GETItemMASByID(IN Id INT)
BEGIN
  SELECT i.Id, i.Code, i.Name, i.StandardRate, i.ItemTypeId, i.UnitId, i.ItemGroupId, i.SubGroupId, i.BatchRequired, i.ExpiryDtRequired, i.SalesPrice,
    i.PackSizeId, i.GenericId, i.ManufatureId, i.VatOn, i.HospitalId, i.BranchId, i.IsConsignee, i.IsNonChargable, i.MarkupPercentage, i.NoMrp,
    i.AutoConsumed, i.Asset, i.HighValueFlag, i.ScheduledItem, i.NarcoticItem, i.CriticalMedicine, i.DrugFormulary, i.OrderUnitId, i.IsxrayFilm,
    i.DispenseInNumber, i.IsNoBarcode, i.ScheduledInvItemId, i.HSNId, i.IsGSTExempt, i.IsCAPEX, i.PurchasePrice, i.MRP, i.Alike, i.ProductId,
    i.AvgLandingCost, i.IsActive, i.IsDeleted FROM ItemMAS i WHERE i.Id = Id AND i.IsDeleted = 1;
END //

-- Every row, deleted ones too: the callers filter on IsDeleted and IsActive.
CREATE PROCEDURE ListItemMAS()
BEGIN
  SELECT i.Id, i.Code, i.Name, i.StandardRate, i.ItemTypeId, i.UnitId, i.ItemGroupId, i.SubGroupId, i.BatchRequired, i.ExpiryDtRequired, i.SalesPrice,
    i.PackSizeId, i.GenericId, i.ManufatureId, i.VatOn, i.HospitalId, i.BranchId, i.IsConsignee, i.IsNonChargable, i.MarkupPercentage, i.NoMrp,
    i.AutoConsumed, i.Asset, i.HighValueFlag, i.ScheduledItem, i.NarcoticItem, i.CriticalMedicine, i.DrugFormulary, i.OrderUnitId, i.IsxrayFilm,
    i.DispenseInNumber, i.IsNoBarcode, i.ScheduledInvItemId, i.HSNId, i.IsGSTExempt, i.IsCAPEX, i.PurchasePrice, i.MRP, i.Alike, i.ProductId,
    i.AvgLandingCost, i.IsActive, i.IsDeleted FROM ItemMAS i ORDER BY i.Id;
END //

CREATE PROCEDURE DELETEItemMASByID(IN Id INT)
BEGIN
  UPDATE ItemMAS i SET i.IsDeleted = 0 WHERE i.Id = Id AND i.IsDeleted = 1;
  SELECT ROW_COUNT();
END //

CREATE PROCEDURE ActiveItemMASByID(IN Id INT, IN Status BIT(1))
BEGIN
  UPDATE ItemMAS i SET i.IsActive = Status WHERE i.Id = Id AND i.IsDeleted = 1;
  SELECT ROW_COUNT();
END //

CREATE PROCEDURE ListItemMASByProductTypeMAS(IN ID INT, IN StartDate DATETIME, IN EndDate DATETIME, IN PageNum INT, IN PageSize INT)
BEGIN
  DECLARE lim INT DEFAULT IF(PageSize > 0, PageSize, 1000000);
  DECLARE off INT DEFAULT IF(PageSize > 0 AND PageNum > 1, (PageNum - 1) * PageSize, 0);
  SELECT i.Id, i.Code, i.Name, i.StandardRate, i.ItemTypeId, i.UnitId, i.ItemGroupId, i.SubGroupId, i.BatchRequired, i.ExpiryDtRequired, i.SalesPrice,
    i.PackSizeId, i.GenericId, i.ManufatureId, i.VatOn, i.HospitalId, i.BranchId, i.IsConsignee, i.IsNonChargable, i.MarkupPercentage, i.NoMrp,
    i.AutoConsumed, i.Asset, i.HighValueFlag, i.ScheduledItem, i.NarcoticItem, i.CriticalMedicine, i.DrugFormulary, i.OrderUnitId, i.IsxrayFilm,
    i.DispenseInNumber, i.IsNoBarcode, i.ScheduledInvItemId, i.HSNId, i.IsGSTExempt, i.IsCAPEX, i.PurchasePrice, i.MRP, i.Alike, i.ProductId,
    i.AvgLandingCost, i.IsActive, i.IsDeleted FROM ItemMAS i WHERE i.ItemTypeId = ID AND i.IsDeleted = 1 ORDER BY i.Id
   LIMIT lim OFFSET off;
END //

CREATE PROCEDURE ListItemMASByUnitMAS(IN ID INT, IN StartDate DATETIME, IN EndDate DATETIME, IN PageNum INT, IN PageSize INT)
BEGIN
  DECLARE lim INT DEFAULT IF(PageSize > 0, PageSize, 1000000);
  DECLARE off INT DEFAULT IF(PageSize > 0 AND PageNum > 1, (PageNum - 1) * PageSize, 0);
  SELECT i.Id, i.Code, i.Name, i.StandardRate, i.ItemTypeId, i.UnitId, i.ItemGroupId, i.SubGroupId, i.BatchRequired, i.ExpiryDtRequired, i.SalesPrice,
    i.PackSizeId, i.GenericId, i.ManufatureId, i.VatOn, i.HospitalId, i.BranchId, i.IsConsignee, i.IsNonChargable, i.MarkupPercentage, i.NoMrp,
    i.AutoConsumed, i.Asset, i.HighValueFlag, i.ScheduledItem, i.NarcoticItem, i.CriticalMedicine, i.DrugFormulary, i.OrderUnitId, i.IsxrayFilm,
    i.DispenseInNumber, i.IsNoBarcode, i.ScheduledInvItemId, i.HSNId, i.IsGSTExempt, i.IsCAPEX, i.PurchasePrice, i.MRP, i.Alike, i.ProductId,
    i.AvgLandingCost, i.IsActive, i.IsDeleted FROM ItemMAS i WHERE i.UnitId = ID AND i.IsDeleted = 1 ORDER BY i.Id
   LIMIT lim OFFSET off;
END //

CREATE PROCEDURE ListItemMASByGroupMAS(IN ID INT, IN StartDate DATETIME, IN EndDate DATETIME, IN PageNum INT, IN PageSize INT)
BEGIN
  DECLARE lim INT DEFAULT IF(PageSize > 0, PageSize, 1000000);
  DECLARE off INT DEFAULT IF(PageSize > 0 AND PageNum > 1, (PageNum - 1) * PageSize, 0);
  SELECT i.Id, i.Code, i.Name, i.StandardRate, i.ItemTypeId, i.UnitId, i.ItemGroupId, i.SubGroupId, i.BatchRequired, i.ExpiryDtRequired, i.SalesPrice,
    i.PackSizeId, i.GenericId, i.ManufatureId, i.VatOn, i.HospitalId, i.BranchId, i.IsConsignee, i.IsNonChargable, i.MarkupPercentage, i.NoMrp,
    i.AutoConsumed, i.Asset, i.HighValueFlag, i.ScheduledItem, i.NarcoticItem, i.CriticalMedicine, i.DrugFormulary, i.OrderUnitId, i.IsxrayFilm,
    i.DispenseInNumber, i.IsNoBarcode, i.ScheduledInvItemId, i.HSNId, i.IsGSTExempt, i.IsCAPEX, i.PurchasePrice, i.MRP, i.Alike, i.ProductId,
    i.AvgLandingCost, i.IsActive, i.IsDeleted FROM ItemMAS i WHERE i.ItemGroupId = ID AND i.IsDeleted = 1 ORDER BY i.Id
   LIMIT lim OFFSET off;
END //

CREATE PROCEDURE ListItemMASBySubGroupMAS(IN ID INT, IN StartDate DATETIME, IN EndDate DATETIME, IN PageNum INT, IN PageSize INT)
BEGIN
  DECLARE lim INT DEFAULT IF(PageSize > 0, PageSize, 1000000);
  DECLARE off INT DEFAULT IF(PageSize > 0 AND PageNum > 1, (PageNum - 1) * PageSize, 0);
  SELECT i.Id, i.Code, i.Name, i.StandardRate, i.ItemTypeId, i.UnitId, i.ItemGroupId, i.SubGroupId, i.BatchRequired, i.ExpiryDtRequired, i.SalesPrice,
    i.PackSizeId, i.GenericId, i.ManufatureId, i.VatOn, i.HospitalId, i.BranchId, i.IsConsignee, i.IsNonChargable, i.MarkupPercentage, i.NoMrp,
    i.AutoConsumed, i.Asset, i.HighValueFlag, i.ScheduledItem, i.NarcoticItem, i.CriticalMedicine, i.DrugFormulary, i.OrderUnitId, i.IsxrayFilm,
    i.DispenseInNumber, i.IsNoBarcode, i.ScheduledInvItemId, i.HSNId, i.IsGSTExempt, i.IsCAPEX, i.PurchasePrice, i.MRP, i.Alike, i.ProductId,
    i.AvgLandingCost, i.IsActive, i.IsDeleted FROM ItemMAS i WHERE i.SubGroupId = ID AND i.IsDeleted = 1 ORDER BY i.Id
   LIMIT lim OFFSET off;
END //

CREATE PROCEDURE ListItemMASByPackSizeMAS(IN ID INT, IN StartDate DATETIME, IN EndDate DATETIME, IN PageNum INT, IN PageSize INT)
BEGIN
  DECLARE lim INT DEFAULT IF(PageSize > 0, PageSize, 1000000);
  DECLARE off INT DEFAULT IF(PageSize > 0 AND PageNum > 1, (PageNum - 1) * PageSize, 0);
  SELECT i.Id, i.Code, i.Name, i.StandardRate, i.ItemTypeId, i.UnitId, i.ItemGroupId, i.SubGroupId, i.BatchRequired, i.ExpiryDtRequired, i.SalesPrice,
    i.PackSizeId, i.GenericId, i.ManufatureId, i.VatOn, i.HospitalId, i.BranchId, i.IsConsignee, i.IsNonChargable, i.MarkupPercentage, i.NoMrp,
    i.AutoConsumed, i.Asset, i.HighValueFlag, i.ScheduledItem, i.NarcoticItem, i.CriticalMedicine, i.DrugFormulary, i.OrderUnitId, i.IsxrayFilm,
    i.DispenseInNumber, i.IsNoBarcode, i.ScheduledInvItemId, i.HSNId, i.IsGSTExempt, i.IsCAPEX, i.PurchasePrice, i.MRP, i.Alike, i.ProductId,
    i.AvgLandingCost, i.IsActive, i.IsDeleted FROM ItemMAS i WHERE i.PackSizeId = ID AND i.IsDeleted = 1 ORDER BY i.Id
   LIMIT lim OFFSET off;
END //

CREATE PROCEDURE ListItemMASByItemGenericMAS(IN ID INT, IN StartDate DATETIME, IN EndDate DATETIME, IN PageNum INT, IN PageSize INT)
BEGIN
  DECLARE lim INT DEFAULT IF(PageSize > 0, PageSize, 1000000);
  DECLARE off INT DEFAULT IF(PageSize > 0 AND PageNum > 1, (PageNum - 1) * PageSize, 0);
  SELECT i.Id, i.Code, i.Name, i.StandardRate, i.ItemTypeId, i.UnitId, i.ItemGroupId, i.SubGroupId, i.BatchRequired, i.ExpiryDtRequired, i.SalesPrice,
    i.PackSizeId, i.GenericId, i.ManufatureId, i.VatOn, i.HospitalId, i.BranchId, i.IsConsignee, i.IsNonChargable, i.MarkupPercentage, i.NoMrp,
    i.AutoConsumed, i.Asset, i.HighValueFlag, i.ScheduledItem, i.NarcoticItem, i.CriticalMedicine, i.DrugFormulary, i.OrderUnitId, i.IsxrayFilm,
    i.DispenseInNumber, i.IsNoBarcode, i.ScheduledInvItemId, i.HSNId, i.IsGSTExempt, i.IsCAPEX, i.PurchasePrice, i.MRP, i.Alike, i.ProductId,
    i.AvgLandingCost, i.IsActive, i.IsDeleted FROM ItemMAS i WHERE i.GenericId = ID AND i.IsDeleted = 1 ORDER BY i.Id
   LIMIT lim OFFSET off;
END //

CREATE PROCEDURE ListItemMASByManufactureMAS(IN ID INT, IN StartDate DATETIME, IN EndDate DATETIME, IN PageNum INT, IN PageSize INT)
BEGIN
  DECLARE lim INT DEFAULT IF(PageSize > 0, PageSize, 1000000);
  DECLARE off INT DEFAULT IF(PageSize > 0 AND PageNum > 1, (PageNum - 1) * PageSize, 0);
  SELECT i.Id, i.Code, i.Name, i.StandardRate, i.ItemTypeId, i.UnitId, i.ItemGroupId, i.SubGroupId, i.BatchRequired, i.ExpiryDtRequired, i.SalesPrice,
    i.PackSizeId, i.GenericId, i.ManufatureId, i.VatOn, i.HospitalId, i.BranchId, i.IsConsignee, i.IsNonChargable, i.MarkupPercentage, i.NoMrp,
    i.AutoConsumed, i.Asset, i.HighValueFlag, i.ScheduledItem, i.NarcoticItem, i.CriticalMedicine, i.DrugFormulary, i.OrderUnitId, i.IsxrayFilm,
    i.DispenseInNumber, i.IsNoBarcode, i.ScheduledInvItemId, i.HSNId, i.IsGSTExempt, i.IsCAPEX, i.PurchasePrice, i.MRP, i.Alike, i.ProductId,
    i.AvgLandingCost, i.IsActive, i.IsDeleted FROM ItemMAS i WHERE i.ManufatureId = ID AND i.IsDeleted = 1 ORDER BY i.Id
   LIMIT lim OFFSET off;
END //

CREATE PROCEDURE ListItemMASByHSNMAS(IN ID INT, IN StartDate DATETIME, IN EndDate DATETIME, IN PageNum INT, IN PageSize INT)
BEGIN
  DECLARE lim INT DEFAULT IF(PageSize > 0, PageSize, 1000000);
  DECLARE off INT DEFAULT IF(PageSize > 0 AND PageNum > 1, (PageNum - 1) * PageSize, 0);
  SELECT i.Id, i.Code, i.Name, i.StandardRate, i.ItemTypeId, i.UnitId, i.ItemGroupId, i.SubGroupId, i.BatchRequired, i.ExpiryDtRequired, i.SalesPrice,
    i.PackSizeId, i.GenericId, i.ManufatureId, i.VatOn, i.HospitalId, i.BranchId, i.IsConsignee, i.IsNonChargable, i.MarkupPercentage, i.NoMrp,
    i.AutoConsumed, i.Asset, i.HighValueFlag, i.ScheduledItem, i.NarcoticItem, i.CriticalMedicine, i.DrugFormulary, i.OrderUnitId, i.IsxrayFilm,
    i.DispenseInNumber, i.IsNoBarcode, i.ScheduledInvItemId, i.HSNId, i.IsGSTExempt, i.IsCAPEX, i.PurchasePrice, i.MRP, i.Alike, i.ProductId,
    i.AvgLandingCost, i.IsActive, i.IsDeleted FROM ItemMAS i WHERE i.HSNId = ID AND i.IsDeleted = 1 ORDER BY i.Id
   LIMIT lim OFFSET off;
END //

-- Stock in of an item in a store (BarCodeNo 0 = every barcode).
CREATE FUNCTION ItemStockIn(pItemId INT, pStoreId INT, pBarCodeNo INT) RETURNS INT READS SQL DATA
RETURN (SELECT IFNULL(SUM(d.Qty + IFNULL(d.FreeQty, 0)), 0) FROM StockInDetailsTD d JOIN StockInMasterTM m ON m.Id = d.RefId
         WHERE d.ItemId = pItemId AND m.StoreId = pStoreId AND d.IsActive = 1 AND m.IsActive = 1
           AND (pBarCodeNo = 0 OR IF(d.RefBarCodeNo > 0, d.RefBarCodeNo, d.Id) = pBarCodeNo)) //

-- Stock out of an item from a store (BarCodeNo 0 = every barcode).
CREATE FUNCTION ItemStockOut(pItemId INT, pStoreId INT, pBarCodeNo INT) RETURNS INT READS SQL DATA
RETURN (SELECT IFNULL(SUM(d.Qty), 0) FROM StockOutDetailsTD d JOIN StockOutMasterTM m ON m.Id = d.RefId
         WHERE d.ItemId = pItemId AND m.StoreId = pStoreId AND d.IsActive = 1 AND m.IsActive = 1
           AND (pBarCodeNo = 0 OR d.BarCodeNo = pBarCodeNo)) //

-- One row a barcode of the items (comma list) in stores, with the brand, model and size it came in under and what is left of it (Quantity).
-- A filter at 0 (or empty) takes any; pOnlyInStock keeps the barcodes with something left;
-- pQuantity > 0 keeps, oldest barcode first, just the barcodes that make up that quantity of each item.
CREATE PROCEDURE ItemBarCodeStock(IN pItemIds VARCHAR(1000), IN pStoreId INT, IN pBarCodeNo INT, IN pBrand INT, IN pModelNumber INT, IN pSize INT,
  IN pHospitalId INT, IN pBranchId INT, IN pOnlyInStock INT, IN pQuantity INT)
BEGIN
  SELECT b.*
    FROM (SELECT s.*, SUM(s.Quantity) OVER (PARTITION BY s.Id ORDER BY s.StoreId, s.BarCodeNo) - s.Quantity AS QtyBefore
            FROM (SELECT i.*, m.StoreId,
                         IF(d.RefBarCodeNo > 0, d.RefBarCodeNo, d.Id) AS BarCodeNo, d.Brand, d.ModelNumber, d.Size,
                         SUM(d.Qty + IFNULL(d.FreeQty, 0)) - ItemStockOut(i.Id, m.StoreId, IF(d.RefBarCodeNo > 0, d.RefBarCodeNo, d.Id)) AS Quantity
                    FROM StockInDetailsTD d JOIN StockInMasterTM m ON m.Id = d.RefId JOIN ItemMAS i ON i.Id = d.ItemId
                   WHERE d.IsActive = 1 AND m.IsActive = 1 AND FIND_IN_SET(d.ItemId, pItemIds)
                     AND (IFNULL(pStoreId, 0) = 0 OR m.StoreId = pStoreId)
                     AND (IFNULL(pBarCodeNo, 0) = 0 OR IF(d.RefBarCodeNo > 0, d.RefBarCodeNo, d.Id) = pBarCodeNo)
                     AND (IFNULL(pBrand, 0) = 0 OR d.Brand = pBrand) AND (IFNULL(pModelNumber, 0) = 0 OR d.ModelNumber = pModelNumber)
                     AND (IFNULL(pSize, 0) = 0 OR d.Size = pSize)
                     AND (IFNULL(pHospitalId, 0) = 0 OR m.HospitalId = pHospitalId) AND (IFNULL(pBranchId, 0) = 0 OR m.BranchId = pBranchId)
                   GROUP BY i.Id, m.StoreId, BarCodeNo, d.Brand, d.ModelNumber, d.Size) s
           WHERE pOnlyInStock = 0 OR s.Quantity > 0) b
   WHERE IFNULL(pQuantity, 0) <= 0 OR b.QtyBefore < pQuantity
   ORDER BY b.Id, b.StoreId, b.BarCodeNo;
END //

-- The item as kept in a store (mapped to it), with its stock there.
CREATE PROCEDURE GetItemInStoreById(IN ItemId INT, IN StoreId INT)
BEGIN
  SELECT i.*, s.StoreId, ItemStockIn(i.Id, s.StoreId, 0) - ItemStockOut(i.Id, s.StoreId, 0) AS Quantity
    FROM ItemMAS i JOIN ItemStoreMappingMAP s ON s.ItemId = i.Id AND s.IsActive = 1 AND s.IsDeleted = 1
   WHERE i.Id = ItemId AND s.StoreId = StoreId AND i.IsDeleted = 1;
END //

-- The items a store keeps, with their stock there.
CREATE PROCEDURE ListItemByStoreId(IN StoreId INT)
BEGIN
  SELECT i.*, s.StoreId, ItemStockIn(i.Id, s.StoreId, 0) - ItemStockOut(i.Id, s.StoreId, 0) AS Quantity
    FROM ItemMAS i JOIN ItemStoreMappingMAP s ON s.ItemId = i.Id AND s.IsActive = 1 AND s.IsDeleted = 1
   WHERE s.StoreId = StoreId AND i.IsDeleted = 1 ORDER BY i.Name;
END //

-- The same for one or more stores (a comma list).
CREATE PROCEDURE ListCustomItemMASByStoreId(IN StoreId VARCHAR(1000))
BEGIN
  SELECT i.*, s.StoreId, ItemStockIn(i.Id, s.StoreId, 0) - ItemStockOut(i.Id, s.StoreId, 0) AS Quantity
    FROM ItemMAS i JOIN ItemStoreMappingMAP s ON s.ItemId = i.Id AND s.IsActive = 1 AND s.IsDeleted = 1
   WHERE FIND_IN_SET(s.StoreId, StoreId) AND i.IsDeleted = 1 ORDER BY s.StoreId, i.Name;
END //

-- Items of the first store whose name holds ItemName, with their stock there; kept by the second store too when one is given,
-- and of a category the supplier serves when one is given.
CREATE PROCEDURE GetItemByStoreId(IN FromStoreId INT, IN ToStoreId INT, IN ItemName VARCHAR(300), IN Type INT, IN SupplierId INT)
BEGIN
  SELECT i.*, s.StoreId, ItemStockIn(i.Id, s.StoreId, 0) - ItemStockOut(i.Id, s.StoreId, 0) AS Quantity
    FROM ItemMAS i JOIN ItemStoreMappingMAP s ON s.ItemId = i.Id AND s.IsActive = 1 AND s.IsDeleted = 1
   WHERE s.StoreId = FromStoreId AND i.IsDeleted = 1 AND i.IsActive = 1 AND i.Name LIKE CONCAT('%', IFNULL(ItemName, ''), '%')
     AND (IFNULL(ToStoreId, 0) = 0 OR EXISTS (SELECT 1 FROM ItemStoreMappingMAP t
                                              WHERE t.ItemId = i.Id AND t.StoreId = ToStoreId AND t.IsActive = 1 AND t.IsDeleted = 1))
     AND (IFNULL(SupplierId, 0) = 0 OR EXISTS (SELECT 1 FROM SupplierCategoryMapping c
                                               WHERE c.SupplierId = SupplierId AND c.ItemCategoryId = i.ItemTypeId AND c.IsActive = 1))
   ORDER BY i.Name;
END //

-- The barcodes of an item in a store that still have stock (0 = any barcode, brand, model, size).
CREATE PROCEDURE GetItemMASByItemId(IN ItemId INT, IN StoreId INT, IN BarCodeNo INT, IN BrandId INT, IN ModelNumberId INT, IN SizeId INT)
BEGIN
  CALL ItemBarCodeStock(ItemId, StoreId, BarCodeNo, BrandId, ModelNumberId, SizeId, 0, 0, 1, 0);
END //

-- Every barcode of the items (a comma list) in a store and what is left of each; BarCodeNo empty or 0 = all.
CREATE PROCEDURE GetItemStockDetails(IN ItemId VARCHAR(1000), IN BarCodeNo VARCHAR(50), IN StoreId INT)
BEGIN
  CALL ItemBarCodeStock(ItemId, StoreId, IF(IFNULL(BarCodeNo, '') = '', 0, BarCodeNo), 0, 0, 0, 0, 0, 0, 0);
END //

-- The barcodes (oldest first) that make up Quantity of an item in a store.
CREATE PROCEDURE GetBarCodeNoByItemId(IN ItemId INT, IN Quantity INT, IN StoreId INT, IN Brand INT, IN ModelNumber INT, IN Size INT)
BEGIN
  CALL ItemBarCodeStock(ItemId, StoreId, 0, Brand, ModelNumber, Size, 0, 0, 1, Quantity);
END //

-- The HMS's view of an item: its barcodes with stock in the stores of the hospital and branch.
CREATE PROCEDURE GetItemMASByItemIdHMS(IN ItemId INT, IN BrandId INT, IN ModelNumberId INT, IN SizeId INT, IN HospitalId VARCHAR(50), IN BranchId VARCHAR(50))
BEGIN
  CALL ItemBarCodeStock(ItemId, 0, 0, BrandId, ModelNumberId, SizeId, HospitalId, BranchId, 1, 0);
END //

-- Per store, what came in less what went out of an item between two dates (documents dated in them).
CREATE PROCEDURE CheckItemAvailability(IN ItemId INT, IN FromDate VARCHAR(50), IN ToDate VARCHAR(50))
BEGIN
  SELECT i.*, x.StoreId, SUM(x.Qty) AS Quantity
    FROM (SELECT m.StoreId, d.Qty + IFNULL(d.FreeQty, 0) AS Qty FROM StockInDetailsTD d JOIN StockInMasterTM m ON m.Id = d.RefId
           WHERE d.ItemId = ItemId AND d.IsActive = 1 AND m.IsActive = 1 AND DATE(m.DocDate) BETWEEN DATE(FromDate) AND DATE(ToDate)
          UNION ALL
          SELECT m.StoreId, -d.Qty FROM StockOutDetailsTD d JOIN StockOutMasterTM m ON m.Id = d.RefId
           WHERE d.ItemId = ItemId AND d.IsActive = 1 AND m.IsActive = 1 AND DATE(m.DocDate) BETWEEN DATE(FromDate) AND DATE(ToDate)) x
    JOIN ItemMAS i ON i.Id = ItemId
   GROUP BY i.Id, i.Code, i.Name, x.StoreId ORDER BY x.StoreId;
END //

-- Live, active items of a hospital and branch whose name holds ItemName, with their stock in the store.
CREATE PROCEDURE GetItemByMedicineName(IN ItemName VARCHAR(300), IN HospitalId VARCHAR(50), IN BranchId INT, IN StoreId INT)
BEGIN
  SELECT i.Id, i.Code, i.Name, i.MRP, ItemStockIn(i.Id, StoreId, 0) - ItemStockOut(i.Id, StoreId, 0) AS StockInHand
    FROM ItemMAS i
   WHERE i.Name LIKE CONCAT('%', ItemName, '%') AND i.HospitalId = HospitalId AND i.BranchId = BranchId AND i.IsDeleted = 1 AND i.IsActive = 1
   ORDER BY i.Name;
END //

-- Live items of a hospital whose name holds ItemName, with their product type.
CREATE PROCEDURE GetItemProductType(IN ItemName VARCHAR(300), IN HospitalId VARCHAR(50))
BEGIN
  SELECT i.Id, i.Name, i.ItemTypeId AS ProductTypeId, p.Name AS ProductTypeName
    FROM ItemMAS i LEFT JOIN ProductTypeMAS p ON p.Id = i.ItemTypeId
   WHERE i.Name LIKE CONCAT('%', ItemName, '%') AND i.HospitalId = HospitalId AND i.IsDeleted = 1
   ORDER BY i.Name;
END //
DELIMITER ;
