-- Tax and HSN masters: HSN codes, the taxes linked to each HSN code, taxes, sub taxes (rates), tax details and supplier taxes.
-- As the business layer reads them, IsDeleted = 1 marks a live row and a delete sets it to 0.
CREATE TABLE HSNMAS (
  Id INT AUTO_INCREMENT PRIMARY KEY,
  HSNCode VARCHAR(50) NOT NULL,
  HSNName VARCHAR(200) NOT NULL,
  Code VARCHAR(50),
  CreatedBy INT NOT NULL DEFAULT 0,
  CreatedAt DATETIME NOT NULL,
  ModifiedBy INT NOT NULL DEFAULT 0,
  ModifiedAt DATETIME NOT NULL,
  HospitalId INT NOT NULL DEFAULT 0,
  BranchId INT NOT NULL DEFAULT 0,
  IsActive BIT(1) NOT NULL DEFAULT 1,
  IsDeleted BIT(1) NOT NULL DEFAULT 1,
  EntityId INT NOT NULL DEFAULT 0
);

CREATE TABLE HSNTaxLinkMAS (
  Id INT AUTO_INCREMENT PRIMARY KEY,
  HSNId INT NOT NULL,
  TaxId INT NOT NULL,
  TxnType INT NOT NULL DEFAULT 0,
  StateType CHAR(1) NOT NULL DEFAULT '',
  ValidFrom DATETIME NOT NULL,
  Deactive BIT(1) NOT NULL DEFAULT 0,
  CreatedBy INT NOT NULL DEFAULT 0,
  CreatedAt DATETIME NOT NULL,
  InsertedMacName VARCHAR(100),
  InsertedMacId VARCHAR(100),
  InsertedMacAddress VARCHAR(100),
  ModifiedBy INT NOT NULL DEFAULT 0,
  ModifiedAt DATETIME NOT NULL,
  UpdatedMacName VARCHAR(100),
  UpdatedMacId VARCHAR(100),
  UpdatedMacAddress VARCHAR(100),
  Approved BIT(1) NOT NULL DEFAULT 0,
  ApprovedBy INT NOT NULL DEFAULT 0,
  AcceptedAt DATETIME NOT NULL,
  AcceptedMacName VARCHAR(100),
  AcceptedMacId VARCHAR(100),
  AcceptedMacAddress VARCHAR(100),
  Cancelled BIT(1) NOT NULL DEFAULT 0,
  CancelledBy INT NOT NULL DEFAULT 0,
  CancelledAt DATETIME NOT NULL,
  CancelledMacName VARCHAR(100),
  CancelledMacId VARCHAR(100),
  CancelledMacAddress VARCHAR(100),
  IsActive BIT(1) NOT NULL DEFAULT 1,
  IsDeleted BIT(1) NOT NULL DEFAULT 1
);

CREATE TABLE SubTaxMasterMAS (
  Id INT AUTO_INCREMENT PRIMARY KEY,
  Name VARCHAR(200) NOT NULL,
  SubTaxType INT NOT NULL DEFAULT 0,
  Percentage DECIMAL(18,2) NOT NULL DEFAULT 0,
  Amount DECIMAL(18,2) NOT NULL DEFAULT 0,
  CreatedBy INT NOT NULL DEFAULT 0,
  CreatedAt DATETIME NOT NULL,
  ModifiedBy INT NOT NULL DEFAULT 0,
  ModifiedAt DATETIME NOT NULL,
  IsActive BIT(1) NOT NULL DEFAULT 1,
  IsDeleted BIT(1) NOT NULL DEFAULT 1,
  HospitalId INT NOT NULL DEFAULT 0,
  BranchId INT NOT NULL DEFAULT 0,
  EntityId INT NOT NULL DEFAULT 0
);

CREATE TABLE TaxMAS (
  Id INT AUTO_INCREMENT PRIMARY KEY,
  TaxCode VARCHAR(50) NOT NULL,
  TaxName VARCHAR(200) NOT NULL,
  TaxType INT NOT NULL DEFAULT 0,
  TaxPercentage DOUBLE NOT NULL DEFAULT 0,
  Formula VARCHAR(500),
  TaxEncExc BIT(1) NOT NULL DEFAULT 0,
  Taxes VARCHAR(500),
  TaxPrintname VARCHAR(200),
  TaxSubType INT NOT NULL DEFAULT 0,
  FormCTax DOUBLE NOT NULL DEFAULT 0,
  IsDependent BIT(1) NOT NULL DEFAULT 0,
  TotalTaxPer DOUBLE NOT NULL DEFAULT 0,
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

CREATE TABLE TaxDetailsMAS (
  Id INT AUTO_INCREMENT PRIMARY KEY,
  TaxDepId INT NOT NULL,
  IsActive BIT(1) NOT NULL DEFAULT 1,
  ModifiedBy INT NOT NULL DEFAULT 0,
  ModifiedAt DATETIME NOT NULL,
  CreatedBy INT NOT NULL DEFAULT 0,
  CreatedAt DATETIME NOT NULL
);

CREATE TABLE SupplierTaxMAS (
  Id INT AUTO_INCREMENT PRIMARY KEY,
  SupplierTaxName VARCHAR(200) NOT NULL,
  IsActive BIT(1) NOT NULL DEFAULT 1,
  CreatedBy INT NOT NULL DEFAULT 0,
  CreatedAt DATETIME NOT NULL,
  ModifiedBy INT NOT NULL DEFAULT 0,
  ModifiedAt DATETIME NOT NULL
);

DELIMITER //
-- HSNMAS
CREATE PROCEDURE CREATEHSNMAS(IN Id INT, IN HSNCode VARCHAR(50), IN HSNName VARCHAR(200), IN CreatedBy INT, IN CreatedAt DATETIME,
  IN ModifiedBy INT, IN ModifiedAt DATETIME, IN HospitalId INT, IN BranchId INT, IN IsActive BIT(1), IN Code VARCHAR(50), IN EntityId INT)
BEGIN
  INSERT INTO HSNMAS (HSNCode, HSNName, Code, CreatedBy, CreatedAt, ModifiedBy, ModifiedAt, HospitalId, BranchId, IsActive, IsDeleted, EntityId)
  VALUES (HSNCode, HSNName, Code, IFNULL(CreatedBy, 0), NOW(), IFNULL(CreatedBy, 0), NOW(), IFNULL(HospitalId, 0), IFNULL(BranchId, 0), IFNULL(IsActive, 1), 1, IFNULL(EntityId, 0));
  SELECT LAST_INSERT_ID();
END //

CREATE PROCEDURE UPDATEHSNMAS(IN Id INT, IN HSNCode VARCHAR(50), IN HSNName VARCHAR(200), IN CreatedBy INT, IN CreatedAt DATETIME,
  IN ModifiedBy INT, IN ModifiedAt DATETIME, IN HospitalId INT, IN BranchId INT, IN IsActive BIT(1), IN Code VARCHAR(50))
BEGIN
  UPDATE HSNMAS h
     SET h.HSNCode = HSNCode, h.HSNName = HSNName, h.Code = Code, h.ModifiedBy = IFNULL(ModifiedBy, 0), h.ModifiedAt = NOW(),
         h.HospitalId = IFNULL(HospitalId, h.HospitalId), h.BranchId = IFNULL(BranchId, h.BranchId), h.IsActive = IFNULL(IsActive, h.IsActive)
   WHERE h.Id = Id AND h.IsDeleted = 1;
  SELECT ROW_COUNT();
END //

CREATE PROCEDURE GETHSNMASByID(IN Id INT)
BEGIN
  SELECT h.Id, h.HSNCode, h.HSNName, h.CreatedBy, h.CreatedAt, h.ModifiedBy, h.ModifiedAt, h.HospitalId, h.BranchId, h.IsActive, h.Code
    FROM HSNMAS h WHERE h.Id = Id AND h.IsDeleted = 1;
END //

CREATE PROCEDURE ListHSNMAS()
BEGIN
  SELECT h.Id, h.HSNCode, h.HSNName, h.CreatedBy, h.CreatedAt, h.ModifiedBy, h.ModifiedAt, h.HospitalId, h.BranchId, h.IsActive, h.IsDeleted, h.Code
    FROM HSNMAS h WHERE h.IsDeleted = 1 ORDER BY h.Id;
END //

CREATE PROCEDURE DELETEHSNMASByID(IN Id INT)
BEGIN
  UPDATE HSNMAS h SET h.IsDeleted = 0, h.ModifiedAt = NOW() WHERE h.Id = Id AND h.IsDeleted = 1;
  SELECT ROW_COUNT();
END //

CREATE PROCEDURE ActiveHSNMASByID(IN Id INT, IN Status BIT(1))
BEGIN
  UPDATE HSNMAS h SET h.IsActive = Status, h.ModifiedAt = NOW() WHERE h.Id = Id AND h.IsDeleted = 1;
  SELECT ROW_COUNT();
END //

-- HSNTaxLinkMAS: TxnType 1 = the outward (sales) tax, 0 = the inward (purchase) tax of an HSN code
CREATE PROCEDURE CREATEHSNTaxLinkMAS(IN Id INT, IN HSNId INT, IN TaxId INT, IN TxnType INT, IN StateType CHAR(1), IN ValidFrom DATETIME, IN Deactive BIT(1),
  IN CreatedBy INT, IN CreatedAt DATETIME, IN InsertedMacName VARCHAR(100), IN InsertedMacId VARCHAR(100), IN InsertedMacAddress VARCHAR(100),
  IN ModifiedBy INT, IN ModifiedAt DATETIME, IN UpdatedMacName VARCHAR(100), IN UpdatedMacId VARCHAR(100), IN UpdatedMacAddress VARCHAR(100),
  IN Approved BIT(1), IN ApprovedBy INT, IN AcceptedAt DATETIME, IN AcceptedMacName VARCHAR(100), IN AcceptedMacId VARCHAR(100), IN AcceptedMacAddress VARCHAR(100),
  IN Cancelled BIT(1), IN CancelledBy INT, IN CancelledAt DATETIME, IN CancelledMacName VARCHAR(100), IN CancelledMacId VARCHAR(100), IN CancelledMacAddress VARCHAR(100),
  IN IsActive BIT(1))
BEGIN
  INSERT INTO HSNTaxLinkMAS (HSNId, TaxId, TxnType, StateType, ValidFrom, Deactive, CreatedBy, CreatedAt, InsertedMacName, InsertedMacId, InsertedMacAddress,
    ModifiedBy, ModifiedAt, UpdatedMacName, UpdatedMacId, UpdatedMacAddress, Approved, ApprovedBy, AcceptedAt, AcceptedMacName, AcceptedMacId, AcceptedMacAddress,
    Cancelled, CancelledBy, CancelledAt, CancelledMacName, CancelledMacId, CancelledMacAddress, IsActive, IsDeleted)
  VALUES (HSNId, TaxId, IFNULL(TxnType, 0), IFNULL(StateType, ''), IFNULL(ValidFrom, NOW()), IFNULL(Deactive, 0), IFNULL(CreatedBy, 0), NOW(), InsertedMacName, InsertedMacId, InsertedMacAddress,
    IFNULL(CreatedBy, 0), NOW(), UpdatedMacName, UpdatedMacId, UpdatedMacAddress, IFNULL(Approved, 0), IFNULL(ApprovedBy, 0), IFNULL(AcceptedAt, NOW()), AcceptedMacName, AcceptedMacId, AcceptedMacAddress,
    IFNULL(Cancelled, 0), IFNULL(CancelledBy, 0), IFNULL(CancelledAt, NOW()), CancelledMacName, CancelledMacId, CancelledMacAddress, IFNULL(IsActive, 1), 1);
  SELECT LAST_INSERT_ID();
END //

CREATE PROCEDURE UPDATEHSNTaxLinkMAS(IN Id INT, IN HSNId INT, IN TaxId INT, IN TxnType INT, IN StateType CHAR(1), IN ValidFrom DATETIME, IN Deactive BIT(1),
  IN CreatedBy INT, IN CreatedAt DATETIME, IN InsertedMacName VARCHAR(100), IN InsertedMacId VARCHAR(100), IN InsertedMacAddress VARCHAR(100),
  IN ModifiedBy INT, IN ModifiedAt DATETIME, IN UpdatedMacName VARCHAR(100), IN UpdatedMacId VARCHAR(100), IN UpdatedMacAddress VARCHAR(100),
  IN Approved BIT(1), IN ApprovedBy INT, IN AcceptedAt DATETIME, IN AcceptedMacName VARCHAR(100), IN AcceptedMacId VARCHAR(100), IN AcceptedMacAddress VARCHAR(100),
  IN Cancelled BIT(1), IN CancelledBy INT, IN CancelledAt DATETIME, IN CancelledMacName VARCHAR(100), IN CancelledMacId VARCHAR(100), IN CancelledMacAddress VARCHAR(100),
  IN IsActive BIT(1))
BEGIN
  UPDATE HSNTaxLinkMAS l
     SET l.HSNId = HSNId, l.TaxId = TaxId, l.TxnType = IFNULL(TxnType, l.TxnType), l.StateType = IFNULL(StateType, l.StateType), l.ValidFrom = IFNULL(ValidFrom, l.ValidFrom),
         l.Deactive = IFNULL(Deactive, l.Deactive), l.ModifiedBy = IFNULL(ModifiedBy, 0), l.ModifiedAt = NOW(),
         l.UpdatedMacName = UpdatedMacName, l.UpdatedMacId = UpdatedMacId, l.UpdatedMacAddress = UpdatedMacAddress,
         l.Approved = IFNULL(Approved, l.Approved), l.ApprovedBy = IFNULL(ApprovedBy, l.ApprovedBy), l.AcceptedAt = IFNULL(AcceptedAt, l.AcceptedAt),
         l.AcceptedMacName = AcceptedMacName, l.AcceptedMacId = AcceptedMacId, l.AcceptedMacAddress = AcceptedMacAddress,
         l.Cancelled = IFNULL(Cancelled, l.Cancelled), l.CancelledBy = IFNULL(CancelledBy, l.CancelledBy), l.CancelledAt = IFNULL(CancelledAt, l.CancelledAt),
         l.CancelledMacName = CancelledMacName, l.CancelledMacId = CancelledMacId, l.CancelledMacAddress = CancelledMacAddress, l.IsActive = IFNULL(IsActive, l.IsActive)
   WHERE l.Id = Id AND l.IsDeleted = 1;
  SELECT ROW_COUNT();
END //

CREATE PROCEDURE GETHSNTaxLinkMASByID(IN Id INT)
BEGIN
  SELECT l.Id, l.HSNId, l.TaxId, l.TxnType, l.StateType, l.ValidFrom, l.Deactive, l.CreatedBy, l.CreatedAt, l.InsertedMacName, l.InsertedMacId, l.InsertedMacAddress,
         l.ModifiedBy, l.ModifiedAt, l.UpdatedMacName, l.UpdatedMacId, l.UpdatedMacAddress, l.Approved, l.ApprovedBy, l.AcceptedAt, l.AcceptedMacName, l.AcceptedMacId,
         l.AcceptedMacAddress, l.Cancelled, l.CancelledBy, l.CancelledAt, l.CancelledMacName, l.CancelledMacId, l.CancelledMacAddress, l.IsActive
    FROM HSNTaxLinkMAS l WHERE l.Id = Id AND l.IsDeleted = 1;
END //

CREATE PROCEDURE ListHSNTaxLinkMAS()
BEGIN
  SELECT l.Id, l.HSNId, l.TaxId, l.TxnType, l.StateType, l.ValidFrom, l.Deactive, l.CreatedBy, l.CreatedAt, l.InsertedMacName, l.InsertedMacId, l.InsertedMacAddress,
         l.ModifiedBy, l.ModifiedAt, l.UpdatedMacName, l.UpdatedMacId, l.UpdatedMacAddress, l.Approved, l.ApprovedBy, l.AcceptedAt, l.AcceptedMacName, l.AcceptedMacId,
         l.AcceptedMacAddress, l.Cancelled, l.CancelledBy, l.CancelledAt, l.CancelledMacName, l.CancelledMacId, l.CancelledMacAddress, l.IsActive, l.IsDeleted
    FROM HSNTaxLinkMAS l WHERE l.IsDeleted = 1 ORDER BY l.Id;
END //

CREATE PROCEDURE DELETEHSNTaxLinkMASByID(IN Id INT)
BEGIN
  UPDATE HSNTaxLinkMAS l SET l.IsDeleted = 0, l.ModifiedAt = NOW() WHERE l.Id = Id AND l.IsDeleted = 1;
  SELECT ROW_COUNT();
END //

-- SubTaxMasterMAS: SubTaxType 1 = a percentage, otherwise an amount
CREATE PROCEDURE CREATESubTaxMasterMAS(IN Id INT, IN Name VARCHAR(200), IN SubTaxType INT, IN Percentage DECIMAL(18,2), IN Amount DECIMAL(18,2),
  IN CreatedBy INT, IN CreatedAt DATETIME, IN ModifiedBy INT, IN ModifiedAt DATETIME, IN IsActive BIT(1), IN HospitalId INT, IN BranchId INT, IN EntityId INT)
BEGIN
  INSERT INTO SubTaxMasterMAS (Name, SubTaxType, Percentage, Amount, CreatedBy, CreatedAt, ModifiedBy, ModifiedAt, IsActive, IsDeleted, HospitalId, BranchId, EntityId)
  VALUES (Name, IFNULL(SubTaxType, 0), IFNULL(Percentage, 0), IFNULL(Amount, 0), IFNULL(CreatedBy, 0), NOW(), IFNULL(CreatedBy, 0), NOW(), IFNULL(IsActive, 1), 1,
          IFNULL(HospitalId, 0), IFNULL(BranchId, 0), IFNULL(EntityId, 0));
  SELECT LAST_INSERT_ID();
END //

CREATE PROCEDURE UPDATESubTaxMasterMAS(IN Id INT, IN Name VARCHAR(200), IN SubTaxType INT, IN Percentage DECIMAL(18,2), IN Amount DECIMAL(18,2),
  IN CreatedBy INT, IN CreatedAt DATETIME, IN ModifiedBy INT, IN ModifiedAt DATETIME, IN IsActive BIT(1), IN HospitalId INT, IN BranchId INT)
BEGIN
  UPDATE SubTaxMasterMAS s
     SET s.Name = Name, s.SubTaxType = IFNULL(SubTaxType, s.SubTaxType), s.Percentage = IFNULL(Percentage, s.Percentage), s.Amount = IFNULL(Amount, s.Amount),
         s.ModifiedBy = IFNULL(ModifiedBy, 0), s.ModifiedAt = NOW(), s.IsActive = IFNULL(IsActive, s.IsActive),
         s.HospitalId = IFNULL(HospitalId, s.HospitalId), s.BranchId = IFNULL(BranchId, s.BranchId)
   WHERE s.Id = Id AND s.IsDeleted = 1;
  SELECT ROW_COUNT();
END //

CREATE PROCEDURE GETSubTaxMasterMASByID(IN Id INT)
BEGIN
  SELECT s.Id, s.Name, s.SubTaxType, s.CreatedBy, s.CreatedAt, s.ModifiedBy, s.ModifiedAt, s.IsActive, s.Percentage, s.Amount, s.HospitalId, s.BranchId
    FROM SubTaxMasterMAS s WHERE s.Id = Id AND s.IsDeleted = 1;
END //

CREATE PROCEDURE ListSubTaxMasterMAS()
BEGIN
  SELECT s.Id, s.Name, s.SubTaxType, s.Percentage, s.Amount, s.CreatedBy, s.CreatedAt, s.ModifiedBy, s.ModifiedAt, s.IsActive, s.IsDeleted,
         ROW_NUMBER() OVER (ORDER BY s.Id) AS RowNumber, s.HospitalId, s.BranchId
    FROM SubTaxMasterMAS s WHERE s.IsDeleted = 1 ORDER BY s.Id;
END //

CREATE PROCEDURE DELETESubTaxMasterMASByID(IN Id INT)
BEGIN
  UPDATE SubTaxMasterMAS s SET s.IsDeleted = 0, s.ModifiedAt = NOW() WHERE s.Id = Id AND s.IsDeleted = 1;
  SELECT ROW_COUNT();
END //

CREATE PROCEDURE ActiveSubTaxMasterMASByID(IN Id INT, IN Status BIT(1))
BEGIN
  UPDATE SubTaxMasterMAS s SET s.IsActive = Status, s.ModifiedAt = NOW() WHERE s.Id = Id AND s.IsDeleted = 1;
  SELECT ROW_COUNT();
END //

-- TaxMAS: TaxSubType is the SubTaxMasterMAS row that gives the rate
CREATE PROCEDURE CREATETaxMAS(IN Id INT, IN TaxCode VARCHAR(50), IN TaxName VARCHAR(200), IN TaxType INT, IN TaxPercentage DOUBLE, IN Formula VARCHAR(500),
  IN TaxEncExc BIT(1), IN Taxes VARCHAR(500), IN TaxPrintname VARCHAR(200), IN TaxSubType INT, IN FormCTax DOUBLE, IN IsDependent BIT(1), IN TotalTaxPer DOUBLE,
  IN IsActive BIT(1), IN ModifiedBy INT, IN ModifiedAt DATETIME, IN CreatedBy INT, IN CreatedAt DATETIME, IN HospitalId INT, IN BranchId INT, IN EntityId INT)
BEGIN
  INSERT INTO TaxMAS (TaxCode, TaxName, TaxType, TaxPercentage, Formula, TaxEncExc, Taxes, TaxPrintname, TaxSubType, FormCTax, IsDependent, TotalTaxPer,
    IsActive, IsDeleted, ModifiedBy, ModifiedAt, CreatedBy, CreatedAt, HospitalId, BranchId, EntityId)
  VALUES (TaxCode, TaxName, IFNULL(TaxType, 0), IFNULL(TaxPercentage, 0), Formula, IFNULL(TaxEncExc, 0), Taxes, TaxPrintname, IFNULL(TaxSubType, 0), IFNULL(FormCTax, 0),
    IFNULL(IsDependent, 0), IFNULL(TotalTaxPer, 0), IFNULL(IsActive, 1), 1, IFNULL(CreatedBy, 0), NOW(), IFNULL(CreatedBy, 0), NOW(),
    IFNULL(HospitalId, 0), IFNULL(BranchId, 0), IFNULL(EntityId, 0));
  SELECT LAST_INSERT_ID();
END //

CREATE PROCEDURE UPDATETaxMAS(IN Id INT, IN TaxCode VARCHAR(50), IN TaxName VARCHAR(200), IN TaxType INT, IN TaxPercentage DOUBLE, IN Formula VARCHAR(500),
  IN TaxEncExc BIT(1), IN Taxes VARCHAR(500), IN TaxPrintname VARCHAR(200), IN TaxSubType INT, IN FormCTax DOUBLE, IN IsDependent BIT(1), IN TotalTaxPer DOUBLE,
  IN IsActive BIT(1), IN ModifiedBy INT, IN ModifiedAt DATETIME, IN CreatedBy INT, IN CreatedAt DATETIME, IN HospitalId INT, IN BranchId INT)
BEGIN
  UPDATE TaxMAS t
     SET t.TaxCode = TaxCode, t.TaxName = TaxName, t.TaxType = IFNULL(TaxType, t.TaxType), t.TaxPercentage = IFNULL(TaxPercentage, t.TaxPercentage),
         t.Formula = Formula, t.TaxEncExc = IFNULL(TaxEncExc, t.TaxEncExc), t.Taxes = Taxes, t.TaxPrintname = TaxPrintname,
         t.TaxSubType = IFNULL(TaxSubType, t.TaxSubType), t.FormCTax = IFNULL(FormCTax, t.FormCTax), t.IsDependent = IFNULL(IsDependent, t.IsDependent),
         t.TotalTaxPer = IFNULL(TotalTaxPer, t.TotalTaxPer), t.IsActive = IFNULL(IsActive, t.IsActive), t.ModifiedBy = IFNULL(ModifiedBy, 0), t.ModifiedAt = NOW(),
         t.HospitalId = IFNULL(HospitalId, t.HospitalId), t.BranchId = IFNULL(BranchId, t.BranchId)
   WHERE t.Id = Id AND t.IsDeleted = 1;
  SELECT ROW_COUNT();
END //

CREATE PROCEDURE GETTaxMASByID(IN Id INT)
BEGIN
  SELECT t.Id, t.TaxCode, t.TaxName, t.TaxType, t.TaxPercentage, t.Formula, t.TaxEncExc, t.Taxes, t.TaxPrintname, t.TaxSubType, t.FormCTax, t.IsDependent,
         t.TotalTaxPer, t.IsActive, t.ModifiedBy, t.ModifiedAt, t.CreatedBy, t.CreatedAt, t.HospitalId, t.BranchId
    FROM TaxMAS t WHERE t.Id = Id AND t.IsDeleted = 1;
END //

CREATE PROCEDURE ListTaxMAS()
BEGIN
  SELECT t.Id, t.TaxCode, t.TaxName, t.TaxType, t.TaxPercentage, t.Formula, t.TaxEncExc, t.Taxes, t.TaxPrintname, t.TaxSubType, t.FormCTax, t.IsDependent,
         t.TotalTaxPer, t.IsActive, t.IsDeleted, t.ModifiedBy, t.ModifiedAt, t.CreatedBy, t.CreatedAt, t.HospitalId, t.BranchId
    FROM TaxMAS t WHERE t.IsDeleted = 1 ORDER BY t.Id;
END //

CREATE PROCEDURE DELETETaxMASByID(IN Id INT)
BEGIN
  UPDATE TaxMAS t SET t.IsDeleted = 0, t.ModifiedAt = NOW() WHERE t.Id = Id AND t.IsDeleted = 1;
  SELECT ROW_COUNT();
END //

CREATE PROCEDURE ActiveTaxMASByID(IN Id INT, IN Status BIT(1))
BEGIN
  UPDATE TaxMAS t SET t.IsActive = Status, t.ModifiedAt = NOW() WHERE t.Id = Id AND t.IsDeleted = 1;
  SELECT ROW_COUNT();
END //

-- TaxDetailsMAS
CREATE PROCEDURE CREATETaxDetailsMAS(IN Id INT, IN TaxDepId INT, IN IsActive BIT(1), IN ModifiedBy INT, IN ModifiedAt DATETIME, IN CreatedBy INT, IN CreatedAt DATETIME)
BEGIN
  INSERT INTO TaxDetailsMAS (TaxDepId, IsActive, ModifiedBy, ModifiedAt, CreatedBy, CreatedAt)
  VALUES (TaxDepId, IFNULL(IsActive, 1), IFNULL(CreatedBy, 0), NOW(), IFNULL(CreatedBy, 0), NOW());
  SELECT LAST_INSERT_ID();
END //

CREATE PROCEDURE UPDATETaxDetailsMAS(IN Id INT, IN TaxDepId INT, IN IsActive BIT(1), IN ModifiedBy INT, IN ModifiedAt DATETIME, IN CreatedBy INT, IN CreatedAt DATETIME)
BEGIN
  UPDATE TaxDetailsMAS d SET d.TaxDepId = TaxDepId, d.IsActive = IFNULL(IsActive, d.IsActive), d.ModifiedBy = IFNULL(ModifiedBy, 0), d.ModifiedAt = NOW()
   WHERE d.Id = Id;
  SELECT ROW_COUNT();
END //

CREATE PROCEDURE GETTaxDetailsMASByID(IN Id INT)
BEGIN
  SELECT d.Id, d.TaxDepId, d.IsActive, d.ModifiedBy, d.ModifiedAt, d.CreatedBy, d.CreatedAt FROM TaxDetailsMAS d WHERE d.Id = Id;
END //

CREATE PROCEDURE ListTaxDetailsMAS()
BEGIN
  SELECT d.Id, d.TaxDepId, d.IsActive, d.ModifiedBy, d.ModifiedAt, d.CreatedBy, d.CreatedAt FROM TaxDetailsMAS d ORDER BY d.Id;
END //

CREATE PROCEDURE DELETETaxDetailsMASByID(IN Id INT)
BEGIN
  DELETE d FROM TaxDetailsMAS d WHERE d.Id = Id;
  SELECT ROW_COUNT();
END //

-- SupplierTaxMAS
CREATE PROCEDURE CREATESupplierTaxMAS(IN Id INT, IN SupplierTaxName VARCHAR(200), IN IsActive BIT(1), IN CreatedBy INT, IN CreatedAt DATETIME, IN ModifiedBy INT, IN ModifiedAt DATETIME)
BEGIN
  INSERT INTO SupplierTaxMAS (SupplierTaxName, IsActive, CreatedBy, CreatedAt, ModifiedBy, ModifiedAt)
  VALUES (SupplierTaxName, IFNULL(IsActive, 1), IFNULL(CreatedBy, 0), NOW(), IFNULL(CreatedBy, 0), NOW());
  SELECT LAST_INSERT_ID();
END //

CREATE PROCEDURE UPDATESupplierTaxMAS(IN Id INT, IN SupplierTaxName VARCHAR(200), IN IsActive BIT(1), IN CreatedBy INT, IN CreatedAt DATETIME, IN ModifiedBy INT, IN ModifiedAt DATETIME)
BEGIN
  UPDATE SupplierTaxMAS s SET s.SupplierTaxName = SupplierTaxName, s.IsActive = IFNULL(IsActive, s.IsActive), s.ModifiedBy = IFNULL(ModifiedBy, 0), s.ModifiedAt = NOW()
   WHERE s.Id = Id;
  SELECT ROW_COUNT();
END //

CREATE PROCEDURE GETSupplierTaxMASByID(IN Id INT)
BEGIN
  SELECT s.Id, s.SupplierTaxName, s.IsActive, s.CreatedBy, s.CreatedAt, s.ModifiedBy, s.ModifiedAt FROM SupplierTaxMAS s WHERE s.Id = Id;
END //

CREATE PROCEDURE ListSupplierTaxMAS()
BEGIN
  SELECT s.Id, s.SupplierTaxName, s.IsActive, s.CreatedBy, s.CreatedAt, s.ModifiedBy, s.ModifiedAt FROM SupplierTaxMAS s ORDER BY s.Id;
END //

CREATE PROCEDURE DELETESupplierTaxMASByID(IN Id INT)
BEGIN
  DELETE s FROM SupplierTaxMAS s WHERE s.Id = Id;
  SELECT ROW_COUNT();
END //
DELIMITER ;
