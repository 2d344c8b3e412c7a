-- Stock in: the master of a receipt into a store (GRN, transfer in, return in...), its item lines and the tax lines of each item line.
-- What a store holds of an item = its active stock-in lines (Qty + FreeQty) less its active stock-out lines (Qty).
CREATE TABLE StockInMasterTM (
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
  InwardNo VARCHAR(500) NULL,
  InwardDate DATETIME NOT NULL DEFAULT '0001-01-01',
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
  TotalTransportCharges DECIMAL(18,2) NOT NULL DEFAULT 0,
  TotalServiceCharges DECIMAL(18,2) NOT NULL DEFAULT 0,
  TotalOtherCharges DECIMAL(18,2) NOT NULL DEFAULT 0,
  NetAmount DECIMAL(18,2) NOT NULL DEFAULT 0,
  IsActive BIT(1) NOT NULL DEFAULT 1,
  EntityId INT NOT NULL DEFAULT 0,
  TotalQty INT NOT NULL DEFAULT 0,
  IsApproved INT NOT NULL DEFAULT 0
);

CREATE TABLE StockInDetailsTD (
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
  OtherCharges DECIMAL(18,2) NOT NULL DEFAULT 0,
  ServiceCharges DECIMAL(18,2) NOT NULL DEFAULT 0,
  TransportCharges DECIMAL(18,2) NOT NULL DEFAULT 0,
  TotalValue DECIMAL(18,2) NOT NULL DEFAULT 0,
  IsActive BIT(1) NOT NULL DEFAULT 1,
  RefBarCodeNo INT NOT NULL DEFAULT 0,
  ActualQty INT NOT NULL DEFAULT 0,
  Brand INT NOT NULL DEFAULT 0,
  ModelNumber INT NOT NULL DEFAULT 0,
  Size INT NOT NULL DEFAULT 0,
  IsApproved INT NOT NULL DEFAULT 0
);

CREATE TABLE StockInSubDetailsTD (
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
CREATE PROCEDURE CREATEStockInMasterTM(IN Id INT, IN DocType VARCHAR(500), IN DocNo VARCHAR(500), IN DocDate DATETIME, IN StoreId INT, IN FromStore INT, IN ToStore INT, IN SupplierId INT, IN DcNo VARCHAR(500), IN DcDate DATETIME, IN InvoiceNo VARCHAR(500), IN InvoiceDate DATETIME, IN InwardNo VARCHAR(500), IN InwardDate DATETIME, IN Type VARCHAR(500), IN Status VARCHAR(500), IN AuthorizedStatus BIT(1), IN CancelReason VARCHAR(500), IN Cancelled BIT(1), IN RefId INT, IN RefNo VARCHAR(500), IN CreatedBy INT, IN CreatedAt DATETIME, IN ModifiedBy INT, IN ModifiedAt DATETIME, IN Remarks VARCHAR(500), IN SubDetailsAmount DECIMAL(18,2), IN TaxAmount DECIMAL(18,2), IN DiscountAmount DECIMAL(18,2), IN Amount DECIMAL(18,2), IN ClosedReason VARCHAR(500), IN Closed BIT(1), IN Subject VARCHAR(500), IN HospitalId INT, IN BranchId INT, IN GrnPaymentType VARCHAR(500), IN CrNoteAmt DECIMAL(18,2), IN DueAmount DECIMAL(18,2), IN PatientId INT, IN VisitId INT, IN TempPatientId INT, IN TotalTransportCharges DECIMAL(18,2), IN TotalServiceCharges DECIMAL(18,2), IN TotalOtherCharges DECIMAL(18,2), IN NetAmount DECIMAL(18,2), IN IsActive BIT(1), IN EntityId INT, IN TotalQty INT, IN IsApproved INT)
BEGIN
  INSERT INTO StockInMasterTM (DocType, DocNo, DocDate, StoreId, FromStore, ToStore, SupplierId, DcNo, DcDate, InvoiceNo, InvoiceDate, InwardNo, InwardDate, Type, Status, AuthorizedStatus, CancelReason, Cancelled, RefId, RefNo, CreatedBy, CreatedAt, ModifiedBy, ModifiedAt, Remarks, SubDetailsAmount, TaxAmount, DiscountAmount, Amount, ClosedReason, Closed, Subject, HospitalId, BranchId, GrnPaymentType, CrNoteAmt, DueAmount, PatientId, VisitId, TempPatientId, TotalTransportCharges, TotalServiceCharges, TotalOtherCharges, NetAmount, IsActive, EntityId, TotalQty, IsApproved)
  VALUES (DocType, DocNo, IFNULL(DocDate, '0001-01-01'), IFNULL(StoreId, 0), IFNULL(FromStore, 0), IFNULL(ToStore, 0), IFNULL(SupplierId, 0), DcNo, IFNULL(DcDate, '0001-01-01'), InvoiceNo, IFNULL(InvoiceDate, '0001-01-01'), InwardNo, IFNULL(InwardDate, '0001-01-01'), Type, Status, IFNULL(AuthorizedStatus, 0), CancelReason, IFNULL(Cancelled, 0), IFNULL(RefId, 0), RefNo, IFNULL(CreatedBy, 0), NOW(), IFNULL(ModifiedBy, 0), NOW(), Remarks, IFNULL(SubDetailsAmount, 0), IFNULL(TaxAmount, 0), IFNULL(DiscountAmount, 0), IFNULL(Amount, 0), ClosedReason, IFNULL(Closed, 0), Subject, IFNULL(HospitalId, 0), IFNULL(BranchId, 0), GrnPaymentType, IFNULL(CrNoteAmt, 0), IFNULL(DueAmount, 0), IFNULL(PatientId, 0), IFNULL(VisitId, 0), IFNULL(TempPatientId, 0), IFNULL(TotalTransportCharges, 0), IFNULL(TotalServiceCharges, 0), IFNULL(TotalOtherCharges, 0), IFNULL(NetAmount, 0), IFNULL(IsActive, 0), IFNULL(EntityId, 0), IFNULL(TotalQty, 0), IFNULL(IsApproved, 0));
  SELECT LAST_INSERT_ID();
END //

CREATE PROCEDURE UPDATEStockInMasterTM(IN Id INT, IN DocType VARCHAR(500), IN DocNo VARCHAR(500), IN DocDate DATETIME, IN StoreId INT, IN FromStore INT, IN ToStore INT, IN SupplierId INT, IN DcNo VARCHAR(500), IN DcDate DATETIME, IN InvoiceNo VARCHAR(500), IN InvoiceDate DATETIME, IN InwardNo VARCHAR(500), IN InwardDate DATETIME, IN Type VARCHAR(500), IN Status VARCHAR(500), IN AuthorizedStatus BIT(1), IN CancelReason VARCHAR(500), IN Cancelled BIT(1), IN RefId INT, IN RefNo VARCHAR(500), IN CreatedBy INT, IN CreatedAt DATETIME, IN ModifiedBy INT, IN ModifiedAt DATETIME, IN Remarks VARCHAR(500), IN SubDetailsAmount DECIMAL(18,2), IN TaxAmount DECIMAL(18,2), IN DiscountAmount DECIMAL(18,2), IN Amount DECIMAL(18,2), IN ClosedReason VARCHAR(500), IN Closed BIT(1), IN Subject VARCHAR(500), IN HospitalId INT, IN BranchId INT, IN GrnPaymentType VARCHAR(500), IN CrNoteAmt DECIMAL(18,2), IN DueAmount DECIMAL(18,2), IN PatientId INT, IN VisitId INT, IN TempPatientId INT, IN TotalTransportCharges DECIMAL(18,2), IN TotalServiceCharges DECIMAL(18,2), IN TotalOtherCharges DECIMAL(18,2), IN NetAmount DECIMAL(18,2), IN IsActive BIT(1), IN TotalQty INT)
BEGIN
  UPDATE StockInMasterTM s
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
         s.InwardNo = InwardNo,
         s.InwardDate = IFNULL(InwardDate, s.InwardDate),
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
         s.TotalTransportCharges = IFNULL(TotalTransportCharges, s.TotalTransportCharges),
         s.TotalServiceCharges = IFNULL(TotalServiceCharges, s.TotalServiceCharges),
         s.TotalOtherCharges = IFNULL(TotalOtherCharges, s.TotalOtherCharges),
         s.NetAmount = IFNULL(NetAmount, s.NetAmount),
         s.IsActive = IFNULL(IsActive, s.IsActive),
         s.TotalQty = IFNULL(TotalQty, s.TotalQty)
   WHERE s.Id = Id;
  SELECT ROW_COUNT();
END //

CREATE PROCEDURE GETStockInMasterTMByID(IN Id INT)
BEGIN
  SELECT s.Id, s.DocType, s.DocNo, s.DocDate, s.StoreId, s.FromStore, s.ToStore, s.SupplierId, s.DcNo, s.DcDate, s.InvoiceNo, s.InvoiceDate, s.InwardNo, s.InwardDate, s.Type, s.Status, s.AuthorizedStatus, s.CancelReason, s.Cancelled, s.RefId, s.RefNo, s.CreatedBy, s.CreatedAt, s.ModifiedBy, s.ModifiedAt, s.Remarks, s.SubDetailsAmount, s.TaxAmount, s.DiscountAmount, s.Amount, s.ClosedReason, s.Closed, s.Subject, s.HospitalId, s.BranchId, s.GrnPaymentType, s.CrNoteAmt, s.DueAmount, s.PatientId, s.VisitId, s.TempPatientId, s.TotalTransportCharges, s.TotalServiceCharges, s.TotalOtherCharges, s.NetAmount, s.IsActive, s.EntityId, s.TotalQty, s.IsApproved FROM StockInMasterTM s WHERE s.Id = Id AND s.IsActive = 1;
END //

-- The value of the list column a client filters on (DocNo, RefNo, InvoiceNo, DcNo, Status, Type, Remarks, SupplierName, FromStoreName, ToStoreName).
CREATE FUNCTION StockListPick(ColumnName VARCHAR(100), DocNo VARCHAR(500), RefNo VARCHAR(500), InvoiceNo VARCHAR(500), DcNo VARCHAR(500), Status VARCHAR(500),
  Type VARCHAR(500), Remarks VARCHAR(1000), SupplierName VARCHAR(500), FromStoreName VARCHAR(500), ToStoreName VARCHAR(500)) RETURNS VARCHAR(1000) DETERMINISTIC
BEGIN
  RETURN CASE ColumnName WHEN 'DocNo' THEN DocNo WHEN 'RefNo' THEN RefNo WHEN 'InvoiceNo' THEN InvoiceNo WHEN 'DcNo' THEN DcNo
    WHEN 'Status' THEN Status WHEN 'Type' THEN Type WHEN 'Remarks' THEN Remarks WHEN 'SupplierName' THEN SupplierName
    WHEN 'FromStoreName' THEN FromStoreName WHEN 'ToStoreName' THEN ToStoreName END;
END //

-- What a store holds of an item now.
CREATE FUNCTION StockInHandOf(pStoreId INT, pItemId INT) RETURNS INT READS SQL DATA
BEGIN
  RETURN IFNULL((SELECT SUM(d.Qty + d.FreeQty) FROM StockInDetailsTD d JOIN StockInMasterTM m ON m.Id = d.RefId
                  WHERE m.StoreId = pStoreId AND d.ItemId = pItemId AND d.IsActive = 1 AND m.IsActive = 1), 0)
       - IFNULL((SELECT SUM(d.Qty) FROM StockOutDetailsTD d JOIN StockOutMasterTM m ON m.Id = d.RefId
                  WHERE m.StoreId = pStoreId AND d.ItemId = pItemId AND d.IsActive = 1 AND m.IsActive = 1), 0);
END //

-- The paged list: DocDate within startDate..endDate (either may be empty), DocType one of a comma list, up to four column filters (contains).
CREATE PROCEDURE ListStockInMasterTM(IN startDate VARCHAR(30), IN endDate VARCHAR(30), IN DocType VARCHAR(500), IN pageSize INT, IN pageNum INT,
  IN columnName VARCHAR(100), IN columnValue VARCHAR(500), IN columnName1 VARCHAR(100), IN columnValue1 VARCHAR(500),
  IN columnName2 VARCHAR(100), IN columnValue2 VARCHAR(500), IN columnName3 VARCHAR(100), IN columnValue3 VARCHAR(500), IN Flag INT, IN SearchOption VARCHAR(100))
BEGIN
  SELECT * FROM (
  SELECT s.Id, s.DocType, s.DocNo, s.DocDate, s.StoreId, s.FromStore, s.ToStore, s.SupplierId, s.DcNo, s.DcDate, s.InvoiceNo, s.InvoiceDate, s.InwardNo, s.InwardDate, s.Type, s.Status, s.AuthorizedStatus, s.CancelReason, s.Cancelled, s.RefId, s.RefNo, s.CreatedBy, s.CreatedAt, s.ModifiedBy, s.ModifiedAt, s.Remarks, s.SubDetailsAmount, s.TaxAmount, s.DiscountAmount, s.Amount, s.ClosedReason, s.Closed, s.Subject, s.HospitalId, s.BranchId, s.GrnPaymentType, s.CrNoteAmt, s.DueAmount, s.PatientId, s.VisitId, s.TempPatientId, s.TotalTransportCharges, s.TotalServiceCharges, s.TotalOtherCharges, s.NetAmount, s.IsActive, s.EntityId, s.TotalQty, s.IsApproved,
         COUNT(*) OVER () AS rowscount, s.RefId AS StockTransId, sup.Name AS SupplierName,
         (SELECT COUNT(*) FROM StockInDetailsTD d WHERE d.RefId = s.Id AND d.IsActive = 1) AS ItemCout,
         fs.Name AS FromStoreName, ts.Name AS ToStoreName, s.FromStore AS FromStoreId, s.ToStore AS ToStoreId, 0 AS ReturnStatus,
         ROW_NUMBER() OVER (ORDER BY s.DocDate DESC, s.Id DESC) AS RowNumber,
         DATE_FORMAT(s.CreatedAt, '%d-%m-%Y %H:%i') AS CreatedAtHR, DATE_FORMAT(s.DocDate, '%d-%m-%Y') AS DocDateHR
    FROM StockInMasterTM s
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

CREATE PROCEDURE ListStockInMasterTMByPIId(IN Id INT)
BEGIN
  SELECT s.Id, s.DocType, s.DocNo, s.DocDate, s.StoreId, s.FromStore, s.ToStore, s.SupplierId, s.DcNo, s.DcDate, s.InvoiceNo, s.InvoiceDate, s.InwardNo, s.InwardDate, s.Type, s.Status, s.AuthorizedStatus, s.CancelReason, s.Cancelled, s.RefId, s.RefNo, s.CreatedBy, s.CreatedAt, s.ModifiedBy, s.ModifiedAt, s.Remarks, s.SubDetailsAmount, s.TaxAmount, s.DiscountAmount, s.Amount, s.ClosedReason, s.Closed, s.Subject, s.HospitalId, s.BranchId, s.GrnPaymentType, s.CrNoteAmt, s.DueAmount, s.PatientId, s.VisitId, s.TempPatientId, s.TotalTransportCharges, s.TotalServiceCharges, s.TotalOtherCharges, s.NetAmount, s.IsActive, s.EntityId, s.TotalQty, s.IsApproved,
         COUNT(*) OVER () AS rowscount, s.RefId AS StockTransId, sup.Name AS SupplierName,
         (SELECT COUNT(*) FROM StockInDetailsTD d WHERE d.RefId = s.Id AND d.IsActive = 1) AS ItemCout,
         fs.Name AS FromStoreName, ts.Name AS ToStoreName, s.FromStore AS FromStoreId, s.ToStore AS ToStoreId, 0 AS ReturnStatus,
         ROW_NUMBER() OVER (ORDER BY s.DocDate DESC, s.Id DESC) AS RowNumber,
         DATE_FORMAT(s.CreatedAt, '%d-%m-%Y %H:%i') AS CreatedAtHR, DATE_FORMAT(s.DocDate, '%d-%m-%Y') AS DocDateHR
    FROM StockInMasterTM s
    LEFT JOIN SupplierMAS sup ON sup.Id = s.SupplierId
    LEFT JOIN StoreMAS fs ON fs.Id = s.FromStore
    LEFT JOIN StoreMAS ts ON ts.Id = s.ToStore
   WHERE s.RefId = Id AND s.IsActive = 1
   ORDER BY s.Id;
END //

CREATE PROCEDURE ListStockInTransTMCustom()
BEGIN
  SELECT s.Id, s.DocType, s.DocNo, s.DocDate, s.StoreId, s.FromStore, s.ToStore, s.SupplierId, s.DcNo, s.DcDate, s.InvoiceNo, s.InvoiceDate, s.InwardNo, s.InwardDate, s.Type, s.Status, s.AuthorizedStatus, s.CancelReason, s.Cancelled, s.RefId, s.RefNo, s.CreatedBy, s.CreatedAt, s.ModifiedBy, s.ModifiedAt, s.Remarks, s.SubDetailsAmount, s.TaxAmount, s.DiscountAmount, s.Amount, s.ClosedReason, s.Closed, s.Subject, s.HospitalId, s.BranchId, s.GrnPaymentType, s.CrNoteAmt, s.DueAmount, s.PatientId, s.VisitId, s.TempPatientId, s.TotalTransportCharges, s.TotalServiceCharges, s.TotalOtherCharges, s.NetAmount, s.IsActive, s.EntityId, s.TotalQty, s.IsApproved FROM StockInMasterTM s ORDER BY s.Id;
END //

CREATE PROCEDURE ListByStockInCode(IN Code VARCHAR(100), IN DocType VARCHAR(500), IN StoreId INT)
BEGIN
  SELECT s.Id, s.DocType, s.DocNo, s.DocDate, s.StoreId, s.FromStore, s.ToStore, s.SupplierId, s.DcNo, s.DcDate, s.InvoiceNo, s.InvoiceDate, s.InwardNo, s.InwardDate, s.Type, s.Status, s.AuthorizedStatus, s.CancelReason, s.Cancelled, s.RefId, s.RefNo, s.CreatedBy, s.CreatedAt, s.ModifiedBy, s.ModifiedAt, s.Remarks, s.SubDetailsAmount, s.TaxAmount, s.DiscountAmount, s.Amount, s.ClosedReason, s.Closed, s.Subject, s.HospitalId, s.BranchId, s.GrnPaymentType, s.CrNoteAmt, s.DueAmount, s.PatientId, s.VisitId, s.TempPatientId, s.TotalTransportCharges, s.TotalServiceCharges, s.TotalOtherCharges, s.NetAmount, s.IsActive, s.EntityId, s.TotalQty, s.IsApproved FROM StockInMasterTM s
   WHERE s.IsActive = 1 AND s.DocNo LIKE CONCAT(IFNULL(Code, ''), '%')
     AND (IFNULL(DocType, '') = '' OR FIND_IN_SET(s.DocType, REPLACE(DocType, ' ', '')) > 0)
     AND (IFNULL(StoreId, 0) = 0 OR s.StoreId = StoreId)
   ORDER BY s.Id;
END //

CREATE PROCEDURE DELETEStockInMasterTMByID(IN Id INT)
BEGIN
  UPDATE StockInMasterTM s SET s.IsActive = 0, s.ModifiedAt = NOW() WHERE s.Id = Id AND s.IsActive = 1;
  SELECT ROW_COUNT();
END //

CREATE PROCEDURE StockInStatusChanged(IN Id INT, IN Status VARCHAR(500))
BEGIN
  UPDATE StockInMasterTM s SET s.Status = Status, s.ModifiedAt = NOW() WHERE s.Id = Id;
  SELECT ROW_COUNT();
END //

-- The approval service's answer for a stock in (EntityTransactionId = the stock in's Id): IsApproved 1 approved, 2 rejected, 0 pending.
CREATE PROCEDURE UpdateApprovalStatusStockInMasterTM(IN EntityTransactionId INT, IN IsApproved INT)
BEGIN
  UPDATE StockInMasterTM s SET s.IsApproved = IsApproved, s.ModifiedAt = NOW() WHERE s.Id = EntityTransactionId;
  SELECT ROW_COUNT();
END //

CREATE PROCEDURE UpdateApprovalStatusStockInDetailsTD(IN EntityTransactionId INT, IN IsApproved INT)
BEGIN
  UPDATE StockInDetailsTD d SET d.IsApproved = IsApproved, d.ModifiedAt = NOW() WHERE d.RefId = EntityTransactionId AND d.IsActive = 1;
  SELECT ROW_COUNT();
END //

-- A stock in with its item lines, one row a line, with the item's, HSN's, supplier's and units' names.
CREATE PROCEDURE GetStockInMasterTMByIdCustom(IN Id INT)
BEGIN
  SELECT s.Id, s.DocType, s.DocNo, s.DocDate, s.StoreId, s.FromStore, s.ToStore, s.SupplierId, s.DcNo, s.DcDate, s.InvoiceNo, s.InvoiceDate,
         s.InwardNo, s.InwardDate, s.Type, s.Status, s.AuthorizedStatus, s.CancelReason, s.Cancelled, s.RefId AS RefIdByMas, s.RefNo AS RefMASNo,
         s.CreatedBy, s.CreatedAt, s.ModifiedBy, s.ModifiedAt, s.Remarks, s.SubDetailsAmount, s.TaxAmount AS taxamount,
         s.DiscountAmount AS totaldiscountamount, s.Amount AS grossamount, s.TotalTransportCharges AS totaltransportcharges,
         s.TotalServiceCharges AS totalservicecharges, s.TotalOtherCharges AS totalothercharges, s.NetAmount AS netamount,
         s.ClosedReason, s.Closed, s.Subject, s.HospitalId, s.BranchId, s.GrnPaymentType, s.CrNoteAmt, s.DueAmount, s.PatientId, s.VisitId,
         s.TempPatientId, s.IsActive, d.RefId, d.ItemId, i.Name AS Itemname1, i.Code AS ItemCode, d.HSNId, h.HSNCode, d.Rate, d.UnitRate,
         d.TotalValue AS Totalvalue, d.PurchaseTax AS PurchasePercentage, d.PurchaseTaxAmount AS Purchasetaxamount, d.Qty AS ItemQuantity,
         d.SaleTax AS SalesPercentage, d.SaleTaxAmount AS Salestaxamount, d.UnitMRP AS MRP, d.Id AS StockDetailsId, d.DiscountPer AS Discount,
         d.DiscountAmount, d.PackSizeId, d.BatchNo, d.TransportCharges AS transportcharges, d.ServiceCharges AS servicecharges,
         d.OtherCharges AS othercharges, 0 AS IssuedQty, sup.Name AS SupplierName, su.Name AS SalesUnitName, pu.Name AS PurchaseUnitName,
         i.SalesPrice, i.ItemGroupId AS CategoryId, i.OrderUnitId AS PurchaseUnit, i.UnitId AS SalesUnit, NULL AS ItemCategory1,
         d.POQty AS RequestedQty, d.Qty AS RecievedQty, 0 AS ReturnsQty, d.RefBarCodeNo AS BarCodeNo, NULL AS BarCode,
         i.ExpiryDtRequired, i.BatchRequired, i.NoMrp, d.ExpiryDate, 0 AS PurchaseType, 0 AS SalesType, 0 AS StateId, s.TotalQty AS totalqty,
         d.POQty AS PoQty, d.SaleTax AS salesTax, d.SaleTaxAmount AS salesTaxValue, d.FreeQty, 0 AS ReturnStatus, d.Brand, d.ModelNumber, d.Size,
         NULL AS BrandName, NULL AS ModelNumberName, NULL AS SizeName, DATE_FORMAT(s.DocDate, '%d-%m-%Y') AS DocDateHR, d.IsApproved
    FROM StockInMasterTM s
    JOIN StockInDetailsTD d ON d.RefId = s.Id AND d.IsActive = 1
    LEFT JOIN ItemMAS i ON i.Id = d.ItemId
    LEFT JOIN HSNMAS h ON h.Id = d.HSNId
    LEFT JOIN SupplierMAS sup ON sup.Id = s.SupplierId
    LEFT JOIN UnitMAS su ON su.Id = i.UnitId
    LEFT JOIN UnitMAS pu ON pu.Id = i.OrderUnitId
   WHERE s.Id = Id AND s.IsActive = 1
   ORDER BY d.Id;
END //

CREATE PROCEDURE CREATEStockInDetailsTD(IN Id INT, IN RefId INT, IN ItemId INT, IN Qty INT, IN FreeQty INT, IN POQty INT, IN PendingQty INT, IN AuthorizedQty INT, IN AuthorizedAmount DECIMAL(18,2), IN PackSizeId INT, IN LotNo INT, IN BatchNo VARCHAR(500), IN ExpiryDate DATETIME, IN Rate DECIMAL(18,2), IN DiscountPer DECIMAL(18,2), IN DiscountAmount DECIMAL(18,2), IN PurchaseTax DECIMAL(18,2), IN PurchaseTaxAmount DECIMAL(18,2), IN SaleTax DECIMAL(18,2), IN SaleTaxAmount DECIMAL(18,2), IN LendingRate DECIMAL(18,2), IN UnitRate DECIMAL(18,2), IN UnitMRP DECIMAL(18,2), IN CreatedBy INT, IN CreatedAt DATETIME, IN ModifiedBy INT, IN ModifiedAt DATETIME, IN CancelReason VARCHAR(500), IN Cancelled BIT(1), IN HSNId INT, IN TaxId INT, IN BillDtlId INT, IN StockReasonId INT, IN OtherCharges DECIMAL(18,2), IN ServiceCharges DECIMAL(18,2), IN TransportCharges DECIMAL(18,2), IN TotalValue DECIMAL(18,2), IN IsActive BIT(1), IN RefBarCodeNo INT, IN ActualQty INT, IN Brand INT, IN ModelNumber INT, IN Size INT, IN IsApproved INT)
BEGIN
  INSERT INTO StockInDetailsTD (RefId, ItemId, Qty, FreeQty, POQty, PendingQty, AuthorizedQty, AuthorizedAmount, PackSizeId, LotNo, BatchNo, ExpiryDate, Rate, DiscountPer, DiscountAmount, PurchaseTax, PurchaseTaxAmount, SaleTax, SaleTaxAmount, LendingRate, UnitRate, UnitMRP, CreatedBy, CreatedAt, ModifiedBy, ModifiedAt, CancelReason, Cancelled, HSNId, TaxId, BillDtlId, StockReasonId, OtherCharges, ServiceCharges, TransportCharges, TotalValue, IsActive, RefBarCodeNo, ActualQty, Brand, ModelNumber, Size, IsApproved)
  VALUES (IFNULL(RefId, 0), IFNULL(ItemId, 0), IFNULL(Qty, 0), IFNULL(FreeQty, 0), IFNULL(POQty, 0), IFNULL(PendingQty, 0), IFNULL(AuthorizedQty, 0), IFNULL(AuthorizedAmount, 0), IFNULL(PackSizeId, 0), IFNULL(LotNo, 0), BatchNo, IFNULL(ExpiryDate, '0001-01-01'), IFNULL(Rate, 0), IFNULL(DiscountPer, 0), IFNULL(DiscountAmount, 0), IFNULL(PurchaseTax, 0), IFNULL(PurchaseTaxAmount, 0), IFNULL(SaleTax, 0), IFNULL(SaleTaxAmount, 0), IFNULL(LendingRate, 0), IFNULL(UnitRate, 0), IFNULL(UnitMRP, 0), IFNULL(CreatedBy, 0), NOW(), IFNULL(ModifiedBy, 0), NOW(), CancelReason, IFNULL(Cancelled, 0), IFNULL(HSNId, 0), IFNULL(TaxId, 0), IFNULL(BillDtlId, 0), IFNULL(StockReasonId, 0), IFNULL(OtherCharges, 0), IFNULL(ServiceCharges, 0), IFNULL(TransportCharges, 0), IFNULL(TotalValue, 0), IFNULL(IsActive, 0), IFNULL(RefBarCodeNo, 0), IFNULL(ActualQty, 0), IFNULL(Brand, 0), IFNULL(ModelNumber, 0), IFNULL(Size, 0), IFNULL(IsApproved, 0));
  SELECT LAST_INSERT_ID();
END //

CREATE PROCEDURE UPDATEStockInDetailsTD(IN Id INT, IN RefId INT, IN ItemId INT, IN Qty INT, IN FreeQty INT, IN POQty INT, IN PendingQty INT, IN AuthorizedQty INT, IN AuthorizedAmount DECIMAL(18,2), IN PackSizeId INT, IN LotNo INT, IN BatchNo VARCHAR(500), IN ExpiryDate DATETIME, IN Rate DECIMAL(18,2), IN DiscountPer DECIMAL(18,2), IN DiscountAmount DECIMAL(18,2), IN PurchaseTax DECIMAL(18,2), IN PurchaseTaxAmount DECIMAL(18,2), IN SaleTax DECIMAL(18,2), IN SaleTaxAmount DECIMAL(18,2), IN LendingRate DECIMAL(18,2), IN UnitRate DECIMAL(18,2), IN UnitMRP DECIMAL(18,2), IN CreatedBy INT, IN CreatedAt DATETIME, IN ModifiedBy INT, IN ModifiedAt DATETIME, IN CancelReason VARCHAR(500), IN Cancelled BIT(1), IN HSNId INT, IN TaxId INT, IN BillDtlId INT, IN StockReasonId INT, IN TotalValue DECIMAL(18,2), IN OtherCharges DECIMAL(18,2), IN ServiceCharges DECIMAL(18,2), IN TransportCharges DECIMAL(18,2), IN IsActive BIT(1), IN Brand INT, IN ModelNumber INT, IN Size INT)
BEGIN
  UPDATE StockInDetailsTD d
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
         d.OtherCharges = IFNULL(OtherCharges, d.OtherCharges),
         d.ServiceCharges = IFNULL(ServiceCharges, d.ServiceCharges),
         d.TransportCharges = IFNULL(TransportCharges, d.TransportCharges),
         d.TotalValue = IFNULL(TotalValue, d.TotalValue),
         d.IsActive = IFNULL(IsActive, d.IsActive),
         d.Brand = IFNULL(Brand, d.Brand),
         d.ModelNumber = IFNULL(ModelNumber, d.ModelNumber),
         d.Size = IFNULL(Size, d.Size)
   WHERE d.Id = Id;
  SELECT ROW_COUNT();
END //

CREATE PROCEDURE GETStockInDetailsTDByID(IN Id INT)
BEGIN
  SELECT d.Id, d.RefId, d.ItemId, d.Qty, d.FreeQty, d.POQty, d.PendingQty, d.AuthorizedQty, d.AuthorizedAmount, d.PackSizeId, d.LotNo, d.BatchNo, d.ExpiryDate, d.Rate, d.DiscountPer, d.DiscountAmount, d.PurchaseTax, d.PurchaseTaxAmount, d.SaleTax, d.SaleTaxAmount, d.LendingRate, d.UnitRate, d.UnitMRP, d.CreatedBy, d.CreatedAt, d.ModifiedBy, d.ModifiedAt, d.CancelReason, d.Cancelled, d.HSNId, d.TaxId, d.BillDtlId, d.StockReasonId, d.OtherCharges, d.ServiceCharges, d.TransportCharges, d.TotalValue, d.IsActive, d.RefBarCodeNo, d.ActualQty, d.Brand, d.ModelNumber, d.Size, d.IsApproved FROM StockInDetailsTD d WHERE d.Id = Id AND d.IsActive = 1;
END //

CREATE PROCEDURE ListStockInDetailsTD()
BEGIN
  SELECT d.Id, d.RefId, d.ItemId, d.Qty, d.FreeQty, d.POQty, d.PendingQty, d.AuthorizedQty, d.AuthorizedAmount, d.PackSizeId, d.LotNo, d.BatchNo, d.ExpiryDate, d.Rate, d.DiscountPer, d.DiscountAmount, d.PurchaseTax, d.PurchaseTaxAmount, d.SaleTax, d.SaleTaxAmount, d.LendingRate, d.UnitRate, d.UnitMRP, d.CreatedBy, d.CreatedAt, d.ModifiedBy, d.ModifiedAt, d.CancelReason, d.Cancelled, d.HSNId, d.TaxId, d.BillDtlId, d.StockReasonId, d.OtherCharges, d.ServiceCharges, d.TransportCharges, d.TotalValue, d.IsActive, d.RefBarCodeNo, d.ActualQty, d.Brand, d.ModelNumber, d.Size, d.IsApproved FROM StockInDetailsTD d WHERE d.IsActive = 1 ORDER BY d.Id;
END //

CREATE PROCEDURE ListStockInDetailsTDCustom()
BEGIN
  SELECT d.Id, d.RefId, d.ItemId, d.Qty, d.FreeQty, d.POQty, d.PendingQty, d.AuthorizedQty, d.AuthorizedAmount, d.PackSizeId, d.LotNo, d.BatchNo, d.ExpiryDate, d.Rate, d.DiscountPer, d.DiscountAmount, d.PurchaseTax, d.PurchaseTaxAmount, d.SaleTax, d.SaleTaxAmount, d.LendingRate, d.UnitRate, d.UnitMRP, d.CreatedBy, d.CreatedAt, d.ModifiedBy, d.ModifiedAt, d.CancelReason, d.Cancelled, d.HSNId, d.TaxId, d.BillDtlId, d.StockReasonId, d.OtherCharges, d.ServiceCharges, d.TransportCharges, d.TotalValue, d.IsActive, d.RefBarCodeNo, d.ActualQty, d.Brand, d.ModelNumber, d.Size, d.IsApproved FROM StockInDetailsTD d ORDER BY d.Id;
END //

CREATE PROCEDURE ListStockInDetailsTDByStockInMasterTM(IN ID INT)
BEGIN
  SELECT d.Id, d.RefId, d.ItemId, d.Qty, d.FreeQty, d.POQty, d.PendingQty, d.AuthorizedQty, d.AuthorizedAmount, d.PackSizeId, d.LotNo, d.BatchNo, d.ExpiryDate, d.Rate, d.DiscountPer, d.DiscountAmount, d.PurchaseTax, d.PurchaseTaxAmount, d.SaleTax, d.SaleTaxAmount, d.LendingRate, d.UnitRate, d.UnitMRP, d.CreatedBy, d.CreatedAt, d.ModifiedBy, d.ModifiedAt, d.CancelReason, d.Cancelled, d.HSNId, d.TaxId, d.BillDtlId, d.StockReasonId, d.OtherCharges, d.ServiceCharges, d.TransportCharges, d.TotalValue, d.IsActive, d.RefBarCodeNo, d.ActualQty, d.Brand, d.ModelNumber, d.Size, d.IsApproved FROM StockInDetailsTD d WHERE d.RefId = ID AND d.IsActive = 1 ORDER BY d.Id;
END //

CREATE PROCEDURE ListStockInDetailsTDByPackSizeMAS(IN ID INT, IN StartDate DATETIME, IN EndDate DATETIME, IN PageNum INT, IN PageSize INT)
BEGIN
  SELECT d.Id, d.RefId, d.ItemId, d.Qty, d.FreeQty, d.POQty, d.PendingQty, d.AuthorizedQty, d.AuthorizedAmount, d.PackSizeId, d.LotNo, d.BatchNo, d.ExpiryDate, d.Rate, d.DiscountPer, d.DiscountAmount, d.PurchaseTax, d.PurchaseTaxAmount, d.SaleTax, d.SaleTaxAmount, d.LendingRate, d.UnitRate, d.UnitMRP, d.CreatedBy, d.CreatedAt, d.ModifiedBy, d.ModifiedAt, d.CancelReason, d.Cancelled, d.HSNId, d.TaxId, d.BillDtlId, d.StockReasonId, d.OtherCharges, d.ServiceCharges, d.TransportCharges, d.TotalValue, d.IsActive, d.RefBarCodeNo, d.ActualQty, d.Brand, d.ModelNumber, d.Size, d.IsApproved FROM (SELECT x.*, ROW_NUMBER() OVER (ORDER BY x.Id) AS rn FROM StockInDetailsTD x
   WHERE x.PackSizeId = ID AND x.IsActive = 1 AND (StartDate IS NULL OR YEAR(StartDate) < 1000 OR x.CreatedAt >= StartDate)
     AND (EndDate IS NULL OR YEAR(EndDate) < 1000 OR x.CreatedAt < DATE_ADD(DATE(EndDate), INTERVAL 1 DAY))) d
   WHERE IFNULL(PageSize, 0) <= 0 OR d.rn BETWEEN (GREATEST(IFNULL(PageNum, 1), 1) - 1) * PageSize + 1 AND GREATEST(IFNULL(PageNum, 1), 1) * PageSize
   ORDER BY d.Id;
END //

CREATE PROCEDURE ListStockInDetailsTDByHSNMAS(IN ID INT, IN StartDate DATETIME, IN EndDate DATETIME, IN PageNum INT, IN PageSize INT)
BEGIN
  SELECT d.Id, d.RefId, d.ItemId, d.Qty, d.FreeQty, d.POQty, d.PendingQty, d.AuthorizedQty, d.AuthorizedAmount, d.PackSizeId, d.LotNo, d.BatchNo, d.ExpiryDate, d.Rate, d.DiscountPer, d.DiscountAmount, d.PurchaseTax, d.PurchaseTaxAmount, d.SaleTax, d.SaleTaxAmount, d.LendingRate, d.UnitRate, d.UnitMRP, d.CreatedBy, d.CreatedAt, d.ModifiedBy, d.ModifiedAt, d.CancelReason, d.Cancelled, d.HSNId, d.TaxId, d.BillDtlId, d.StockReasonId, d.OtherCharges, d.ServiceCharges, d.TransportCharges, d.TotalValue, d.IsActive, d.RefBarCodeNo, d.ActualQty, d.Brand, d.ModelNumber, d.Size, d.IsApproved FROM (SELECT x.*, ROW_NUMBER() OVER (ORDER BY x.Id) AS rn FROM StockInDetailsTD x
   WHERE x.HSNId = ID AND x.IsActive = 1 AND (StartDate IS NULL OR YEAR(StartDate) < 1000 OR x.CreatedAt >= StartDate)
     AND (EndDate IS NULL OR YEAR(EndDate) < 1000 OR x.CreatedAt < DATE_ADD(DATE(EndDate), INTERVAL 1 DAY))) d
   WHERE IFNULL(PageSize, 0) <= 0 OR d.rn BETWEEN (GREATEST(IFNULL(PageNum, 1), 1) - 1) * PageSize + 1 AND GREATEST(IFNULL(PageNum, 1), 1) * PageSize
   ORDER BY d.Id;
END //

CREATE PROCEDURE ListStockInDetailsTDByTaxMAS(IN ID INT, IN StartDate DATETIME, IN EndDate DATETIME, IN PageNum INT, IN PageSize INT)
BEGIN
  SELECT d.Id, d.RefId, d.ItemId, d.Qty, d.FreeQty, d.POQty, d.PendingQty, d.AuthorizedQty, d.AuthorizedAmount, d.PackSizeId, d.LotNo, d.BatchNo, d.ExpiryDate, d.Rate, d.DiscountPer, d.DiscountAmount, d.PurchaseTax, d.PurchaseTaxAmount, d.SaleTax, d.SaleTaxAmount, d.LendingRate, d.UnitRate, d.UnitMRP, d.CreatedBy, d.CreatedAt, d.ModifiedBy, d.ModifiedAt, d.CancelReason, d.Cancelled, d.HSNId, d.TaxId, d.BillDtlId, d.StockReasonId, d.OtherCharges, d.ServiceCharges, d.TransportCharges, d.TotalValue, d.IsActive, d.RefBarCodeNo, d.ActualQty, d.Brand, d.ModelNumber, d.Size, d.IsApproved FROM (SELECT x.*, ROW_NUMBER() OVER (ORDER BY x.Id) AS rn FROM StockInDetailsTD x
   WHERE x.TaxId = ID AND x.IsActive = 1 AND (StartDate IS NULL OR YEAR(StartDate) < 1000 OR x.CreatedAt >= StartDate)
     AND (EndDate IS NULL OR YEAR(EndDate) < 1000 OR x.CreatedAt < DATE_ADD(DATE(EndDate), INTERVAL 1 DAY))) d
   WHERE IFNULL(PageSize, 0) <= 0 OR d.rn BETWEEN (GREATEST(IFNULL(PageNum, 1), 1) - 1) * PageSize + 1 AND GREATEST(IFNULL(PageNum, 1), 1) * PageSize
   ORDER BY d.Id;
END //

CREATE PROCEDURE ListStockInDetailsTDByStockReasonMAS(IN ID INT, IN StartDate DATETIME, IN EndDate DATETIME, IN PageNum INT, IN PageSize INT)
BEGIN
  SELECT d.Id, d.RefId, d.ItemId, d.Qty, d.FreeQty, d.POQty, d.PendingQty, d.AuthorizedQty, d.AuthorizedAmount, d.PackSizeId, d.LotNo, d.BatchNo, d.ExpiryDate, d.Rate, d.DiscountPer, d.DiscountAmount, d.PurchaseTax, d.PurchaseTaxAmount, d.SaleTax, d.SaleTaxAmount, d.LendingRate, d.UnitRate, d.UnitMRP, d.CreatedBy, d.CreatedAt, d.ModifiedBy, d.ModifiedAt, d.CancelReason, d.Cancelled, d.HSNId, d.TaxId, d.BillDtlId, d.StockReasonId, d.OtherCharges, d.ServiceCharges, d.TransportCharges, d.TotalValue, d.IsActive, d.RefBarCodeNo, d.ActualQty, d.Brand, d.ModelNumber, d.Size, d.IsApproved FROM (SELECT x.*, ROW_NUMBER() OVER (ORDER BY x.Id) AS rn FROM StockInDetailsTD x
   WHERE x.StockReasonId = ID AND x.IsActive = 1 AND (StartDate IS NULL OR YEAR(StartDate) < 1000 OR x.CreatedAt >= StartDate)
     AND (EndDate IS NULL OR YEAR(EndDate) < 1000 OR x.CreatedAt < DATE_ADD(DATE(EndDate), INTERVAL 1 DAY))) d
   WHERE IFNULL(PageSize, 0) <= 0 OR d.rn BETWEEN (GREATEST(IFNULL(PageNum, 1), 1) - 1) * PageSize + 1 AND GREATEST(IFNULL(PageNum, 1), 1) * PageSize
   ORDER BY d.Id;
END //

CREATE PROCEDURE DELETEStockInDetailsTDByID(IN Id INT)
BEGIN
  UPDATE StockInDetailsTD d SET d.IsActive = 0, d.ModifiedAt = NOW() WHERE d.Id = Id AND d.IsActive = 1;
  SELECT ROW_COUNT();
END //

CREATE PROCEDURE CREATEStockInSubDetailsTD(IN Id INT, IN MasterId INT, IN DetailId INT, IN SubMasterId INT, IN Percentage DECIMAL(18,2), IN Amount DECIMAL(18,2), IN Type VARCHAR(500), IN CreatedBy INT, IN CreatedAt DATETIME, IN ModifiedBy INT, IN ModifiedAt DATETIME, IN IsActive BIT(1))
BEGIN
  INSERT INTO StockInSubDetailsTD (MasterId, DetailId, SubMasterId, Percentage, Amount, Type, CreatedBy, CreatedAt, ModifiedBy, ModifiedAt, IsActive)
  VALUES (IFNULL(MasterId, 0), IFNULL(DetailId, 0), IFNULL(SubMasterId, 0), IFNULL(Percentage, 0), IFNULL(Amount, 0), Type, IFNULL(CreatedBy, 0), NOW(), IFNULL(ModifiedBy, 0), NOW(), IFNULL(IsActive, 0));
  SELECT LAST_INSERT_ID();
END //

CREATE PROCEDURE UPDATEStockInSubDetailsTD(IN Id INT, IN MasterId INT, IN DetailId INT, IN SubMasterId INT, IN Percentage DECIMAL(18,2), IN Amount DECIMAL(18,2), IN Type VARCHAR(500), IN CreatedBy INT, IN CreatedAt DATETIME, IN ModifiedBy INT, IN ModifiedAt DATETIME, IN IsActive BIT(1))
BEGIN
  UPDATE StockInSubDetailsTD t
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

CREATE PROCEDURE GETStockInSubDetailsTDByID(IN Id INT)
BEGIN
  SELECT t.Id, t.MasterId, t.DetailId, t.SubMasterId, t.Percentage, t.Amount, t.Type, t.CreatedBy, t.CreatedAt, t.ModifiedBy, t.ModifiedAt, t.IsActive FROM StockInSubDetailsTD t WHERE t.Id = Id AND t.IsActive = 1;
END //

CREATE PROCEDURE ListStockInSubDetailsTD()
BEGIN
  SELECT t.Id, t.MasterId, t.DetailId, t.SubMasterId, t.Percentage, t.Amount, t.Type, t.CreatedBy, t.CreatedAt, t.ModifiedBy, t.ModifiedAt, t.IsActive FROM StockInSubDetailsTD t WHERE t.IsActive = 1 ORDER BY t.Id;
END //

CREATE PROCEDURE ListStockInSubDetailsTDByStockInMasterTM(IN ID INT, IN StartDate DATETIME, IN EndDate DATETIME, IN PageNum INT, IN PageSize INT)
BEGIN
  SELECT t.Id, t.MasterId, t.DetailId, t.SubMasterId, t.Percentage, t.Amount, t.Type, t.CreatedBy, t.CreatedAt, t.ModifiedBy, t.ModifiedAt, t.IsActive FROM (SELECT x.*, ROW_NUMBER() OVER (ORDER BY x.Id) AS rn FROM StockInSubDetailsTD x
   WHERE x.MasterId = ID AND x.IsActive = 1 AND (StartDate IS NULL OR YEAR(StartDate) < 1000 OR x.CreatedAt >= StartDate)
     AND (EndDate IS NULL OR YEAR(EndDate) < 1000 OR x.CreatedAt < DATE_ADD(DATE(EndDate), INTERVAL 1 DAY))) t
   WHERE IFNULL(PageSize, 0) <= 0 OR t.rn BETWEEN (GREATEST(IFNULL(PageNum, 1), 1) - 1) * PageSize + 1 AND GREATEST(IFNULL(PageNum, 1), 1) * PageSize
   ORDER BY t.Id;
END //

CREATE PROCEDURE ListStockInSubDetailsTDByStockInDetailsTD(IN ID INT, IN StartDate DATETIME, IN EndDate DATETIME, IN PageNum INT, IN PageSize INT)
BEGIN
  SELECT t.Id, t.MasterId, t.DetailId, t.SubMasterId, t.Percentage, t.Amount, t.Type, t.CreatedBy, t.CreatedAt, t.ModifiedBy, t.ModifiedAt, t.IsActive FROM (SELECT x.*, ROW_NUMBER() OVER (ORDER BY x.Id) AS rn FROM StockInSubDetailsTD x
   WHERE x.DetailId = ID AND x.IsActive = 1 AND (StartDate IS NULL OR YEAR(StartDate) < 1000 OR x.CreatedAt >= StartDate)
     AND (EndDate IS NULL OR YEAR(EndDate) < 1000 OR x.CreatedAt < DATE_ADD(DATE(EndDate), INTERVAL 1 DAY))) t
   WHERE IFNULL(PageSize, 0) <= 0 OR t.rn BETWEEN (GREATEST(IFNULL(PageNum, 1), 1) - 1) * PageSize + 1 AND GREATEST(IFNULL(PageNum, 1), 1) * PageSize
   ORDER BY t.Id;
END //

CREATE PROCEDURE ListStockInSubDetailsTDBySubTaxMasterMAS(IN ID INT, IN StartDate DATETIME, IN EndDate DATETIME, IN PageNum INT, IN PageSize INT)
BEGIN
  SELECT t.Id, t.MasterId, t.DetailId, t.SubMasterId, t.Percentage, t.Amount, t.Type, t.CreatedBy, t.CreatedAt, t.ModifiedBy, t.ModifiedAt, t.IsActive FROM (SELECT x.*, ROW_NUMBER() OVER (ORDER BY x.Id) AS rn FROM StockInSubDetailsTD x
   WHERE x.SubMasterId = ID AND x.IsActive = 1 AND (StartDate IS NULL OR YEAR(StartDate) < 1000 OR x.CreatedAt >= StartDate)
     AND (EndDate IS NULL OR YEAR(EndDate) < 1000 OR x.CreatedAt < DATE_ADD(DATE(EndDate), INTERVAL 1 DAY))) t
   WHERE IFNULL(PageSize, 0) <= 0 OR t.rn BETWEEN (GREATEST(IFNULL(PageNum, 1), 1) - 1) * PageSize + 1 AND GREATEST(IFNULL(PageNum, 1), 1) * PageSize
   ORDER BY t.Id;
END //

CREATE PROCEDURE DELETEStockInSubDetailsTDByID(IN Id INT)
BEGIN
  UPDATE StockInSubDetailsTD t SET t.IsActive = 0, t.ModifiedAt = NOW() WHERE t.Id = Id AND t.IsActive = 1;
  SELECT ROW_COUNT();
END //
DELIMITER ;
