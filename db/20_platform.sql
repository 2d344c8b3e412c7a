-- Code templates (how each entity's document codes are numbered, per hospital and branch; HospitalId 0 and BranchId 0 = the default)
-- and the entity master (the kinds of transactions the inventory module knows).
CREATE TABLE CodeTemplate (
  Id INT AUTO_INCREMENT PRIMARY KEY,
  EntityId INT NOT NULL,
  TypeName VARCHAR(200),
  Prefix VARCHAR(50),
  Suffix VARCHAR(50),
  NoOfDigits INT NOT NULL DEFAULT 0,
  StartValue INT NOT NULL DEFAULT 0,
  CurrentValue INT NOT NULL DEFAULT 0,
  IsYearWise INT NOT NULL DEFAULT 0,
  IsActive INT NOT NULL DEFAULT 1,
  HospitalId INT NOT NULL DEFAULT 0,
  BranchId INT NOT NULL DEFAULT 0,
  YearType VARCHAR(50),
  MorningShiftStartTime VARCHAR(20),
  EveningShiftStartTime VARCHAR(20),
  MorningShiftEndTime VARCHAR(20),
  EveningShiftEndTime VARCHAR(20),
  VisitType VARCHAR(50)
);

CREATE TABLE EntityMaster (
  ID INT AUTO_INCREMENT PRIMARY KEY,
  Name VARCHAR(200) NOT NULL,
  ModuleId INT NOT NULL,
  Priority INT NOT NULL DEFAULT 0,
  CreatedAt DATETIME NOT NULL,
  ModifiedAt DATETIME NOT NULL,
  IsActive BIT(1) NOT NULL DEFAULT 1,
  IsDeleted BIT(1) NOT NULL DEFAULT 0
);

DELIMITER //
-- One template an entity, hospital and branch: saving it again updates it.
CREATE PROCEDURE CreateCodeTemplates(IN Id INT, IN EntityId INT, IN TypeName VARCHAR(200), IN Prefix VARCHAR(50), IN Suffix VARCHAR(50),
  IN NoOfDigits INT, IN StartValue INT, IN CurrentValue INT, IN IsYearWise INT, IN IsActive INT, IN HospitalId INT, IN BranchId INT,
  IN YearType VARCHAR(50), IN MorningShiftStartTime VARCHAR(20), IN EveningShiftStartTime VARCHAR(20), IN MorningShiftEndTime VARCHAR(20),
  IN EveningShiftEndTime VARCHAR(20), IN VisitType VARCHAR(50))
BEGIN
  DECLARE tid INT DEFAULT NULL;
  SELECT c.Id INTO tid FROM CodeTemplate c
   WHERE c.EntityId = EntityId AND c.HospitalId = IFNULL(HospitalId, 0) AND c.BranchId = IFNULL(BranchId, 0) LIMIT 1;
  IF tid IS NULL THEN
    INSERT INTO CodeTemplate (EntityId, TypeName, Prefix, Suffix, NoOfDigits, StartValue, CurrentValue, IsYearWise, IsActive, HospitalId, BranchId,
                              YearType, MorningShiftStartTime, EveningShiftStartTime, MorningShiftEndTime, EveningShiftEndTime, VisitType)
    VALUES (EntityId, TypeName, Prefix, Suffix, IFNULL(NoOfDigits, 0), IFNULL(StartValue, 0), IFNULL(CurrentValue, 0), IFNULL(IsYearWise, 0),
            IFNULL(IsActive, 1), IFNULL(HospitalId, 0), IFNULL(BranchId, 0),
            YearType, MorningShiftStartTime, EveningShiftStartTime, MorningShiftEndTime, EveningShiftEndTime, VisitType);
    SELECT LAST_INSERT_ID();
  ELSE
    UPDATE CodeTemplate c
       SET c.TypeName = TypeName, c.Prefix = Prefix, c.Suffix = Suffix, c.NoOfDigits = IFNULL(NoOfDigits, 0), c.StartValue = IFNULL(StartValue, 0),
           c.CurrentValue = IFNULL(CurrentValue, c.CurrentValue), c.IsYearWise = IFNULL(IsYearWise, 0), c.IsActive = IFNULL(IsActive, 1),
           c.YearType = YearType, c.MorningShiftStartTime = MorningShiftStartTime, c.EveningShiftStartTime = EveningShiftStartTime,
           c.MorningShiftEndTime = MorningShiftEndTime, c.EveningShiftEndTime = EveningShiftEndTime, c.VisitType = VisitType
     WHERE c.Id = tid;
    SELECT tid;
  END IF;
END //

CREATE PROCEDURE ListCodeTemplates()
BEGIN
  SELECT c.Id, c.EntityId, c.TypeName, c.Prefix, c.Suffix, c.NoOfDigits, c.StartValue, c.CurrentValue, c.IsYearWise, c.IsActive, c.HospitalId, c.BranchId
    FROM CodeTemplate c ORDER BY c.Id;
END //

-- The next code of an entity: the branch's own active template, else the default one; its counter moves on by one.
CREATE PROCEDURE SPGetCode(IN EntityId INT, IN HospitalId INT, IN BranchId INT)
BEGIN
  DECLARE tid INT DEFAULT NULL;
  SELECT c.Id INTO tid FROM CodeTemplate c
   WHERE c.EntityId = EntityId AND c.IsActive = 1
     AND ((c.HospitalId = HospitalId AND c.BranchId = BranchId) OR (c.HospitalId = 0 AND c.BranchId = 0))
   ORDER BY c.BranchId = BranchId DESC LIMIT 1;
  UPDATE CodeTemplate c SET c.CurrentValue = GREATEST(c.CurrentValue + 1, c.StartValue) WHERE c.Id = tid;
  SELECT CONCAT(IFNULL(c.Prefix, ''), IF(c.IsYearWise = 1, YEAR(NOW()), ''), LPAD(c.CurrentValue, c.NoOfDigits, '0'), IFNULL(c.Suffix, '')) AS Code
    FROM CodeTemplate c WHERE c.Id = tid;
END //

CREATE PROCEDURE CREATEEntityMaster(IN ID INT, IN Name VARCHAR(200), IN ModuleId INT, IN Priority INT, IN CreatedAt DATETIME, IN ModifiedAt DATETIME,
  IN IsActive BIT(1), IN IsDeleted BIT(1))
BEGIN
  INSERT INTO EntityMaster (Name, ModuleId, Priority, CreatedAt, ModifiedAt, IsActive, IsDeleted)
  VALUES (Name, ModuleId, IFNULL(Priority, 0), NOW(), NOW(), IFNULL(IsActive, 1), IFNULL(IsDeleted, 0));
  SELECT LAST_INSERT_ID();
END //

CREATE PROCEDURE UPDATEEntityMaster(IN ID INT, IN Name VARCHAR(200), IN ModuleId INT, IN Priority INT, IN CreatedAt DATETIME, IN ModifiedAt DATETIME,
  IN IsActive BIT(1), IN IsDeleted BIT(1))
BEGIN
  UPDATE EntityMaster e
     SET e.Name = Name, e.ModuleId = ModuleId, e.Priority = IFNULL(Priority, e.Priority), e.ModifiedAt = NOW(),
         e.IsActive = IFNULL(IsActive, e.IsActive), e.IsDeleted = IFNULL(IsDeleted, e.IsDeleted)
   WHERE e.ID = ID;
  SELECT ROW_COUNT();
END //

CREATE PROCEDURE GETEntityMasterByID(IN Id INT)
BEGIN
  SELECT e.ID, e.Name, e.ModuleId, e.Priority, e.CreatedAt, e.ModifiedAt, e.IsActive, e.IsDeleted FROM EntityMaster e WHERE e.ID = Id AND e.IsDeleted = 0;
END //

CREATE PROCEDURE ListEntityMaster()
BEGIN
  SELECT e.ID, e.Name, e.ModuleId, e.Priority, e.CreatedAt, e.ModifiedAt, e.IsActive, e.IsDeleted FROM EntityMaster e WHERE e.IsDeleted = 0 ORDER BY e.ID;
END //

CREATE PROCEDURE DELETEEntityMasterByID(IN Id INT)
BEGIN
  UPDATE EntityMaster e SET e.IsDeleted = 1 WHERE e.ID = Id AND e.IsDeleted = 0;
  SELECT ROW_COUNT();
END //
DELIMITER ;
