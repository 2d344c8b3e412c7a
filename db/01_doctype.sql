-- DocType master: the kinds of documents (stock in, stock out, requests...) and the form each belongs to.
CREATE TABLE DocTypeMaster (
  Id INT AUTO_INCREMENT PRIMARY KEY,
  DocType INT NOT NULL,
  DocName VARCHAR(200) NOT NULL,
  FormId INT NOT NULL,
  IsActive BIT(1) NOT NULL DEFAULT 1,
  IsDelete BIT(1) NOT NULL DEFAULT 0
);

DELIMITER //
CREATE PROCEDURE CREATEDocTypeMaster(IN Id INT, IN DocType INT, IN DocName VARCHAR(200), IN FormId INT, IN IsActive BIT(1), IN IsDelete BIT(1))
BEGIN
  INSERT INTO DocTypeMaster (DocType, DocName, FormId, IsActive, IsDelete)
  VALUES (DocType, DocName, FormId, IFNULL(IsActive, 1), IFNULL(IsDelete, 0));
  SELECT LAST_INSERT_ID();
END //

CREATE PROCEDURE UPDATEDocTypeMaster(IN Id INT, IN DocType INT, IN DocName VARCHAR(200), IN FormId INT, IN IsActive BIT(1), IN IsDelete BIT(1))
BEGIN
  UPDATE DocTypeMaster d
     SET d.DocType = DocType, d.DocName = DocName, d.FormId = FormId, d.IsActive = IFNULL(IsActive, d.IsActive), d.IsDelete = IFNULL(IsDelete, d.IsDelete)
   WHERE d.Id = Id;
  SELECT ROW_COUNT();
END //

CREATE PROCEDURE GETDocTypeMasterByID(IN Id INT)
BEGIN
  SELECT d.Id, d.DocType, d.DocName, d.FormId, d.IsActive, d.IsDelete FROM DocTypeMaster d WHERE d.Id = Id AND d.IsDelete = 0;
END //

CREATE PROCEDURE ListDocTypeMaster()
BEGIN
  SELECT d.Id, d.DocType, d.DocName, d.FormId, d.IsActive, d.IsDelete FROM DocTypeMaster d WHERE d.IsDelete = 0 ORDER BY d.Id;
END //

CREATE PROCEDURE DELETEDocTypeMasterByID(IN Id INT)
BEGIN
  UPDATE DocTypeMaster d SET d.IsDelete = 1 WHERE d.Id = Id AND d.IsDelete = 0;
  SELECT ROW_COUNT();
END //
DELIMITER ;
