-- Stock reasons (why stock is adjusted or returned) and the stock transaction history (one row an item moved in or out of a store).
-- StockReasonMAS: IsDeleted = 1 is a live row (the duplicate check keeps reasons "IsDeleted == true"); a delete sets IsDeleted = 0.
-- StockTransactionHIS has IsActive and no IsDeleted: a delete sets IsActive = 0.
CREATE TABLE StockReasonMAS (
  Id INT AUTO_INCREMENT PRIMARY KEY,
  Code VARCHAR(50),
  ReasonName VARCHAR(200),
  Remarks VARCHAR(500),
  HospitalId INT NOT NULL DEFAULT 0,
  BranchId INT NOT NULL DEFAULT 0,
  EntityId INT NOT NULL DEFAULT 0,
  IsActive BIT(1) NOT NULL DEFAULT 1,
  IsDeleted BIT(1) NOT NULL DEFAULT 1,
  CreatedBy INT NOT NULL DEFAULT 0,
  CreatedAt DATETIME NOT NULL,
  ModifiedBy INT NOT NULL DEFAULT 0,
  ModifiedAt DATETIME NOT NULL
);

CREATE TABLE StockTransactionHIS (
  Id INT AUTO_INCREMENT PRIMARY KEY,
  DocType VARCHAR(20),
  DocNo VARCHAR(50),
  DocDate DATETIME NOT NULL,
  LotNo INT NOT NULL DEFAULT 0,
  ItemId INT NOT NULL DEFAULT 0,
  Qty INT NOT NULL DEFAULT 0,
  `InOut` VARCHAR(10),
  StoreId INT NOT NULL DEFAULT 0,
  HospitalId INT NOT NULL DEFAULT 0,
  BranchId INT NOT NULL DEFAULT 0,
  IsActive BIT(1) NOT NULL DEFAULT 1,
  CreatedBy INT NOT NULL DEFAULT 0,
  CreatedAt DATETIME NOT NULL,
  ModifiedBy INT NOT NULL DEFAULT 0,
  ModifiedAt DATETIME NOT NULL
);

DELIMITER //
CREATE PROCEDURE CREATEStockReasonMAS(IN Id INT, IN Code VARCHAR(50), IN ReasonName VARCHAR(200), IN Remarks VARCHAR(500), IN IsActive BIT(1),
  IN ModifiedBy INT, IN ModifiedAt DATETIME, IN CreatedBy INT, IN CreatedAt DATETIME, IN HospitalId INT, IN BranchId INT, IN EntityId INT)
BEGIN
  INSERT INTO StockReasonMAS (Code, ReasonName, Remarks, HospitalId, BranchId, EntityId, IsActive, IsDeleted, CreatedBy, CreatedAt, ModifiedBy, ModifiedAt)
  VALUES (Code, ReasonName, Remarks, IFNULL(HospitalId, 0), IFNULL(BranchId, 0), IFNULL(EntityId, 0), IFNULL(IsActive, 1), 1,
          IFNULL(CreatedBy, 0), NOW(), IFNULL(ModifiedBy, 0), NOW());
  SELECT LAST_INSERT_ID();
END //

CREATE PROCEDURE UPDATEStockReasonMAS(IN Id INT, IN Code VARCHAR(50), IN ReasonName VARCHAR(200), IN Remarks VARCHAR(500), IN IsActive BIT(1),
  IN ModifiedBy INT, IN ModifiedAt DATETIME, IN CreatedBy INT, IN CreatedAt DATETIME, IN HospitalId INT, IN BranchId INT)
BEGIN
  UPDATE StockReasonMAS r
     SET r.Code = Code, r.ReasonName = ReasonName, r.Remarks = Remarks, r.IsActive = IFNULL(IsActive, r.IsActive),
         r.HospitalId = IFNULL(HospitalId, r.HospitalId), r.BranchId = IFNULL(BranchId, r.BranchId),
         r.ModifiedBy = IFNULL(ModifiedBy, r.ModifiedBy), r.ModifiedAt = NOW()
   WHERE r.Id = Id AND r.IsDeleted = 1;
  SELECT ROW_COUNT();
END //

CREATE PROCEDURE GETStockReasonMASByID(IN Id INT)
BEGIN
  SELECT r.Id, r.Code, r.ReasonName, r.Remarks, r.IsActive, r.IsDeleted, r.ModifiedBy, r.ModifiedAt, r.CreatedBy, r.CreatedAt, r.HospitalId,
         r.BranchId, r.EntityId
    FROM StockReasonMAS r WHERE r.Id = Id AND r.IsDeleted = 1;
END //

CREATE PROCEDURE ListStockReasonMAS()
BEGIN
  SELECT r.Id, r.Code, r.ReasonName, r.Remarks, r.IsActive, r.IsDeleted, r.ModifiedBy, r.ModifiedAt, r.CreatedBy, r.CreatedAt, r.HospitalId,
         r.BranchId, r.EntityId, ROW_NUMBER() OVER (ORDER BY r.Id) AS RowNumber
    FROM StockReasonMAS r WHERE r.IsDeleted = 1 ORDER BY r.Id;
END //

CREATE PROCEDURE DELETEStockReasonMASByID(IN Id INT)
BEGIN
  UPDATE StockReasonMAS r SET r.IsDeleted = 0 WHERE r.Id = Id AND r.IsDeleted = 1;
  SELECT ROW_COUNT();
END //

CREATE PROCEDURE ActiveStockReasonMASByID(IN Id INT, IN Status BIT(1))
BEGIN
  UPDATE StockReasonMAS r SET r.IsActive = Status WHERE r.Id = Id AND r.IsDeleted = 1;
  SELECT ROW_COUNT();
END //

CREATE PROCEDURE CREATEStockTransactionHIS(IN Id INT, IN DocType VARCHAR(20), IN DocNo VARCHAR(50), IN DocDate DATETIME, IN LotNo INT, IN ItemId INT,
  IN Qty INT, IN `InOut` VARCHAR(10), IN StoreId INT, IN HospitalId INT, IN BranchId INT, IN CreatedBy INT, IN CreatedAt DATETIME, IN ModifiedBy INT,
  IN ModifiedAt DATETIME, IN IsActive BIT(1))
BEGIN
  INSERT INTO StockTransactionHIS (DocType, DocNo, DocDate, LotNo, ItemId, Qty, `InOut`, StoreId, HospitalId, BranchId, IsActive, CreatedBy, CreatedAt,
                                   ModifiedBy, ModifiedAt)
  VALUES (DocType, DocNo, IFNULL(DocDate, NOW()), IFNULL(LotNo, 0), ItemId, IFNULL(Qty, 0), `InOut`, StoreId, IFNULL(HospitalId, 0), IFNULL(BranchId, 0),
          IFNULL(IsActive, 1), IFNULL(CreatedBy, 0), NOW(), IFNULL(ModifiedBy, 0), NOW());
  SELECT LAST_INSERT_ID();
END //

CREATE PROCEDURE UPDATEStockTransactionHIS(IN Id INT, IN DocType VARCHAR(20), IN DocNo VARCHAR(50), IN DocDate DATETIME, IN LotNo INT, IN ItemId INT,
  IN Qty INT, IN `InOut` VARCHAR(10), IN StoreId INT, IN HospitalId INT, IN BranchId INT, IN CreatedBy INT, IN CreatedAt DATETIME, IN ModifiedBy INT,
  IN ModifiedAt DATETIME, IN IsActive BIT(1))
BEGIN
  UPDATE StockTransactionHIS h
     SET h.DocType = DocType, h.DocNo = DocNo, h.DocDate = IFNULL(DocDate, h.DocDate), h.LotNo = IFNULL(LotNo, 0), h.ItemId = ItemId,
         h.Qty = IFNULL(Qty, 0), h.`InOut` = `InOut`, h.StoreId = StoreId, h.HospitalId = IFNULL(HospitalId, h.HospitalId),
         h.BranchId = IFNULL(BranchId, h.BranchId), h.IsActive = IFNULL(IsActive, h.IsActive), h.ModifiedBy = IFNULL(ModifiedBy, h.ModifiedBy),
         h.ModifiedAt = NOW()
   WHERE h.Id = Id;
  SELECT ROW_COUNT();
END //

CREATE PROCEDURE GETStockTransactionHISByID(IN Id INT)
BEGIN
  SELECT h.Id, h.DocType, h.DocNo, h.DocDate, h.LotNo, h.ItemId, h.Qty, h.`InOut`, h.StoreId, h.HospitalId, h.BranchId, h.CreatedBy, h.CreatedAt,
         h.ModifiedBy, h.ModifiedAt, h.IsActive
    FROM StockTransactionHIS h WHERE h.Id = Id;
END //

CREATE PROCEDURE ListStockTransactionHIS()
BEGIN
  SELECT h.Id, h.DocType, h.DocNo, h.DocDate, h.LotNo, h.ItemId, h.Qty, h.`InOut`, h.StoreId, h.HospitalId, h.BranchId, h.CreatedBy, h.CreatedAt,
         h.ModifiedBy, h.ModifiedAt, h.IsActive
    FROM StockTransactionHIS h WHERE h.IsActive = 1 ORDER BY h.Id;
END //

CREATE PROCEDURE ListStockTransactionHISByItemMAS(IN ID INT, IN StartDate DATETIME, IN EndDate DATETIME, IN PageNum INT, IN PageSize INT)
BEGIN
  DECLARE lim INT DEFAULT IF(IFNULL(PageSize, 0) > 0, PageSize, 2147483647);
  DECLARE off INT DEFAULT IF(IFNULL(PageSize, 0) > 0 AND PageNum > 1, (PageNum - 1) * PageSize, 0);
  SELECT h.Id, h.DocType, h.DocNo, h.DocDate, h.LotNo, h.ItemId, h.Qty, h.`InOut`, h.StoreId, h.HospitalId, h.BranchId, h.CreatedBy, h.CreatedAt,
         h.ModifiedBy, h.ModifiedAt, h.IsActive
    FROM StockTransactionHIS h
   WHERE h.ItemId = ID AND h.IsActive = 1 AND h.DocDate >= DATE(StartDate) AND h.DocDate < DATE(EndDate) + INTERVAL 1 DAY
   ORDER BY h.Id LIMIT lim OFFSET off;
END //

CREATE PROCEDURE ListStockTransactionHISByStoreMAS(IN ID INT, IN StartDate DATETIME, IN EndDate DATETIME, IN PageNum INT, IN PageSize INT)
BEGIN
  DECLARE lim INT DEFAULT IF(IFNULL(PageSize, 0) > 0, PageSize, 2147483647);
  DECLARE off INT DEFAULT IF(IFNULL(PageSize, 0) > 0 AND PageNum > 1, (PageNum - 1) * PageSize, 0);
  SELECT h.Id, h.DocType, h.DocNo, h.DocDate, h.LotNo, h.ItemId, h.Qty, h.`InOut`, h.StoreId, h.HospitalId, h.BranchId, h.CreatedBy, h.CreatedAt,
         h.ModifiedBy, h.ModifiedAt, h.IsActive
    FROM StockTransactionHIS h
   WHERE h.StoreId = ID AND h.IsActive = 1 AND h.DocDate >= DATE(StartDate) AND h.DocDate < DATE(EndDate) + INTERVAL 1 DAY
   ORDER BY h.Id LIMIT lim OFFSET off;
END //

CREATE PROCEDURE DELETEStockTransactionHISByID(IN Id INT)
BEGIN
  UPDATE StockTransactionHIS h SET h.IsActive = 0 WHERE h.Id = Id AND h.IsActive = 1;
  SELECT ROW_COUNT();
END //
DELIMITER ;
