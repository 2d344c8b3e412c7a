-- Product images: the image files (saved by FileUpload/InventoryImages) shown for an item. A delete clears IsActive; lists show active rows.
CREATE TABLE ProductImagesMAS (
  Id INT AUTO_INCREMENT PRIMARY KEY,
  ItemId INT NOT NULL,
  ImageFile VARCHAR(500) NOT NULL,
  CreatedBy INT NOT NULL DEFAULT 0,
  CreatedAt DATETIME NOT NULL,
  ModifiedBy INT NOT NULL DEFAULT 0,
  ModifiedAt DATETIME NOT NULL,
  IsActive BIT(1) NOT NULL DEFAULT 1
);

DELIMITER //
CREATE PROCEDURE CREATEProductImagesMAS(IN Id INT, IN ItemId INT, IN ImageFile VARCHAR(500), IN CreatedBy INT, IN CreatedAt DATETIME, IN ModifiedBy INT,
  IN ModifiedAt DATETIME, IN IsActive BIT(1))
BEGIN
  INSERT INTO ProductImagesMAS (ItemId, ImageFile, CreatedBy, CreatedAt, ModifiedBy, ModifiedAt, IsActive)
  VALUES (ItemId, ImageFile, IFNULL(CreatedBy, 0), NOW(), IFNULL(ModifiedBy, 0), NOW(), IFNULL(IsActive, 1));
  SELECT LAST_INSERT_ID();
END //

CREATE PROCEDURE UPDATEProductImagesMAS(IN Id INT, IN ItemId INT, IN ImageFile VARCHAR(500), IN CreatedBy INT, IN CreatedAt DATETIME, IN ModifiedBy INT,
  IN ModifiedAt DATETIME, IN IsActive BIT(1))
BEGIN
  UPDATE ProductImagesMAS p
     SET p.ItemId = ItemId, p.ImageFile = ImageFile, p.ModifiedBy = IFNULL(ModifiedBy, 0), p.ModifiedAt = NOW(), p.IsActive = IFNULL(IsActive, p.IsActive)
   WHERE p.Id = Id AND p.IsActive = 1;
  SELECT ROW_COUNT();
END //

CREATE PROCEDURE GETProductImagesMASByID(IN Id INT)
BEGIN
  SELECT p.Id, p.ItemId, p.ImageFile, p.CreatedBy, p.CreatedAt, p.ModifiedBy, p.ModifiedAt, p.IsActive FROM ProductImagesMAS p WHERE p.Id = Id AND p.IsActive = 1;
END //

CREATE PROCEDURE ListProductImagesMAS()
BEGIN
  SELECT p.Id, p.ItemId, p.ImageFile, p.CreatedBy, p.CreatedAt, p.ModifiedBy, p.ModifiedAt, p.IsActive FROM ProductImagesMAS p WHERE p.IsActive = 1 ORDER BY p.Id;
END //

-- The images of an item created between two dates, a page at a time (PageSize 0 = all).
CREATE PROCEDURE ListProductImagesMASByItemMAS(IN ID INT, IN StartDate DATETIME, IN EndDate DATETIME, IN PageNum INT, IN PageSize INT)
BEGIN
  DECLARE lim INT DEFAULT IF(PageSize > 0, PageSize, 1000000);
  DECLARE off INT DEFAULT IF(PageSize > 0 AND PageNum > 1, (PageNum - 1) * PageSize, 0);
  SELECT p.Id, p.ItemId, p.ImageFile, p.CreatedBy, p.CreatedAt, p.ModifiedBy, p.ModifiedAt, p.IsActive FROM ProductImagesMAS p
   WHERE p.ItemId = ID AND p.IsActive = 1 AND p.CreatedAt BETWEEN IFNULL(StartDate, '1000-01-01') AND IFNULL(EndDate, '9999-12-31')
   ORDER BY p.Id LIMIT lim OFFSET off;
END //

CREATE PROCEDURE DELETEProductImagesMASByID(IN Id INT)
BEGIN
  UPDATE ProductImagesMAS p SET p.IsActive = 0, p.ModifiedAt = NOW() WHERE p.Id = Id AND p.IsActive = 1;
  SELECT ROW_COUNT();
END //
DELIMITER ;
