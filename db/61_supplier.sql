-- Suppliers (with their categories, the item categories they supply, contacts and images) and manufacturers (with contacts and images).
-- As the business layer reads them, IsDeleted = 1 marks a live row and a delete sets it to 0.
CREATE TABLE SupplierMAS (
  Id INT AUTO_INCREMENT PRIMARY KEY,
  Code VARCHAR(50),
  Name VARCHAR(200) NOT NULL,
  Address VARCHAR(500),
  City INT NOT NULL DEFAULT 0,
  State INT NOT NULL DEFAULT 0,
  Pin VARCHAR(20),
  ContactPerson VARCHAR(200),
  ContactDesignation VARCHAR(200),
  CreditPeriod INT NOT NULL DEFAULT 0,
  DateOfAssociation VARCHAR(50),
  Phone VARCHAR(50),
  Email VARCHAR(200),
  Web VARCHAR(200),
  CST VARCHAR(100),
  MSME VARCHAR(100),
  TDS VARCHAR(100),
  ExciseCode VARCHAR(100),
  VATNo VARCHAR(100),
  ServiceTaxNo VARCHAR(100),
  BankName VARCHAR(200),
  BankBranch VARCHAR(200),
  BankAcNo VARCHAR(100),
  DrugLicence VARCHAR(100),
  Note VARCHAR(1000),
  IncomeTaxNo VARCHAR(100),
  ModifiedBy INT NOT NULL DEFAULT 0,
  ModifiedAt DATETIME NOT NULL,
  StreetName VARCHAR(200),
  Landmark VARCHAR(200),
  CreatedBy INT NOT NULL DEFAULT 0,
  CreatedAt DATETIME NOT NULL,
  HospitalId INT NOT NULL DEFAULT 0,
  BranchId INT NOT NULL DEFAULT 0,
  AccountNo INT NOT NULL DEFAULT 0,
  Village INT NOT NULL DEFAULT 0,
  PayTermsId INT NOT NULL DEFAULT 0,
  RTGSCODE VARCHAR(100),
  SupplierCategory INT NOT NULL DEFAULT 0,
  IsActive BIT(1) NOT NULL DEFAULT 1,
  IsDeleted BIT(1) NOT NULL DEFAULT 1,
  Country INT NOT NULL DEFAULT 0,
  DiscountPer DOUBLE NOT NULL DEFAULT 0,
  IFSC VARCHAR(50),
  GSTNO VARCHAR(50),
  ReBankAcNo VARCHAR(100),
  DeliveryTermsId INT NOT NULL DEFAULT 0,
  OtherTermsId INT NOT NULL DEFAULT 0,
  EntityId INT NOT NULL DEFAULT 0
);

CREATE TABLE SupplierCategoryMAS (
  Id INT AUTO_INCREMENT PRIMARY KEY,
  SupplierCatName VARCHAR(200) NOT NULL,
  IsActive BIT(1) NOT NULL DEFAULT 1,
  CreatedBy INT NOT NULL DEFAULT 0,
  CreatedAt DATETIME NOT NULL,
  ModifiedBy INT NOT NULL DEFAULT 0,
  ModifiedAt DATETIME NOT NULL
);

CREATE TABLE SupplierCategoryMapping (
  Id INT AUTO_INCREMENT PRIMARY KEY,
  SupplierId INT NOT NULL,
  ItemCategoryId INT NOT NULL,
  ModifiedBy INT NOT NULL DEFAULT 0,
  ModifiedAt DATETIME NOT NULL,
  CreatedBy INT NOT NULL DEFAULT 0,
  CreatedAt DATETIME NOT NULL,
  IsActive BIT(1) NOT NULL DEFAULT 1,
  IsDeleted BIT(1) NOT NULL DEFAULT 1,
  EntityId INT NOT NULL DEFAULT 0
);

CREATE TABLE SupplierContactDetails (
  Id INT AUTO_INCREMENT PRIMARY KEY,
  SupplierId INT NOT NULL,
  ContactPerson VARCHAR(200) NOT NULL,
  ContactDesignation VARCHAR(200),
  Phone VARCHAR(50),
  Email VARCHAR(200),
  Web VARCHAR(200),
  Fax VARCHAR(50),
  LaneLine VARCHAR(50),
  CreatedBy INT NOT NULL DEFAULT 0,
  CreatedAt DATETIME NOT NULL,
  ModifiedBy INT NOT NULL DEFAULT 0,
  ModifiedAt DATETIME NOT NULL,
  IsActive BIT(1) NOT NULL DEFAULT 1
);

CREATE TABLE SupplierImagesMAS (
  Id INT AUTO_INCREMENT PRIMARY KEY,
  SupplierId INT NOT NULL,
  ImageFile VARCHAR(500) NOT NULL,
  CreatedBy INT NOT NULL DEFAULT 0,
  CreatedAt DATETIME NOT NULL,
  ModifiedBy INT NOT NULL DEFAULT 0,
  ModifiedAt DATETIME NOT NULL,
  IsActive BIT(1) NOT NULL DEFAULT 1
);

CREATE TABLE ManufactureMAS (
  Id INT AUTO_INCREMENT PRIMARY KEY,
  Code VARCHAR(50) NOT NULL,
  Name VARCHAR(200) NOT NULL,
  Address VARCHAR(500),
  StreetName VARCHAR(200),
  Landmark VARCHAR(200),
  Country INT NOT NULL DEFAULT 0,
  City INT NOT NULL DEFAULT 0,
  State INT NOT NULL DEFAULT 0,
  Pin VARCHAR(20),
  ContactPerson VARCHAR(200),
  ContactDesignation VARCHAR(200),
  Phone VARCHAR(50),
  Email VARCHAR(200),
  Web VARCHAR(200),
  BankName VARCHAR(200),
  BankBranch VARCHAR(200),
  BankAcNo VARCHAR(100),
  IFSC VARCHAR(50),
  Note VARCHAR(1000),
  ModifiedBy INT NOT NULL DEFAULT 0,
  ModifiedAt DATETIME NOT NULL,
  CreatedBy INT NOT NULL DEFAULT 0,
  CreatedAt DATETIME NOT NULL,
  HospitalId INT NOT NULL DEFAULT 0,
  BranchId INT NOT NULL DEFAULT 0,
  IsActive BIT(1) NOT NULL DEFAULT 1,
  IsDeleted BIT(1) NOT NULL DEFAULT 1,
  ReBankAcNo VARCHAR(100),
  EntityId INT NOT NULL DEFAULT 0,
  SwiftCode VARCHAR(50),
  IecCode VARCHAR(50),
  CdscApproval BIT(1) NOT NULL DEFAULT 0,
  TagUnit VARCHAR(100)
);

CREATE TABLE ManufactureContactDetails (
  Id INT AUTO_INCREMENT PRIMARY KEY,
  ManufactureId INT NOT NULL,
  ContactPerson VARCHAR(200) NOT NULL,
  ContactDesignation VARCHAR(200),
  Phone VARCHAR(50),
  Email VARCHAR(200),
  Web VARCHAR(200),
  Fax VARCHAR(50),
  LaneLine VARCHAR(50),
  CreatedBy INT NOT NULL DEFAULT 0,
  CreatedAt DATETIME NOT NULL,
  ModifiedBy INT NOT NULL DEFAULT 0,
  ModifiedAt DATETIME NOT NULL,
  IsActive BIT(1) NOT NULL DEFAULT 1
);

CREATE TABLE ManufactureImagesMAS (
  Id INT AUTO_INCREMENT PRIMARY KEY,
  ManufactureId INT NOT NULL,
  ImageFile VARCHAR(500) NOT NULL,
  CreatedBy INT NOT NULL DEFAULT 0,
  CreatedAt DATETIME NOT NULL,
  ModifiedBy INT NOT NULL DEFAULT 0,
  ModifiedAt DATETIME NOT NULL,
  IsActive BIT(1) NOT NULL DEFAULT 1,
  IsDeleted BIT(1) NOT NULL DEFAULT 1
);

DELIMITER //
-- SupplierMAS
CREATE PROCEDURE CREATESupplierMAS(IN Id INT, IN Code VARCHAR(50), IN Name VARCHAR(200), IN Address VARCHAR(500), IN City INT, IN State INT, IN Pin VARCHAR(20),
  IN ContactPerson VARCHAR(200), IN ContactDesignation VARCHAR(200), IN CreditPeriod INT, IN DateOfAssociation VARCHAR(50), IN Phone VARCHAR(50), IN Email VARCHAR(200),
  IN Web VARCHAR(200), IN CST VARCHAR(100), IN MSME VARCHAR(100), IN TDS VARCHAR(100), IN ExciseCode VARCHAR(100), IN VATNo VARCHAR(100), IN ServiceTaxNo VARCHAR(100),
  IN BankName VARCHAR(200), IN BankBranch VARCHAR(200), IN BankAcNo VARCHAR(100), IN DrugLicence VARCHAR(100), IN Note VARCHAR(1000), IN IncomeTaxNo VARCHAR(100),
  IN ModifiedBy INT, IN ModifiedAt DATETIME, IN StreetName VARCHAR(200), IN Landmark VARCHAR(200), IN CreatedBy INT, IN CreatedAt DATETIME, IN HospitalId INT, IN BranchId INT,
  IN AccountNo INT, IN Village INT, IN PayTermsId INT, IN RTGSCODE VARCHAR(100), IN SupplierCategory INT, IN IsActive BIT(1), IN Country INT, IN DiscountPer DOUBLE,
  IN IFSC VARCHAR(50), IN GSTNO VARCHAR(50), IN ReBankAcNo VARCHAR(100), IN DeliveryTermsId INT, IN OtherTermsId INT, IN EntityId INT)
BEGIN
  INSERT INTO SupplierMAS (Code, Name, Address, City, State, Pin, ContactPerson, ContactDesignation, CreditPeriod, DateOfAssociation, Phone, Email, Web, CST, MSME, TDS,
    ExciseCode, VATNo, ServiceTaxNo, BankName, BankBranch, BankAcNo, DrugLicence, Note, IncomeTaxNo, ModifiedBy, ModifiedAt, StreetName, Landmark, CreatedBy, CreatedAt,
    HospitalId, BranchId, AccountNo, Village, PayTermsId, RTGSCODE, SupplierCategory, IsActive, IsDeleted, Country, DiscountPer, IFSC, GSTNO, ReBankAcNo,
    DeliveryTermsId, OtherTermsId, EntityId)
  VALUES (Code, Name, Address, IFNULL(City, 0), IFNULL(State, 0), Pin, ContactPerson, ContactDesignation, IFNULL(CreditPeriod, 0), DateOfAssociation, Phone, Email, Web, CST, MSME, TDS,
    ExciseCode, VATNo, ServiceTaxNo, BankName, BankBranch, BankAcNo, DrugLicence, Note, IncomeTaxNo, IFNULL(CreatedBy, 0), NOW(), StreetName, Landmark, IFNULL(CreatedBy, 0), NOW(),
    IFNULL(HospitalId, 0), IFNULL(BranchId, 0), IFNULL(AccountNo, 0), IFNULL(Village, 0), IFNULL(PayTermsId, 0), RTGSCODE, IFNULL(SupplierCategory, 0), IFNULL(IsActive, 1), 1,
    IFNULL(Country, 0), IFNULL(DiscountPer, 0), IFSC, GSTNO, ReBankAcNo, IFNULL(DeliveryTermsId, 0), IFNULL(OtherTermsId, 0), IFNULL(EntityId, 0));
  SELECT LAST_INSERT_ID();
END //

CREATE PROCEDURE UPDATESupplierMAS(IN Id INT, IN Code VARCHAR(50), IN Name VARCHAR(200), IN Address VARCHAR(500), IN City INT, IN State INT, IN Pin VARCHAR(20),
  IN ContactPerson VARCHAR(200), IN ContactDesignation VARCHAR(200), IN CreditPeriod INT, IN DateOfAssociation VARCHAR(50), IN Phone VARCHAR(50), IN Email VARCHAR(200),
  IN Web VARCHAR(200), IN CST VARCHAR(100), IN MSME VARCHAR(100), IN TDS VARCHAR(100), IN ExciseCode VARCHAR(100), IN VATNo VARCHAR(100), IN ServiceTaxNo VARCHAR(100),
  IN BankName VARCHAR(200), IN BankBranch VARCHAR(200), IN BankAcNo VARCHAR(100), IN DrugLicence VARCHAR(100), IN Note VARCHAR(1000), IN IncomeTaxNo VARCHAR(100),
  IN ModifiedBy INT, IN ModifiedAt DATETIME, IN StreetName VARCHAR(200), IN Landmark VARCHAR(200), IN CreatedBy INT, IN CreatedAt DATETIME, IN HospitalId INT, IN BranchId INT,
  IN AccountNo INT, IN Village INT, IN PayTermsId INT, IN RTGSCODE VARCHAR(100), IN SupplierCategory INT, IN IsActive BIT(1), IN Country INT, IN DiscountPer DOUBLE,
  IN IFSC VARCHAR(50), IN GSTNO VARCHAR(50), IN ReBankAcNo VARCHAR(100), IN DeliveryTermsId INT, IN OtherTermsId INT)
BEGIN
  UPDATE SupplierMAS s
     SET s.Code = Code, s.Name = Name, s.Address = Address, s.City = IFNULL(City, 0), s.State = IFNULL(State, 0), s.Pin = Pin, s.ContactPerson = ContactPerson,
         s.ContactDesignation = ContactDesignation, s.CreditPeriod = IFNULL(CreditPeriod, 0), s.DateOfAssociation = DateOfAssociation, s.Phone = Phone, s.Email = Email,
         s.Web = Web, s.CST = CST, s.MSME = MSME, s.TDS = TDS, s.ExciseCode = ExciseCode, s.VATNo = VATNo, s.ServiceTaxNo = ServiceTaxNo, s.BankName = BankName,
         s.BankBranch = BankBranch, s.BankAcNo = BankAcNo, s.DrugLicence = DrugLicence, s.Note = Note, s.IncomeTaxNo = IncomeTaxNo, s.ModifiedBy = IFNULL(ModifiedBy, 0),
         s.ModifiedAt = NOW(), s.StreetName = StreetName, s.Landmark = Landmark, s.HospitalId = IFNULL(HospitalId, s.HospitalId), s.BranchId = IFNULL(BranchId, s.BranchId),
         s.AccountNo = IFNULL(AccountNo, 0), s.Village = IFNULL(Village, 0), s.PayTermsId = IFNULL(PayTermsId, 0), s.RTGSCODE = RTGSCODE,
         s.SupplierCategory = IFNULL(SupplierCategory, s.SupplierCategory), s.IsActive = IFNULL(IsActive, s.IsActive), s.Country = IFNULL(Country, 0),
         s.DiscountPer = IFNULL(DiscountPer, 0), s.IFSC = IFSC, s.GSTNO = GSTNO, s.ReBankAcNo = ReBankAcNo, s.DeliveryTermsId = IFNULL(DeliveryTermsId, 0),
         s.OtherTermsId = IFNULL(OtherTermsId, 0)
   WHERE s.Id = Id AND s.IsDeleted = 1;
  SELECT ROW_COUNT();
END //

CREATE PROCEDURE GETSupplierMASByID(IN Id INT)
BEGIN
  SELECT s.Id, s.Code, s.Name, s.Address, s.City, s.State, s.Pin, s.ContactPerson, s.ContactDesignation, s.CreditPeriod, s.DateOfAssociation, s.Phone, s.Email, s.Web,
         s.CST, s.MSME, s.TDS, s.ExciseCode, s.VATNo, s.ServiceTaxNo, s.BankName, s.BankBranch, s.BankAcNo, s.DrugLicence, s.Note, s.IncomeTaxNo, s.ModifiedBy, s.ModifiedAt,
         s.StreetName, s.Landmark, s.CreatedBy, s.CreatedAt, s.HospitalId, s.BranchId, s.AccountNo, s.Village, s.PayTermsId, s.RTGSCODE, s.SupplierCategory, s.IsActive,
         s.Country, s.DiscountPer, s.IFSC, s.GSTNO, s.ReBankAcNo, s.DeliveryTermsId, s.OtherTermsId
    FROM SupplierMAS s WHERE s.Id = Id AND s.IsDeleted = 1;
END //

CREATE PROCEDURE ListSupplierMAS()
BEGIN
  SELECT s.Id, s.Code, s.Name, s.Address, s.City, s.State, s.Pin, s.ContactPerson, s.ContactDesignation, s.CreditPeriod, s.DateOfAssociation, s.Phone, s.Email, s.Web,
         s.CST, s.MSME, s.TDS, s.ExciseCode, s.VATNo, s.ServiceTaxNo, s.BankName, s.BankBranch, s.BankAcNo, s.DrugLicence, s.Note, s.IncomeTaxNo, s.ModifiedBy, s.ModifiedAt,
         s.StreetName, s.Landmark, s.CreatedBy, s.CreatedAt, s.HospitalId, s.BranchId, s.AccountNo, s.Village, s.PayTermsId, s.RTGSCODE, s.SupplierCategory, s.IsActive,
         s.IsDeleted, s.Country, s.DiscountPer, s.IFSC, s.GSTNO, s.ReBankAcNo, c.SupplierCatName, s.DeliveryTermsId, s.OtherTermsId
    FROM SupplierMAS s LEFT JOIN SupplierCategoryMAS c ON c.Id = s.SupplierCategory
   WHERE s.IsDeleted = 1 ORDER BY s.Id;
END //

CREATE PROCEDURE DELETESupplierMASByID(IN Id INT)
BEGIN
  UPDATE SupplierMAS s SET s.IsDeleted = 0, s.ModifiedAt = NOW() WHERE s.Id = Id AND s.IsDeleted = 1;
  SELECT ROW_COUNT();
END //

CREATE PROCEDURE ActiveSupplierMASByID(IN Id INT, IN Status BIT(1))
BEGIN
  UPDATE SupplierMAS s SET s.IsActive = Status, s.ModifiedAt = NOW() WHERE s.Id = Id AND s.IsDeleted = 1;
  SELECT ROW_COUNT();
END //

-- The suppliers of a store: those mapped to an item category that the store is mapped to (StoreCategoryMapping)
CREATE PROCEDURE GetSuppliersByStoreId(IN StoreId INT)
BEGIN
  SELECT s.Id, s.Code, s.Name, s.Address, s.City, s.State, s.Pin, s.ContactPerson, s.ContactDesignation, s.CreditPeriod, s.DateOfAssociation, s.Phone, s.Email, s.Web,
         s.CST, s.MSME, s.TDS, s.ExciseCode, s.VATNo, s.ServiceTaxNo, s.BankName, s.BankBranch, s.BankAcNo, s.DrugLicence, s.Note, s.IncomeTaxNo, s.ModifiedBy, s.ModifiedAt,
         s.StreetName, s.Landmark, s.CreatedBy, s.CreatedAt, s.HospitalId, s.BranchId, s.AccountNo, s.Village, s.PayTermsId, s.RTGSCODE, s.SupplierCategory, s.IsActive,
         s.IsDeleted, s.Country, s.DiscountPer, s.IFSC, s.GSTNO, s.ReBankAcNo, c.SupplierCatName, s.DeliveryTermsId, s.OtherTermsId
    FROM SupplierMAS s LEFT JOIN SupplierCategoryMAS c ON c.Id = s.SupplierCategory
   WHERE s.IsDeleted = 1 AND s.IsActive = 1
     AND EXISTS (SELECT 1 FROM SupplierCategoryMapping m JOIN StoreCategoryMapping sc ON sc.ItemCategoryId = m.ItemCategoryId
                  WHERE m.SupplierId = s.Id AND m.IsDeleted = 1 AND sc.IsDeleted = 1 AND sc.StoreId = StoreId)
   ORDER BY s.Id;
END //

-- SupplierCategoryMAS: the delete sets the category's IsActive to the Status it is sent
CREATE PROCEDURE CREATESupplierCategoryMAS(IN Id INT, IN SupplierCatName VARCHAR(200), IN IsActive BIT(1), IN CreatedBy INT, IN CreatedAt DATETIME, IN ModifiedBy INT, IN ModifiedAt DATETIME)
BEGIN
  INSERT INTO SupplierCategoryMAS (SupplierCatName, IsActive, CreatedBy, CreatedAt, ModifiedBy, ModifiedAt)
  VALUES (SupplierCatName, IFNULL(IsActive, 1), IFNULL(CreatedBy, 0), NOW(), IFNULL(CreatedBy, 0), NOW());
  SELECT LAST_INSERT_ID();
END //

CREATE PROCEDURE UPDATESupplierCategoryMAS(IN Id INT, IN SupplierCatName VARCHAR(200), IN IsActive BIT(1), IN CreatedBy INT, IN CreatedAt DATETIME, IN ModifiedBy INT, IN ModifiedAt DATETIME)
BEGIN
  UPDATE SupplierCategoryMAS c SET c.SupplierCatName = SupplierCatName, c.IsActive = IFNULL(IsActive, c.IsActive), c.ModifiedBy = IFNULL(ModifiedBy, 0), c.ModifiedAt = NOW()
   WHERE c.Id = Id;
  SELECT ROW_COUNT();
END //

CREATE PROCEDURE GETSupplierCategoryMASByID(IN Id INT)
BEGIN
  SELECT c.Id, c.SupplierCatName, c.IsActive, c.CreatedBy, c.CreatedAt, c.ModifiedBy, c.ModifiedAt FROM SupplierCategoryMAS c WHERE c.Id = Id;
END //

CREATE PROCEDURE ListSupplierCategoryMAS()
BEGIN
  SELECT c.Id, c.SupplierCatName, c.IsActive, c.CreatedBy, c.CreatedAt, c.ModifiedBy, c.ModifiedAt FROM SupplierCategoryMAS c ORDER BY c.Id;
END //

CREATE PROCEDURE DELETESupplierCategoryMASByID(IN Id INT, IN Status INT)
BEGIN
  UPDATE SupplierCategoryMAS c SET c.IsActive = (IFNULL(Status, 0) <> 0), c.ModifiedAt = NOW() WHERE c.Id = Id;
  SELECT ROW_COUNT();
END //

-- SupplierCategoryMapping: the item categories (ProductTypeMAS) that a supplier supplies
CREATE PROCEDURE CreateSupplierCategoryMapping(IN Id INT, IN SupplierId INT, IN ItemCategoryId INT, IN ModifiedBy INT, IN ModifiedAt DATETIME,
  IN CreatedBy INT, IN CreatedAt DATETIME, IN IsActive BIT(1), IN EntityId INT)
BEGIN
  INSERT INTO SupplierCategoryMapping (SupplierId, ItemCategoryId, ModifiedBy, ModifiedAt, CreatedBy, CreatedAt, IsActive, IsDeleted, EntityId)
  VALUES (SupplierId, ItemCategoryId, IFNULL(CreatedBy, 0), NOW(), IFNULL(CreatedBy, 0), NOW(), IFNULL(IsActive, 1), 1, IFNULL(EntityId, 0));
  SELECT LAST_INSERT_ID();
END //

CREATE PROCEDURE UpdateSupplierCategoryMapping(IN Id INT, IN SupplierId INT, IN ItemCategoryId INT, IN IsActive BIT(1), IN ModifiedBy INT, IN ModifiedAt DATETIME,
  IN CreatedBy INT, IN CreatedAt DATETIME)
BEGIN
  UPDATE SupplierCategoryMapping m
     SET m.SupplierId = SupplierId, m.ItemCategoryId = ItemCategoryId, m.IsActive = IFNULL(IsActive, m.IsActive), m.ModifiedBy = IFNULL(ModifiedBy, 0), m.ModifiedAt = NOW()
   WHERE m.Id = Id AND m.IsDeleted = 1;
  SELECT ROW_COUNT();
END //

CREATE PROCEDURE GetSupplierCategoryMappingById(IN Id INT)
BEGIN
  SELECT m.Id, m.SupplierId, m.ItemCategoryId, m.ModifiedBy, m.ModifiedAt, m.CreatedBy, m.CreatedAt, m.IsActive
    FROM SupplierCategoryMapping m WHERE m.Id = Id AND m.IsDeleted = 1;
END //

CREATE PROCEDURE ListSupplierCategoryMapping()
BEGIN
  SELECT m.Id, m.SupplierId, m.ItemCategoryId, m.IsActive, m.IsDeleted, m.ModifiedBy, m.ModifiedAt, m.CreatedBy, m.CreatedAt
    FROM SupplierCategoryMapping m WHERE m.IsDeleted = 1 ORDER BY m.Id;
END //

CREATE PROCEDURE ListSupplierByCategoryId(IN CategoryId INT)
BEGIN
  SELECT m.Id, m.SupplierId, m.ItemCategoryId, m.IsActive, m.IsDeleted, m.ModifiedBy, m.ModifiedAt, m.CreatedBy, m.CreatedAt
    FROM SupplierCategoryMapping m WHERE m.ItemCategoryId = CategoryId AND m.IsDeleted = 1 ORDER BY m.Id;
END //

CREATE PROCEDURE DeleteSupplierCategoryMappingByID(IN Id INT)
BEGIN
  UPDATE SupplierCategoryMapping m SET m.IsDeleted = 0, m.ModifiedAt = NOW() WHERE m.Id = Id AND m.IsDeleted = 1;
  SELECT ROW_COUNT();
END //

-- SupplierContactDetails: "ById" reads the contacts of one supplier
CREATE PROCEDURE CreateSupplierMASContactDetails(IN Id INT, IN SupplierId INT, IN ContactPerson VARCHAR(200), IN ContactDesignation VARCHAR(200), IN Phone VARCHAR(50),
  IN Email VARCHAR(200), IN Web VARCHAR(200), IN Fax VARCHAR(50), IN LaneLine VARCHAR(50), IN CreatedBy INT, IN CreatedAt DATETIME, IN ModifiedBy INT, IN ModifiedAt DATETIME,
  IN IsActive BIT(1))
BEGIN
  INSERT INTO SupplierContactDetails (SupplierId, ContactPerson, ContactDesignation, Phone, Email, Web, Fax, LaneLine, CreatedBy, CreatedAt, ModifiedBy, ModifiedAt, IsActive)
  VALUES (SupplierId, ContactPerson, ContactDesignation, Phone, Email, Web, Fax, LaneLine, IFNULL(CreatedBy, 0), NOW(), IFNULL(CreatedBy, 0), NOW(), IFNULL(IsActive, 1));
  SELECT LAST_INSERT_ID();
END //

CREATE PROCEDURE UpdateSupplierMASContactDetails(IN Id INT, IN SupplierId INT, IN ContactPerson VARCHAR(200), IN ContactDesignation VARCHAR(200), IN Phone VARCHAR(50),
  IN Email VARCHAR(200), IN Web VARCHAR(200), IN Fax VARCHAR(50), IN LaneLine VARCHAR(50), IN CreatedBy INT, IN CreatedAt DATETIME, IN ModifiedBy INT, IN ModifiedAt DATETIME,
  IN IsActive BIT(1))
BEGIN
  UPDATE SupplierContactDetails d
     SET d.SupplierId = SupplierId, d.ContactPerson = ContactPerson, d.ContactDesignation = ContactDesignation, d.Phone = Phone, d.Email = Email, d.Web = Web,
         d.Fax = Fax, d.LaneLine = LaneLine, d.ModifiedBy = IFNULL(ModifiedBy, 0), d.ModifiedAt = NOW(), d.IsActive = IFNULL(IsActive, d.IsActive)
   WHERE d.Id = Id;
  SELECT ROW_COUNT();
END //

CREATE PROCEDURE GetSupplierMASContactDetailsById(IN Id INT)
BEGIN
  SELECT d.Id, d.SupplierId, d.ContactPerson, d.ContactDesignation, d.Phone, d.Email, d.Web, d.Fax, d.LaneLine, d.CreatedBy, d.CreatedAt, d.ModifiedBy, d.ModifiedAt, d.IsActive
    FROM SupplierContactDetails d WHERE d.SupplierId = Id ORDER BY d.Id;
END //

CREATE PROCEDURE ListSupplierMASContactDetails()
BEGIN
  SELECT d.Id, d.SupplierId, d.ContactPerson, d.ContactDesignation, d.Phone, d.Email, d.Web, d.Fax, d.LaneLine, d.CreatedBy, d.CreatedAt, d.ModifiedBy, d.ModifiedAt, d.IsActive
    FROM SupplierContactDetails d ORDER BY d.Id;
END //

CREATE PROCEDURE DeleteSupplierMASContactDetailsByID(IN Id INT)
BEGIN
  DELETE d FROM SupplierContactDetails d WHERE d.Id = Id;
  SELECT ROW_COUNT();
END //

-- SupplierImagesMAS
CREATE PROCEDURE CREATESupplierImagesMAS(IN Id INT, IN SupplierId INT, IN ImageFile VARCHAR(500), IN CreatedBy INT, IN CreatedAt DATETIME, IN ModifiedBy INT,
  IN ModifiedAt DATETIME, IN IsActive BIT(1))
BEGIN
  INSERT INTO SupplierImagesMAS (SupplierId, ImageFile, CreatedBy, CreatedAt, ModifiedBy, ModifiedAt, IsActive)
  VALUES (SupplierId, ImageFile, IFNULL(CreatedBy, 0), NOW(), IFNULL(CreatedBy, 0), NOW(), IFNULL(IsActive, 1));
  SELECT LAST_INSERT_ID();
END //

CREATE PROCEDURE UPDATESupplierImagesMAS(IN Id INT, IN SupplierId INT, IN ImageFile VARCHAR(500), IN CreatedBy INT, IN CreatedAt DATETIME, IN ModifiedBy INT,
  IN ModifiedAt DATETIME, IN IsActive BIT(1))
BEGIN
  UPDATE SupplierImagesMAS i
     SET i.SupplierId = SupplierId, i.ImageFile = ImageFile, i.ModifiedBy = IFNULL(ModifiedBy, 0), i.ModifiedAt = NOW(), i.IsActive = IFNULL(IsActive, i.IsActive)
   WHERE i.Id = Id;
  SELECT ROW_COUNT();
END //

CREATE PROCEDURE GETSupplierImagesMASByID(IN Id INT)
BEGIN
  SELECT i.Id, i.SupplierId, i.ImageFile, i.CreatedBy, i.CreatedAt, i.ModifiedBy, i.ModifiedAt, i.IsActive FROM SupplierImagesMAS i WHERE i.Id = Id;
END //

CREATE PROCEDURE ListSupplierImagesMAS()
BEGIN
  SELECT i.Id, i.SupplierId, i.ImageFile, i.CreatedBy, i.CreatedAt, i.ModifiedBy, i.ModifiedAt, i.IsActive FROM SupplierImagesMAS i ORDER BY i.Id;
END //

CREATE PROCEDURE ListSupplierImagesMASBySupplierMAS(IN SupplierId INT)
BEGIN
  SELECT i.Id, i.SupplierId, i.ImageFile, i.CreatedBy, i.CreatedAt, i.ModifiedBy, i.ModifiedAt, i.IsActive
    FROM SupplierImagesMAS i WHERE i.SupplierId = SupplierId ORDER BY i.Id;
END //

CREATE PROCEDURE DELETESupplierImagesMASByID(IN Id INT)
BEGIN
  DELETE i FROM SupplierImagesMAS i WHERE i.Id = Id;
  SELECT ROW_COUNT();
END //

-- ManufactureMAS
CREATE PROCEDURE CREATEManufactureMAS(IN Id INT, IN Code VARCHAR(50), IN Name VARCHAR(200), IN Address VARCHAR(500), IN StreetName VARCHAR(200), IN Landmark VARCHAR(200),
  IN Country INT, IN City INT, IN State INT, IN Pin VARCHAR(20), IN ContactPerson VARCHAR(200), IN ContactDesignation VARCHAR(200), IN Phone VARCHAR(50), IN Email VARCHAR(200),
  IN Web VARCHAR(200), IN BankName VARCHAR(200), IN BankBranch VARCHAR(200), IN BankAcNo VARCHAR(100), IN IFSC VARCHAR(50), IN Note VARCHAR(1000), IN ModifiedBy INT,
  IN ModifiedAt DATETIME, IN CreatedBy INT, IN CreatedAt DATETIME, IN HospitalId INT, IN BranchId INT, IN IsActive BIT(1), IN ReBankAcNo VARCHAR(100), IN EntityId INT,
  IN SwiftCode VARCHAR(50), IN IecCode VARCHAR(50), IN CdscApproval BIT(1), IN TagUnit VARCHAR(100))
BEGIN
  INSERT INTO ManufactureMAS (Code, Name, Address, StreetName, Landmark, Country, City, State, Pin, ContactPerson, ContactDesignation, Phone, Email, Web, BankName,
    BankBranch, BankAcNo, IFSC, Note, ModifiedBy, ModifiedAt, CreatedBy, CreatedAt, HospitalId, BranchId, IsActive, IsDeleted, ReBankAcNo, EntityId, SwiftCode, IecCode,
    CdscApproval, TagUnit)
  VALUES (Code, Name, Address, StreetName, Landmark, IFNULL(Country, 0), IFNULL(City, 0), IFNULL(State, 0), Pin, ContactPerson, ContactDesignation, Phone, Email, Web, BankName,
    BankBranch, BankAcNo, IFSC, Note, IFNULL(CreatedBy, 0), NOW(), IFNULL(CreatedBy, 0), NOW(), IFNULL(HospitalId, 0), IFNULL(BranchId, 0), IFNULL(IsActive, 1), 1, ReBankAcNo,
    IFNULL(EntityId, 0), SwiftCode, IecCode, IFNULL(CdscApproval, 0), TagUnit);
  SELECT LAST_INSERT_ID();
END //

CREATE PROCEDURE UPDATEManufactureMAS(IN Id INT, IN Code VARCHAR(50), IN Name VARCHAR(200), IN Address VARCHAR(500), IN StreetName VARCHAR(200), IN Landmark VARCHAR(200),
  IN Country INT, IN City INT, IN State INT, IN Pin VARCHAR(20), IN ContactPerson VARCHAR(200), IN ContactDesignation VARCHAR(200), IN Phone VARCHAR(50), IN Email VARCHAR(200),
  IN Web VARCHAR(200), IN BankName VARCHAR(200), IN BankBranch VARCHAR(200), IN BankAcNo VARCHAR(100), IN IFSC VARCHAR(50), IN Note VARCHAR(1000), IN ModifiedBy INT,
  IN ModifiedAt DATETIME, IN CreatedBy INT, IN CreatedAt DATETIME, IN HospitalId INT, IN BranchId INT, IN IsActive BIT(1), IN ReBankAcNo VARCHAR(100),
  IN SwiftCode VARCHAR(50), IN IecCode VARCHAR(50), IN CdscApproval BIT(1), IN TagUnit VARCHAR(100))
BEGIN
  UPDATE ManufactureMAS m
     SET m.Code = Code, m.Name = Name, m.Address = Address, m.StreetName = StreetName, m.Landmark = Landmark, m.Country = IFNULL(Country, 0), m.City = IFNULL(City, 0),
         m.State = IFNULL(State, 0), m.Pin = Pin, m.ContactPerson = ContactPerson, m.ContactDesignation = ContactDesignation, m.Phone = Phone, m.Email = Email, m.Web = Web,
         m.BankName = BankName, m.BankBranch = BankBranch, m.BankAcNo = BankAcNo, m.IFSC = IFSC, m.Note = Note, m.ModifiedBy = IFNULL(ModifiedBy, 0), m.ModifiedAt = NOW(),
         m.HospitalId = IFNULL(HospitalId, m.HospitalId), m.BranchId = IFNULL(BranchId, m.BranchId), m.IsActive = IFNULL(IsActive, m.IsActive), m.ReBankAcNo = ReBankAcNo,
         m.SwiftCode = SwiftCode, m.IecCode = IecCode, m.CdscApproval = IFNULL(CdscApproval, m.CdscApproval), m.TagUnit = TagUnit
   WHERE m.Id = Id AND m.IsDeleted = 1;
  SELECT ROW_COUNT();
END //

CREATE PROCEDURE GETManufactureMASByID(IN Id INT)
BEGIN
  SELECT m.Id, m.Code, m.Name, m.Address, m.StreetName, m.Landmark, m.Country, m.City, m.State, m.Pin, m.ContactPerson, m.ContactDesignation, m.Phone, m.Email, m.Web,
         m.BankName, m.BankBranch, m.BankAcNo, m.IFSC, m.Note, m.ModifiedBy, m.ModifiedAt, m.CreatedBy, m.CreatedAt, m.HospitalId, m.BranchId, m.IsActive, m.ReBankAcNo,
         m.SwiftCode, m.IecCode, m.CdscApproval, m.TagUnit
    FROM ManufactureMAS m WHERE m.Id = Id AND m.IsDeleted = 1;
END //

CREATE PROCEDURE ListManufactureMAS()
BEGIN
  SELECT m.Id, m.Code, m.Name, m.Address, m.StreetName, m.Landmark, m.Country, m.City, m.State, m.Pin, m.ContactPerson, m.ContactDesignation, m.Phone, m.Email, m.Web,
         m.BankName, m.BankBranch, m.BankAcNo, m.IFSC, m.Note, m.ModifiedBy, m.ModifiedAt, m.CreatedBy, m.CreatedAt, m.HospitalId, m.BranchId, m.IsActive, m.IsDeleted,
         m.ReBankAcNo, m.SwiftCode, m.IecCode, m.CdscApproval, m.TagUnit
    FROM ManufactureMAS m WHERE m.IsDeleted = 1 ORDER BY m.Id;
END //

CREATE PROCEDURE DELETEManufactureMASByID(IN Id INT)
BEGIN
  UPDATE ManufactureMAS m SET m.IsDeleted = 0, m.ModifiedAt = NOW() WHERE m.Id = Id AND m.IsDeleted = 1;
  SELECT ROW_COUNT();
END //

CREATE PROCEDURE ActiveManufactureMASByID(IN Id INT, IN Status BIT(1))
BEGIN
  UPDATE ManufactureMAS m SET m.IsActive = Status, m.ModifiedAt = NOW() WHERE m.Id = Id AND m.IsDeleted = 1;
  SELECT ROW_COUNT();
END //

-- ManufactureContactDetails: "ById" reads the contacts of one manufacturer
CREATE PROCEDURE CreateManufactureMASContactDetails(IN Id INT, IN ManufactureId INT, IN ContactPerson VARCHAR(200), IN ContactDesignation VARCHAR(200), IN Phone VARCHAR(50),
  IN Email VARCHAR(200), IN Web VARCHAR(200), IN Fax VARCHAR(50), IN LaneLine VARCHAR(50), IN CreatedBy INT, IN CreatedAt DATETIME, IN ModifiedBy INT, IN ModifiedAt DATETIME,
  IN IsActive BIT(1))
BEGIN
  INSERT INTO ManufactureContactDetails (ManufactureId, ContactPerson, ContactDesignation, Phone, Email, Web, Fax, LaneLine, CreatedBy, CreatedAt, ModifiedBy, ModifiedAt, IsActive)
  VALUES (ManufactureId, ContactPerson, ContactDesignation, Phone, Email, Web, Fax, LaneLine, IFNULL(CreatedBy, 0), NOW(), IFNULL(CreatedBy, 0), NOW(), IFNULL(IsActive, 1));
  SELECT LAST_INSERT_ID();
END //

CREATE PROCEDURE UpdateManufactureMASContactDetails(IN Id INT, IN ManufactureId INT, IN ContactPerson VARCHAR(200), IN ContactDesignation VARCHAR(200), IN Phone VARCHAR(50),
  IN Email VARCHAR(200), IN Web VARCHAR(200), IN Fax VARCHAR(50), IN LaneLine VARCHAR(50), IN CreatedBy INT, IN CreatedAt DATETIME, IN ModifiedBy INT, IN ModifiedAt DATETIME,
  IN IsActive BIT(1))
BEGIN
  UPDATE ManufactureContactDetails d
     SET d.ManufactureId = ManufactureId, d.ContactPerson = ContactPerson, d.ContactDesignation = ContactDesignation, d.Phone = Phone, d.Email = Email, d.Web = Web,
         d.Fax = Fax, d.LaneLine = LaneLine, d.ModifiedBy = IFNULL(ModifiedBy, 0), d.ModifiedAt = NOW(), d.IsActive = IFNULL(IsActive, d.IsActive)
   WHERE d.Id = Id;
  SELECT ROW_COUNT();
END //

CREATE PROCEDURE GetManufactureMASContactDetailsById(IN Id INT)
BEGIN
  SELECT d.Id, d.ManufactureId, d.ContactPerson, d.ContactDesignation, d.Phone, d.Email, d.Web, d.Fax, d.LaneLine, d.CreatedBy, d.CreatedAt, d.ModifiedBy, d.ModifiedAt, d.IsActive
    FROM ManufactureContactDetails d WHERE d.ManufactureId = Id ORDER BY d.Id;
END //

CREATE PROCEDURE ListManufactureMASContactDetails()
BEGIN
  SELECT d.Id, d.ManufactureId, d.ContactPerson, d.ContactDesignation, d.Phone, d.Email, d.Web, d.Fax, d.LaneLine, d.CreatedBy, d.CreatedAt, d.ModifiedBy, d.ModifiedAt, d.IsActive
    FROM ManufactureContactDetails d ORDER BY d.Id;
END //

CREATE PROCEDURE DeleteManufactureMASContactDetailsByID(IN Id INT)
BEGIN
  DELETE d FROM ManufactureContactDetails d WHERE d.Id = Id;
  SELECT ROW_COUNT();
END //

-- ManufactureImagesMAS
CREATE PROCEDURE CREATEManufactureImagesMAS(IN Id INT, IN ManufactureId INT, IN ImageFile VARCHAR(500), IN CreatedBy INT, IN CreatedAt DATETIME, IN ModifiedBy INT,
  IN ModifiedAt DATETIME, IN IsActive BIT(1))
BEGIN
  INSERT INTO ManufactureImagesMAS (ManufactureId, ImageFile, CreatedBy, CreatedAt, ModifiedBy, ModifiedAt, IsActive, IsDeleted)
  VALUES (ManufactureId, ImageFile, IFNULL(CreatedBy, 0), NOW(), IFNULL(CreatedBy, 0), NOW(), IFNULL(IsActive, 1), 1);
  SELECT LAST_INSERT_ID();
END //

CREATE PROCEDURE UPDATEManufactureImagesMAS(IN Id INT, IN ManufactureId INT, IN ImageFile VARCHAR(500), IN CreatedBy INT, IN CreatedAt DATETIME, IN ModifiedBy INT,
  IN ModifiedAt DATETIME, IN IsActive BIT(1))
BEGIN
  UPDATE ManufactureImagesMAS i
     SET i.ManufactureId = ManufactureId, i.ImageFile = ImageFile, i.ModifiedBy = IFNULL(ModifiedBy, 0), i.ModifiedAt = NOW(), i.IsActive = IFNULL(IsActive, i.IsActive)
   WHERE i.Id = Id AND i.IsDeleted = 1;
  SELECT ROW_COUNT();
END //

CREATE PROCEDURE GETManufactureImagesMASByID(IN Id INT)
BEGIN
  SELECT i.Id, i.ManufactureId, i.ImageFile, i.CreatedBy, i.CreatedAt, i.ModifiedBy, i.ModifiedAt, i.IsActive
    FROM ManufactureImagesMAS i WHERE i.Id = Id AND i.IsDeleted = 1;
END //

CREATE PROCEDURE ListManufactureImagesMAS()
BEGIN
  SELECT i.Id, i.ManufactureId, i.ImageFile, i.CreatedBy, i.CreatedAt, i.ModifiedBy, i.ModifiedAt, i.IsActive
    FROM ManufactureImagesMAS i WHERE i.IsDeleted = 1 ORDER BY i.Id;
END //

CREATE PROCEDURE ListManufactureImagesMASByManufactureMAS(IN ManufactureId INT)
BEGIN
  SELECT i.Id, i.ManufactureId, i.ImageFile, i.CreatedBy, i.CreatedAt, i.ModifiedBy, i.ModifiedAt, i.IsActive
    FROM ManufactureImagesMAS i WHERE i.ManufactureId = ManufactureId AND i.IsDeleted = 1 ORDER BY i.Id;
END //

CREATE PROCEDURE DELETEManufactureImagesMASByID(IN Id INT)
BEGIN
  UPDATE ManufactureImagesMAS i SET i.IsDeleted = 0, i.ModifiedAt = NOW() WHERE i.Id = Id AND i.IsDeleted = 1;
  SELECT ROW_COUNT();
END //
DELIMITER ;
