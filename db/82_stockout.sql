-- Stock out: the master of an issue from a store (issue, transfer out, consumption, sale by billing...), its item lines and their tax lines.
CREATE TABLE StockOutMasterTM (
  Id INT AUTO_INCREMENT PRIMARY KEY,
  DocType VARCHAR(500) NULL,
  DocNo VARCHAR(500) NULL,
  DocDate DATETIME NOT NULL DEFAULT '0001-01-01',
  StoreId INT NOT NULL DEFAULT 0,
  FromStore INT NOT NULL DEFAULT 0,
  ToStore INT NOT NULL DEFAULT 0,
  SupplierId INT NOT NULL DEFAULT 0,
  DcNo VARCHAR(500) NULL,
  DcDate DATETIME NOT NULL DEFAULT '0001-01-01',
  InvoiceNo VARCHAR(500) NULL,
  InvoiceDate DATETIME NOT NULL DEFAULT '0001-01-01',
  InWardNo VARCHAR(500) NULL,
  InWardDate DATETIME NOT NULL DEFAULT '0001-01-01',
  Type VARCHAR(500) NULL,
  Status VARCHAR(500) NULL,
  AuthorizedStatus BIT(1) NOT NULL DEFAULT 0,
  CancelReason VARCHAR(500) NULL,
  Cancelled BIT(1) NOT NULL DEFAULT 0,
  RefId INT NOT NULL DEFAULT 0,
  RefNo VARCHAR(500) NULL,
  CreatedBy INT NOT NULL DEFAULT 0,
  CreatedAt DATETIME NOT NULL DEFAULT '0001-01-01',
  ModifiedBy INT NOT NULL DEFAULT 0,
  ModifiedAt DATETIME NOT NULL DEFAULT '0001-01-01',
  Remarks VARCHAR(500) NULL,
  SubDetailsAmount DECIMAL(18,2) NOT NULL DEFAULT 0,
  TaxAmount DECIMAL(18,2) NOT NULL DEFAULT 0,
  DiscountAmount DECIMAL(18,2) NOT NULL DEFAULT 0,
  Amount DECIMAL(18,2) NOT NULL DEFAULT 0,
  ClosedReason VARCHAR(500) NULL,
  Closed BIT(1) NOT NULL DEFAULT 0,
  Subject VARCHAR(500) NULL,
  HospitalId INT NOT NULL DEFAULT 0,
  BranchId INT NOT NULL DEFAULT 0,
  GrnPaymentType VARCHAR(500) NULL,
  CrNoteAmt DECIMAL(18,2) NOT NULL DEFAULT 0,
  DueAmount DECIMAL(18,2) NOT NULL DEFAULT 0,
  PatientId INT NOT NULL DEFAULT 0,
  VisitId INT NOT NULL DEFAULT 0,
  TempPatientId INT NOT NULL DEFAULT 0,
  IsActive BIT(1) NOT NULL DEFAULT 1,
  UserId INT NOT NULL DEFAULT 0,
  ConsumptionType INT NOT NULL DEFAULT 0,
  VisitType INT NOT NULL DEFAULT 0,
  BillingNo INT NOT NULL DEFAULT 0,
  EntityId INT NOT NULL DEFAULT 0,
  PatientName VARCHAR(500) NULL,
  PatientCode VARCHAR(500) NULL,
  UserName VARCHAR(500) NULL,
  UserCode VARCHAR(500) NULL,
  IsApproved INT NOT NULL DEFAULT 0
);

CREATE TABLE StockOutDetailsTD (
  Id INT AUTO_INCREMENT PRIMARY KEY,
  RefId INT NOT NULL DEFAULT 0,
  ItemId INT NOT NULL DEFAULT 0,
  Qty INT NOT NULL DEFAULT 0,
  FreeQty INT NOT NULL DEFAULT 0,
  POQty INT NOT NULL DEFAULT 0,
  PendingQty INT NOT NULL DEFAULT 0,
  AuthorizedQty INT NOT NULL DEFAULT 0,
  AuthorizedAmount DECIMAL(18,2) NOT NULL DEFAULT 0,
  PackSizeId INT NOT NULL DEFAULT 0,
  LotNo INT NOT NULL DEFAULT 0,
  BatchNo VARCHAR(500) NULL,
  ExpiryDate DATETIME NOT NULL DEFAULT '0001-01-01',
  Rate DECIMAL(18,2) NOT NULL DEFAULT 0,
  DiscountPer DECIMAL(18,2) NOT NULL DEFAULT 0,
  DiscountAmount DECIMAL(18,2) NOT NULL DEFAULT 0,
  PurchaseTax DECIMAL(18,2) NOT NULL DEFAULT 0,
  PurchaseTaxAmount DECIMAL(18,2) NOT NULL DEFAULT 0,
  SaleTax DECIMAL(18,2) NOT NULL DEFAULT 0,
  SaleTaxAmount DECIMAL(18,2) NOT NULL DEFAULT 0,
  LendingRate DECIMAL(18,2) NOT NULL DEFAULT 0,
  UnitRate DECIMAL(18,2) NOT NULL DEFAULT 0,
  UnitMRP DECIMAL(18,2) NOT NULL DEFAULT 0,
  CreatedBy INT NOT NULL DEFAULT 0,
  CreatedAt DATETIME NOT NULL DEFAULT '0001-01-01',
  ModifiedBy INT NOT NULL DEFAULT 0,
  ModifiedAt DATETIME NOT NULL DEFAULT '0001-01-01',
  CancelReason VARCHAR(500) NULL,
  Cancelled BIT(1) NOT NULL DEFAULT 0,
  HSNId INT NOT NULL DEFAULT 0,
  TaxId INT NOT NULL DEFAULT 0,
  BillDtlId INT NOT NULL DEFAULT 0,
  StockReasonId INT NOT NULL DEFAULT 0,
  IsActive BIT(1) NOT NULL DEFAULT 1,
  StockWoDetailId INT NOT NULL DEFAULT 0,
  BarCode VARCHAR(500) NULL,
  BarCodeNo INT NOT NULL DEFAULT 0,
  UOM INT NOT NULL DEFAULT 0,
  Brand INT NOT NULL DEFAULT 0,
  ModelNumber INT NOT NULL DEFAULT 0,
  Size INT NOT NULL DEFAULT 0,
  IsApproved INT NOT NULL DEFAULT 0
);

CREATE TABLE StockOutSubDetailsTD (
  Id INT AUTO_INCREMENT PRIMARY KEY,
  MasterId INT NOT NULL DEFAULT 0,
  DetailId INT NOT NULL DEFAULT 0,
  SubMasterId INT NOT NULL DEFAULT 0,
  Percentage DECIMAL(18,2) NOT NULL DEFAULT 0,
  Amount DECIMAL(18,2) NOT NULL DEFAULT 0,
  Type VARCHAR(500) NULL,
  CreatedBy INT NOT NULL DEFAULT 0,
  CreatedAt DATETIME NOT NULL DEFAULT '0001-01-01',
  ModifiedBy INT NOT NULL DEFAULT 0,
  ModifiedAt DATETIME NOT NULL DEFAULT '0001-01-01',
  IsActive BIT(1) NOT NULL DEFAULT 1
);

DELIMITER //
CREATE PROCEDURE CREATEStockOutMasterTM(IN Id INT, IN DocType VARCHAR(500), IN DocNo VARCHAR(500), IN DocDate DATETIME, IN StoreId INT, IN FromStore INT, IN ToStore INT, IN SupplierId INT, IN DcNo VARCHAR(500), IN DcDate DATETIME, IN InvoiceNo VARCHAR(500), IN InvoiceDate DATETIME, IN InWardNo VARCHAR(500), IN InWardDate DATETIME, IN Type VARCHAR(500), IN Status VARCHAR(500), IN AuthorizedStatus BIT(1), IN CancelReason VARCHAR(500), IN Cancelled BIT(1), IN RefId INT, IN RefNo VARCHAR(500), IN CreatedBy INT, IN CreatedAt DATETIME, IN ModifiedBy INT, IN ModifiedAt DATETIME, IN Remarks VARCHAR(500), IN SubDetailsAmount DECIMAL(18,2), IN TaxAmount DECIMAL(18,2), IN DiscountAmount DECIMAL(18,2), IN Amount DECIMAL(18,2), IN ClosedReason VARCHAR(500), IN Closed BIT(1), IN Subject VARCHAR(500), IN HospitalId INT, IN BranchId INT, IN GrnPaymentType VARCHAR(500), IN CrNoteAmt DECIMAL(18,2), IN DueAmount DECIMAL(18,2), IN PatientId INT, IN VisitId INT, IN TempPatientId INT, IN IsActive BIT(1), IN UserId INT, IN ConsumptionType INT, IN VisitType INT, IN BillingNo INT, IN EntityId INT, IN PatientName VARCHAR(500), IN PatientCode VARCHAR(500), IN UserName VARCHAR(500), IN UserCode VARCHAR(500), IN IsApproved INT)
BEGIN
  INSERT INTO StockOutMasterTM (DocType, DocNo, DocDate, StoreId, FromStore, ToStore, SupplierId, DcNo, DcDate, InvoiceNo, InvoiceDate, InWardNo, InWardDate, Type, Status, AuthorizedStatus, CancelReason, Cancelled, RefId, RefNo, CreatedBy, CreatedAt, ModifiedBy, ModifiedAt, Remarks, SubDetailsAmount, TaxAmount, DiscountAmount, Amount, ClosedReason, Closed, Subject, HospitalId, BranchId, GrnPaymentType, CrNoteAmt, DueAmount, PatientId, VisitId, TempPatientId, IsActive, UserId, ConsumptionType, VisitType, BillingNo, EntityId, PatientName, PatientCode, UserName, UserCode, IsApproved)
  VALUES (DocType, DocNo, IFNULL(DocDate, '0001-01-01'), IFNULL(StoreId, 0), IFNULL(FromStore, 0), IFNULL(ToStore, 0), IFNULL(SupplierId, 0), DcNo, IFNULL(DcDate, '0001-01-01'), InvoiceNo, IFNULL(InvoiceDate, '0001-01-01'), InWardNo, IFNULL(InWardDate, '0001-01-01'), Type, Status, IFNULL(AuthorizedStatus, 0), CancelReason, IFNULL(Cancelled, 0), IFNULL(RefId, 0), RefNo, IFNULL(CreatedBy, 0), NOW(), IFNULL(ModifiedBy, 0), NOW(), Remarks, IFNULL(SubDetailsAmount, 0), IFNULL(TaxAmount, 0), IFNULL(DiscountAmount, 0), IFNULL(Amount, 0), ClosedReason, IFNULL(Closed, 0), Subject, IFNULL(HospitalId, 0), IFNULL(BranchId, 0), GrnPaymentType, IFNULL(CrNoteAmt, 0), IFNULL(DueAmount, 0), IFNULL(PatientId, 0), IFNULL(VisitId, 0), IFNULL(TempPatientId, 0), IFNULL(IsActive, 0), IFNULL(UserId, 0), IFNULL(ConsumptionType, 0), IFNULL(VisitType, 0), IFNULL(BillingNo, 0), IFNULL(EntityId, 0), PatientName, PatientCode, UserName, UserCode, IFNULL(IsApproved, 0));
  SELECT LAST_INSERT_ID();
END //

CREATE PROCEDURE CreateHMSStockOutMasterTM(IN Id INT, IN DocType VARCHAR(500), IN DocNo VARCHAR(500), IN DocDate DATETIME, IN StoreId INT, IN FromStore INT, IN ToStore INT, IN SupplierId INT, IN DcNo VARCHAR(500), IN DcDate DATETIME, IN InvoiceNo VARCHAR(500), IN InvoiceDate DATETIME, IN InWardNo VARCHAR(500), IN InWardDate DATETIME, IN Type VARCHAR(500), IN Status VARCHAR(500), IN AuthorizedStatus BIT(1), IN CancelReason VARCHAR(500), IN Cancelled BIT(1), IN RefId INT, IN RefNo VARCHAR(500), IN CreatedBy INT, IN CreatedAt DATETIME, IN ModifiedBy INT, IN ModifiedAt DATETIME, IN Remarks VARCHAR(500), IN SubDetailsAmount DECIMAL(18,2), IN TaxAmount DECIMAL(18,2), IN DiscountAmount DECIMAL(18,2), IN Amount DECIMAL(18,2), IN ClosedReason VARCHAR(500), IN Closed BIT(1), IN Subject VARCHAR(500), IN HospitalId INT, IN BranchId INT, IN GrnPaymentType VARCHAR(500), IN CrNoteAmt DECIMAL(18,2), IN DueAmount DECIMAL(18,2), IN PatientId INT, IN VisitId INT, IN TempPatientId INT, IN IsActive BIT(1), IN UserId INT, IN ConsumptionType INT, IN VisitType INT, IN BillingNo INT, IN EntityId INT, IN PatientName VARCHAR(500), IN PatientCode VARCHAR(500), IN UserName VARCHAR(500), IN UserCode VARCHAR(500))
BEGIN
  INSERT INTO StockOutMasterTM (DocType, DocNo, DocDate, StoreId, FromStore, ToStore, SupplierId, DcNo, DcDate, InvoiceNo, InvoiceDate, InWardNo, InWardDate, Type, Status, AuthorizedStatus, CancelReason, Cancelled, RefId, RefNo, CreatedBy, CreatedAt, ModifiedBy, ModifiedAt, Remarks, SubDetailsAmount, TaxAmount, DiscountAmount, Amount, ClosedReason, Closed, Subject, HospitalId, BranchId, GrnPaymentType, CrNoteAmt, DueAmount, PatientId, VisitId, TempPatientId, IsActive, UserId, ConsumptionType, VisitType, BillingNo, EntityId, PatientName, PatientCode, UserName, UserCode)
  VALUES (DocType, DocNo, IFNULL(DocDate, '0001-01-01'), IFNULL(StoreId, 0), IFNULL(FromStore, 0), IFNULL(ToStore, 0), IFNULL(SupplierId, 0), DcNo, IFNULL(DcDate, '0001-01-01'), InvoiceNo, IFNULL(InvoiceDate, '0001-01-01'), InWardNo, IFNULL(InWardDate, '0001-01-01'), Type, Status, IFNULL(AuthorizedStatus, 0), CancelReason, IFNULL(Cancelled, 0), IFNULL(RefId, 0), RefNo, IFNULL(CreatedBy, 0), NOW(), IFNULL(ModifiedBy, 0), NOW(), Remarks, IFNULL(SubDetailsAmount, 0), IFNULL(TaxAmount, 0), IFNULL(DiscountAmount, 0), IFNULL(Amount, 0), ClosedReason, IFNULL(Closed, 0), Subject, IFNULL(HospitalId, 0), IFNULL(BranchId, 0), GrnPaymentType, IFNULL(CrNoteAmt, 0), IFNULL(DueAmount, 0), IFNULL(PatientId, 0), IFNULL(VisitId, 0), IFNULL(TempPatientId, 0), IFNULL(IsActive, 0), IFNULL(UserId, 0), IFNULL(ConsumptionType, 0), IFNULL(VisitType, 0), IFNULL(BillingNo, 0), IFNULL(EntityId, 0), PatientName, PatientCode, UserName, UserCode);
  SELECT LAST_INSERT_ID();
END //

CREATE PROCEDURE UPDATEStockOutMasterTM(IN Id INT, IN DocType VARCHAR(500), IN DocNo VARCHAR(500), IN DocDate DATETIME, IN StoreId INT, IN FromStore INT, IN ToStore INT, IN SupplierId INT, IN DcNo VARCHAR(500), IN DcDate DATETIME, IN InvoiceNo VARCHAR(500), IN InvoiceDate DATETIME, IN InWardNo VARCHAR(500), IN InWardDate DATETIME, IN Type VARCHAR(500), IN Status VARCHAR(500), IN AuthorizedStatus BIT(1), IN CancelReason VARCHAR(500), IN Cancelled BIT(1), IN RefId INT, IN RefNo VARCHAR(500), IN CreatedBy INT, IN CreatedAt DATETIME, IN ModifiedBy INT, IN ModifiedAt DATETIME, IN Remarks VARCHAR(500), IN SubDetailsAmount DECIMAL(18,2), IN TaxAmount DECIMAL(18,2), IN DiscountAmount DECIMAL(18,2), IN Amount DECIMAL(18,2), IN ClosedReason VARCHAR(500), IN Closed BIT(1), IN Subject VARCHAR(500), IN HospitalId INT, IN BranchId INT, IN GrnPaymentType VARCHAR(500), IN CrNoteAmt DECIMAL(18,2), IN DueAmount DECIMAL(18,2), IN PatientId INT, IN VisitId INT, IN TempPatientId INT, IN IsActive BIT(1), IN UserId INT, IN ConsumptionType INT, IN VisitType INT, IN PatientName VARCHAR(500), IN PatientCode VARCHAR(500), IN UserName VARCHAR(500), IN UserCode VARCHAR(500))
BEGIN
  UPDATE StockOutMasterTM s
     SET s.DocType = DocType,
         s.DocNo = DocNo,
         s.DocDate = IFNULL(DocDate, s.DocDate),
         s.StoreId = IFNULL(StoreId, s.StoreId),
         s.FromStore = IFNULL(FromStore, s.FromStore),
         s.ToStore = IFNULL(ToStore, s.ToStore),
         s.SupplierId = IFNULL(SupplierId, s.SupplierId),
         s.DcNo = DcNo,
         s.DcDate = IFNULL(DcDate, s.DcDate),
         s.InvoiceNo = InvoiceNo,
         s.InvoiceDate = IFNULL(InvoiceDate, s.InvoiceDate),
         s.InWardNo = InWardNo,
         s.InWardDate = IFNULL(InWardDate, s.InWardDate),
         s.Type = Type,
         s.Status = Status,
         s.AuthorizedStatus = IFNULL(AuthorizedStatus, s.AuthorizedStatus),
         s.CancelReason = CancelReason,
         s.Cancelled = IFNULL(Cancelled, s.Cancelled),
         s.RefId = IFNULL(RefId, s.RefId),
         s.RefNo = RefNo,
         s.ModifiedBy = IFNULL(ModifiedBy, s.ModifiedBy),
         s.ModifiedAt = NOW(),
         s.Remarks = Remarks,
         s.SubDetailsAmount = IFNULL(SubDetailsAmount, s.SubDetailsAmount),
         s.TaxAmount = IFNULL(TaxAmount, s.TaxAmount),
         s.DiscountAmount = IFNULL(DiscountAmount, s.DiscountAmount),
         s.Amount = IFNULL(Amount, s.Amount),
         s.ClosedReason = ClosedReason,
         s.Closed = IFNULL(Closed, s.Closed),
         s.Subject = Subject,
         s.HospitalId = IFNULL(HospitalId, s.HospitalId),
         s.BranchId = IFNULL(BranchId, s.BranchId),
         s.GrnPaymentType = GrnPaymentType,
         s.CrNoteAmt = IFNULL(CrNoteAmt, s.CrNoteAmt),
         s.DueAmount = IFNULL(DueAmount, s.DueAmount),
         s.PatientId = IFNULL(PatientId, s.PatientId),
         s.VisitId = IFNULL(VisitId, s.VisitId),
         s.TempPatientId = IFNULL(TempPatientId, s.TempPatientId),
         s.IsActive = IFNULL(IsActive, s.IsActive),
         s.UserId = IFNULL(UserId, s.UserId),
         s.ConsumptionType = IFNULL(ConsumptionType, s.ConsumptionType),
         s.VisitType = IFNULL(VisitType, s.VisitType),
         s.PatientName = PatientName,
         s.PatientCode = PatientCode,
         s.UserName = UserName,
         s.UserCode = UserCode
   WHERE s.Id = Id;
  SELECT ROW_COUNT();
END //

CREATE PROCEDURE UPDATEStockOutMasterTMCustom(IN Id INT, IN DocType VARCHAR(500), IN DocNo VARCHAR(500), IN DocDate DATETIME, IN StoreId INT, IN FromStore INT, IN ToStore INT, IN SupplierId INT, IN DcNo VARCHAR(500), IN DcDate DATETIME, IN InvoiceNo VARCHAR(500), IN InvoiceDate DATETIME, IN InWardNo VARCHAR(500), IN InWardDate DATETIME, IN Type VARCHAR(500), IN Status VARCHAR(500), IN AuthorizedStatus BIT(1), IN CancelReason VARCHAR(500), IN Cancelled BIT(1), IN RefId INT, IN RefNo VARCHAR(500), IN CreatedBy INT, IN CreatedAt DATETIME, IN ModifiedBy INT, IN ModifiedAt DATETIME, IN Remarks VARCHAR(500), IN SubDetailsAmount DECIMAL(18,2), IN TaxAmount DECIMAL(18,2), IN DiscountAmount DECIMAL(18,2), IN Amount DECIMAL(18,2), IN ClosedReason VARCHAR(500), IN Closed BIT(1), IN Subject VARCHAR(500), IN HospitalId INT, IN BranchId INT, IN GrnPaymentType VARCHAR(500), IN CrNoteAmt DECIMAL(18,2), IN DueAmount DECIMAL(18,2), IN PatientId INT, IN VisitId INT, IN TempPatientId INT, IN IsActive BIT(1), IN UserId INT, IN ConsumptionType INT, IN VisitType INT, IN BillingNo INT)
BEGIN
  UPDATE StockOutMasterTM s
     SET s.DocType = DocType,
         s.DocNo = DocNo,
         s.DocDate = IFNULL(DocDate, s.DocDate),
         s.StoreId = IFNULL(StoreId, s.StoreId),
         s.FromStore = IFNULL(FromStore, s.FromStore),
         s.ToStore = IFNULL(ToStore, s.ToStore),
         s.SupplierId = IFNULL(SupplierId, s.SupplierId),
         s.DcNo = DcNo,
         s.DcDate = IFNULL(DcDate, s.DcDate),
         s.InvoiceNo = InvoiceNo,
         s.InvoiceDate = IFNULL(InvoiceDate, s.InvoiceDate),
         s.InWardNo = InWardNo,
         s.InWardDate = IFNULL(InWardDate, s.InWardDate),
         s.Type = Type,
         s.Status = Status,
         s.AuthorizedStatus = IFNULL(AuthorizedStatus, s.AuthorizedStatus),
         s.CancelReason = CancelReason,
         s.Cancelled = IFNULL(Cancelled, s.Cancelled),
         s.RefId = IFNULL(RefId, s.RefId),
         s.RefNo = RefNo,
         s.ModifiedBy = IFNULL(ModifiedBy, s.ModifiedBy),
         s.ModifiedAt = NOW(),
         s.Remarks = Remarks,
         s.SubDetailsAmount = IFNULL(SubDetailsAmount, s.SubDetailsAmount),
         s.TaxAmount = IFNULL(TaxAmount, s.TaxAmount),
         s.DiscountAmount = IFNULL(DiscountAmount, s.DiscountAmount),
         s.Amount = IFNULL(Amount, s.Amount),
         s.ClosedReason = ClosedReason,
         s.Closed = IFNULL(Closed, s.Closed),
         s.Subject = Subject,
         s.HospitalId = IFNULL(HospitalId, s.HospitalId),
         s.BranchId = IFNULL(BranchId, s.BranchId),
         s.GrnPaymentType = GrnPaymentType,
         s.CrNoteAmt = IFNULL(CrNoteAmt, s.CrNoteAmt),
         s.DueAmount = IFNULL(DueAmount, s.DueAmount),
         s.PatientId = IFNULL(PatientId, s.PatientId),
         s.VisitId = IFNULL(VisitId, s.VisitId),
         s.TempPatientId = IFNULL(TempPatientId, s.TempPatientId),
         s.IsActive = IFNULL(IsActive, s.IsActive),
         s.UserId = IFNULL(UserId, s.UserId),
         s.ConsumptionType = IFNULL(ConsumptionType, s.ConsumptionType),
         s.VisitType = IFNULL(VisitType, s.VisitType),
         s.BillingNo = IFNULL(BillingNo, s.BillingNo)
   WHERE s.Id = Id;
  SELECT ROW_COUNT();
END //

-- A package billed to a patient: a consumption stock out from the store with one line an item of the package (its quantity times the billed quantity).
CREATE PROCEDURE CreateHMSConsumable(IN PackageId INT, IN BillingNo INT, IN BillingDtlId INT, IN ItemQuantity INT, IN VisitId INT, IN StoreId INT, IN VisitType INT, IN PatientId INT, IN PatientCode VARCHAR(500), IN PatientName VARCHAR(500), IN RequestId INT, IN RequestDetailsId INT)
BEGIN
  DECLARE vId INT;
  INSERT INTO StockOutMasterTM (DocType, DocDate, StoreId, FromStore, RefId, CreatedAt, ModifiedAt, PatientId, VisitId, IsActive, ConsumptionType, VisitType, BillingNo, PatientName, PatientCode, Status)
  VALUES ('Consumption', NOW(), IFNULL(StoreId, 0), IFNULL(StoreId, 0), IFNULL(RequestId, 0), NOW(), NOW(), IFNULL(PatientId, 0), IFNULL(VisitId, 0), 1, 1, IFNULL(VisitType, 0), IFNULL(BillingNo, 0), PatientName, PatientCode, 'Consumed');
  SET vId = LAST_INSERT_ID();
  INSERT INTO StockOutDetailsTD (RefId, ItemId, Qty, BillDtlId, StockWoDetailId, CreatedAt, ModifiedAt, IsActive)
  SELECT vId, p.ItemId, CAST(CAST(p.Quantity AS DECIMAL(18,2)) * IFNULL(ItemQuantity, 1) AS SIGNED), IFNULL(BillingDtlId, 0), IFNULL(RequestDetailsId, 0), NOW(), NOW(), 1
    FROM PackageItemMappingMAP p WHERE p.PackageId = PackageId AND p.IsActive = 1;
  SELECT vId;
END //

-- A stock out with its lines (the caller keeps the last line): each line's item, HSN, pack size and what the store now holds of the item.
CREATE PROCEDURE GETStockOutMasterTMByID(IN Id INT)
BEGIN
  SELECT s.Id, s.DocType, s.DocNo, s.DocDate, s.StoreId, s.FromStore, s.ToStore, s.SupplierId, s.DcNo, s.DcDate, s.InvoiceNo, s.InvoiceDate, s.InWardNo, s.InWardDate, s.Type, s.Status, s.AuthorizedStatus, s.CancelReason, s.Cancelled, s.RefId, s.RefNo, s.CreatedBy, s.CreatedAt, s.ModifiedBy, s.ModifiedAt, s.Remarks, s.SubDetailsAmount, s.TaxAmount, s.DiscountAmount, s.Amount, s.ClosedReason, s.Closed, s.Subject, s.HospitalId, s.BranchId, s.GrnPaymentType, s.CrNoteAmt, s.DueAmount, s.PatientId, s.VisitId, s.TempPatientId, s.IsActive, s.UserId, s.ConsumptionType, s.VisitType, s.BillingNo, s.EntityId, s.PatientName, s.PatientCode, s.UserName, s.UserCode, s.IsApproved,
         IFNULL(i.ItemGroupId, 0) AS CategoryId, NULL AS ItemCategory1, IFNULL(d.ItemId, 0) AS ItemId, i.Code AS ItemCode, IFNULL(d.Id, 0) AS StockOutDetailId,
         IFNULL(d.Id, 0) AS StockDetailsId, IFNULL(d.StockWoDetailId, 0) AS StockInDetailsId, s.RefId AS StockInTransId, i.Name AS Itemname1,
         IFNULL(d.Qty, 0) AS ItemQuantity, IFNULL(d.HSNId, 0) AS HsnId, IFNULL(d.PackSizeId, 0) AS PackageSizeId, h.HSNCode, h.HSNName,
         pk.Name AS PackSizename1, IFNULL(StockInHandOf(s.StoreId, d.ItemId), 0) AS StockInHand
    FROM StockOutMasterTM s
    LEFT JOIN StockOutDetailsTD d ON d.RefId = s.Id AND d.IsActive = 1
    LEFT JOIN ItemMAS i ON i.Id = d.ItemId
    LEFT JOIN HSNMAS h ON h.Id = d.HSNId
    LEFT JOIN PackSizeMAS pk ON pk.Id = d.PackSizeId
   WHERE s.Id = Id AND s.IsActive = 1
   ORDER BY d.Id;
END //

CREATE PROCEDURE GETStockOutMasterTMByIDCustom(IN Id INT)
BEGIN
  SELECT s.Id, s.DocType, s.DocNo, s.DocDate, s.StoreId, s.FromStore, s.ToStore, s.SupplierId, s.DcNo, s.DcDate, s.InvoiceNo, s.InvoiceDate, s.InWardNo, s.InWardDate, s.Type, s.Status, s.AuthorizedStatus, s.CancelReason, s.Cancelled, s.RefId, s.RefNo, s.CreatedBy, s.CreatedAt, s.ModifiedBy, s.ModifiedAt, s.Remarks, s.SubDetailsAmount, s.TaxAmount, s.DiscountAmount, s.Amount, s.ClosedReason, s.Closed, s.Subject, s.HospitalId, s.BranchId, s.GrnPaymentType, s.CrNoteAmt, s.DueAmount, s.PatientId, s.VisitId, s.TempPatientId, s.IsActive, s.UserId, s.ConsumptionType, s.VisitType, s.BillingNo, s.EntityId, s.PatientName, s.PatientCode, s.UserName, s.UserCode, s.IsApproved,
         IFNULL(i.ItemGroupId, 0) AS CategoryId, NULL AS ItemCategory1, IFNULL(d.ItemId, 0) AS ItemId, i.Code AS ItemCode, IFNULL(d.Id, 0) AS StockOutDetailId,
         IFNULL(d.Id, 0) AS StockDetailsId, IFNULL(d.StockWoDetailId, 0) AS StockInDetailsId, s.RefId AS StockInTransId, i.Name AS Itemname1,
         IFNULL(d.Qty, 0) AS ItemQuantity, IFNULL(d.HSNId, 0) AS HsnId, IFNULL(d.PackSizeId, 0) AS PackageSizeId, h.HSNCode, h.HSNName,
         pk.Name AS PackSizename1, IFNULL(StockInHandOf(s.StoreId, d.ItemId), 0) AS StockInHand,
         d.BarCode, d.BarCodeNo, 0 AS IssuedQty, d.POQty AS RequestedQty, i.ExpiryDtRequired, i.BatchRequired, i.NoMrp, d.ExpiryDate,
         su.Name AS SalesUnitName, pu.Name AS PurchaseUnitName, i.UnitId AS SalesUnit, i.OrderUnitId AS PurchaseUnit, d.UnitRate,
         d.PurchaseTax AS PurchasePercentage, d.PurchaseTaxAmount AS Purchasetaxamount, d.SaleTax AS SalesPercentage, d.SaleTaxAmount AS Salestaxamount,
         d.Brand, d.ModelNumber, d.Size, NULL AS BrandName, NULL AS ModelNumberName, NULL AS SizeName, d.UOM, uo.Name AS UOMName
    FROM StockOutMasterTM s
    LEFT JOIN StockOutDetailsTD d ON d.RefId = s.Id AND d.IsActive = 1
    LEFT JOIN ItemMAS i ON i.Id = d.ItemId
    LEFT JOIN HSNMAS h ON h.Id = d.HSNId
    LEFT JOIN PackSizeMAS pk ON pk.Id = d.PackSizeId
    LEFT JOIN UnitMAS su ON su.Id = i.UnitId
    LEFT JOIN UnitMAS pu ON pu.Id = i.OrderUnitId
    LEFT JOIN UnitMAS uo ON uo.Id = d.UOM
   WHERE s.Id = Id AND s.IsActive = 1
   ORDER BY d.Id;
END //

-- The paged list, filtered as ListStockInMasterTM (db/80).
CREATE PROCEDURE ListStockOutMasterTM(IN startDate VARCHAR(30), IN endDate VARCHAR(30), IN DocType VARCHAR(500), IN pageSize INT, IN pageNum INT,
  IN columnName VARCHAR(100), IN columnValue VARCHAR(500), IN columnName1 VARCHAR(100), IN columnValue1 VARCHAR(500),
  IN columnName2 VARCHAR(100), IN columnValue2 VARCHAR(500), IN columnName3 VARCHAR(100), IN columnValue3 VARCHAR(500), IN Flag INT, IN SearchOption VARCHAR(100))
BEGIN
  SELECT * FROM (
  SELECT s.Id, s.DocType, s.DocNo, s.DocDate, s.StoreId, s.FromStore, s.ToStore, s.SupplierId, s.DcNo, s.DcDate, s.InvoiceNo, s.InvoiceDate, s.InWardNo, s.InWardDate, s.Type, s.Status, s.AuthorizedStatus, s.CancelReason, s.Cancelled, s.RefId, s.RefNo, s.CreatedBy, s.CreatedAt, s.ModifiedBy, s.ModifiedAt, s.Remarks, s.SubDetailsAmount, s.TaxAmount, s.DiscountAmount, s.Amount, s.ClosedReason, s.Closed, s.Subject, s.HospitalId, s.BranchId, s.GrnPaymentType, s.CrNoteAmt, s.DueAmount, s.PatientId, s.VisitId, s.TempPatientId, s.IsActive, s.UserId, s.ConsumptionType, s.VisitType, s.BillingNo, s.EntityId, s.PatientName, s.PatientCode, s.UserName, s.UserCode, s.IsApproved,
         COUNT(*) OVER () AS rowscount, s.RefId AS StockOutTransId, sup.Name AS SupplierName,
         (SELECT COUNT(*) FROM StockOutDetailsTD d WHERE d.RefId = s.Id AND d.IsActive = 1) AS ItemCout,
         fs.Name AS FromStoreName, ts.Name AS ToStoreName, s.FromStore AS FromStoreId, s.ToStore AS ToStoreId,
         ROW_NUMBER() OVER (ORDER BY s.DocDate DESC, s.Id DESC) AS RowNumber,
         DATE_FORMAT(s.CreatedAt, '%d-%m-%Y %H:%i') AS CreatedAtHR, DATE_FORMAT(s.DocDate, '%d-%m-%Y') AS DocDateHR,
         0 AS Brand, 0 AS ModelNumber, 0 AS Size, NULL AS BrandName, NULL AS ModelNumberName, NULL AS SizeName
    FROM StockOutMasterTM s
    LEFT JOIN SupplierMAS sup ON sup.Id = s.SupplierId
    LEFT JOIN StoreMAS fs ON fs.Id = s.FromStore
    LEFT JOIN StoreMAS ts ON ts.Id = s.ToStore
   WHERE s.IsActive = 1
     AND (IFNULL(startDate, '') = '' OR DATE(s.DocDate) >= DATE(startDate))
     AND (IFNULL(endDate, '') = '' OR DATE(s.DocDate) <= DATE(endDate))
     AND (IFNULL(DocType, '') = '' OR FIND_IN_SET(s.DocType, REPLACE(DocType, ' ', '')) > 0)
     AND (IFNULL(columnName, '') = '' OR IFNULL(columnValue, '') = '' OR StockListPick(columnName, s.DocNo, s.RefNo, s.InvoiceNo, s.DcNo, s.Status, s.Type, s.Remarks, sup.Name, fs.Name, ts.Name) LIKE CONCAT('%', columnValue, '%'))
     AND (IFNULL(columnName1, '') = '' OR IFNULL(columnValue1, '') = '' OR StockListPick(columnName1, s.DocNo, s.RefNo, s.InvoiceNo, s.DcNo, s.Status, s.Type, s.Remarks, sup.Name, fs.Name, ts.Name) LIKE CONCAT('%', columnValue1, '%'))
     AND (IFNULL(columnName2, '') = '' OR IFNULL(columnValue2, '') = '' OR StockListPick(columnName2, s.DocNo, s.RefNo, s.InvoiceNo, s.DcNo, s.Status, s.Type, s.Remarks, sup.Name, fs.Name, ts.Name) LIKE CONCAT('%', columnValue2, '%'))
     AND (IFNULL(columnName3, '') = '' OR IFNULL(columnValue3, '') = '' OR StockListPick(columnName3, s.DocNo, s.RefNo, s.InvoiceNo, s.DcNo, s.Status, s.Type, s.Remarks, sup.Name, fs.Name, ts.Name) LIKE CONCAT('%', columnValue3, '%'))
  ) l
  WHERE IFNULL(pageSize, 0) <= 0 OR l.RowNumber BETWEEN (GREATEST(IFNULL(pageNum, 1), 1) - 1) * pageSize + 1 AND GREATEST(IFNULL(pageNum, 1), 1) * pageSize
  ORDER BY l.RowNumber;
END //

CREATE PROCEDURE ListStockOutMasterTMByPIId(IN Id INT)
BEGIN
  SELECT s.Id, s.DocType, s.DocNo, s.DocDate, s.StoreId, s.FromStore, s.ToStore, s.SupplierId, s.DcNo, s.DcDate, s.InvoiceNo, s.InvoiceDate, s.InWardNo, s.InWardDate, s.Type, s.Status, s.AuthorizedStatus, s.CancelReason, s.Cancelled, s.RefId, s.RefNo, s.CreatedBy, s.CreatedAt, s.ModifiedBy, s.ModifiedAt, s.Remarks, s.SubDetailsAmount, s.TaxAmount, s.DiscountAmount, s.Amount, s.ClosedReason, s.Closed, s.Subject, s.HospitalId, s.BranchId, s.GrnPaymentType, s.CrNoteAmt, s.DueAmount, s.PatientId, s.VisitId, s.TempPatientId, s.IsActive, s.UserId, s.ConsumptionType, s.VisitType, s.BillingNo, s.EntityId, s.PatientName, s.PatientCode, s.UserName, s.UserCode, s.IsApproved,
         COUNT(*) OVER () AS rowscount, s.RefId AS StockOutTransId, sup.Name AS SupplierName,
         (SELECT COUNT(*) FROM StockOutDetailsTD d WHERE d.RefId = s.Id AND d.IsActive = 1) AS ItemCout,
         fs.Name AS FromStoreName, ts.Name AS ToStoreName, s.FromStore AS FromStoreId, s.ToStore AS ToStoreId,
         ROW_NUMBER() OVER (ORDER BY s.DocDate DESC, s.Id DESC) AS RowNumber,
         DATE_FORMAT(s.CreatedAt, '%d-%m-%Y %H:%i') AS CreatedAtHR, DATE_FORMAT(s.DocDate, '%d-%m-%Y') AS DocDateHR,
         0 AS Brand, 0 AS ModelNumber, 0 AS Size, NULL AS BrandName, NULL AS ModelNumberName, NULL AS SizeName
    FROM StockOutMasterTM s
    LEFT JOIN SupplierMAS sup ON sup.Id = s.SupplierId
    LEFT JOIN StoreMAS fs ON fs.Id = s.FromStore
    LEFT JOIN StoreMAS ts ON ts.Id = s.ToStore
   WHERE s.RefId = Id AND s.IsActive = 1
   ORDER BY s.Id;
END //

CREATE PROCEDURE ListStockOutMasterTMCustom()
BEGIN
  SELECT s.Id, s.DocType, s.DocNo, s.DocDate, s.StoreId, s.FromStore, s.ToStore, s.SupplierId, s.DcNo, s.DcDate, s.InvoiceNo, s.InvoiceDate, s.InWardNo, s.InWardDate, s.Type, s.Status, s.AuthorizedStatus, s.CancelReason, s.Cancelled, s.RefId, s.RefNo, s.CreatedBy, s.CreatedAt, s.ModifiedBy, s.ModifiedAt, s.Remarks, s.SubDetailsAmount, s.TaxAmount, s.DiscountAmount, s.Amount, s.ClosedReason, s.Closed, s.Subject, s.HospitalId, s.BranchId, s.GrnPaymentType, s.CrNoteAmt, s.DueAmount, s.PatientId, s.VisitId, s.TempPatientId, s.IsActive, s.UserId, s.ConsumptionType, s.VisitType, s.BillingNo, s.EntityId, s.PatientName, s.PatientCode, s.UserName, s.UserCode, s.IsApproved FROM StockOutMasterTM s ORDER BY s.Id;
END //

CREATE PROCEDURE DELETEStockOutMasterTMByID(IN Id INT)
BEGIN
  UPDATE StockOutMasterTM s SET s.IsActive = 0, s.ModifiedAt = NOW() WHERE s.Id = Id AND s.IsActive = 1;
  SELECT ROW_COUNT();
END //

CREATE PROCEDURE DELETEStockOutMasterTMByBillNo(IN Id INT)
BEGIN
  UPDATE StockOutMasterTM s SET s.IsActive = 0, s.ModifiedAt = NOW() WHERE s.BillingNo = Id AND s.IsActive = 1;
  SELECT ROW_COUNT();
END //

CREATE PROCEDURE StockOutStatusChanged(IN Id INT, IN Status VARCHAR(500))
BEGIN
  UPDATE StockOutMasterTM s SET s.Status = Status, s.ModifiedAt = NOW() WHERE s.Id = Id;
  SELECT ROW_COUNT();
END //

CREATE PROCEDURE CREATEStockOutDetailsTD(IN Id INT, IN RefId INT, IN ItemId INT, IN Qty INT, IN FreeQty INT, IN POQty INT, IN PendingQty INT, IN AuthorizedQty INT, IN AuthorizedAmount DECIMAL(18,2), IN PackSizeId INT, IN LotNo INT, IN BatchNo VARCHAR(500), IN ExpiryDate DATETIME, IN Rate DECIMAL(18,2), IN DiscountPer DECIMAL(18,2), IN DiscountAmount DECIMAL(18,2), IN PurchaseTax DECIMAL(18,2), IN PurchaseTaxAmount DECIMAL(18,2), IN SaleTax DECIMAL(18,2), IN SaleTaxAmount DECIMAL(18,2), IN LendingRate DECIMAL(18,2), IN UnitRate DECIMAL(18,2), IN UnitMRP DECIMAL(18,2), IN CreatedBy INT, IN CreatedAt DATETIME, IN ModifiedBy INT, IN ModifiedAt DATETIME, IN CancelReason VARCHAR(500), IN Cancelled BIT(1), IN HSNId INT, IN TaxId INT, IN BillDtlId INT, IN StockReasonId INT, IN IsActive BIT(1), IN StockWoDetailId INT, IN BarCode VARCHAR(500), IN BarCodeNo INT, IN UOM INT, IN Brand INT, IN ModelNumber INT, IN Size INT, IN IsApproved INT)
BEGIN
  INSERT INTO StockOutDetailsTD (RefId, ItemId, Qty, FreeQty, POQty, PendingQty, AuthorizedQty, AuthorizedAmount, PackSizeId, LotNo, BatchNo, ExpiryDate, Rate, DiscountPer, DiscountAmount, PurchaseTax, PurchaseTaxAmount, SaleTax, SaleTaxAmount, LendingRate, UnitRate, UnitMRP, CreatedBy, CreatedAt, ModifiedBy, ModifiedAt, CancelReason, Cancelled, HSNId, TaxId, BillDtlId, StockReasonId, IsActive, StockWoDetailId, BarCode, BarCodeNo, UOM, Brand, ModelNumber, Size, IsApproved)
  VALUES (IFNULL(RefId, 0), IFNULL(ItemId, 0), IFNULL(Qty, 0), IFNULL(FreeQty, 0), IFNULL(POQty, 0), IFNULL(PendingQty, 0), IFNULL(AuthorizedQty, 0), IFNULL(AuthorizedAmount, 0), IFNULL(PackSizeId, 0), IFNULL(LotNo, 0), BatchNo, IFNULL(ExpiryDate, '0001-01-01'), IFNULL(Rate, 0), IFNULL(DiscountPer, 0), IFNULL(DiscountAmount, 0), IFNULL(PurchaseTax, 0), IFNULL(PurchaseTaxAmount, 0), IFNULL(SaleTax, 0), IFNULL(SaleTaxAmount, 0), IFNULL(LendingRate, 0), IFNULL(UnitRate, 0), IFNULL(UnitMRP, 0), IFNULL(CreatedBy, 0), NOW(), IFNULL(ModifiedBy, 0), NOW(), CancelReason, IFNULL(Cancelled, 0), IFNULL(HSNId, 0), IFNULL(TaxId, 0), IFNULL(BillDtlId, 0), IFNULL(StockReasonId, 0), IFNULL(IsActive, 0), IFNULL(StockWoDetailId, 0), BarCode, IFNULL(BarCodeNo, 0), IFNULL(UOM, 0), IFNULL(Brand, 0), IFNULL(ModelNumber, 0), IFNULL(Size, 0), IFNULL(IsApproved, 0));
  SELECT LAST_INSERT_ID();
END //

CREATE PROCEDURE CreateHMSStockOutDetailsTD(IN Id INT, IN RefId INT, IN ItemId INT, IN Qty INT, IN FreeQty INT, IN POQty INT, IN PendingQty INT, IN AuthorizedQty INT, IN AuthorizedAmount DECIMAL(18,2), IN PackSizeId INT, IN LotNo INT, IN BatchNo VARCHAR(500), IN ExpiryDate DATETIME, IN Rate DECIMAL(18,2), IN DiscountPer DECIMAL(18,2), IN DiscountAmount DECIMAL(18,2), IN PurchaseTax DECIMAL(18,2), IN PurchaseTaxAmount DECIMAL(18,2), IN SaleTax DECIMAL(18,2), IN SaleTaxAmount DECIMAL(18,2), IN LendingRate DECIMAL(18,2), IN UnitRate DECIMAL(18,2), IN UnitMRP DECIMAL(18,2), IN CreatedBy INT, IN CreatedAt DATETIME, IN ModifiedBy INT, IN ModifiedAt DATETIME, IN CancelReason VARCHAR(500), IN Cancelled BIT(1), IN HSNId INT, IN TaxId INT, IN BillDtlId INT, IN StockReasonId INT, IN IsActive BIT(1), IN StockWoDetailId INT, IN BarCode VARCHAR(500), IN BarCodeNo INT)
BEGIN
  INSERT INTO StockOutDetailsTD (RefId, ItemId, Qty, FreeQty, POQty, PendingQty, AuthorizedQty, AuthorizedAmount, PackSizeId, LotNo, BatchNo, ExpiryDate, Rate, DiscountPer, DiscountAmount, PurchaseTax, PurchaseTaxAmount, SaleTax, SaleTaxAmount, LendingRate, UnitRate, UnitMRP, CreatedBy, CreatedAt, ModifiedBy, ModifiedAt, CancelReason, Cancelled, HSNId, TaxId, BillDtlId, StockReasonId, IsActive, StockWoDetailId, BarCode, BarCodeNo)
  VALUES (IFNULL(RefId, 0), IFNULL(ItemId, 0), IFNULL(Qty, 0), IFNULL(FreeQty, 0), IFNULL(POQty, 0), IFNULL(PendingQty, 0), IFNULL(AuthorizedQty, 0), IFNULL(AuthorizedAmount, 0), IFNULL(PackSizeId, 0), IFNULL(LotNo, 0), BatchNo, IFNULL(ExpiryDate, '0001-01-01'), IFNULL(Rate, 0), IFNULL(DiscountPer, 0), IFNULL(DiscountAmount, 0), IFNULL(PurchaseTax, 0), IFNULL(PurchaseTaxAmount, 0), IFNULL(SaleTax, 0), IFNULL(SaleTaxAmount, 0), IFNULL(LendingRate, 0), IFNULL(UnitRate, 0), IFNULL(UnitMRP, 0), IFNULL(CreatedBy, 0), NOW(), IFNULL(ModifiedBy, 0), NOW(), CancelReason, IFNULL(Cancelled, 0), IFNULL(HSNId, 0), IFNULL(TaxId, 0), IFNULL(BillDtlId, 0), IFNULL(StockReasonId, 0), IFNULL(IsActive, 0), IFNULL(StockWoDetailId, 0), BarCode, IFNULL(BarCodeNo, 0));
  SELECT LAST_INSERT_ID();
END //

CREATE PROCEDURE CreateStockOutDetailsTDCustom(IN Id INT, IN RefId INT, IN ItemId INT, IN Qty INT, IN FreeQty INT, IN POQty INT, IN PendingQty INT, IN AuthorizedQty INT, IN AuthorizedAmount DECIMAL(18,2), IN PackSizeId INT, IN LotNo INT, IN BatchNo VARCHAR(500), IN ExpiryDate DATETIME, IN Rate DECIMAL(18,2), IN DiscountPer DECIMAL(18,2), IN DiscountAmount DECIMAL(18,2), IN PurchaseTax DECIMAL(18,2), IN PurchaseTaxAmount DECIMAL(18,2), IN SaleTax DECIMAL(18,2), IN SaleTaxAmount DECIMAL(18,2), IN LendingRate DECIMAL(18,2), IN UnitRate DECIMAL(18,2), IN UnitMRP DECIMAL(18,2), IN CreatedBy INT, IN CreatedAt DATETIME, IN ModifiedBy INT, IN ModifiedAt DATETIME, IN CancelReason VARCHAR(500), IN Cancelled BIT(1), IN HSNId INT, IN TaxId INT, IN BillDtlId INT, IN StockReasonId INT, IN IsActive BIT(1), IN StockWoDetailId INT, IN BarCode VARCHAR(500), IN Brand INT, IN ModelNumber INT, IN Size INT, IN UOM INT, IN BarCodeNo INT)
BEGIN
  INSERT INTO StockOutDetailsTD (RefId, ItemId, Qty, FreeQty, POQty, PendingQty, AuthorizedQty, AuthorizedAmount, PackSizeId, LotNo, BatchNo, ExpiryDate, Rate, DiscountPer, DiscountAmount, PurchaseTax, PurchaseTaxAmount, SaleTax, SaleTaxAmount, LendingRate, UnitRate, UnitMRP, CreatedBy, CreatedAt, ModifiedBy, ModifiedAt, CancelReason, Cancelled, HSNId, TaxId, BillDtlId, StockReasonId, IsActive, StockWoDetailId, BarCode, Brand, ModelNumber, Size, UOM, BarCodeNo)
  VALUES (IFNULL(RefId, 0), IFNULL(ItemId, 0), IFNULL(Qty, 0), IFNULL(FreeQty, 0), IFNULL(POQty, 0), IFNULL(PendingQty, 0), IFNULL(AuthorizedQty, 0), IFNULL(AuthorizedAmount, 0), IFNULL(PackSizeId, 0), IFNULL(LotNo, 0), BatchNo, IFNULL(ExpiryDate, '0001-01-01'), IFNULL(Rate, 0), IFNULL(DiscountPer, 0), IFNULL(DiscountAmount, 0), IFNULL(PurchaseTax, 0), IFNULL(PurchaseTaxAmount, 0), IFNULL(SaleTax, 0), IFNULL(SaleTaxAmount, 0), IFNULL(LendingRate, 0), IFNULL(UnitRate, 0), IFNULL(UnitMRP, 0), IFNULL(CreatedBy, 0), NOW(), IFNULL(ModifiedBy, 0), NOW(), CancelReason, IFNULL(Cancelled, 0), IFNULL(HSNId, 0), IFNULL(TaxId, 0), IFNULL(BillDtlId, 0), IFNULL(StockReasonId, 0), IFNULL(IsActive, 0), IFNULL(StockWoDetailId, 0), BarCode, IFNULL(Brand, 0), IFNULL(ModelNumber, 0), IFNULL(Size, 0), IFNULL(UOM, 0), IFNULL(BarCodeNo, 0));
  SELECT LAST_INSERT_ID();
END //

CREATE PROCEDURE UPDATEStockOutDetailsTD(IN Id INT, IN RefId INT, IN ItemId INT, IN Qty INT, IN FreeQty INT, IN POQty INT, IN PendingQty INT, IN AuthorizedQty INT, IN AuthorizedAmount DECIMAL(18,2), IN PackSizeId INT, IN LotNo INT, IN BatchNo VARCHAR(500), IN ExpiryDate DATETIME, IN Rate DECIMAL(18,2), IN DiscountPer DECIMAL(18,2), IN DiscountAmount DECIMAL(18,2), IN PurchaseTax DECIMAL(18,2), IN PurchaseTaxAmount DECIMAL(18,2), IN SaleTax DECIMAL(18,2), IN SaleTaxAmount DECIMAL(18,2), IN LendingRate DECIMAL(18,2), IN UnitRate DECIMAL(18,2), IN UnitMRP DECIMAL(18,2), IN CreatedBy INT, IN CreatedAt DATETIME, IN ModifiedBy INT, IN ModifiedAt DATETIME, IN CancelReason VARCHAR(500), IN Cancelled BIT(1), IN HSNId INT, IN TaxId INT, IN BillDtlId INT, IN StockReasonId INT, IN IsActive BIT(1), IN StockWoDetailId INT, IN BarCode VARCHAR(500), IN BarCodeNo INT, IN UOM INT, IN Brand INT, IN ModelNumber INT, IN Size INT)
BEGIN
  UPDATE StockOutDetailsTD d
     SET d.RefId = IFNULL(RefId, d.RefId),
         d.ItemId = IFNULL(ItemId, d.ItemId),
         d.Qty = IFNULL(Qty, d.Qty),
         d.FreeQty = IFNULL(FreeQty, d.FreeQty),
         d.POQty = IFNULL(POQty, d.POQty),
         d.PendingQty = IFNULL(PendingQty, d.PendingQty),
         d.AuthorizedQty = IFNULL(AuthorizedQty, d.AuthorizedQty),
         d.AuthorizedAmount = IFNULL(AuthorizedAmount, d.AuthorizedAmount),
         d.PackSizeId = IFNULL(PackSizeId, d.PackSizeId),
         d.LotNo = IFNULL(LotNo, d.LotNo),
         d.BatchNo = BatchNo,
         d.ExpiryDate = IFNULL(ExpiryDate, d.ExpiryDate),
         d.Rate = IFNULL(Rate, d.Rate),
         d.DiscountPer = IFNULL(DiscountPer, d.DiscountPer),
         d.DiscountAmount = IFNULL(DiscountAmount, d.DiscountAmount),
         d.PurchaseTax = IFNULL(PurchaseTax, d.PurchaseTax),
         d.PurchaseTaxAmount = IFNULL(PurchaseTaxAmount, d.PurchaseTaxAmount),
         d.SaleTax = IFNULL(SaleTax, d.SaleTax),
         d.SaleTaxAmount = IFNULL(SaleTaxAmount, d.SaleTaxAmount),
         d.LendingRate = IFNULL(LendingRate, d.LendingRate),
         d.UnitRate = IFNULL(UnitRate, d.UnitRate),
         d.UnitMRP = IFNULL(UnitMRP, d.UnitMRP),
         d.ModifiedBy = IFNULL(ModifiedBy, d.ModifiedBy),
         d.ModifiedAt = NOW(),
         d.CancelReason = CancelReason,
         d.Cancelled = IFNULL(Cancelled, d.Cancelled),
         d.HSNId = IFNULL(HSNId, d.HSNId),
         d.TaxId = IFNULL(TaxId, d.TaxId),
         d.BillDtlId = IFNULL(BillDtlId, d.BillDtlId),
         d.StockReasonId = IFNULL(StockReasonId, d.StockReasonId),
         d.IsActive = IFNULL(IsActive, d.IsActive),
         d.StockWoDetailId = IFNULL(StockWoDetailId, d.StockWoDetailId),
         d.BarCode = BarCode,
         d.BarCodeNo = IFNULL(BarCodeNo, d.BarCodeNo),
         d.UOM = IFNULL(UOM, d.UOM),
         d.Brand = IFNULL(Brand, d.Brand),
         d.ModelNumber = IFNULL(ModelNumber, d.ModelNumber),
         d.Size = IFNULL(Size, d.Size)
   WHERE d.Id = Id;
  SELECT ROW_COUNT();
END //

CREATE PROCEDURE GETStockOutDetailsTDByID(IN Id INT)
BEGIN
  SELECT d.Id, d.RefId, d.ItemId, d.Qty, d.FreeQty, d.POQty, d.PendingQty, d.AuthorizedQty, d.AuthorizedAmount, d.PackSizeId, d.LotNo, d.BatchNo, d.ExpiryDate, d.Rate, d.DiscountPer, d.DiscountAmount, d.PurchaseTax, d.PurchaseTaxAmount, d.SaleTax, d.SaleTaxAmount, d.LendingRate, d.UnitRate, d.UnitMRP, d.CreatedBy, d.CreatedAt, d.ModifiedBy, d.ModifiedAt, d.CancelReason, d.Cancelled, d.HSNId, d.TaxId, d.BillDtlId, d.StockReasonId, d.IsActive, d.StockWoDetailId, d.BarCode, d.BarCodeNo, d.UOM, d.Brand, d.ModelNumber, d.Size, d.IsApproved FROM StockOutDetailsTD d WHERE d.Id = Id AND d.IsActive = 1;
END //

CREATE PROCEDURE ListStockOutDetailsTD()
BEGIN
  SELECT d.Id, d.RefId, d.ItemId, d.Qty, d.FreeQty, d.POQty, d.PendingQty, d.AuthorizedQty, d.AuthorizedAmount, d.PackSizeId, d.LotNo, d.BatchNo, d.ExpiryDate, d.Rate, d.DiscountPer, d.DiscountAmount, d.PurchaseTax, d.PurchaseTaxAmount, d.SaleTax, d.SaleTaxAmount, d.LendingRate, d.UnitRate, d.UnitMRP, d.CreatedBy, d.CreatedAt, d.ModifiedBy, d.ModifiedAt, d.CancelReason, d.Cancelled, d.HSNId, d.TaxId, d.BillDtlId, d.StockReasonId, d.IsActive, d.StockWoDetailId, d.BarCode, d.BarCodeNo, d.UOM, d.Brand, d.ModelNumber, d.Size, d.IsApproved FROM StockOutDetailsTD d WHERE d.IsActive = 1 ORDER BY d.Id;
END //

CREATE PROCEDURE ListStockOutDetailsTDCustom()
BEGIN
  SELECT d.Id, d.RefId, d.ItemId, d.Qty, d.FreeQty, d.POQty, d.PendingQty, d.AuthorizedQty, d.AuthorizedAmount, d.PackSizeId, d.LotNo, d.BatchNo, d.ExpiryDate, d.Rate, d.DiscountPer, d.DiscountAmount, d.PurchaseTax, d.PurchaseTaxAmount, d.SaleTax, d.SaleTaxAmount, d.LendingRate, d.UnitRate, d.UnitMRP, d.CreatedBy, d.CreatedAt, d.ModifiedBy, d.ModifiedAt, d.CancelReason, d.Cancelled, d.HSNId, d.TaxId, d.BillDtlId, d.StockReasonId, d.IsActive, d.StockWoDetailId, d.BarCode, d.BarCodeNo, d.UOM, d.Brand, d.ModelNumber, d.Size, d.IsApproved FROM StockOutDetailsTD d ORDER BY d.Id;
END //

CREATE PROCEDURE ListStockOutDetailsTDByStockOutMasterTM(IN ID INT, IN StartDate DATETIME, IN EndDate DATETIME, IN PageNum INT, IN PageSize INT)
BEGIN
  SELECT d.Id, d.RefId, d.ItemId, d.Qty, d.FreeQty, d.POQty, d.PendingQty, d.AuthorizedQty, d.AuthorizedAmount, d.PackSizeId, d.LotNo, d.BatchNo, d.ExpiryDate, d.Rate, d.DiscountPer, d.DiscountAmount, d.PurchaseTax, d.PurchaseTaxAmount, d.SaleTax, d.SaleTaxAmount, d.LendingRate, d.UnitRate, d.UnitMRP, d.CreatedBy, d.CreatedAt, d.ModifiedBy, d.ModifiedAt, d.CancelReason, d.Cancelled, d.HSNId, d.TaxId, d.BillDtlId, d.StockReasonId, d.IsActive, d.StockWoDetailId, d.BarCode, d.BarCodeNo, d.UOM, d.Brand, d.ModelNumber, d.Size, d.IsApproved FROM (SELECT x.*, ROW_NUMBER() OVER (ORDER BY x.Id) AS rn FROM StockOutDetailsTD x
   WHERE x.RefId = ID AND x.IsActive = 1 AND (StartDate IS NULL OR YEAR(StartDate) < 1000 OR x.CreatedAt >= StartDate)
     AND (EndDate IS NULL OR YEAR(EndDate) < 1000 OR x.CreatedAt < DATE_ADD(DATE(EndDate), INTERVAL 1 DAY))) d
   WHERE IFNULL(PageSize, 0) <= 0 OR d.rn BETWEEN (GREATEST(IFNULL(PageNum, 1), 1) - 1) * PageSize + 1 AND GREATEST(IFNULL(PageNum, 1), 1) * PageSize
   ORDER BY d.Id;
END //

CREATE PROCEDURE ListStockOutDetailsTDByPackSizeMAS(IN ID INT, IN StartDate DATETIME, IN EndDate DATETIME, IN PageNum INT, IN PageSize INT)
BEGIN
  SELECT d.Id, d.RefId, d.ItemId, d.Qty, d.FreeQty, d.POQty, d.PendingQty, d.AuthorizedQty, d.AuthorizedAmount, d.PackSizeId, d.LotNo, d.BatchNo, d.ExpiryDate, d.Rate, d.DiscountPer, d.DiscountAmount, d.PurchaseTax, d.PurchaseTaxAmount, d.SaleTax, d.SaleTaxAmount, d.LendingRate, d.UnitRate, d.UnitMRP, d.CreatedBy, d.CreatedAt, d.ModifiedBy, d.ModifiedAt, d.CancelReason, d.Cancelled, d.HSNId, d.TaxId, d.BillDtlId, d.StockReasonId, d.IsActive, d.StockWoDetailId, d.BarCode, d.BarCodeNo, d.UOM, d.Brand, d.ModelNumber, d.Size, d.IsApproved FROM (SELECT x.*, ROW_NUMBER() OVER (ORDER BY x.Id) AS rn FROM StockOutDetailsTD x
   WHERE x.PackSizeId = ID AND x.IsActive = 1 AND (StartDate IS NULL OR YEAR(StartDate) < 1000 OR x.CreatedAt >= StartDate)
     AND (EndDate IS NULL OR YEAR(EndDate) < 1000 OR x.CreatedAt < DATE_ADD(DATE(EndDate), INTERVAL 1 DAY))) d
   WHERE IFNULL(PageSize, 0) <= 0 OR d.rn BETWEEN (GREATEST(IFNULL(PageNum, 1), 1) - 1) * PageSize + 1 AND GREATEST(IFNULL(PageNum, 1), 1) * PageSize
   ORDER BY d.Id;
END //

CREATE PROCEDURE ListStockOutDetailsTDByHSNMAS(IN ID INT, IN StartDate DATETIME, IN EndDate DATETIME, IN PageNum INT, IN PageSize INT)
BEGIN
  SELECT d.Id, d.RefId, d.ItemId, d.Qty, d.FreeQty, d.POQty, d.PendingQty, d.AuthorizedQty, d.AuthorizedAmount, d.PackSizeId, d.LotNo, d.BatchNo, d.ExpiryDate, d.Rate, d.DiscountPer, d.DiscountAmount, d.PurchaseTax, d.PurchaseTaxAmount, d.SaleTax, d.SaleTaxAmount, d.LendingRate, d.UnitRate, d.UnitMRP, d.CreatedBy, d.CreatedAt, d.ModifiedBy, d.ModifiedAt, d.CancelReason, d.Cancelled, d.HSNId, d.TaxId, d.BillDtlId, d.StockReasonId, d.IsActive, d.StockWoDetailId, d.BarCode, d.BarCodeNo, d.UOM, d.Brand, d.ModelNumber, d.Size, d.IsApproved FROM (SELECT x.*, ROW_NUMBER() OVER (ORDER BY x.Id) AS rn FROM StockOutDetailsTD x
   WHERE x.HSNId = ID AND x.IsActive = 1 AND (StartDate IS NULL OR YEAR(StartDate) < 1000 OR x.CreatedAt >= StartDate)
     AND (EndDate IS NULL OR YEAR(EndDate) < 1000 OR x.CreatedAt < DATE_ADD(DATE(EndDate), INTERVAL 1 DAY))) d
   WHERE IFNULL(PageSize, 0) <= 0 OR d.rn BETWEEN (GREATEST(IFNULL(PageNum, 1), 1) - 1) * PageSize + 1 AND GREATEST(IFNULL(PageNum, 1), 1) * PageSize
   ORDER BY d.Id;
END //

CREATE PROCEDURE ListStockOutDetailsTDByTaxMAS(IN ID INT, IN StartDate DATETIME, IN EndDate DATETIME, IN PageNum INT, IN PageSize INT)
BEGIN
  SELECT d.Id, d.RefId, d.ItemId, d.Qty, d.FreeQty, d.POQty, d.PendingQty, d.AuthorizedQty, d.AuthorizedAmount, d.PackSizeId, d.LotNo, d.BatchNo, d.ExpiryDate, d.Rate, d.DiscountPer, d.DiscountAmount, d.PurchaseTax, d.PurchaseTaxAmount, d.SaleTax, d.SaleTaxAmount, d.LendingRate, d.UnitRate, d.UnitMRP, d.CreatedBy, d.CreatedAt, d.ModifiedBy, d.ModifiedAt, d.CancelReason, d.Cancelled, d.HSNId, d.TaxId, d.BillDtlId, d.StockReasonId, d.IsActive, d.StockWoDetailId, d.BarCode, d.BarCodeNo, d.UOM, d.Brand, d.ModelNumber, d.Size, d.IsApproved FROM (SELECT x.*, ROW_NUMBER() OVER (ORDER BY x.Id) AS rn FROM StockOutDetailsTD x
   WHERE x.TaxId = ID AND x.IsActive = 1 AND (StartDate IS NULL OR YEAR(StartDate) < 1000 OR x.CreatedAt >= StartDate)
     AND (EndDate IS NULL OR YEAR(EndDate) < 1000 OR x.CreatedAt < DATE_ADD(DATE(EndDate), INTERVAL 1 DAY))) d
   WHERE IFNULL(PageSize, 0) <= 0 OR d.rn BETWEEN (GREATEST(IFNULL(PageNum, 1), 1) - 1) * PageSize + 1 AND GREATEST(IFNULL(PageNum, 1), 1) * PageSize
   ORDER BY d.Id;
END //

CREATE PROCEDURE ListStockOutDetailsTDByStockReasonMAS(IN ID INT, IN StartDate DATETIME, IN EndDate DATETIME, IN PageNum INT, IN PageSize INT)
BEGIN
  SELECT d.Id, d.RefId, d.ItemId, d.Qty, d.FreeQty, d.POQty, d.PendingQty, d.AuthorizedQty, d.AuthorizedAmount, d.PackSizeId, d.LotNo, d.BatchNo, d.ExpiryDate, d.Rate, d.DiscountPer, d.DiscountAmount, d.PurchaseTax, d.PurchaseTaxAmount, d.SaleTax, d.SaleTaxAmount, d.LendingRate, d.UnitRate, d.UnitMRP, d.CreatedBy, d.CreatedAt, d.ModifiedBy, d.ModifiedAt, d.CancelReason, d.Cancelled, d.HSNId, d.TaxId, d.BillDtlId, d.StockReasonId, d.IsActive, d.StockWoDetailId, d.BarCode, d.BarCodeNo, d.UOM, d.Brand, d.ModelNumber, d.Size, d.IsApproved FROM (SELECT x.*, ROW_NUMBER() OVER (ORDER BY x.Id) AS rn FROM StockOutDetailsTD x
   WHERE x.StockReasonId = ID AND x.IsActive = 1 AND (StartDate IS NULL OR YEAR(StartDate) < 1000 OR x.CreatedAt >= StartDate)
     AND (EndDate IS NULL OR YEAR(EndDate) < 1000 OR x.CreatedAt < DATE_ADD(DATE(EndDate), INTERVAL 1 DAY))) d
   WHERE IFNULL(PageSize, 0) <= 0 OR d.rn BETWEEN (GREATEST(IFNULL(PageNum, 1), 1) - 1) * PageSize + 1 AND GREATEST(IFNULL(PageNum, 1), 1) * PageSize
   ORDER BY d.Id;
END //

CREATE PROCEDURE DELETEStockOutDetailsTDByID(IN Id INT)
BEGIN
  UPDATE StockOutDetailsTD d SET d.IsActive = 0, d.ModifiedAt = NOW() WHERE d.Id = Id AND d.IsActive = 1;
  SELECT ROW_COUNT();
END //

-- Removes the lines of a stock out (Id = the stock out's Id), as before its lines are saved again.
CREATE PROCEDURE DELETEStockOutDetailsTDByIDCustom(IN Id INT)
BEGIN
  DELETE FROM StockOutDetailsTD WHERE StockOutDetailsTD.RefId = Id;
  SELECT ROW_COUNT();
END //

CREATE PROCEDURE CREATEStockOutSubDetailsTD(IN Id INT, IN MasterId INT, IN DetailId INT, IN SubMasterId INT, IN Percentage DECIMAL(18,2), IN Amount DECIMAL(18,2), IN Type VARCHAR(500), IN CreatedBy INT, IN CreatedAt DATETIME, IN ModifiedBy INT, IN ModifiedAt DATETIME, IN IsActive BIT(1))
BEGIN
  INSERT INTO StockOutSubDetailsTD (MasterId, DetailId, SubMasterId, Percentage, Amount, Type, CreatedBy, CreatedAt, ModifiedBy, ModifiedAt, IsActive)
  VALUES (IFNULL(MasterId, 0), IFNULL(DetailId, 0), IFNULL(SubMasterId, 0), IFNULL(Percentage, 0), IFNULL(Amount, 0), Type, IFNULL(CreatedBy, 0), NOW(), IFNULL(ModifiedBy, 0), NOW(), IFNULL(IsActive, 0));
  SELECT LAST_INSERT_ID();
END //

CREATE PROCEDURE UPDATEStockOutSubDetailsTD(IN Id INT, IN MasterId INT, IN DetailId INT, IN SubMasterId INT, IN Percentage DECIMAL(18,2), IN Amount DECIMAL(18,2), IN Type VARCHAR(500), IN CreatedBy INT, IN CreatedAt DATETIME, IN ModifiedBy INT, IN ModifiedAt DATETIME, IN IsActive BIT(1))
BEGIN
  UPDATE StockOutSubDetailsTD t
     SET t.MasterId = IFNULL(MasterId, t.MasterId),
         t.DetailId = IFNULL(DetailId, t.DetailId),
         t.SubMasterId = IFNULL(SubMasterId, t.SubMasterId),
         t.Percentage = IFNULL(Percentage, t.Percentage),
         t.Amount = IFNULL(Amount, t.Amount),
         t.Type = Type,
         t.ModifiedBy = IFNULL(ModifiedBy, t.ModifiedBy),
         t.ModifiedAt = NOW(),
         t.IsActive = IFNULL(IsActive, t.IsActive)
   WHERE t.Id = Id;
  SELECT ROW_COUNT();
END //

CREATE PROCEDURE GETStockOutSubDetailsTDByID(IN Id INT)
BEGIN
  SELECT t.Id, t.MasterId, t.DetailId, t.SubMasterId, t.Percentage, t.Amount, t.Type, t.CreatedBy, t.CreatedAt, t.ModifiedBy, t.ModifiedAt, t.IsActive FROM StockOutSubDetailsTD t WHERE t.Id = Id AND t.IsActive = 1;
END //

CREATE PROCEDURE ListStockOutSubDetailsTD()
BEGIN
  SELECT t.Id, t.MasterId, t.DetailId, t.SubMasterId, t.Percentage, t.Amount, t.Type, t.CreatedBy, t.CreatedAt, t.ModifiedBy, t.ModifiedAt, t.IsActive FROM StockOutSubDetailsTD t WHERE t.IsActive = 1 ORDER BY t.Id;
END //

CREATE PROCEDURE ListStockOutSubDetailsTDByStockOutMasterTM(IN ID INT, IN StartDate DATETIME, IN EndDate DATETIME, IN PageNum INT, IN PageSize INT)
BEGIN
  SELECT t.Id, t.MasterId, t.DetailId, t.SubMasterId, t.Percentage, t.Amount, t.Type, t.CreatedBy, t.CreatedAt, t.ModifiedBy, t.ModifiedAt, t.IsActive FROM (SELECT x.*, ROW_NUMBER() OVER (ORDER BY x.Id) AS rn FROM StockOutSubDetailsTD x
   WHERE x.MasterId = ID AND x.IsActive = 1 AND (StartDate IS NULL OR YEAR(StartDate) < 1000 OR x.CreatedAt >= StartDate)
     AND (EndDate IS NULL OR YEAR(EndDate) < 1000 OR x.CreatedAt < DATE_ADD(DATE(EndDate), INTERVAL 1 DAY))) t
   WHERE IFNULL(PageSize, 0) <= 0 OR t.rn BETWEEN (GREATEST(IFNULL(PageNum, 1), 1) - 1) * PageSize + 1 AND GREATEST(IFNULL(PageNum, 1), 1) * PageSize
   ORDER BY t.Id;
END //

CREATE PROCEDURE ListStockOutSubDetailsTDByStockOutDetailsTD(IN ID INT, IN StartDate DATETIME, IN EndDate DATETIME, IN PageNum INT, IN PageSize INT)
BEGIN
  SELECT t.Id, t.MasterId, t.DetailId, t.SubMasterId, t.Percentage, t.Amount, t.Type, t.CreatedBy, t.CreatedAt, t.ModifiedBy, t.ModifiedAt, t.IsActive FROM (SELECT x.*, ROW_NUMBER() OVER (ORDER BY x.Id) AS rn FROM StockOutSubDetailsTD x
   WHERE x.DetailId = ID AND x.IsActive = 1 AND (StartDate IS NULL OR YEAR(StartDate) < 1000 OR x.CreatedAt >= StartDate)
     AND (EndDate IS NULL OR YEAR(EndDate) < 1000 OR x.CreatedAt < DATE_ADD(DATE(EndDate), INTERVAL 1 DAY))) t
   WHERE IFNULL(PageSize, 0) <= 0 OR t.rn BETWEEN (GREATEST(IFNULL(PageNum, 1), 1) - 1) * PageSize + 1 AND GREATEST(IFNULL(PageNum, 1), 1) * PageSize
   ORDER BY t.Id;
END //

CREATE PROCEDURE ListStockOutSubDetailsTDBySubTaxMasterMAS(IN ID INT, IN StartDate DATETIME, IN EndDate DATETIME, IN PageNum INT, IN PageSize INT)
BEGIN
  SELECT t.Id, t.MasterId, t.DetailId, t.SubMasterId, t.Percentage, t.Amount, t.Type, t.CreatedBy, t.CreatedAt, t.ModifiedBy, t.ModifiedAt, t.IsActive FROM (SELECT x.*, ROW_NUMBER() OVER (ORDER BY x.Id) AS rn FROM StockOutSubDetailsTD x
   WHERE x.SubMasterId = ID AND x.IsActive = 1 AND (StartDate IS NULL OR YEAR(StartDate) < 1000 OR x.CreatedAt >= StartDate)
     AND (EndDate IS NULL OR YEAR(EndDate) < 1000 OR x.CreatedAt < DATE_ADD(DATE(EndDate), INTERVAL 1 DAY))) t
   WHERE IFNULL(PageSize, 0) <= 0 OR t.rn BETWEEN (GREATEST(IFNULL(PageNum, 1), 1) - 1) * PageSize + 1 AND GREATEST(IFNULL(PageNum, 1), 1) * PageSize
   ORDER BY t.Id;
END //

CREATE PROCEDURE DELETEStockOutSubDetailsTDByID(IN Id INT)
BEGIN
  UPDATE StockOutSubDetailsTD t SET t.IsActive = 0, t.ModifiedAt = NOW() WHERE t.Id = Id AND t.IsActive = 1;
  SELECT ROW_COUNT();
END //
DELIMITER ;
