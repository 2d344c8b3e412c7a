-- Packages (a priced bundle of items and services, mirrored as a service in the HMS) and the items in each package (PackageItemMappingMAP).
-- IsDeleted = 1 marks a live row (PackageItemMappingMAPBL keeps the rows with IsDeleted != false); a delete sets it to 0.
-- Dates a caller leaves out are kept as 1000-01-01 (the readers convert every column without a null check).
CREATE TABLE PackageItemMAS (
  Id INT AUTO_INCREMENT PRIMARY KEY,
  Code VARCHAR(100) NOT NULL DEFAULT '',
  PackageId VARCHAR(100) NOT NULL DEFAULT '',
  PackageValidityDate DATETIME NOT NULL,
  Price DECIMAL(18,2) NOT NULL DEFAULT 0,
  Discount VARCHAR(50) NOT NULL DEFAULT '',
  PackageStatus VARCHAR(50) NOT NULL DEFAULT '',
  PackageName VARCHAR(300) NOT NULL DEFAULT '',
  DisplayName VARCHAR(300) NOT NULL DEFAULT '',
  Description VARCHAR(2000) NOT NULL DEFAULT '',
  ValidityPeriodDays VARCHAR(50) NOT NULL DEFAULT '',
  PackageImageUrl VARCHAR(500) NOT NULL DEFAULT '',
  DiscountType INT NOT NULL DEFAULT 0,
  CreatedBy INT NOT NULL DEFAULT 0,
  CreatedOn DATETIME NOT NULL,
  ModifiedBy INT NOT NULL DEFAULT 0,
  ModifiedAt DATETIME NOT NULL,
  PackageType INT NOT NULL DEFAULT 0,
  PackageCategory VARCHAR(100) NOT NULL DEFAULT '',
  NeverExpiry INT NOT NULL DEFAULT 0,
  ValidityPeriodDate VARCHAR(50) NOT NULL DEFAULT '',
  MasterCategoryId INT NOT NULL DEFAULT 0,
  MasterSubCategoryId INT NOT NULL DEFAULT 0,
  MasterDepartmentId INT NOT NULL DEFAULT 0,
  SubDepartmentId INT NOT NULL DEFAULT 0,
  DisplayOnMobile INT NOT NULL DEFAULT 0,
  Remarks VARCHAR(2000) NOT NULL DEFAULT '',
  ValidityFromDate DATETIME NOT NULL,
  ValidityToDate DATETIME NOT NULL,
  Isvalid INT NOT NULL DEFAULT 0,
  Highlights VARCHAR(2000) NOT NULL DEFAULT '',
  SalesText VARCHAR(2000) NOT NULL DEFAULT '',
  HighlightsDescription VARCHAR(2000) NOT NULL DEFAULT '',
  TermsAndCondition VARCHAR(4000) NOT NULL DEFAULT '',
  IsSurgical INT NOT NULL DEFAULT 0,
  IsActivate INT NOT NULL DEFAULT 0,
  IsConsumable INT NOT NULL DEFAULT 0,
  PkgShortName VARCHAR(100) NOT NULL DEFAULT '',
  BaseAmountType INT NOT NULL DEFAULT 0,
  BaseAmount VARCHAR(50) NOT NULL DEFAULT '',
  RangeMin VARCHAR(50) NOT NULL DEFAULT '',
  RangeMax VARCHAR(50) NOT NULL DEFAULT '',
  IsActive BIT(1) NOT NULL DEFAULT 1,
  IsDeleted BIT(1) NOT NULL DEFAULT 1,
  EntityId INT NOT NULL DEFAULT 0,
  HospitalId INT NOT NULL DEFAULT 0,
  BranchId INT NOT NULL DEFAULT 0,
  StoreId INT NOT NULL DEFAULT 0,
  EntityOperationId INT NOT NULL DEFAULT 0,
  Service_id INT NOT NULL DEFAULT 0
);

CREATE TABLE PackageItemMappingMAP (
  Id INT AUTO_INCREMENT PRIMARY KEY,
  PackageId INT NOT NULL,
  ItemId INT NOT NULL,
  ItemName VARCHAR(300) NOT NULL DEFAULT '',
  Quantity VARCHAR(50) NOT NULL DEFAULT '',
  UOMId INT NOT NULL DEFAULT 0,
  UOM VARCHAR(100) NOT NULL DEFAULT '',
  EntityId INT NOT NULL DEFAULT 0,
  IsActive BIT(1) NOT NULL DEFAULT 1,
  IsDeleted BIT(1) NOT NULL DEFAULT 1,
  CreatedBy INT NOT NULL DEFAULT 0,
  CreatedOn DATETIME NOT NULL,
  ModifiedBy INT NOT NULL DEFAULT 0,
  ModifiedAt DATETIME NOT NULL
);

DELIMITER //
CREATE PROCEDURE CREATEPackageMAS(IN Id INT, IN Code VARCHAR(100), IN PackageId VARCHAR(100), IN PackageValidityDate DATETIME, IN Price DECIMAL(18,2), IN Discount VARCHAR(50), IN
  PackageStatus VARCHAR(50), IN PackageName VARCHAR(300), IN DisplayName VARCHAR(300), IN Description VARCHAR(2000), IN ValidityPeriodDays
  VARCHAR(50), IN PackageImageUrl VARCHAR(500), IN DiscountType INT, IN CreatedBy INT, IN CreatedOn DATETIME, IN ModifiedBy INT, IN ModifiedAt
  DATETIME, IN PackageType INT, IN PackageCategory VARCHAR(100), IN NeverExpiry INT, IN ValidityPeriodDate VARCHAR(50), IN MasterCategoryId INT, IN
  MasterSubCategoryId INT, IN MasterDepartmentId INT, IN SubDepartmentId INT, IN DisplayOnMobile INT, IN Remarks VARCHAR(2000), IN ValidityFromDate
  DATETIME, IN ValidityToDate DATETIME, IN Isvalid INT, IN Highlights VARCHAR(2000), IN SalesText VARCHAR(2000), IN HighlightsDescription
  VARCHAR(2000), IN TermsAndCondition VARCHAR(4000), IN IsSurgical INT, IN IsActivate INT, IN IsConsumable INT, IN PkgShortName VARCHAR(100), IN
  BaseAmountType INT, IN BaseAmount VARCHAR(50), IN RangeMin VARCHAR(50), IN RangeMax VARCHAR(50), IN IsActive BIT(1), IN IsDeleted BIT(1), IN
  EntityId INT, IN HospitalId INT, IN BranchId INT, IN StoreId INT, IN EntityOperationId INT, IN Service_id INT)
BEGIN
  INSERT INTO PackageItemMAS (Code, PackageId, PackageValidityDate, Price, Discount, PackageStatus, PackageName, DisplayName, Description, ValidityPeriodDays, PackageImageUrl,
                              DiscountType, CreatedBy, CreatedOn, ModifiedBy, ModifiedAt, PackageType, PackageCategory, NeverExpiry,
                              ValidityPeriodDate, MasterCategoryId, MasterSubCategoryId, MasterDepartmentId, SubDepartmentId, DisplayOnMobile,
                              Remarks, ValidityFromDate, ValidityToDate, Isvalid, Highlights, SalesText, HighlightsDescription, TermsAndCondition,
                              IsSurgical, IsActivate, IsConsumable, PkgShortName, BaseAmountType, BaseAmount, RangeMin, RangeMax, IsActive, IsDeleted,
                              EntityId, HospitalId, BranchId, StoreId, EntityOperationId, Service_id)
  VALUES (IFNULL(Code, ''), IFNULL(PackageId, ''), IFNULL(PackageValidityDate, '1000-01-01'), IFNULL(Price, 0), IFNULL(Discount, ''), IFNULL(PackageStatus, ''),
          IFNULL(PackageName, ''), IFNULL(DisplayName, ''), IFNULL(Description, ''), IFNULL(ValidityPeriodDays, ''), IFNULL(PackageImageUrl, ''),
          IFNULL(DiscountType, 0), IFNULL(CreatedBy, 0), NOW(), IFNULL(ModifiedBy, 0), NOW(), IFNULL(PackageType, 0), IFNULL(PackageCategory, ''),
          IFNULL(NeverExpiry, 0), IFNULL(ValidityPeriodDate, ''), IFNULL(MasterCategoryId, 0), IFNULL(MasterSubCategoryId, 0),
          IFNULL(MasterDepartmentId, 0), IFNULL(SubDepartmentId, 0), IFNULL(DisplayOnMobile, 0), IFNULL(Remarks, ''), IFNULL(ValidityFromDate,
          '1000-01-01'), IFNULL(ValidityToDate, '1000-01-01'), IFNULL(Isvalid, 0), IFNULL(Highlights, ''), IFNULL(SalesText, ''),
          IFNULL(HighlightsDescription, ''), IFNULL(TermsAndCondition, ''), IFNULL(IsSurgical, 0), IFNULL(IsActivate, 0), IFNULL(IsConsumable, 0),
          IFNULL(PkgShortName, ''), IFNULL(BaseAmountType, 0), IFNULL(BaseAmount, ''), IFNULL(RangeMin, ''), IFNULL(RangeMax, ''), IFNULL(IsActive,
          1), 1, IFNULL(EntityId, 0), IFNULL(HospitalId, 0), IFNULL(BranchId, 0), IFNULL(StoreId, 0), IFNULL(EntityOperationId, 0), IFNULL(Service_id,
          0));
  SELECT p.Id, p.Service_id FROM PackageItemMAS p WHERE p.Id = LAST_INSERT_ID();
END //

CREATE PROCEDURE UPDATEPackageMAS(IN Id INT, IN Code VARCHAR(100), IN PackageId VARCHAR(100), IN PackageValidityDate DATETIME, IN Price DECIMAL(18,2), IN Discount VARCHAR(50), IN
  PackageStatus VARCHAR(50), IN PackageName VARCHAR(300), IN DisplayName VARCHAR(300), IN Description VARCHAR(2000), IN ValidityPeriodDays
  VARCHAR(50), IN PackageImageUrl VARCHAR(500), IN DiscountType INT, IN CreatedBy INT, IN CreatedOn DATETIME, IN ModifiedBy INT, IN ModifiedAt
  DATETIME, IN PackageType INT, IN PackageCategory VARCHAR(100), IN NeverExpiry INT, IN ValidityPeriodDate VARCHAR(50), IN MasterCategoryId INT, IN
  MasterSubCategoryId INT, IN MasterDepartmentId INT, IN SubDepartmentId INT, IN DisplayOnMobile INT, IN Remarks VARCHAR(2000), IN ValidityFromDate
  DATETIME, IN ValidityToDate DATETIME, IN Isvalid INT, IN Highlights VARCHAR(2000), IN SalesText VARCHAR(2000), IN HighlightsDescription
  VARCHAR(2000), IN TermsAndCondition VARCHAR(4000), IN IsSurgical INT, IN IsActivate INT, IN IsConsumable INT, IN PkgShortName VARCHAR(100), IN
  BaseAmountType INT, IN BaseAmount VARCHAR(50), IN RangeMin VARCHAR(50), IN RangeMax VARCHAR(50), IN IsActive BIT(1), IN IsDeleted BIT(1), IN
  EntityId INT, IN HospitalId INT, IN BranchId INT, IN StoreId INT, IN EntityOperationId INT, IN Service_id INT)
BEGIN
  UPDATE PackageItemMAS p
     SET p.Code = IFNULL(Code, ''), p.PackageId = IFNULL(PackageId, ''), p.PackageValidityDate = IFNULL(PackageValidityDate, '1000-01-01'), p.Price =
         IFNULL(Price, 0), p.Discount = IFNULL(Discount, ''), p.PackageStatus = IFNULL(PackageStatus, ''), p.PackageName = IFNULL(PackageName, ''),
         p.DisplayName = IFNULL(DisplayName, ''), p.Description = IFNULL(Description, ''), p.ValidityPeriodDays = IFNULL(ValidityPeriodDays, ''),
         p.PackageImageUrl = IFNULL(PackageImageUrl, ''), p.DiscountType = IFNULL(DiscountType, 0), p.ModifiedBy = IFNULL(ModifiedBy, 0), p.ModifiedAt
         = NOW(), p.PackageType = IFNULL(PackageType, 0), p.PackageCategory = IFNULL(PackageCategory, ''), p.NeverExpiry = IFNULL(NeverExpiry, 0),
         p.ValidityPeriodDate = IFNULL(ValidityPeriodDate, ''), p.MasterCategoryId = IFNULL(MasterCategoryId, 0), p.MasterSubCategoryId =
         IFNULL(MasterSubCategoryId, 0), p.MasterDepartmentId = IFNULL(MasterDepartmentId, 0), p.SubDepartmentId = IFNULL(SubDepartmentId, 0),
         p.DisplayOnMobile = IFNULL(DisplayOnMobile, 0), p.Remarks = IFNULL(Remarks, ''), p.ValidityFromDate = IFNULL(ValidityFromDate, '1000-01-01'),
         p.ValidityToDate = IFNULL(ValidityToDate, '1000-01-01'), p.Isvalid = IFNULL(Isvalid, 0), p.Highlights = IFNULL(Highlights, ''), p.SalesText =
         IFNULL(SalesText, ''), p.HighlightsDescription = IFNULL(HighlightsDescription, ''), p.TermsAndCondition = IFNULL(TermsAndCondition, ''),
         p.IsSurgical = IFNULL(IsSurgical, 0), p.IsActivate = IFNULL(IsActivate, 0), p.IsConsumable = IFNULL(IsConsumable, 0), p.PkgShortName =
         IFNULL(PkgShortName, ''), p.BaseAmountType = IFNULL(BaseAmountType, 0), p.BaseAmount = IFNULL(BaseAmount, ''), p.RangeMin = IFNULL(RangeMin,
         ''), p.RangeMax = IFNULL(RangeMax, ''), p.IsActive = IFNULL(IsActive, 1), p.EntityId = IFNULL(EntityId, 0), p.HospitalId = IFNULL(HospitalId,
         0), p.BranchId = IFNULL(BranchId, 0), p.StoreId = IFNULL(StoreId, 0), p.EntityOperationId = IFNULL(EntityOperationId, 0), p.Service_id =
         IFNULL(Service_id, 0)
   WHERE p.Id = Id AND p.IsDeleted = 1;
  SELECT p.Id, p.Service_id FROM PackageItemMAS p WHERE p.Id = Id AND p.IsDeleted = 1;
END //

CREATE PROCEDURE GetPackageMASById(IN Id INT)
BEGIN
  SELECT p.Id, p.Code, p.PackageId, p.PackageValidityDate, p.Price, p.Discount, p.PackageStatus, p.PackageName, p.DisplayName, p.Description,
         p.ValidityPeriodDays, p.PackageImageUrl, p.DiscountType, p.CreatedBy, p.CreatedOn, p.ModifiedBy, p.ModifiedAt, p.PackageType,
         p.PackageCategory, p.NeverExpiry, p.ValidityPeriodDate, p.MasterCategoryId, p.MasterSubCategoryId, p.MasterDepartmentId, p.SubDepartmentId,
         p.DisplayOnMobile, p.Remarks, p.ValidityFromDate, p.ValidityToDate, p.Isvalid, p.Highlights, p.SalesText, p.HighlightsDescription,
         p.TermsAndCondition, p.IsSurgical, p.IsActivate, p.IsConsumable, p.PkgShortName, p.BaseAmountType, p.BaseAmount, p.RangeMin, p.RangeMax,
         p.IsActive, p.IsDeleted, p.EntityId, p.HospitalId, p.BranchId, p.StoreId, p.EntityOperationId, p.Service_id
    FROM PackageItemMAS p WHERE p.Id = Id AND p.IsDeleted = 1;
END //

CREATE PROCEDURE ListPackageMAS()
BEGIN
  SELECT p.Id, p.Code, p.PackageId, p.PackageValidityDate, p.Price, p.Discount, p.PackageStatus, p.PackageName, p.DisplayName, p.Description,
         p.ValidityPeriodDays, p.PackageImageUrl, p.DiscountType, p.CreatedBy, p.CreatedOn, p.ModifiedBy, p.ModifiedAt, p.PackageType,
         p.PackageCategory, p.NeverExpiry, p.ValidityPeriodDate, p.MasterCategoryId, p.MasterSubCategoryId, p.MasterDepartmentId, p.SubDepartmentId,
         p.DisplayOnMobile, p.Remarks, p.ValidityFromDate, p.ValidityToDate, p.Isvalid, p.Highlights, p.SalesText, p.HighlightsDescription,
         p.TermsAndCondition, p.IsSurgical, p.IsActivate, p.IsConsumable, p.PkgShortName, p.BaseAmountType, p.BaseAmount, p.RangeMin, p.RangeMax,
         p.IsActive, p.IsDeleted, p.EntityId, p.HospitalId, p.BranchId, p.StoreId, p.EntityOperationId, p.Service_id
    FROM PackageItemMAS p WHERE p.IsDeleted = 1 ORDER BY p.Id;
END //

CREATE PROCEDURE DELETEPackageMASByID(IN Id INT)
BEGIN
  UPDATE PackageItemMAS p SET p.IsDeleted = 0, p.ModifiedAt = NOW() WHERE p.Id = Id AND p.IsDeleted = 1;
  SELECT ROW_COUNT();
END //

CREATE PROCEDURE ActivePackageMASByID(IN Id INT, IN Status BIT(1))
BEGIN
  UPDATE PackageItemMAS p SET p.IsActive = Status, p.ModifiedAt = NOW() WHERE p.Id = Id AND p.IsDeleted = 1;
  SELECT ROW_COUNT();
END //

CREATE PROCEDURE CreatePackageItemMapping(IN Id INT, IN PackageId INT, IN ItemName VARCHAR(300), IN Quantity VARCHAR(50), IN CreatedBy INT, IN CreatedOn DATETIME,
  IN ModifiedBy INT, IN ModifiedAt DATETIME, IN EntityId INT, IN ItemId INT, IN UOMId INT, IN UOM VARCHAR(100))
BEGIN
  INSERT INTO PackageItemMappingMAP (PackageId, ItemId, ItemName, Quantity, UOMId, UOM, EntityId, CreatedBy, CreatedOn, ModifiedBy, ModifiedAt)
  VALUES (PackageId, ItemId, IFNULL(ItemName, ''), IFNULL(Quantity, ''), IFNULL(UOMId, 0), IFNULL(UOM, ''), IFNULL(EntityId, 0),
          IFNULL(CreatedBy, 0), NOW(), IFNULL(ModifiedBy, 0), NOW());
  SELECT LAST_INSERT_ID();
END //

CREATE PROCEDURE UpdatePackageItemMapping(IN Id INT, IN PackageId INT, IN ItemName VARCHAR(300), IN Quantity VARCHAR(50), IN CreatedBy INT, IN CreatedOn DATETIME,
  IN ModifiedBy INT, IN ModifiedAt DATETIME, IN EntityId INT, IN ItemId INT)
BEGIN
  UPDATE PackageItemMappingMAP m
     SET m.PackageId = PackageId, m.ItemId = ItemId, m.ItemName = IFNULL(ItemName, ''), m.Quantity = IFNULL(Quantity, ''),
         m.EntityId = IFNULL(EntityId, m.EntityId), m.ModifiedBy = IFNULL(ModifiedBy, 0), m.ModifiedAt = NOW()
   WHERE m.Id = Id AND m.IsDeleted = 1;
  SELECT ROW_COUNT();
END //

CREATE PROCEDURE GETPackageItemMappingByID(IN Id INT)
BEGIN
  SELECT m.Id, m.PackageId, m.ItemId, m.ItemName, m.Quantity, m.UOMId, m.UOM, m.EntityId, m.IsActive, m.IsDeleted, m.CreatedBy, m.CreatedOn, m.ModifiedBy, m.ModifiedAt
    FROM PackageItemMappingMAP m WHERE m.Id = Id AND m.IsDeleted = 1;
END //

CREATE PROCEDURE ListPackageItemMapping()
BEGIN
  SELECT m.Id, m.PackageId, m.ItemId, m.ItemName, m.Quantity, m.UOMId, m.UOM, m.EntityId, m.IsActive, m.IsDeleted, m.CreatedBy, m.CreatedOn, m.ModifiedBy, m.ModifiedAt
    FROM PackageItemMappingMAP m WHERE m.IsDeleted = 1 ORDER BY m.Id;
END //

-- The live, active items of a package, with the item's category (product type), MRP and the package's store and consumable flag.
CREATE PROCEDURE ListItemByPackageId(IN PackageId VARCHAR(50))
BEGIN
  SELECT m.PackageId, m.ItemId, m.ItemName, m.Quantity, m.UOMId, m.UOM, i.ItemTypeId AS CategoryId, t.Name AS CategoryName, i.MRP,
         p.IsConsumable, p.StoreId
    FROM PackageItemMappingMAP m
    LEFT JOIN ItemMAS i ON i.Id = m.ItemId
    LEFT JOIN ProductTypeMAS t ON t.Id = i.ItemTypeId
    LEFT JOIN PackageItemMAS p ON p.Id = m.PackageId
   WHERE m.PackageId = PackageId AND m.IsDeleted = 1 AND m.IsActive = 1 ORDER BY m.Id;
END //

CREATE PROCEDURE DELETEPackageItemMappingByID(IN Id INT)
BEGIN
  UPDATE PackageItemMappingMAP m SET m.IsDeleted = 0, m.ModifiedAt = NOW() WHERE m.Id = Id AND m.IsDeleted = 1;
END //

-- Active on/off of an item of a package (PackageItemMappingMAPDBMgr.Active).
CREATE PROCEDURE ActivePackageItemMASByID(IN Id INT, IN Status BIT(1))
BEGIN
  UPDATE PackageItemMappingMAP m SET m.IsActive = Status, m.ModifiedAt = NOW() WHERE m.Id = Id AND m.IsDeleted = 1;
  SELECT ROW_COUNT();
END //
DELIMITER ;
