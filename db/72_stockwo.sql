-- Stock requests, indents and transfers (StockWOTransTM, DocType tells which: "2" = purchase indent), their item rows (StockWODetailsTD,
-- RefId = the document), the tax/discount parts of a row (StockWOSubDetailsTD) and the terms a document names (StockWOTermsTransTM).
-- These tables have IsActive and no IsDeleted: a delete sets IsActive = 0 and the lists keep active rows.
-- The paged lists take rows created between StartDate and EndDate (whole days); PageSize 0 gives every row.
CREATE TABLE StockWOTransTM (
  Id INT AUTO_INCREMENT PRIMARY KEY,
  DocType VARCHAR(20),
  DocNo VARCHAR(50),
  DocDate DATETIME NOT NULL,
  StoreId INT NOT NULL DEFAULT 0,
  FromStore INT NOT NULL DEFAULT 0,
  ToStore INT NOT NULL DEFAULT 0,
  SupplierId INT NOT NULL DEFAULT 0,
  IndentType VARCHAR(50),
  Status VARCHAR(20),
  AuthorizedStatus BIT(1) NOT NULL DEFAULT 0,
  CancelReason VARCHAR(500),
  Cancelled BIT(1) NOT NULL DEFAULT 0,
  RefId INT NOT NULL DEFAULT 0,
  RefNo VARCHAR(50),
  Remarks VARCHAR(500),
  SubDetailsAmount DECIMAL(18,2) NOT NULL DEFAULT 0,
  TaxAmount DECIMAL(18,2) NOT NULL DEFAULT 0,
  DiscountAmount DECIMAL(18,2) NOT NULL DEFAULT 0,
  Amount DECIMAL(18,2) NOT NULL DEFAULT 0,
  ClosedReason VARCHAR(500),
  Closed BIT(1) NOT NULL DEFAULT 0,
  Subject VARCHAR(200),
  HospitalId INT NOT NULL DEFAULT 0,
  BranchId INT NOT NULL DEFAULT 0,
  IsActive BIT(1) NOT NULL DEFAULT 1,
  EntityId INT NOT NULL DEFAULT 0,
  PaymentTermsId INT NOT NULL DEFAULT 0,
  DeliveryTermsId INT NOT NULL DEFAULT 0,
  IsServiceLevel INT NOT NULL DEFAULT 0,
  IsApproved INT NOT NULL DEFAULT 0,
  CreatedBy INT NOT NULL DEFAULT 0,
  CreatedAt DATETIME NOT NULL,
  ModifiedBy INT NOT NULL DEFAULT 0,
  ModifiedAt DATETIME NOT NULL
);

CREATE TABLE StockWODetailsTD (
  Id INT AUTO_INCREMENT PRIMARY KEY,
  RefId INT NOT NULL DEFAULT 0,
  ItemId INT NOT NULL DEFAULT 0,
  Qty INT NOT NULL DEFAULT 0,
  FreeQty INT NOT NULL DEFAULT 0,
  POQty INT NOT NULL DEFAULT 0,
  PendingQty INT NOT NULL DEFAULT 0,
  AuthorizedQty INT NOT NULL DEFAULT 0,
  AuthorizedAmount DECIMAL(18,2) NOT NULL DEFAULT 0,
  IssueQty INT NOT NULL DEFAULT 0,
  PackSizeId INT NOT NULL DEFAULT 0,
  Rate DECIMAL(18,2) NOT NULL DEFAULT 0,
  UnitRate DECIMAL(18,2) NOT NULL DEFAULT 0,
  DiscountPer DECIMAL(18,2) NOT NULL DEFAULT 0,
  DiscountAmount DECIMAL(18,2) NOT NULL DEFAULT 0,
  PurchaseTax DECIMAL(18,2) NOT NULL DEFAULT 0,
  PurchaseTaxAmount DECIMAL(18,2) NOT NULL DEFAULT 0,
  SaleTax DECIMAL(18,2) NOT NULL DEFAULT 0,
  SaleTaxAmount DECIMAL(18,2) NOT NULL DEFAULT 0,
  LendingRate DECIMAL(18,2) NOT NULL DEFAULT 0,
  MRP DECIMAL(18,2) NOT NULL DEFAULT 0,
  CancelReason VARCHAR(500),
  Cancelled BIT(1) NOT NULL DEFAULT 0,
  HSNId INT NOT NULL DEFAULT 0,
  TaxId INT NOT NULL DEFAULT 0,
  WOName VARCHAR(200),
  EffectiveTo DATETIME,
  Description VARCHAR(500),
  Brand INT NOT NULL DEFAULT 0,
  ModelNumber INT NOT NULL DEFAULT 0,
  Size INT NOT NULL DEFAULT 0,
  AutoRequestId INT NOT NULL DEFAULT 0,
  IsActive BIT(1) NOT NULL DEFAULT 1,
  CreatedBy INT NOT NULL DEFAULT 0,
  CreatedAt DATETIME NOT NULL,
  ModifiedBy INT NOT NULL DEFAULT 0,
  ModifiedAt DATETIME NOT NULL
);

CREATE TABLE StockWOSubDetailsTD (
  Id INT AUTO_INCREMENT PRIMARY KEY,
  MasterId INT NOT NULL DEFAULT 0,
  DetailId INT NOT NULL DEFAULT 0,
  SubMasterId INT NOT NULL DEFAULT 0,
  Percentage DECIMAL(18,2) NOT NULL DEFAULT 0,
  Amount DECIMAL(18,2) NOT NULL DEFAULT 0,
  Type VARCHAR(50),
  IsActive BIT(1) NOT NULL DEFAULT 1,
  CreatedBy INT NOT NULL DEFAULT 0,
  CreatedAt DATETIME NOT NULL,
  ModifiedBy INT NOT NULL DEFAULT 0,
  ModifiedAt DATETIME NOT NULL
);

CREATE TABLE StockWOTermsTransTM (
  Id INT AUTO_INCREMENT PRIMARY KEY,
  RefId INT NOT NULL DEFAULT 0,
  TermsId INT NOT NULL DEFAULT 0,
  TermsType VARCHAR(50),
  Status VARCHAR(20),
  IsActive BIT(1) NOT NULL DEFAULT 1,
  CreatedBy INT NOT NULL DEFAULT 0,
  CreatedAt DATETIME NOT NULL,
  ModifiedBy INT NOT NULL DEFAULT 0,
  ModifiedAt DATETIME NOT NULL
);

DELIMITER //
-- Documents
CREATE PROCEDURE CREATEStockWOTransTM(IN Id INT, IN DocType VARCHAR(20), IN DocNo VARCHAR(50), IN DocDate DATETIME, IN StoreId INT, IN FromStore INT,
  IN ToStore INT, IN SupplierId INT, IN IndentType VARCHAR(50), IN Status VARCHAR(20), IN AuthorizedStatus BIT(1), IN CancelReason VARCHAR(500),
  IN Cancelled BIT(1), IN RefId INT, IN RefNo VARCHAR(50), IN CreatedBy INT, IN CreatedAt DATETIME, IN ModifiedBy INT, IN ModifiedAt DATETIME,
  IN Remarks VARCHAR(500), IN SubDetailsAmount DECIMAL(18,2), IN TaxAmount DECIMAL(18,2), IN DiscountAmount DECIMAL(18,2), IN Amount DECIMAL(18,2),
  IN ClosedReason VARCHAR(500), IN Closed BIT(1), IN Subject VARCHAR(200), IN HospitalId INT, IN BranchId INT, IN IsActive BIT(1), IN EntityId INT,
  IN PaymentTermsId INT, IN DeliveryTermsId INT, IN IsServiceLevel INT)
BEGIN
  INSERT INTO StockWOTransTM (DocType, DocNo, DocDate, StoreId, FromStore, ToStore, SupplierId, IndentType, Status, AuthorizedStatus, CancelReason,
    Cancelled, RefId, RefNo, Remarks, SubDetailsAmount, TaxAmount, DiscountAmount, Amount, ClosedReason, Closed, Subject, HospitalId, BranchId,
    IsActive, EntityId, PaymentTermsId, DeliveryTermsId, IsServiceLevel, CreatedBy, CreatedAt, ModifiedBy, ModifiedAt)
  VALUES (DocType, DocNo, IFNULL(DocDate, NOW()), IFNULL(StoreId, 0), IFNULL(FromStore, 0), IFNULL(ToStore, 0), IFNULL(SupplierId, 0), IndentType,
    Status, IFNULL(AuthorizedStatus, 0), CancelReason, IFNULL(Cancelled, 0), IFNULL(RefId, 0), RefNo, Remarks, IFNULL(SubDetailsAmount, 0),
    IFNULL(TaxAmount, 0), IFNULL(DiscountAmount, 0), IFNULL(Amount, 0), ClosedReason, IFNULL(Closed, 0), Subject, IFNULL(HospitalId, 0),
    IFNULL(BranchId, 0), IFNULL(IsActive, 1), IFNULL(EntityId, 0), IFNULL(PaymentTermsId, 0), IFNULL(DeliveryTermsId, 0), IFNULL(IsServiceLevel, 0),
    IFNULL(CreatedBy, 0), NOW(), IFNULL(ModifiedBy, 0), NOW());
  SELECT LAST_INSERT_ID();
END //

CREATE PROCEDURE UPDATEStockWOTransTM(IN Id INT, IN DocType VARCHAR(20), IN DocNo VARCHAR(50), IN DocDate DATETIME, IN StoreId INT, IN FromStore INT,
  IN ToStore INT, IN SupplierId INT, IN IndentType VARCHAR(50), IN Status VARCHAR(20), IN AuthorizedStatus BIT(1), IN CancelReason VARCHAR(500),
  IN Cancelled BIT(1), IN RefId INT, IN RefNo VARCHAR(50), IN CreatedBy INT, IN CreatedAt DATETIME, IN ModifiedBy INT, IN ModifiedAt DATETIME,
  IN Remarks VARCHAR(500), IN SubDetailsAmount DECIMAL(18,2), IN TaxAmount DECIMAL(18,2), IN DiscountAmount DECIMAL(18,2), IN Amount DECIMAL(18,2),
  IN ClosedReason VARCHAR(500), IN Closed BIT(1), IN Subject VARCHAR(200), IN HospitalId INT, IN BranchId INT, IN IsActive BIT(1),
  IN PaymentTermsId INT, IN IsServiceLevel INT, IN DeliveryTermsId INT)
BEGIN
  UPDATE StockWOTransTM t
     SET t.DocType = DocType, t.DocNo = DocNo, t.DocDate = IFNULL(DocDate, t.DocDate), t.StoreId = IFNULL(StoreId, 0), t.FromStore = IFNULL(FromStore, 0),
         t.ToStore = IFNULL(ToStore, 0), t.SupplierId = IFNULL(SupplierId, 0), t.IndentType = IndentType, t.Status = Status,
         t.AuthorizedStatus = IFNULL(AuthorizedStatus, 0), t.CancelReason = CancelReason, t.Cancelled = IFNULL(Cancelled, 0), t.RefId = IFNULL(RefId, 0),
         t.RefNo = RefNo, t.Remarks = Remarks, t.SubDetailsAmount = IFNULL(SubDetailsAmount, 0), t.TaxAmount = IFNULL(TaxAmount, 0),
         t.DiscountAmount = IFNULL(DiscountAmount, 0), t.Amount = IFNULL(Amount, 0), t.ClosedReason = ClosedReason, t.Closed = IFNULL(Closed, 0),
         t.Subject = Subject, t.HospitalId = IFNULL(HospitalId, t.HospitalId), t.BranchId = IFNULL(BranchId, t.BranchId),
         t.IsActive = IFNULL(IsActive, t.IsActive), t.PaymentTermsId = IFNULL(PaymentTermsId, 0), t.DeliveryTermsId = IFNULL(DeliveryTermsId, 0),
         t.IsServiceLevel = IFNULL(IsServiceLevel, 0), t.ModifiedBy = IFNULL(ModifiedBy, t.ModifiedBy), t.ModifiedAt = NOW()
   WHERE t.Id = Id;
  SELECT ROW_COUNT();
END //

-- RateContract: the ids of the live rate contracts of the document's supplier for its store.
CREATE PROCEDURE GETStockWOTransTMByID(IN Id INT)
BEGIN
  SELECT t.Id, t.DocType, t.DocNo, t.DocDate, t.StoreId, t.FromStore, t.ToStore, t.SupplierId, t.IndentType, t.Status, t.AuthorizedStatus,
         t.CancelReason, t.Cancelled, t.RefId, t.RefNo, t.CreatedBy, t.CreatedAt, t.ModifiedBy, t.ModifiedAt, t.Remarks, t.ClosedReason, t.Closed,
         t.Subject, t.HospitalId, t.BranchId, t.IsActive, t.Amount,
         (SELECT GROUP_CONCAT(r.Id ORDER BY r.Id) FROM RateContract r
           WHERE r.SupplierId = t.SupplierId AND r.StoreId = t.StoreId AND r.IsDeleted = 1) AS RateContract
    FROM StockWOTransTM t WHERE t.Id = Id;
END //

CREATE PROCEDURE ListStockWOTransTMCustom()
BEGIN
  SELECT t.Id, t.DocType, t.DocNo, t.DocDate, t.StoreId, t.FromStore, t.ToStore, t.SupplierId, t.IndentType, t.Status, t.AuthorizedStatus,
         t.CancelReason, t.Cancelled, t.RefId, t.RefNo, t.CreatedBy, t.CreatedAt, t.ModifiedBy, t.ModifiedAt, t.Remarks, t.SubDetailsAmount,
         t.TaxAmount, t.DiscountAmount, t.Amount, t.ClosedReason, t.Closed, t.Subject, t.HospitalId, t.BranchId, t.IsActive, t.IsApproved
    FROM StockWOTransTM t WHERE t.IsActive = 1 ORDER BY t.Id;
END //

-- The documents of the given types (one or several, comma-separated) sent to a store, optionally of one status.
-- (flag is sent by the caller; no rule of the code gives it a meaning, so it selects nothing.)
CREATE PROCEDURE GetStockWOTransTMByToStoreId(IN Id INT, IN flag VARCHAR(20), IN status VARCHAR(20), IN DocType VARCHAR(100))
BEGIN
  SELECT t.Id, t.DocType, t.DocNo, t.DocDate, t.StoreId, t.FromStore, t.ToStore, t.SupplierId, t.IndentType, t.Status, t.AuthorizedStatus,
         t.CancelReason, t.Cancelled, t.RefId, t.RefNo, t.CreatedBy, t.CreatedAt, t.ModifiedBy, t.ModifiedAt, t.Remarks, t.SubDetailsAmount,
         t.TaxAmount, t.DiscountAmount, t.Amount, t.ClosedReason, t.Closed, t.Subject, t.HospitalId, t.BranchId, t.IsActive, t.IsApproved
    FROM StockWOTransTM t
   WHERE t.ToStore = Id AND FIND_IN_SET(t.DocType, DocType) > 0 AND t.IsActive = 1
     AND (status IS NULL OR status = '' OR t.Status = status)
   ORDER BY t.Id;
END //

CREATE PROCEDURE DELETEStockWOTransTMByID(IN Id INT)
BEGIN
  UPDATE StockWOTransTM t SET t.IsActive = 0 WHERE t.Id = Id AND t.IsActive = 1;
  SELECT ROW_COUNT();
END //

-- The item rows of one or several documents (their ids comma-separated), with the item's code, name, category, HSN and pack size.
-- GetRequestedItemsById adds the re-order level of the item in the store the request goes to, GetItemsByRequstId the requested and issued
-- quantities, GetItemsByRequstIdForPIPR the number of rate contract rows the item has.
CREATE PROCEDURE GetRequestedItemsById(IN Id VARCHAR(500))
BEGIN
  SELECT t.Id, t.DocType, t.DocNo, t.ToStore, i.ItemTypeId AS CategoryId, pt.Name AS ItemCategory1, d.ItemId, i.Code AS ItemCode,
         i.Name AS Itemname1, d.HSNId, h.HSNCode, h.HSNName, d.Qty AS ItemQuantity, d.PackSizeId, ps.Name AS PackSizename1, d.Id AS StockDetailsId,
         d.Qty AS RequestedQty, d.Rate, d.UnitRate,
         (SELECT MAX(m.ReOrderLevel) FROM ItemStoreMappingMAP m WHERE m.ItemId = d.ItemId AND m.StoreId = t.ToStore) AS ReOrderLevel
    FROM StockWOTransTM t
    JOIN StockWODetailsTD d ON d.RefId = t.Id AND d.IsActive = 1
    LEFT JOIN ItemMAS i ON i.Id = d.ItemId
    LEFT JOIN ProductTypeMAS pt ON pt.Id = i.ItemTypeId
    LEFT JOIN HSNMAS h ON h.Id = d.HSNId
    LEFT JOIN PackSizeMAS ps ON ps.Id = d.PackSizeId
   WHERE FIND_IN_SET(t.Id, Id) > 0
   ORDER BY t.Id, d.Id;
END //

CREATE PROCEDURE GetItemsByRequstId(IN Id VARCHAR(500))
BEGIN
  SELECT t.Id, t.DocType, t.DocNo, t.ToStore, i.ItemTypeId AS CategoryId, pt.Name AS ItemCategory1, d.ItemId, i.Code AS ItemCode,
         i.Name AS Itemname1, d.HSNId, h.HSNCode, h.HSNName, d.Qty - d.IssueQty AS ItemQuantity, d.PackSizeId, ps.Name AS PackSizename1,
         d.Id AS StockDetailsId, d.Qty AS RequestedQty, d.Rate, d.UnitRate
    FROM StockWOTransTM t
    JOIN StockWODetailsTD d ON d.RefId = t.Id AND d.IsActive = 1
    LEFT JOIN ItemMAS i ON i.Id = d.ItemId
    LEFT JOIN ProductTypeMAS pt ON pt.Id = i.ItemTypeId
    LEFT JOIN HSNMAS h ON h.Id = d.HSNId
    LEFT JOIN PackSizeMAS ps ON ps.Id = d.PackSizeId
   WHERE FIND_IN_SET(t.Id, Id) > 0
   ORDER BY t.Id, d.Id;
END //

CREATE PROCEDURE GetItemsByRequstIdForPIPR(IN Id VARCHAR(500))
BEGIN
  SELECT t.Id, t.DocType, t.DocNo, t.ToStore, i.ItemTypeId AS CategoryId, pt.Name AS ItemCategory1, d.ItemId, i.Code AS ItemCode,
         i.Name AS Itemname1, d.HSNId, h.HSNCode, h.HSNName, d.Qty AS ItemQuantity, d.PackSizeId, ps.Name AS PackSizename1, d.Id AS StockDetailsId,
         d.Qty AS RequestedQty, d.Rate, d.UnitRate,
         (SELECT COUNT(*) FROM RateContractMappingMAP rc WHERE rc.ItemId = d.ItemId AND rc.IsDeleted = 1) AS RateContractCount
    FROM StockWOTransTM t
    JOIN StockWODetailsTD d ON d.RefId = t.Id AND d.IsActive = 1
    LEFT JOIN ItemMAS i ON i.Id = d.ItemId
    LEFT JOIN ProductTypeMAS pt ON pt.Id = i.ItemTypeId
    LEFT JOIN HSNMAS h ON h.Id = d.HSNId
    LEFT JOIN PackSizeMAS ps ON ps.Id = d.PackSizeId
   WHERE FIND_IN_SET(t.Id, Id) > 0
   ORDER BY t.Id, d.Id;
END //

-- Item rows
CREATE PROCEDURE CREATEStockWODetailsTD(IN Id INT, IN RefId INT, IN ItemId INT, IN Qty INT, IN FreeQty INT, IN POQty INT, IN PendingQty INT,
  IN AuthorizedQty INT, IN AuthorizedAmount DECIMAL(18,2), IN PackSizeId INT, IN Rate DECIMAL(18,2), IN UnitRate DECIMAL(18,2),
  IN DiscountPer DECIMAL(18,2), IN DiscountAmount DECIMAL(18,2), IN PurchaseTax DECIMAL(18,2), IN PurchaseTaxAmount DECIMAL(18,2),
  IN SaleTax DECIMAL(18,2), IN SaleTaxAmount DECIMAL(18,2), IN LendingRate DECIMAL(18,2), IN MRP DECIMAL(18,2), IN CreatedBy INT,
  IN CreatedAt DATETIME, IN ModifiedBy INT, IN ModifiedAt DATETIME, IN CancelReason VARCHAR(500), IN Cancelled BIT(1), IN HSNId INT, IN TaxId INT,
  IN WOName VARCHAR(200), IN EffectiveTo DATETIME, IN IsActive BIT(1), IN Description VARCHAR(500), IN Brand INT, IN ModelNumber INT, IN Size INT,
  IN AutoRequestId INT)
BEGIN
  INSERT INTO StockWODetailsTD (RefId, ItemId, Qty, FreeQty, POQty, PendingQty, AuthorizedQty, AuthorizedAmount, PackSizeId, Rate, UnitRate,
    DiscountPer, DiscountAmount, PurchaseTax, PurchaseTaxAmount, SaleTax, SaleTaxAmount, LendingRate, MRP, CancelReason, Cancelled, HSNId, TaxId,
    WOName, EffectiveTo, IsActive, Description, Brand, ModelNumber, Size, AutoRequestId, CreatedBy, CreatedAt, ModifiedBy, ModifiedAt)
  VALUES (RefId, ItemId, IFNULL(Qty, 0), IFNULL(FreeQty, 0), IFNULL(POQty, 0), IFNULL(PendingQty, 0), IFNULL(AuthorizedQty, 0),
    IFNULL(AuthorizedAmount, 0), IFNULL(PackSizeId, 0), IFNULL(Rate, 0), IFNULL(UnitRate, 0), IFNULL(DiscountPer, 0), IFNULL(DiscountAmount, 0),
    IFNULL(PurchaseTax, 0), IFNULL(PurchaseTaxAmount, 0), IFNULL(SaleTax, 0), IFNULL(SaleTaxAmount, 0), IFNULL(LendingRate, 0), IFNULL(MRP, 0),
    CancelReason, IFNULL(Cancelled, 0), IFNULL(HSNId, 0), IFNULL(TaxId, 0), WOName, EffectiveTo, IFNULL(IsActive, 1), Description,
    IFNULL(Brand, 0), IFNULL(ModelNumber, 0), IFNULL(Size, 0), IFNULL(AutoRequestId, 0), IFNULL(CreatedBy, 0), NOW(), IFNULL(ModifiedBy, 0), NOW());
  SELECT LAST_INSERT_ID();
END //

CREATE PROCEDURE UPDATEStockWODetailsTD(IN Id INT, IN RefId INT, IN ItemId INT, IN Qty INT, IN FreeQty INT, IN POQty INT, IN PendingQty INT,
  IN AuthorizedQty INT, IN AuthorizedAmount DECIMAL(18,2), IN PackSizeId INT, IN Rate DECIMAL(18,2), IN UnitRate DECIMAL(18,2),
  IN DiscountPer DECIMAL(18,2), IN DiscountAmount DECIMAL(18,2), IN PurchaseTax DECIMAL(18,2), IN PurchaseTaxAmount DECIMAL(18,2),
  IN SaleTax DECIMAL(18,2), IN SaleTaxAmount DECIMAL(18,2), IN LendingRate DECIMAL(18,2), IN MRP DECIMAL(18,2), IN CreatedBy INT,
  IN CreatedAt DATETIME, IN ModifiedBy INT, IN ModifiedAt DATETIME, IN CancelReason VARCHAR(500), IN Cancelled BIT(1), IN HSNId INT, IN TaxId INT,
  IN WOName VARCHAR(200), IN EffectiveTo DATETIME, IN IsActive BIT(1), IN Description VARCHAR(500), IN Brand INT, IN ModelNumber INT, IN Size INT)
BEGIN
  UPDATE StockWODetailsTD d
     SET d.RefId = RefId, d.ItemId = ItemId, d.Qty = IFNULL(Qty, 0), d.FreeQty = IFNULL(FreeQty, 0), d.POQty = IFNULL(POQty, 0),
         d.PendingQty = IFNULL(PendingQty, 0), d.AuthorizedQty = IFNULL(AuthorizedQty, 0), d.AuthorizedAmount = IFNULL(AuthorizedAmount, 0),
         d.PackSizeId = IFNULL(PackSizeId, 0), d.Rate = IFNULL(Rate, 0), d.UnitRate = IFNULL(UnitRate, 0), d.DiscountPer = IFNULL(DiscountPer, 0),
         d.DiscountAmount = IFNULL(DiscountAmount, 0), d.PurchaseTax = IFNULL(PurchaseTax, 0), d.PurchaseTaxAmount = IFNULL(PurchaseTaxAmount, 0),
         d.SaleTax = IFNULL(SaleTax, 0), d.SaleTaxAmount = IFNULL(SaleTaxAmount, 0), d.LendingRate = IFNULL(LendingRate, 0), d.MRP = IFNULL(MRP, 0),
         d.CancelReason = CancelReason, d.Cancelled = IFNULL(Cancelled, 0), d.HSNId = IFNULL(HSNId, 0), d.TaxId = IFNULL(TaxId, 0),
         d.WOName = WOName, d.EffectiveTo = EffectiveTo, d.IsActive = IFNULL(IsActive, d.IsActive), d.Description = Description,
         d.Brand = IFNULL(Brand, 0), d.ModelNumber = IFNULL(ModelNumber, 0), d.Size = IFNULL(Size, 0),
         d.ModifiedBy = IFNULL(ModifiedBy, d.ModifiedBy), d.ModifiedAt = NOW()
   WHERE d.Id = Id;
  SELECT ROW_COUNT();
END //

CREATE PROCEDURE GETStockWODetailsTDByID(IN Id INT)
BEGIN
  SELECT d.Id, d.RefId, d.ItemId, d.Qty, d.FreeQty, d.POQty, d.PendingQty, d.AuthorizedQty, d.AuthorizedAmount, d.IssueQty, d.PackSizeId, d.Rate,
         d.UnitRate, d.DiscountPer, d.DiscountAmount, d.PurchaseTax, d.PurchaseTaxAmount, d.SaleTax, d.SaleTaxAmount, d.LendingRate, d.MRP,
         d.CreatedBy, d.CreatedAt, d.ModifiedBy, d.ModifiedAt, d.CancelReason, d.Cancelled, d.HSNId, d.TaxId, d.WOName,
         d.EffectiveTo, d.IsActive, d.Description
    FROM StockWODetailsTD d WHERE d.Id = Id;
END //

CREATE PROCEDURE ListStockWODetailsTD()
BEGIN
  SELECT d.Id, d.RefId, d.ItemId, d.Qty, d.FreeQty, d.POQty, d.PendingQty, d.AuthorizedQty, d.AuthorizedAmount, d.IssueQty, d.PackSizeId, d.Rate,
         d.UnitRate, d.DiscountPer, d.DiscountAmount, d.PurchaseTax, d.PurchaseTaxAmount, d.SaleTax, d.SaleTaxAmount, d.LendingRate, d.MRP,
         d.CreatedBy, d.CreatedAt, d.ModifiedBy, d.ModifiedAt, d.CancelReason, d.Cancelled, d.HSNId, d.TaxId, d.WOName, d.EffectiveTo, d.IsActive,
         d.Description
    FROM StockWODetailsTD d WHERE d.IsActive = 1 ORDER BY d.Id;
END //

CREATE PROCEDURE ListStockWODetailsTDCustom()
BEGIN
  CALL ListStockWODetailsTD();
END //

CREATE PROCEDURE ListStockWODetailsTDByStockWOTransTM(IN ID INT)
BEGIN
  SELECT d.Id, d.RefId, d.ItemId, d.Qty, d.FreeQty, d.POQty, d.PendingQty, d.AuthorizedQty, d.AuthorizedAmount, d.IssueQty, d.PackSizeId, d.Rate,
         d.UnitRate, d.DiscountPer, d.DiscountAmount, d.PurchaseTax, d.PurchaseTaxAmount, d.SaleTax, d.SaleTaxAmount, d.LendingRate, d.MRP,
         d.CreatedBy, d.CreatedAt, d.ModifiedBy, d.ModifiedAt, d.CancelReason, d.Cancelled, d.HSNId, d.TaxId, d.WOName, d.EffectiveTo, d.IsActive,
         d.Description
    FROM StockWODetailsTD d WHERE d.RefId = ID AND d.IsActive = 1 ORDER BY d.Id;
END //

-- The item rows of the documents of a type that refer to document RefId (e.g. the orders raised against an indent), with each document's
-- supplier, terms and store; RefCount = the rows its document holds, RefQuantity/RefFreeQuantity = the row's quantities.
CREATE PROCEDURE ListStockWOTransTMByRefId(IN RefId INT, IN DocType VARCHAR(20))
BEGIN
  SELECT d.Id, d.RefId, d.ItemId, d.Qty, d.FreeQty, d.POQty, d.PendingQty, d.AuthorizedQty, d.AuthorizedAmount, d.IssueQty, d.PackSizeId, d.Rate,
         d.UnitRate, d.DiscountPer, d.DiscountAmount, d.PurchaseTax, d.PurchaseTaxAmount, d.SaleTax, d.SaleTaxAmount, d.LendingRate, d.MRP,
         d.CreatedBy, d.CreatedAt, d.ModifiedBy, d.ModifiedAt, d.CancelReason, d.Cancelled, d.HSNId, d.TaxId, d.WOName, d.EffectiveTo, d.IsActive,
         t.SupplierId, t.DocDate, t.DocNo, i.Name AS ItemName, sp.Name AS SupplierName, pt.PaymentTermsDesc, dt.DeliTermsDesc,
         t.Id AS StockWOTransId, (SELECT COUNT(*) FROM StockWODetailsTD c WHERE c.RefId = t.Id AND c.IsActive = 1) AS RefCount,
         d.Qty AS RefQuantity, d.FreeQty AS RefFreeQuantity, t.StoreId
    FROM StockWOTransTM t
    JOIN StockWODetailsTD d ON d.RefId = t.Id AND d.IsActive = 1
    LEFT JOIN ItemMAS i ON i.Id = d.ItemId
    LEFT JOIN SupplierMAS sp ON sp.Id = t.SupplierId
    LEFT JOIN PaymentTermsMAS pt ON pt.Id = t.PaymentTermsId
    LEFT JOIN DeliveryTermsMAS dt ON dt.Id = t.DeliveryTermsId
   WHERE t.RefId = RefId AND t.DocType = DocType AND t.IsActive = 1
   ORDER BY t.Id, d.Id;
END //

CREATE PROCEDURE ListStockWODetailsTDByPackSizeMAS(IN ID INT, IN StartDate DATETIME, IN EndDate DATETIME, IN PageNum INT, IN PageSize INT)
BEGIN
  DECLARE lim INT DEFAULT IF(IFNULL(PageSize, 0) > 0, PageSize, 2147483647);
  DECLARE off INT DEFAULT IF(IFNULL(PageSize, 0) > 0 AND PageNum > 1, (PageNum - 1) * PageSize, 0);
  SELECT d.Id, d.RefId, d.ItemId, d.Qty, d.FreeQty, d.POQty, d.PendingQty, d.AuthorizedQty, d.AuthorizedAmount, d.IssueQty, d.PackSizeId, d.Rate,
         d.UnitRate, d.DiscountPer, d.DiscountAmount, d.PurchaseTax, d.PurchaseTaxAmount, d.SaleTax, d.SaleTaxAmount, d.LendingRate, d.MRP,
         d.CreatedBy, d.CreatedAt, d.ModifiedBy, d.ModifiedAt, d.CancelReason, d.Cancelled, d.HSNId, d.TaxId, d.WOName, d.EffectiveTo, d.IsActive,
         d.Description
    FROM StockWODetailsTD d
   WHERE d.PackSizeId = ID AND d.IsActive = 1 AND d.CreatedAt >= DATE(StartDate) AND d.CreatedAt < DATE(EndDate) + INTERVAL 1 DAY
   ORDER BY d.Id LIMIT lim OFFSET off;
END //

CREATE PROCEDURE ListStockWODetailsTDByHSNMAS(IN ID INT, IN StartDate DATETIME, IN EndDate DATETIME, IN PageNum INT, IN PageSize INT)
BEGIN
  DECLARE lim INT DEFAULT IF(IFNULL(PageSize, 0) > 0, PageSize, 2147483647);
  DECLARE off INT DEFAULT IF(IFNULL(PageSize, 0) > 0 AND PageNum > 1, (PageNum - 1) * PageSize, 0);
  SELECT d.Id, d.RefId, d.ItemId, d.Qty, d.FreeQty, d.POQty, d.PendingQty, d.AuthorizedQty, d.AuthorizedAmount, d.IssueQty, d.PackSizeId, d.Rate,
         d.UnitRate, d.DiscountPer, d.DiscountAmount, d.PurchaseTax, d.PurchaseTaxAmount, d.SaleTax, d.SaleTaxAmount, d.LendingRate, d.MRP,
         d.CreatedBy, d.CreatedAt, d.ModifiedBy, d.ModifiedAt, d.CancelReason, d.Cancelled, d.HSNId, d.TaxId, d.WOName, d.EffectiveTo, d.IsActive,
         d.Description
    FROM StockWODetailsTD d
   WHERE d.HSNId = ID AND d.IsActive = 1 AND d.CreatedAt >= DATE(StartDate) AND d.CreatedAt < DATE(EndDate) + INTERVAL 1 DAY
   ORDER BY d.Id LIMIT lim OFFSET off;
END //

CREATE PROCEDURE ListStockWODetailsTDByTaxMAS(IN ID INT, IN StartDate DATETIME, IN EndDate DATETIME, IN PageNum INT, IN PageSize INT)
BEGIN
  DECLARE lim INT DEFAULT IF(IFNULL(PageSize, 0) > 0, PageSize, 2147483647);
  DECLARE off INT DEFAULT IF(IFNULL(PageSize, 0) > 0 AND PageNum > 1, (PageNum - 1) * PageSize, 0);
  SELECT d.Id, d.RefId, d.ItemId, d.Qty, d.FreeQty, d.POQty, d.PendingQty, d.AuthorizedQty, d.AuthorizedAmount, d.IssueQty, d.PackSizeId, d.Rate,
         d.UnitRate, d.DiscountPer, d.DiscountAmount, d.PurchaseTax, d.PurchaseTaxAmount, d.SaleTax, d.SaleTaxAmount, d.LendingRate, d.MRP,
         d.CreatedBy, d.CreatedAt, d.ModifiedBy, d.ModifiedAt, d.CancelReason, d.Cancelled, d.HSNId, d.TaxId, d.WOName, d.EffectiveTo, d.IsActive,
         d.Description
    FROM StockWODetailsTD d
   WHERE d.TaxId = ID AND d.IsActive = 1 AND d.CreatedAt >= DATE(StartDate) AND d.CreatedAt < DATE(EndDate) + INTERVAL 1 DAY
   ORDER BY d.Id LIMIT lim OFFSET off;
END //

CREATE PROCEDURE DELETEStockWODetailsTDByID(IN Id INT)
BEGIN
  UPDATE StockWODetailsTD d SET d.IsActive = 0 WHERE d.Id = Id AND d.IsActive = 1;
  SELECT ROW_COUNT();
END //

-- Tax and discount parts of an item row (MasterId = the document, DetailId = the row, SubMasterId = the sub tax)
CREATE PROCEDURE CREATEStockWOSubDetailsTD(IN Id INT, IN MasterId INT, IN DetailId INT, IN SubMasterId INT, IN Percentage DECIMAL(18,2),
  IN Amount DECIMAL(18,2), IN Type VARCHAR(50), IN CreatedBy INT, IN CreatedAt DATETIME, IN ModifiedBy INT, IN ModifiedAt DATETIME, IN IsActive BIT(1))
BEGIN
  INSERT INTO StockWOSubDetailsTD (MasterId, DetailId, SubMasterId, Percentage, Amount, Type, IsActive, CreatedBy, CreatedAt, ModifiedBy, ModifiedAt)
  VALUES (MasterId, DetailId, IFNULL(SubMasterId, 0), IFNULL(Percentage, 0), IFNULL(Amount, 0), Type, IFNULL(IsActive, 1),
          IFNULL(CreatedBy, 0), NOW(), IFNULL(ModifiedBy, 0), NOW());
  SELECT LAST_INSERT_ID();
END //

CREATE PROCEDURE UPDATEStockWOSubDetailsTD(IN Id INT, IN MasterId INT, IN DetailId INT, IN SubMasterId INT, IN Percentage DECIMAL(18,2),
  IN Amount DECIMAL(18,2), IN Type VARCHAR(50), IN CreatedBy INT, IN CreatedAt DATETIME, IN ModifiedBy INT, IN ModifiedAt DATETIME, IN IsActive BIT(1))
BEGIN
  UPDATE StockWOSubDetailsTD s
     SET s.MasterId = MasterId, s.DetailId = DetailId, s.SubMasterId = IFNULL(SubMasterId, 0), s.Percentage = IFNULL(Percentage, 0),
         s.Amount = IFNULL(Amount, 0), s.Type = Type, s.IsActive = IFNULL(IsActive, s.IsActive), s.ModifiedBy = IFNULL(ModifiedBy, s.ModifiedBy),
         s.ModifiedAt = NOW()
   WHERE s.Id = Id;
  SELECT ROW_COUNT();
END //

CREATE PROCEDURE GETStockWOSubDetailsTDByID(IN Id INT)
BEGIN
  SELECT s.Id, s.MasterId, s.DetailId, s.SubMasterId, s.Percentage, s.Amount, s.Type, s.CreatedBy, s.CreatedAt, s.ModifiedBy, s.ModifiedAt, s.IsActive
    FROM StockWOSubDetailsTD s WHERE s.Id = Id;
END //

CREATE PROCEDURE ListStockWOSubDetailsTD()
BEGIN
  SELECT s.Id, s.MasterId, s.DetailId, s.SubMasterId, s.Percentage, s.Amount, s.Type, s.CreatedBy, s.CreatedAt, s.ModifiedBy, s.ModifiedAt, s.IsActive
    FROM StockWOSubDetailsTD s WHERE s.IsActive = 1 ORDER BY s.Id;
END //

CREATE PROCEDURE ListStockWOSubDetailsTDByStockWOTransTM(IN ID INT, IN StartDate DATETIME, IN EndDate DATETIME, IN PageNum INT, IN PageSize INT)
BEGIN
  DECLARE lim INT DEFAULT IF(IFNULL(PageSize, 0) > 0, PageSize, 2147483647);
  DECLARE off INT DEFAULT IF(IFNULL(PageSize, 0) > 0 AND PageNum > 1, (PageNum - 1) * PageSize, 0);
  SELECT s.Id, s.MasterId, s.DetailId, s.SubMasterId, s.Percentage, s.Amount, s.Type, s.CreatedBy, s.CreatedAt, s.ModifiedBy, s.ModifiedAt, s.IsActive
    FROM StockWOSubDetailsTD s
   WHERE s.MasterId = ID AND s.IsActive = 1 AND s.CreatedAt >= DATE(StartDate) AND s.CreatedAt < DATE(EndDate) + INTERVAL 1 DAY
   ORDER BY s.Id LIMIT lim OFFSET off;
END //

CREATE PROCEDURE ListStockWOSubDetailsTDByStockWODetailsTD(IN ID INT, IN StartDate DATETIME, IN EndDate DATETIME, IN PageNum INT, IN PageSize INT)
BEGIN
  DECLARE lim INT DEFAULT IF(IFNULL(PageSize, 0) > 0, PageSize, 2147483647);
  DECLARE off INT DEFAULT IF(IFNULL(PageSize, 0) > 0 AND PageNum > 1, (PageNum - 1) * PageSize, 0);
  SELECT s.Id, s.MasterId, s.DetailId, s.SubMasterId, s.Percentage, s.Amount, s.Type, s.CreatedBy, s.CreatedAt, s.ModifiedBy, s.ModifiedAt, s.IsActive
    FROM StockWOSubDetailsTD s
   WHERE s.DetailId = ID AND s.IsActive = 1 AND s.CreatedAt >= DATE(StartDate) AND s.CreatedAt < DATE(EndDate) + INTERVAL 1 DAY
   ORDER BY s.Id LIMIT lim OFFSET off;
END //

CREATE PROCEDURE ListStockWOSubDetailsTDBySubTaxMasterMAS(IN ID INT, IN StartDate DATETIME, IN EndDate DATETIME, IN PageNum INT, IN PageSize INT)
BEGIN
  DECLARE lim INT DEFAULT IF(IFNULL(PageSize, 0) > 0, PageSize, 2147483647);
  DECLARE off INT DEFAULT IF(IFNULL(PageSize, 0) > 0 AND PageNum > 1, (PageNum - 1) * PageSize, 0);
  SELECT s.Id, s.MasterId, s.DetailId, s.SubMasterId, s.Percentage, s.Amount, s.Type, s.CreatedBy, s.CreatedAt, s.ModifiedBy, s.ModifiedAt, s.IsActive
    FROM StockWOSubDetailsTD s
   WHERE s.SubMasterId = ID AND s.IsActive = 1 AND s.CreatedAt >= DATE(StartDate) AND s.CreatedAt < DATE(EndDate) + INTERVAL 1 DAY
   ORDER BY s.Id LIMIT lim OFFSET off;
END //

CREATE PROCEDURE DELETEStockWOSubDetailsTDByID(IN Id INT)
BEGIN
  UPDATE StockWOSubDetailsTD s SET s.IsActive = 0 WHERE s.Id = Id AND s.IsActive = 1;
  SELECT ROW_COUNT();
END //

-- Terms a document names (RefId = the document, TermsId = the terms row, TermsType = which master it is from)
CREATE PROCEDURE CREATEStockWOTermsTransTM(IN Id INT, IN RefId INT, IN TermsId INT, IN TermsType VARCHAR(50), IN CreatedBy INT, IN CreatedAt DATETIME,
  IN ModifiedBy INT, IN ModifiedAt DATETIME, IN Status VARCHAR(20), IN IsActive BIT(1))
BEGIN
  INSERT INTO StockWOTermsTransTM (RefId, TermsId, TermsType, Status, IsActive, CreatedBy, CreatedAt, ModifiedBy, ModifiedAt)
  VALUES (RefId, TermsId, TermsType, Status, IFNULL(IsActive, 1), IFNULL(CreatedBy, 0), NOW(), IFNULL(ModifiedBy, 0), NOW());
  SELECT LAST_INSERT_ID();
END //

CREATE PROCEDURE UPDATEStockWOTermsTransTM(IN Id INT, IN RefId INT, IN TermsId INT, IN TermsType VARCHAR(50), IN CreatedBy INT, IN CreatedAt DATETIME,
  IN ModifiedBy INT, IN ModifiedAt DATETIME, IN Status VARCHAR(20), IN IsActive BIT(1))
BEGIN
  UPDATE StockWOTermsTransTM m
     SET m.RefId = RefId, m.TermsId = TermsId, m.TermsType = TermsType, m.Status = Status, m.IsActive = IFNULL(IsActive, m.IsActive),
         m.ModifiedBy = IFNULL(ModifiedBy, m.ModifiedBy), m.ModifiedAt = NOW()
   WHERE m.Id = Id;
  SELECT ROW_COUNT();
END //

CREATE PROCEDURE GETStockWOTermsTransTMByID(IN Id INT)
BEGIN
  SELECT m.Id, m.RefId, m.TermsId, m.TermsType, m.CreatedBy, m.CreatedAt, m.ModifiedBy, m.ModifiedAt, m.Status, m.IsActive
    FROM StockWOTermsTransTM m WHERE m.Id = Id;
END //

CREATE PROCEDURE ListStockWOTermsTransTM(IN StartDate DATETIME, IN EndDate DATETIME, IN PageNum INT, IN PageSize INT)
BEGIN
  SELECT m.Id, m.RefId, m.TermsId, m.TermsType, m.CreatedBy, m.CreatedAt, m.ModifiedBy, m.ModifiedAt, m.Status, m.IsActive FROM (SELECT x.*, ROW_NUMBER() OVER (ORDER BY x.CreatedAt, x.Id) AS rn FROM StockWOTermsTransTM x
   WHERE x.IsActive = 1 AND (StartDate IS NULL OR YEAR(StartDate) < 1000 OR x.CreatedAt >= DATE(StartDate))
     AND (EndDate IS NULL OR YEAR(EndDate) < 1000 OR x.CreatedAt < DATE_ADD(DATE(EndDate), INTERVAL 1 DAY))) m
   WHERE IFNULL(PageSize, 0) <= 0 OR m.rn BETWEEN (GREATEST(IFNULL(PageNum, 1), 1) - 1) * PageSize + 1 AND GREATEST(IFNULL(PageNum, 1), 1) * PageSize
   ORDER BY m.rn;
END //

CREATE PROCEDURE ListStockWOTermsTransTMByStockWOTransTM(IN ID INT, IN StartDate DATETIME, IN EndDate DATETIME, IN PageNum INT, IN PageSize INT)
BEGIN
  DECLARE lim INT DEFAULT IF(IFNULL(PageSize, 0) > 0, PageSize, 2147483647);
  DECLARE off INT DEFAULT IF(IFNULL(PageSize, 0) > 0 AND PageNum > 1, (PageNum - 1) * PageSize, 0);
  SELECT m.Id, m.RefId, m.TermsId, m.TermsType, m.CreatedBy, m.CreatedAt, m.ModifiedBy, m.ModifiedAt, m.Status, m.IsActive
    FROM StockWOTermsTransTM m
   WHERE m.RefId = ID AND m.IsActive = 1 AND m.CreatedAt >= DATE(StartDate) AND m.CreatedAt < DATE(EndDate) + INTERVAL 1 DAY
   ORDER BY m.Id LIMIT lim OFFSET off;
END //

-- The rows naming a terms row (TermsId = ID; the code names no TermsType value, so the type is not filtered).
CREATE PROCEDURE ListStockWOTermsTransTMByDeliveryTermsMAS(IN ID INT, IN StartDate DATETIME, IN EndDate DATETIME, IN PageNum INT, IN PageSize INT)
BEGIN
  DECLARE lim INT DEFAULT IF(IFNULL(PageSize, 0) > 0, PageSize, 2147483647);
  DECLARE off INT DEFAULT IF(IFNULL(PageSize, 0) > 0 AND PageNum > 1, (PageNum - 1) * PageSize, 0);
  SELECT m.Id, m.RefId, m.TermsId, m.TermsType, m.CreatedBy, m.CreatedAt, m.ModifiedBy, m.ModifiedAt, m.Status, m.IsActive
    FROM StockWOTermsTransTM m
   WHERE m.TermsId = ID AND m.IsActive = 1 AND m.CreatedAt >= DATE(StartDate) AND m.CreatedAt < DATE(EndDate) + INTERVAL 1 DAY
   ORDER BY m.Id LIMIT lim OFFSET off;
END //

CREATE PROCEDURE DELETEStockWOTermsTransTMByID(IN Id INT)
BEGIN
  UPDATE StockWOTermsTransTM m SET m.IsActive = 0 WHERE m.Id = Id AND m.IsActive = 1;
  SELECT ROW_COUNT();
END //
DELIMITER ;
