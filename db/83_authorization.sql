-- Authorisations given on stock documents: of a stock out (StockOutAuthorizationTM), of a stock movement (StockMovementAuthorizationTM, RefId = a stock in)
-- and of a stock request without authorisation (StockWithoutAuthTM, RefId = a StockWOTransTM). AuthId = the AuthorizeMAS level.
-- Their paged lists take the authorisations whose ApprovedAt falls on StartDate..EndDate (whole days).
CREATE TABLE StockOutAuthorizationTM (
  Id INT AUTO_INCREMENT PRIMARY KEY,
  RefId INT NOT NULL DEFAULT 0,
  ApprovedBy INT NOT NULL DEFAULT 0,
  ApprovedAt DATETIME NOT NULL DEFAULT '0001-01-01',
  ApprovedLevel INT NOT NULL DEFAULT 0,
  Type VARCHAR(500) NULL,
  CreatedBy INT NOT NULL DEFAULT 0,
  CreatedAt DATETIME NOT NULL DEFAULT '0001-01-01',
  ModifiedBy INT NOT NULL DEFAULT 0,
  ModifiedAt DATETIME NOT NULL DEFAULT '0001-01-01',
  AuthId INT NOT NULL DEFAULT 0,
  Status VARCHAR(500) NULL,
  IsActive BIT(1) NOT NULL DEFAULT 1
);

CREATE TABLE StockMovementAuthorizationTM (
  Id INT AUTO_INCREMENT PRIMARY KEY,
  RefId INT NOT NULL DEFAULT 0,
  ApprovedBy INT NOT NULL DEFAULT 0,
  ApprovedAt DATETIME NOT NULL DEFAULT '0001-01-01',
  ApprovedLevel INT NOT NULL DEFAULT 0,
  Type VARCHAR(500) NULL,
  CreatedBy INT NOT NULL DEFAULT 0,
  CreatedAt DATETIME NOT NULL DEFAULT '0001-01-01',
  ModifiedBy INT NOT NULL DEFAULT 0,
  ModifiedAt DATETIME NOT NULL DEFAULT '0001-01-01',
  AuthId INT NOT NULL DEFAULT 0,
  Status VARCHAR(500) NULL,
  IsActive BIT(1) NOT NULL DEFAULT 1
);

CREATE TABLE StockWithoutAuthTM (
  Id INT AUTO_INCREMENT PRIMARY KEY,
  RefId INT NOT NULL DEFAULT 0,
  ApprovedBy INT NOT NULL DEFAULT 0,
  ApprovedAt DATETIME NOT NULL DEFAULT '0001-01-01',
  ApprovedLevel INT NOT NULL DEFAULT 0,
  Type VARCHAR(500) NULL,
  CreatedBy INT NOT NULL DEFAULT 0,
  CreatedAt DATETIME NOT NULL DEFAULT '0001-01-01',
  ModifiedBy INT NOT NULL DEFAULT 0,
  ModifiedAt DATETIME NOT NULL DEFAULT '0001-01-01',
  AuthId INT NOT NULL DEFAULT 0,
  Status VARCHAR(500) NULL,
  IsActive BIT(1) NOT NULL DEFAULT 1
);

DELIMITER //
CREATE PROCEDURE CREATEStockOutAuthorizationTM(IN Id INT, IN RefId INT, IN ApprovedBy INT, IN ApprovedAt DATETIME, IN ApprovedLevel INT, IN Type VARCHAR(500), IN CreatedBy INT, IN CreatedAt DATETIME, IN ModifiedBy INT, IN ModifiedAt DATETIME, IN AuthId INT, IN Status VARCHAR(500), IN IsActive BIT(1))
BEGIN
  INSERT INTO StockOutAuthorizationTM (RefId, ApprovedBy, ApprovedAt, ApprovedLevel, Type, CreatedBy, CreatedAt, ModifiedBy, ModifiedAt, AuthId, Status, IsActive)
  VALUES (IFNULL(RefId, 0), IFNULL(ApprovedBy, 0), IFNULL(ApprovedAt, '0001-01-01'), IFNULL(ApprovedLevel, 0), Type, IFNULL(CreatedBy, 0), NOW(), IFNULL(ModifiedBy, 0), NOW(), IFNULL(AuthId, 0), Status, IFNULL(IsActive, 0));
  SELECT LAST_INSERT_ID();
END //

CREATE PROCEDURE UPDATEStockOutAuthorizationTM(IN Id INT, IN RefId INT, IN ApprovedBy INT, IN ApprovedAt DATETIME, IN ApprovedLevel INT, IN Type VARCHAR(500), IN CreatedBy INT, IN CreatedAt DATETIME, IN ModifiedBy INT, IN ModifiedAt DATETIME, IN AuthId INT, IN Status VARCHAR(500), IN IsActive BIT(1))
BEGIN
  UPDATE StockOutAuthorizationTM a
     SET a.RefId = IFNULL(RefId, a.RefId),
         a.ApprovedBy = IFNULL(ApprovedBy, a.ApprovedBy),
         a.ApprovedAt = IFNULL(ApprovedAt, a.ApprovedAt),
         a.ApprovedLevel = IFNULL(ApprovedLevel, a.ApprovedLevel),
         a.Type = Type,
         a.ModifiedBy = IFNULL(ModifiedBy, a.ModifiedBy),
         a.ModifiedAt = NOW(),
         a.AuthId = IFNULL(AuthId, a.AuthId),
         a.Status = Status,
         a.IsActive = IFNULL(IsActive, a.IsActive)
   WHERE a.Id = Id;
  SELECT ROW_COUNT();
END //

CREATE PROCEDURE GETStockOutAuthorizationTMByID(IN Id INT)
BEGIN
  SELECT a.Id, a.RefId, a.ApprovedBy, a.ApprovedAt, a.ApprovedLevel, a.Type, a.CreatedBy, a.CreatedAt, a.ModifiedBy, a.ModifiedAt, a.AuthId, a.Status, a.IsActive FROM StockOutAuthorizationTM a WHERE a.Id = Id AND a.IsActive = 1;
END //

CREATE PROCEDURE ListStockOutAuthorizationTM(IN StartDate DATETIME, IN EndDate DATETIME, IN PageNum INT, IN PageSize INT)
BEGIN
  SELECT a.Id, a.RefId, a.ApprovedBy, a.ApprovedAt, a.ApprovedLevel, a.Type, a.CreatedBy, a.CreatedAt, a.ModifiedBy, a.ModifiedAt, a.AuthId, a.Status, a.IsActive FROM (SELECT x.*, ROW_NUMBER() OVER (ORDER BY x.ApprovedAt, x.Id) AS rn FROM StockOutAuthorizationTM x
   WHERE x.IsActive = 1 AND (StartDate IS NULL OR YEAR(StartDate) < 1000 OR x.ApprovedAt >= DATE(StartDate))
     AND (EndDate IS NULL OR YEAR(EndDate) < 1000 OR x.ApprovedAt < DATE_ADD(DATE(EndDate), INTERVAL 1 DAY))) a
   WHERE IFNULL(PageSize, 0) <= 0 OR a.rn BETWEEN (GREATEST(IFNULL(PageNum, 1), 1) - 1) * PageSize + 1 AND GREATEST(IFNULL(PageNum, 1), 1) * PageSize
   ORDER BY a.rn;
END //

CREATE PROCEDURE ListStockOutAuthorizationTMByStockOutMasterTM(IN ID INT, IN StartDate DATETIME, IN EndDate DATETIME, IN PageNum INT, IN PageSize INT)
BEGIN
  SELECT a.Id, a.RefId, a.ApprovedBy, a.ApprovedAt, a.ApprovedLevel, a.Type, a.CreatedBy, a.CreatedAt, a.ModifiedBy, a.ModifiedAt, a.AuthId, a.Status, a.IsActive FROM (SELECT x.*, ROW_NUMBER() OVER (ORDER BY x.ApprovedAt, x.Id) AS rn FROM StockOutAuthorizationTM x
   WHERE x.RefId = ID AND x.IsActive = 1 AND (StartDate IS NULL OR YEAR(StartDate) < 1000 OR x.ApprovedAt >= DATE(StartDate))
     AND (EndDate IS NULL OR YEAR(EndDate) < 1000 OR x.ApprovedAt < DATE_ADD(DATE(EndDate), INTERVAL 1 DAY))) a
   WHERE IFNULL(PageSize, 0) <= 0 OR a.rn BETWEEN (GREATEST(IFNULL(PageNum, 1), 1) - 1) * PageSize + 1 AND GREATEST(IFNULL(PageNum, 1), 1) * PageSize
   ORDER BY a.rn;
END //

CREATE PROCEDURE ListStockOutAuthorizationTMByAuthorizeMAS(IN ID INT, IN StartDate DATETIME, IN EndDate DATETIME, IN PageNum INT, IN PageSize INT)
BEGIN
  SELECT a.Id, a.RefId, a.ApprovedBy, a.ApprovedAt, a.ApprovedLevel, a.Type, a.CreatedBy, a.CreatedAt, a.ModifiedBy, a.ModifiedAt, a.AuthId, a.Status, a.IsActive FROM (SELECT x.*, ROW_NUMBER() OVER (ORDER BY x.ApprovedAt, x.Id) AS rn FROM StockOutAuthorizationTM x
   WHERE x.AuthId = ID AND x.IsActive = 1 AND (StartDate IS NULL OR YEAR(StartDate) < 1000 OR x.ApprovedAt >= DATE(StartDate))
     AND (EndDate IS NULL OR YEAR(EndDate) < 1000 OR x.ApprovedAt < DATE_ADD(DATE(EndDate), INTERVAL 1 DAY))) a
   WHERE IFNULL(PageSize, 0) <= 0 OR a.rn BETWEEN (GREATEST(IFNULL(PageNum, 1), 1) - 1) * PageSize + 1 AND GREATEST(IFNULL(PageNum, 1), 1) * PageSize
   ORDER BY a.rn;
END //

CREATE PROCEDURE DELETEStockOutAuthorizationTMByID(IN Id INT)
BEGIN
  UPDATE StockOutAuthorizationTM a SET a.IsActive = 0, a.ModifiedAt = NOW() WHERE a.Id = Id AND a.IsActive = 1;
  SELECT ROW_COUNT();
END //

CREATE PROCEDURE CREATEStockMovementAuthorizationTM(IN Id INT, IN RefId INT, IN ApprovedBy INT, IN ApprovedAt DATETIME, IN ApprovedLevel INT, IN Type VARCHAR(500), IN CreatedBy INT, IN CreatedAt DATETIME, IN ModifiedBy INT, IN ModifiedAt DATETIME, IN AuthId INT, IN Status VARCHAR(500), IN IsActive BIT(1))
BEGIN
  INSERT INTO StockMovementAuthorizationTM (RefId, ApprovedBy, ApprovedAt, ApprovedLevel, Type, CreatedBy, CreatedAt, ModifiedBy, ModifiedAt, AuthId, Status, IsActive)
  VALUES (IFNULL(RefId, 0), IFNULL(ApprovedBy, 0), IFNULL(ApprovedAt, '0001-01-01'), IFNULL(ApprovedLevel, 0), Type, IFNULL(CreatedBy, 0), NOW(), IFNULL(ModifiedBy, 0), NOW(), IFNULL(AuthId, 0), Status, IFNULL(IsActive, 0));
  SELECT LAST_INSERT_ID();
END //

CREATE PROCEDURE UPDATEStockMovementAuthorizationTM(IN Id INT, IN RefId INT, IN ApprovedBy INT, IN ApprovedAt DATETIME, IN ApprovedLevel INT, IN Type VARCHAR(500), IN CreatedBy INT, IN CreatedAt DATETIME, IN ModifiedBy INT, IN ModifiedAt DATETIME, IN AuthId INT, IN Status VARCHAR(500), IN IsActive BIT(1))
BEGIN
  UPDATE StockMovementAuthorizationTM a
     SET a.RefId = IFNULL(RefId, a.RefId),
         a.ApprovedBy = IFNULL(ApprovedBy, a.ApprovedBy),
         a.ApprovedAt = IFNULL(ApprovedAt, a.ApprovedAt),
         a.ApprovedLevel = IFNULL(ApprovedLevel, a.ApprovedLevel),
         a.Type = Type,
         a.ModifiedBy = IFNULL(ModifiedBy, a.ModifiedBy),
         a.ModifiedAt = NOW(),
         a.AuthId = IFNULL(AuthId, a.AuthId),
         a.Status = Status,
         a.IsActive = IFNULL(IsActive, a.IsActive)
   WHERE a.Id = Id;
  SELECT ROW_COUNT();
END //

CREATE PROCEDURE GETStockMovementAuthorizationTMByID(IN Id INT)
BEGIN
  SELECT a.Id, a.RefId, a.ApprovedBy, a.ApprovedAt, a.ApprovedLevel, a.Type, a.CreatedBy, a.CreatedAt, a.ModifiedBy, a.ModifiedAt, a.AuthId, a.Status, a.IsActive FROM StockMovementAuthorizationTM a WHERE a.Id = Id AND a.IsActive = 1;
END //

CREATE PROCEDURE ListStockMovementAuthorizationTM(IN StartDate DATETIME, IN EndDate DATETIME, IN PageNum INT, IN PageSize INT)
BEGIN
  SELECT a.Id, a.RefId, a.ApprovedBy, a.ApprovedAt, a.ApprovedLevel, a.Type, a.CreatedBy, a.CreatedAt, a.ModifiedBy, a.ModifiedAt, a.AuthId, a.Status, a.IsActive FROM (SELECT x.*, ROW_NUMBER() OVER (ORDER BY x.ApprovedAt, x.Id) AS rn FROM StockMovementAuthorizationTM x
   WHERE x.IsActive = 1 AND (StartDate IS NULL OR YEAR(StartDate) < 1000 OR x.ApprovedAt >= DATE(StartDate))
     AND (EndDate IS NULL OR YEAR(EndDate) < 1000 OR x.ApprovedAt < DATE_ADD(DATE(EndDate), INTERVAL 1 DAY))) a
   WHERE IFNULL(PageSize, 0) <= 0 OR a.rn BETWEEN (GREATEST(IFNULL(PageNum, 1), 1) - 1) * PageSize + 1 AND GREATEST(IFNULL(PageNum, 1), 1) * PageSize
   ORDER BY a.rn;
END //

CREATE PROCEDURE ListStockMovementAuthorizationTMByStockInMasterTM(IN ID INT, IN StartDate DATETIME, IN EndDate DATETIME, IN PageNum INT, IN PageSize INT)
BEGIN
  SELECT a.Id, a.RefId, a.ApprovedBy, a.ApprovedAt, a.ApprovedLevel, a.Type, a.CreatedBy, a.CreatedAt, a.ModifiedBy, a.ModifiedAt, a.AuthId, a.Status, a.IsActive FROM (SELECT x.*, ROW_NUMBER() OVER (ORDER BY x.ApprovedAt, x.Id) AS rn FROM StockMovementAuthorizationTM x
   WHERE x.RefId = ID AND x.IsActive = 1 AND (StartDate IS NULL OR YEAR(StartDate) < 1000 OR x.ApprovedAt >= DATE(StartDate))
     AND (EndDate IS NULL OR YEAR(EndDate) < 1000 OR x.ApprovedAt < DATE_ADD(DATE(EndDate), INTERVAL 1 DAY))) a
   WHERE IFNULL(PageSize, 0) <= 0 OR a.rn BETWEEN (GREATEST(IFNULL(PageNum, 1), 1) - 1) * PageSize + 1 AND GREATEST(IFNULL(PageNum, 1), 1) * PageSize
   ORDER BY a.rn;
END //

CREATE PROCEDURE ListStockMovementAuthorizationTMByAuthorizeMAS(IN ID INT, IN StartDate DATETIME, IN EndDate DATETIME, IN PageNum INT, IN PageSize INT)
BEGIN
  SELECT a.Id, a.RefId, a.ApprovedBy, a.ApprovedAt, a.ApprovedLevel, a.Type, a.CreatedBy, a.CreatedAt, a.ModifiedBy, a.ModifiedAt, a.AuthId, a.Status, a.IsActive FROM (SELECT x.*, ROW_NUMBER() OVER (ORDER BY x.ApprovedAt, x.Id) AS rn FROM StockMovementAuthorizationTM x
   WHERE x.AuthId = ID AND x.IsActive = 1 AND (StartDate IS NULL OR YEAR(StartDate) < 1000 OR x.ApprovedAt >= DATE(StartDate))
     AND (EndDate IS NULL OR YEAR(EndDate) < 1000 OR x.ApprovedAt < DATE_ADD(DATE(EndDate), INTERVAL 1 DAY))) a
   WHERE IFNULL(PageSize, 0) <= 0 OR a.rn BETWEEN (GREATEST(IFNULL(PageNum, 1), 1) - 1) * PageSize + 1 AND GREATEST(IFNULL(PageNum, 1), 1) * PageSize
   ORDER BY a.rn;
END //

CREATE PROCEDURE DELETEStockMovementAuthorizationTMByID(IN Id INT)
BEGIN
  UPDATE StockMovementAuthorizationTM a SET a.IsActive = 0, a.ModifiedAt = NOW() WHERE a.Id = Id AND a.IsActive = 1;
  SELECT ROW_COUNT();
END //

CREATE PROCEDURE CREATEStockWithoutAuthTM(IN Id INT, IN RefId INT, IN ApprovedBy INT, IN ApprovedAt DATETIME, IN ApprovedLevel INT, IN Type VARCHAR(500), IN CreatedBy INT, IN CreatedAt DATETIME, IN ModifiedBy INT, IN ModifiedAt DATETIME, IN AuthId INT, IN Status VARCHAR(500), IN IsActive BIT(1))
BEGIN
  INSERT INTO StockWithoutAuthTM (RefId, ApprovedBy, ApprovedAt, ApprovedLevel, Type, CreatedBy, CreatedAt, ModifiedBy, ModifiedAt, AuthId, Status, IsActive)
  VALUES (IFNULL(RefId, 0), IFNULL(ApprovedBy, 0), IFNULL(ApprovedAt, '0001-01-01'), IFNULL(ApprovedLevel, 0), Type, IFNULL(CreatedBy, 0), NOW(), IFNULL(ModifiedBy, 0), NOW(), IFNULL(AuthId, 0), Status, IFNULL(IsActive, 0));
  SELECT LAST_INSERT_ID();
END //

CREATE PROCEDURE UPDATEStockWithoutAuthTM(IN Id INT, IN RefId INT, IN ApprovedBy INT, IN ApprovedAt DATETIME, IN ApprovedLevel INT, IN Type VARCHAR(500), IN CreatedBy INT, IN CreatedAt DATETIME, IN ModifiedBy INT, IN ModifiedAt DATETIME, IN AuthId INT, IN Status VARCHAR(500), IN IsActive BIT(1))
BEGIN
  UPDATE StockWithoutAuthTM a
     SET a.RefId = IFNULL(RefId, a.RefId),
         a.ApprovedBy = IFNULL(ApprovedBy, a.ApprovedBy),
         a.ApprovedAt = IFNULL(ApprovedAt, a.ApprovedAt),
         a.ApprovedLevel = IFNULL(ApprovedLevel, a.ApprovedLevel),
         a.Type = Type,
         a.ModifiedBy = IFNULL(ModifiedBy, a.ModifiedBy),
         a.ModifiedAt = NOW(),
         a.AuthId = IFNULL(AuthId, a.AuthId),
         a.Status = Status,
         a.IsActive = IFNULL(IsActive, a.IsActive)
   WHERE a.Id = Id;
  SELECT ROW_COUNT();
END //

CREATE PROCEDURE GETStockWithoutAuthTMByID(IN Id INT)
BEGIN
  SELECT a.Id, a.RefId, a.ApprovedBy, a.ApprovedAt, a.ApprovedLevel, a.Type, a.CreatedBy, a.CreatedAt, a.ModifiedBy, a.ModifiedAt, a.AuthId, a.Status, a.IsActive FROM StockWithoutAuthTM a WHERE a.Id = Id AND a.IsActive = 1;
END //

CREATE PROCEDURE ListStockWithoutAuthTM(IN StartDate DATETIME, IN EndDate DATETIME, IN PageNum INT, IN PageSize INT)
BEGIN
  SELECT a.Id, a.RefId, a.ApprovedBy, a.ApprovedAt, a.ApprovedLevel, a.Type, a.CreatedBy, a.CreatedAt, a.ModifiedBy, a.ModifiedAt, a.AuthId, a.Status, a.IsActive FROM (SELECT x.*, ROW_NUMBER() OVER (ORDER BY x.ApprovedAt, x.Id) AS rn FROM StockWithoutAuthTM x
   WHERE x.IsActive = 1 AND (StartDate IS NULL OR YEAR(StartDate) < 1000 OR x.ApprovedAt >= DATE(StartDate))
     AND (EndDate IS NULL OR YEAR(EndDate) < 1000 OR x.ApprovedAt < DATE_ADD(DATE(EndDate), INTERVAL 1 DAY))) a
   WHERE IFNULL(PageSize, 0) <= 0 OR a.rn BETWEEN (GREATEST(IFNULL(PageNum, 1), 1) - 1) * PageSize + 1 AND GREATEST(IFNULL(PageNum, 1), 1) * PageSize
   ORDER BY a.rn;
END //

CREATE PROCEDURE ListStockWithoutAuthTMByStockWOTransTM(IN ID INT, IN StartDate DATETIME, IN EndDate DATETIME, IN PageNum INT, IN PageSize INT)
BEGIN
  SELECT a.Id, a.RefId, a.ApprovedBy, a.ApprovedAt, a.ApprovedLevel, a.Type, a.CreatedBy, a.CreatedAt, a.ModifiedBy, a.ModifiedAt, a.AuthId, a.Status, a.IsActive FROM (SELECT x.*, ROW_NUMBER() OVER (ORDER BY x.ApprovedAt, x.Id) AS rn FROM StockWithoutAuthTM x
   WHERE x.RefId = ID AND x.IsActive = 1 AND (StartDate IS NULL OR YEAR(StartDate) < 1000 OR x.ApprovedAt >= DATE(StartDate))
     AND (EndDate IS NULL OR YEAR(EndDate) < 1000 OR x.ApprovedAt < DATE_ADD(DATE(EndDate), INTERVAL 1 DAY))) a
   WHERE IFNULL(PageSize, 0) <= 0 OR a.rn BETWEEN (GREATEST(IFNULL(PageNum, 1), 1) - 1) * PageSize + 1 AND GREATEST(IFNULL(PageNum, 1), 1) * PageSize
   ORDER BY a.rn;
END //

CREATE PROCEDURE ListStockWithoutAuthTMByAuthorizeMAS(IN ID INT, IN StartDate DATETIME, IN EndDate DATETIME, IN PageNum INT, IN PageSize INT)
BEGIN
  SELECT a.Id, a.RefId, a.ApprovedBy, a.ApprovedAt, a.ApprovedLevel, a.Type, a.CreatedBy, a.CreatedAt, a.ModifiedBy, a.ModifiedAt, a.AuthId, a.Status, a.IsActive FROM (SELECT x.*, ROW_NUMBER() OVER (ORDER BY x.ApprovedAt, x.Id) AS rn FROM StockWithoutAuthTM x
   WHERE x.AuthId = ID AND x.IsActive = 1 AND (StartDate IS NULL OR YEAR(StartDate) < 1000 OR x.ApprovedAt >= DATE(StartDate))
     AND (EndDate IS NULL OR YEAR(EndDate) < 1000 OR x.ApprovedAt < DATE_ADD(DATE(EndDate), INTERVAL 1 DAY))) a
   WHERE IFNULL(PageSize, 0) <= 0 OR a.rn BETWEEN (GREATEST(IFNULL(PageNum, 1), 1) - 1) * PageSize + 1 AND GREATEST(IFNULL(PageNum, 1), 1) * PageSize
   ORDER BY a.rn;
END //

CREATE PROCEDURE DELETEStockWithoutAuthTMByID(IN Id INT)
BEGIN
  UPDATE StockWithoutAuthTM a SET a.IsActive = 0, a.ModifiedAt = NOW() WHERE a.Id = Id AND a.IsActive = 1;
  SELECT ROW_COUNT();
END //

DELIMITER ;
