-- Platform administration: roles, departments and their mappings, modules, pages, forms, menus and sub menus,
-- rules, events, stored errors and the report lists.
-- Tables with IsDelete are soft-deleted (IsDelete = 1, hidden from lists); tables with IsActive only are
-- soft-deleted by IsActive = 0 (still listed, with the flag); Event has neither and is deleted.
CREATE TABLE Role (
  ID INT AUTO_INCREMENT PRIMARY KEY,
  Name VARCHAR(200) NOT NULL,
  Description VARCHAR(500),
  CreatedBy INT NOT NULL DEFAULT 0,
  CreatedAt DATETIME NOT NULL,
  ModifiedBy INT NOT NULL DEFAULT 0,
  ModifiedAt DATETIME NOT NULL,
  IsActive BIT(1) NOT NULL DEFAULT 1,
  CustomerID INT NOT NULL DEFAULT 0,
  IsDelete BIT(1) NOT NULL DEFAULT 0
);

CREATE TABLE Department (
  ID INT AUTO_INCREMENT PRIMARY KEY,
  Name VARCHAR(200) NOT NULL,
  Description VARCHAR(500),
  CreatedBy INT NOT NULL DEFAULT 0,
  CreatedAt DATETIME NOT NULL,
  ModifiedBy INT NOT NULL DEFAULT 0,
  ModifiedAt DATETIME NOT NULL,
  IsActive BIT(1) NOT NULL DEFAULT 1,
  CustomerID INT NOT NULL DEFAULT 0,
  Priority INT NOT NULL DEFAULT 0,
  IsDelete BIT(1) NOT NULL DEFAULT 0
);

CREATE TABLE DeptRoleMapping (
  ID INT AUTO_INCREMENT PRIMARY KEY,
  DepartmentID INT NOT NULL,
  RoleID SMALLINT NOT NULL,
  Description VARCHAR(500),
  CreatedBy INT NOT NULL DEFAULT 0,
  CreatedAt DATETIME NOT NULL,
  ModifiedBy INT NOT NULL DEFAULT 0,
  ModifiedAt DATETIME NOT NULL,
  IsActive BIT(1) NOT NULL DEFAULT 1,
  IsDelete BIT(1) NOT NULL DEFAULT 0
);

CREATE TABLE DeptRoleMenuMapping (
  ID INT AUTO_INCREMENT PRIMARY KEY,
  DeptRoleID SMALLINT NOT NULL,
  MenuID INT NOT NULL,
  ModuleID SMALLINT NOT NULL,
  CreatedBy INT NOT NULL DEFAULT 0,
  CreatedAt DATETIME NOT NULL,
  IsActive BIT(1) NOT NULL DEFAULT 1,
  IsDelete BIT(1) NOT NULL DEFAULT 0
);

CREATE TABLE Module (
  Id INT AUTO_INCREMENT PRIMARY KEY,
  ModuleName VARCHAR(200) NOT NULL,
  ModuleHeadId INT NOT NULL DEFAULT 0,
  IsHead INT NOT NULL DEFAULT 0,
  ParentModuleId VARCHAR(50),
  ModulePath VARCHAR(500),
  IconPath VARCHAR(500),
  IsActive BIT(1) NOT NULL DEFAULT 1,
  CreatedAt DATETIME NOT NULL,
  CreatedBy INT NOT NULL DEFAULT 0,
  ModifiedAt DATETIME NOT NULL,
  ModifiedBy INT NOT NULL DEFAULT 0,
  IsMobileApp INT NOT NULL DEFAULT 0,
  ModuleMasterId INT NOT NULL DEFAULT 0,
  ServiceTypeId VARCHAR(50),
  IsDelete BIT(1) NOT NULL DEFAULT 0
);

CREATE TABLE Pages (
  ID INT AUTO_INCREMENT PRIMARY KEY,
  Name VARCHAR(200) NOT NULL,
  ModuleId INT NOT NULL,
  Priority INT NOT NULL DEFAULT 0,
  Icon VARCHAR(500),
  Image LONGBLOB,
  CreatedBy INT NOT NULL DEFAULT 0,
  CreatedAt DATETIME NOT NULL,
  IsActive BIT(1) NOT NULL DEFAULT 1,
  CompanyID INT NOT NULL DEFAULT 0
);

CREATE TABLE FormsDescription (
  Id INT AUTO_INCREMENT PRIMARY KEY,
  FormName VARCHAR(200) NOT NULL,
  ModuleId INT NOT NULL,
  IconPath VARCHAR(500),
  FormPath VARCHAR(500),
  IsSidebar INT NOT NULL DEFAULT 0,
  IsSingleHead INT NOT NULL DEFAULT 0,
  FormDisplayName VARCHAR(200),
  IsCrud INT NOT NULL DEFAULT 0,
  RoleRightsAdd VARCHAR(200),
  RoleRightsEdit VARCHAR(200),
  RoleRightsDelete VARCHAR(200),
  RoleRightsView VARCHAR(200),
  RoleRightsFunction VARCHAR(200),
  IsActive BIT(1) NOT NULL DEFAULT 1,
  CreatedAt DATETIME NOT NULL,
  CreatedBy INT NOT NULL DEFAULT 0,
  ModifiedAt DATETIME NOT NULL,
  ModifiedBy INT NOT NULL DEFAULT 0,
  IsCodeTemplate INT NOT NULL DEFAULT 0,
  TabId VARCHAR(50),
  TabName VARCHAR(200),
  DisplayOrder INT NOT NULL DEFAULT 0
);

CREATE TABLE RulesMaster (
  Id INT AUTO_INCREMENT PRIMARY KEY,
  WorkFlowName VARCHAR(200) NOT NULL,
  RuleName VARCHAR(200) NOT NULL,
  Expression TEXT NOT NULL,
  LocalParamName VARCHAR(200),
  LocalParamExpression TEXT,
  SuccessEvent INT NOT NULL DEFAULT 0,
  ErrorMessage VARCHAR(500),
  ErrorType VARCHAR(100),
  RuleExpressionType VARCHAR(100),
  Action VARCHAR(200),
  IsActive BIT(1) NOT NULL DEFAULT 1,
  CreatedBy INT NOT NULL DEFAULT 0,
  CreatedAt DATETIME NOT NULL,
  ModifiedBy INT NOT NULL DEFAULT 0,
  ModifiedAt DATETIME NOT NULL,
  IsDelete BIT(1) NOT NULL DEFAULT 0
);

CREATE TABLE Event (
  EventId INT AUTO_INCREMENT PRIMARY KEY,
  InsertedDate DATETIME NOT NULL,
  LastUpdatedDate DATETIME NOT NULL,
  JsonData LONGTEXT NOT NULL,
  EventType VARCHAR(200) NOT NULL,
  ModuleName VARCHAR(200) NOT NULL
);

CREATE TABLE ErrorInfo (
  Id INT AUTO_INCREMENT PRIMARY KEY,
  Code VARCHAR(50) NOT NULL,
  Name VARCHAR(200),
  Message TEXT NOT NULL,
  ModuleId SMALLINT NOT NULL DEFAULT 0,
  EntityId SMALLINT NOT NULL DEFAULT 0,
  TaskId INT NOT NULL DEFAULT 0,
  ErrorType VARCHAR(100),
  InnerException TEXT,
  CreatedAt DATETIME NOT NULL,
  ModifiedAt DATETIME NOT NULL,
  IsActive BIT(1) NOT NULL DEFAULT 1,
  UserId INT NOT NULL DEFAULT 0,
  SessionId INT NOT NULL DEFAULT 0,
  CreatedBy INT NOT NULL DEFAULT 0,
  ModifiedBy INT NOT NULL DEFAULT 0,
  UpdatedAt DATETIME NOT NULL
);

CREATE TABLE Menu (
  ID INT AUTO_INCREMENT PRIMARY KEY,
  Name VARCHAR(200) NOT NULL,
  EntityId INT NOT NULL,
  PageId INT NOT NULL,
  Blank VARCHAR(50),
  FixedHref VARCHAR(500),
  StateRef VARCHAR(500),
  CreatedBy INT NOT NULL DEFAULT 0,
  CreatedAt DATETIME NOT NULL,
  IsActive BIT(1) NOT NULL DEFAULT 1,
  OrganizationId INT NOT NULL DEFAULT 0,
  Priority INT NOT NULL DEFAULT 0,
  Type INT NOT NULL DEFAULT 0
);

CREATE TABLE SubMenu (
  ID INT AUTO_INCREMENT PRIMARY KEY,
  Name VARCHAR(200) NOT NULL,
  PageId INT NOT NULL DEFAULT 0,
  MenuId INT NOT NULL,
  Blank VARCHAR(50),
  FixedHref VARCHAR(500),
  StateRef VARCHAR(500),
  CreatedBy INT NOT NULL DEFAULT 0,
  CreatedAt DATETIME NOT NULL,
  IsActive BIT(1) NOT NULL DEFAULT 1,
  Priority INT NOT NULL DEFAULT 0,
  OrganizationId INT NOT NULL DEFAULT 0,
  EntityId INT,
  Image VARCHAR(500),
  Content VARCHAR(500),
  StoreRights VARCHAR(500)
);

-- The reports (crystal report parameter master) and their fields; no job writes them: rows are loaded by hand.
CREATE TABLE Reports (
  crystal_report_param_id INT AUTO_INCREMENT PRIMARY KEY,
  report_form_id INT NOT NULL,
  report_label_name VARCHAR(200),
  no_of_parameters INT NOT NULL DEFAULT 0,
  stored_procedure VARCHAR(200),
  report_form_name VARCHAR(200),
  dml_indicator VARCHAR(10),
  parent INT NOT NULL DEFAULT 0,
  level_no INT NOT NULL DEFAULT 0,
  display_order INT NOT NULL DEFAULT 0,
  report_parameters_list VARCHAR(1000),
  is_head INT NOT NULL DEFAULT 0,
  visit_type INT NOT NULL DEFAULT 0,
  IsActive BIT(1) NOT NULL DEFAULT 1
);

CREATE TABLE ReportsField (
  crystal_report_field_id INT AUTO_INCREMENT PRIMARY KEY,
  report_form_id INT NOT NULL,
  field_name VARCHAR(200),
  field_order INT NOT NULL DEFAULT 0,
  label_name VARCHAR(200),
  field_id VARCHAR(100),
  field_default_value VARCHAR(200),
  field_status INT NOT NULL DEFAULT 0,
  IsActive BIT(1) NOT NULL DEFAULT 1
);

DELIMITER //
-- Role
CREATE PROCEDURE CREATERole(IN ID INT, IN Name VARCHAR(200), IN Description VARCHAR(500), IN CreatedBy INT, IN CreatedAt DATETIME,
  IN ModifiedBy INT, IN ModifiedAt DATETIME, IN IsActive BIT(1), IN CustomerID INT, IN IsDelete BIT(1))
BEGIN
  INSERT INTO Role (Name, Description, CreatedBy, CreatedAt, ModifiedBy, ModifiedAt, IsActive, CustomerID, IsDelete)
  VALUES (Name, Description, CreatedBy, CreatedAt, ModifiedBy, ModifiedAt, IFNULL(IsActive, 1), CustomerID, IFNULL(IsDelete, 0));
  SELECT LAST_INSERT_ID();
END //

CREATE PROCEDURE UPDATERole(IN ID INT, IN Name VARCHAR(200), IN Description VARCHAR(500), IN CreatedBy INT, IN CreatedAt DATETIME,
  IN ModifiedBy INT, IN ModifiedAt DATETIME, IN IsActive BIT(1), IN CustomerID INT, IN IsDelete BIT(1))
BEGIN
  UPDATE Role r
     SET r.Name = Name, r.Description = Description, r.ModifiedBy = ModifiedBy, r.ModifiedAt = ModifiedAt,
         r.IsActive = IFNULL(IsActive, r.IsActive), r.CustomerID = CustomerID, r.IsDelete = IFNULL(IsDelete, r.IsDelete)
   WHERE r.ID = ID;
  SELECT ROW_COUNT();
END //

CREATE PROCEDURE GETRoleByID(IN Id INT)
BEGIN
  SELECT r.ID, r.Name, r.Description, r.CreatedBy, r.CreatedAt, r.ModifiedBy, r.ModifiedAt, r.IsActive, r.CustomerID, r.IsDelete
    FROM Role r WHERE r.ID = Id AND r.IsDelete = 0;
END //

CREATE PROCEDURE ListRole()
BEGIN
  SELECT r.ID, r.Name, r.Description, r.CreatedBy, r.CreatedAt, r.ModifiedBy, r.ModifiedAt, r.IsActive, r.CustomerID, r.IsDelete
    FROM Role r WHERE r.IsDelete = 0 ORDER BY r.ID;
END //

CREATE PROCEDURE DELETERoleByID(IN Id INT)
BEGIN
  UPDATE Role r SET r.IsDelete = 1 WHERE r.ID = Id AND r.IsDelete = 0;
  SELECT ROW_COUNT();
END //

-- Department
CREATE PROCEDURE CREATEDepartment(IN ID INT, IN Name VARCHAR(200), IN Description VARCHAR(500), IN CreatedBy INT, IN CreatedAt DATETIME,
  IN ModifiedBy INT, IN ModifiedAt DATETIME, IN IsActive BIT(1), IN CustomerID INT, IN Priority INT, IN IsDelete BIT(1))
BEGIN
  INSERT INTO Department (Name, Description, CreatedBy, CreatedAt, ModifiedBy, ModifiedAt, IsActive, CustomerID, Priority, IsDelete)
  VALUES (Name, Description, CreatedBy, CreatedAt, ModifiedBy, ModifiedAt, IFNULL(IsActive, 1), CustomerID, Priority, IFNULL(IsDelete, 0));
  SELECT LAST_INSERT_ID();
END //

CREATE PROCEDURE UPDATEDepartment(IN ID INT, IN Name VARCHAR(200), IN Description VARCHAR(500), IN CreatedBy INT, IN CreatedAt DATETIME,
  IN ModifiedBy INT, IN ModifiedAt DATETIME, IN IsActive BIT(1), IN CustomerID INT, IN Priority INT, IN IsDelete BIT(1))
BEGIN
  UPDATE Department d
     SET d.Name = Name, d.Description = Description, d.ModifiedBy = ModifiedBy, d.ModifiedAt = ModifiedAt,
         d.IsActive = IFNULL(IsActive, d.IsActive), d.CustomerID = CustomerID, d.Priority = Priority, d.IsDelete = IFNULL(IsDelete, d.IsDelete)
   WHERE d.ID = ID;
  SELECT ROW_COUNT();
END //

CREATE PROCEDURE GETDepartmentByID(IN Id INT)
BEGIN
  SELECT d.ID, d.Name, d.Description, d.CreatedBy, d.CreatedAt, d.ModifiedBy, d.ModifiedAt, d.IsActive, d.CustomerID, d.Priority, d.IsDelete
    FROM Department d WHERE d.ID = Id AND d.IsDelete = 0;
END //

CREATE PROCEDURE ListDepartment()
BEGIN
  SELECT d.ID, d.Name, d.Description, d.CreatedBy, d.CreatedAt, d.ModifiedBy, d.ModifiedAt, d.IsActive, d.CustomerID, d.Priority, d.IsDelete
    FROM Department d WHERE d.IsDelete = 0 ORDER BY d.Priority, d.ID;
END //

CREATE PROCEDURE DELETEDepartmentByID(IN Id INT)
BEGIN
  UPDATE Department d SET d.IsDelete = 1 WHERE d.ID = Id AND d.IsDelete = 0;
  SELECT ROW_COUNT();
END //

-- DeptRoleMapping: a role inside a department
CREATE PROCEDURE CREATEDeptRoleMapping(IN ID INT, IN DepartmentID INT, IN RoleID SMALLINT, IN Description VARCHAR(500), IN CreatedBy INT,
  IN CreatedAt DATETIME, IN ModifiedBy INT, IN ModifiedAt DATETIME, IN IsActive BIT(1), IN IsDelete BIT(1))
BEGIN
  INSERT INTO DeptRoleMapping (DepartmentID, RoleID, Description, CreatedBy, CreatedAt, ModifiedBy, ModifiedAt, IsActive, IsDelete)
  VALUES (DepartmentID, RoleID, Description, CreatedBy, CreatedAt, ModifiedBy, ModifiedAt, IFNULL(IsActive, 1), IFNULL(IsDelete, 0));
  SELECT LAST_INSERT_ID();
END //

CREATE PROCEDURE UPDATEDeptRoleMapping(IN ID INT, IN DepartmentID INT, IN RoleID SMALLINT, IN Description VARCHAR(500), IN CreatedBy INT,
  IN CreatedAt DATETIME, IN ModifiedBy INT, IN ModifiedAt DATETIME, IN IsActive BIT(1), IN IsDelete BIT(1))
BEGIN
  UPDATE DeptRoleMapping m
     SET m.DepartmentID = DepartmentID, m.RoleID = RoleID, m.Description = Description, m.ModifiedBy = ModifiedBy, m.ModifiedAt = ModifiedAt,
         m.IsActive = IFNULL(IsActive, m.IsActive), m.IsDelete = IFNULL(IsDelete, m.IsDelete)
   WHERE m.ID = ID;
  SELECT ROW_COUNT();
END //

CREATE PROCEDURE GETDeptRoleMappingByID(IN Id INT)
BEGIN
  SELECT m.ID, m.DepartmentID, m.RoleID, m.Description, m.CreatedBy, m.CreatedAt, m.ModifiedBy, m.ModifiedAt, m.IsActive, m.IsDelete
    FROM DeptRoleMapping m WHERE m.ID = Id AND m.IsDelete = 0;
END //

CREATE PROCEDURE ListDeptRoleMapping()
BEGIN
  SELECT m.ID, m.DepartmentID, m.RoleID, m.Description, m.CreatedBy, m.CreatedAt, m.ModifiedBy, m.ModifiedAt, m.IsActive, m.IsDelete
    FROM DeptRoleMapping m WHERE m.IsDelete = 0 ORDER BY m.ID;
END //

-- The mappings of one department (or one role) created between two dates, a page at a time (PageSize 0: all).
CREATE PROCEDURE ListDeptRoleMappingByDepartment(IN ID INT, IN StartDate DATETIME, IN EndDate DATETIME, IN PageNum INT, IN PageSize INT)
BEGIN
  DECLARE n INT DEFAULT IF(IFNULL(PageSize, 0) > 0, PageSize, 2147483647);
  DECLARE skip INT DEFAULT IF(IFNULL(PageSize, 0) > 0 AND IFNULL(PageNum, 0) > 1, (PageNum - 1) * PageSize, 0);
  SELECT m.ID, m.DepartmentID, m.RoleID, m.Description, m.CreatedBy, m.CreatedAt, m.ModifiedBy, m.ModifiedAt, m.IsActive, m.IsDelete
    FROM DeptRoleMapping m
   WHERE m.DepartmentID = ID AND m.IsDelete = 0 AND m.CreatedAt BETWEEN StartDate AND EndDate
   ORDER BY m.ID LIMIT skip, n;
END //

CREATE PROCEDURE ListDeptRoleMappingByRole(IN ID INT, IN StartDate DATETIME, IN EndDate DATETIME, IN PageNum INT, IN PageSize INT)
BEGIN
  DECLARE n INT DEFAULT IF(IFNULL(PageSize, 0) > 0, PageSize, 2147483647);
  DECLARE skip INT DEFAULT IF(IFNULL(PageSize, 0) > 0 AND IFNULL(PageNum, 0) > 1, (PageNum - 1) * PageSize, 0);
  SELECT m.ID, m.DepartmentID, m.RoleID, m.Description, m.CreatedBy, m.CreatedAt, m.ModifiedBy, m.ModifiedAt, m.IsActive, m.IsDelete
    FROM DeptRoleMapping m
   WHERE m.RoleID = ID AND m.IsDelete = 0 AND m.CreatedAt BETWEEN StartDate AND EndDate
   ORDER BY m.ID LIMIT skip, n;
END //

CREATE PROCEDURE DELETEDeptRoleMappingByID(IN Id INT)
BEGIN
  UPDATE DeptRoleMapping m SET m.IsDelete = 1 WHERE m.ID = Id AND m.IsDelete = 0;
  SELECT ROW_COUNT();
END //

-- DeptRoleMenuMapping: a menu of a module open to a department's role
CREATE PROCEDURE CREATEDeptRoleMenuMapping(IN ID INT, IN DeptRoleID SMALLINT, IN MenuID INT, IN ModuleID SMALLINT, IN CreatedBy INT,
  IN CreatedAt DATETIME, IN IsActive BIT(1), IN IsDelete BIT(1))
BEGIN
  INSERT INTO DeptRoleMenuMapping (DeptRoleID, MenuID, ModuleID, CreatedBy, CreatedAt, IsActive, IsDelete)
  VALUES (DeptRoleID, MenuID, ModuleID, CreatedBy, CreatedAt, IFNULL(IsActive, 1), IFNULL(IsDelete, 0));
  SELECT LAST_INSERT_ID();
END //

CREATE PROCEDURE UPDATEDeptRoleMenuMapping(IN ID INT, IN DeptRoleID SMALLINT, IN MenuID INT, IN ModuleID SMALLINT, IN CreatedBy INT,
  IN CreatedAt DATETIME, IN IsActive BIT(1), IN IsDelete BIT(1))
BEGIN
  UPDATE DeptRoleMenuMapping m
     SET m.DeptRoleID = DeptRoleID, m.MenuID = MenuID, m.ModuleID = ModuleID,
         m.IsActive = IFNULL(IsActive, m.IsActive), m.IsDelete = IFNULL(IsDelete, m.IsDelete)
   WHERE m.ID = ID;
  SELECT ROW_COUNT();
END //

CREATE PROCEDURE GETDeptRoleMenuMappingByID(IN Id INT)
BEGIN
  SELECT m.ID, m.DeptRoleID, m.MenuID, m.ModuleID, m.CreatedBy, m.CreatedAt, m.IsActive, m.IsDelete
    FROM DeptRoleMenuMapping m WHERE m.ID = Id AND m.IsDelete = 0;
END //

CREATE PROCEDURE ListDeptRoleMenuMapping()
BEGIN
  SELECT m.ID, m.DeptRoleID, m.MenuID, m.ModuleID, m.CreatedBy, m.CreatedAt, m.IsActive, m.IsDelete
    FROM DeptRoleMenuMapping m WHERE m.IsDelete = 0 ORDER BY m.ID;
END //

CREATE PROCEDURE DELETEDeptRoleMenuMappingByID(IN Id INT)
BEGIN
  UPDATE DeptRoleMenuMapping m SET m.IsDelete = 1 WHERE m.ID = Id AND m.IsDelete = 0;
  SELECT ROW_COUNT();
END //

-- Module
CREATE PROCEDURE CREATEModule(IN Id INT, IN ModuleName VARCHAR(200), IN ModuleHeadId INT, IN IsHead INT, IN ParentModuleId VARCHAR(50),
  IN ModulePath VARCHAR(500), IN IconPath VARCHAR(500), IN IsActive BIT(1), IN CreatedAt DATETIME, IN CreatedBy INT, IN ModifiedAt DATETIME,
  IN ModifiedBy INT, IN IsMobileApp INT, IN ModuleMasterId INT, IN ServiceTypeId VARCHAR(50), IN IsDelete BIT(1))
BEGIN
  INSERT INTO Module (ModuleName, ModuleHeadId, IsHead, ParentModuleId, ModulePath, IconPath, IsActive, CreatedAt, CreatedBy, ModifiedAt,
                      ModifiedBy, IsMobileApp, ModuleMasterId, ServiceTypeId, IsDelete)
  VALUES (ModuleName, ModuleHeadId, IsHead, ParentModuleId, ModulePath, IconPath, IFNULL(IsActive, 1), CreatedAt, CreatedBy, ModifiedAt,
          ModifiedBy, IsMobileApp, ModuleMasterId, ServiceTypeId, IFNULL(IsDelete, 0));
  SELECT LAST_INSERT_ID();
END //

CREATE PROCEDURE UPDATEModule(IN Id INT, IN ModuleName VARCHAR(200), IN ModuleHeadId INT, IN IsHead INT, IN ParentModuleId VARCHAR(50),
  IN ModulePath VARCHAR(500), IN IconPath VARCHAR(500), IN IsActive BIT(1), IN CreatedAt DATETIME, IN CreatedBy INT, IN ModifiedAt DATETIME,
  IN ModifiedBy INT, IN IsMobileApp INT, IN ModuleMasterId INT, IN ServiceTypeId VARCHAR(50), IN IsDelete BIT(1))
BEGIN
  UPDATE Module m
     SET m.ModuleName = ModuleName, m.ModuleHeadId = ModuleHeadId, m.IsHead = IsHead, m.ParentModuleId = ParentModuleId,
         m.ModulePath = ModulePath, m.IconPath = IconPath, m.IsActive = IFNULL(IsActive, m.IsActive), m.ModifiedAt = ModifiedAt,
         m.ModifiedBy = ModifiedBy, m.IsMobileApp = IsMobileApp, m.ModuleMasterId = ModuleMasterId, m.ServiceTypeId = ServiceTypeId,
         m.IsDelete = IFNULL(IsDelete, m.IsDelete)
   WHERE m.Id = Id;
  SELECT ROW_COUNT();
END //

CREATE PROCEDURE GETModuleByID(IN Id INT)
BEGIN
  SELECT m.Id, m.ModuleName, m.ModuleHeadId, m.IsHead, m.ParentModuleId, m.ModulePath, m.IconPath, m.IsActive, m.CreatedAt, m.CreatedBy,
         m.ModifiedAt, m.ModifiedBy, m.IsMobileApp, m.ModuleMasterId, m.ServiceTypeId, m.IsDelete
    FROM Module m WHERE m.Id = Id AND m.IsDelete = 0;
END //

CREATE PROCEDURE ListModule()
BEGIN
  SELECT m.Id, m.ModuleName, m.ModuleHeadId, m.IsHead, m.ParentModuleId, m.ModulePath, m.IconPath, m.IsActive, m.CreatedAt, m.CreatedBy,
         m.ModifiedAt, m.ModifiedBy, m.IsMobileApp, m.ModuleMasterId, m.ServiceTypeId, m.IsDelete
    FROM Module m WHERE m.IsDelete = 0 ORDER BY m.Id;
END //

CREATE PROCEDURE DELETEModuleByID(IN Id INT)
BEGIN
  UPDATE Module m SET m.IsDelete = 1 WHERE m.Id = Id AND m.IsDelete = 0;
  SELECT ROW_COUNT();
END //

-- Pages
CREATE PROCEDURE CREATEPages(IN ID INT, IN Name VARCHAR(200), IN ModuleId INT, IN Priority INT, IN Icon VARCHAR(500), IN Image LONGBLOB,
  IN CreatedBy INT, IN CreatedAt DATETIME, IN IsActive BIT(1), IN CompanyID INT)
BEGIN
  INSERT INTO Pages (Name, ModuleId, Priority, Icon, Image, CreatedBy, CreatedAt, IsActive, CompanyID)
  VALUES (Name, ModuleId, Priority, Icon, Image, CreatedBy, CreatedAt, IFNULL(IsActive, 1), CompanyID);
  SELECT LAST_INSERT_ID();
END //

CREATE PROCEDURE UPDATEPages(IN ID INT, IN Name VARCHAR(200), IN ModuleId INT, IN Priority INT, IN Icon VARCHAR(500), IN Image LONGBLOB,
  IN CreatedBy INT, IN CreatedAt DATETIME, IN IsActive BIT(1), IN CompanyID INT)
BEGIN
  UPDATE Pages p
     SET p.Name = Name, p.ModuleId = ModuleId, p.Priority = Priority, p.Icon = Icon, p.Image = Image,
         p.IsActive = IFNULL(IsActive, p.IsActive), p.CompanyID = CompanyID
   WHERE p.ID = ID;
  SELECT ROW_COUNT();
END //

CREATE PROCEDURE GETPagesByID(IN Id INT)
BEGIN
  SELECT p.ID, p.Name, p.ModuleId, p.Priority, p.Icon, p.Image, p.CreatedBy, p.CreatedAt, p.IsActive, p.CompanyID FROM Pages p WHERE p.ID = Id;
END //

CREATE PROCEDURE ListPages()
BEGIN
  SELECT p.ID, p.Name, p.ModuleId, p.Priority, p.Icon, p.Image, p.CreatedBy, p.CreatedAt, p.IsActive, p.CompanyID FROM Pages p ORDER BY p.Priority, p.ID;
END //

CREATE PROCEDURE DELETEPagesByID(IN Id INT)
BEGIN
  UPDATE Pages p SET p.IsActive = 0 WHERE p.ID = Id AND p.IsActive = 1;
  SELECT ROW_COUNT();
END //

-- FormsDescription: the forms of a module
CREATE PROCEDURE CREATEFormsDescription(IN Id INT, IN FormName VARCHAR(200), IN ModuleId INT, IN IconPath VARCHAR(500), IN FormPath VARCHAR(500),
  IN IsSidebar INT, IN IsSingleHead INT, IN FormDisplayName VARCHAR(200), IN IsCrud INT, IN RoleRightsAdd VARCHAR(200),
  IN RoleRightsEdit VARCHAR(200), IN RoleRightsDelete VARCHAR(200), IN RoleRightsView VARCHAR(200), IN RoleRightsFunction VARCHAR(200),
  IN IsActive BIT(1), IN CreatedAt DATETIME, IN CreatedBy INT, IN ModifiedAt DATETIME, IN ModifiedBy INT, IN IsCodeTemplate INT,
  IN TabId VARCHAR(50), IN TabName VARCHAR(200), IN DisplayOrder INT)
BEGIN
  INSERT INTO FormsDescription (FormName, ModuleId, IconPath, FormPath, IsSidebar, IsSingleHead, FormDisplayName, IsCrud, RoleRightsAdd,
         RoleRightsEdit, RoleRightsDelete, RoleRightsView, RoleRightsFunction, IsActive, CreatedAt, CreatedBy, ModifiedAt, ModifiedBy,
         IsCodeTemplate, TabId, TabName, DisplayOrder)
  VALUES (FormName, ModuleId, IconPath, FormPath, IsSidebar, IsSingleHead, FormDisplayName, IsCrud, RoleRightsAdd,
         RoleRightsEdit, RoleRightsDelete, RoleRightsView, RoleRightsFunction, IFNULL(IsActive, 1), CreatedAt, CreatedBy, ModifiedAt, ModifiedBy,
         IsCodeTemplate, TabId, TabName, DisplayOrder);
  SELECT LAST_INSERT_ID();
END //

CREATE PROCEDURE UPDATEFormsDescription(IN Id INT, IN FormName VARCHAR(200), IN ModuleId INT, IN IconPath VARCHAR(500), IN FormPath VARCHAR(500),
  IN IsSidebar INT, IN IsSingleHead INT, IN FormDisplayName VARCHAR(200), IN IsCrud INT, IN RoleRightsAdd VARCHAR(200),
  IN RoleRightsEdit VARCHAR(200), IN RoleRightsDelete VARCHAR(200), IN RoleRightsView VARCHAR(200), IN RoleRightsFunction VARCHAR(200),
  IN IsActive BIT(1), IN CreatedAt DATETIME, IN CreatedBy INT, IN ModifiedAt DATETIME, IN ModifiedBy INT, IN IsCodeTemplate INT,
  IN TabId VARCHAR(50), IN TabName VARCHAR(200), IN DisplayOrder INT)
BEGIN
  UPDATE FormsDescription f
     SET f.FormName = FormName, f.ModuleId = ModuleId, f.IconPath = IconPath, f.FormPath = FormPath, f.IsSidebar = IsSidebar,
         f.IsSingleHead = IsSingleHead, f.FormDisplayName = FormDisplayName, f.IsCrud = IsCrud, f.RoleRightsAdd = RoleRightsAdd,
         f.RoleRightsEdit = RoleRightsEdit, f.RoleRightsDelete = RoleRightsDelete, f.RoleRightsView = RoleRightsView,
         f.RoleRightsFunction = RoleRightsFunction, f.IsActive = IFNULL(IsActive, f.IsActive), f.ModifiedAt = ModifiedAt,
         f.ModifiedBy = ModifiedBy, f.IsCodeTemplate = IsCodeTemplate, f.TabId = TabId, f.TabName = TabName, f.DisplayOrder = DisplayOrder
   WHERE f.Id = Id;
  SELECT ROW_COUNT();
END //

CREATE PROCEDURE GETFormsDescriptionByID(IN Id INT)
BEGIN
  SELECT f.Id, f.FormName, f.ModuleId, f.IconPath, f.FormPath, f.IsSidebar, f.IsSingleHead, f.FormDisplayName, f.IsCrud, f.RoleRightsAdd,
         f.RoleRightsEdit, f.RoleRightsDelete, f.RoleRightsView, f.RoleRightsFunction, f.IsActive, f.CreatedAt, f.CreatedBy, f.ModifiedAt,
         f.ModifiedBy, f.IsCodeTemplate, f.TabId, f.TabName, f.DisplayOrder
    FROM FormsDescription f WHERE f.Id = Id;
END //

CREATE PROCEDURE ListFormsDescription()
BEGIN
  SELECT f.Id, f.FormName, f.ModuleId, f.IconPath, f.FormPath, f.IsSidebar, f.IsSingleHead, f.FormDisplayName, f.IsCrud, f.RoleRightsAdd,
         f.RoleRightsEdit, f.RoleRightsDelete, f.RoleRightsView, f.RoleRightsFunction, f.IsActive, f.CreatedAt, f.CreatedBy, f.ModifiedAt,
         f.ModifiedBy, f.IsCodeTemplate, f.TabId, f.TabName, f.DisplayOrder
    FROM FormsDescription f ORDER BY f.ModuleId, f.DisplayOrder, f.Id;
END //

-- The forms of one module created between two dates, a page at a time (PageSize 0: all).
CREATE PROCEDURE ListFormsDescriptionByModule(IN ID INT, IN StartDate DATETIME, IN EndDate DATETIME, IN PageNum INT, IN PageSize INT)
BEGIN
  DECLARE n INT DEFAULT IF(IFNULL(PageSize, 0) > 0, PageSize, 2147483647);
  DECLARE skip INT DEFAULT IF(IFNULL(PageSize, 0) > 0 AND IFNULL(PageNum, 0) > 1, (PageNum - 1) * PageSize, 0);
  SELECT f.Id, f.FormName, f.ModuleId, f.IconPath, f.FormPath, f.IsSidebar, f.IsSingleHead, f.FormDisplayName, f.IsCrud, f.RoleRightsAdd,
         f.RoleRightsEdit, f.RoleRightsDelete, f.RoleRightsView, f.RoleRightsFunction, f.IsActive, f.CreatedAt, f.CreatedBy, f.ModifiedAt,
         f.ModifiedBy, f.IsCodeTemplate, f.TabId, f.TabName, f.DisplayOrder
    FROM FormsDescription f
   WHERE f.ModuleId = ID AND f.CreatedAt BETWEEN StartDate AND EndDate
   ORDER BY f.DisplayOrder, f.Id LIMIT skip, n;
END //

CREATE PROCEDURE DELETEFormsDescriptionByID(IN Id INT)
BEGIN
  UPDATE FormsDescription f SET f.IsActive = 0 WHERE f.Id = Id AND f.IsActive = 1;
  SELECT ROW_COUNT();
END //

-- RulesMaster
CREATE PROCEDURE CREATERulesMaster(IN Id INT, IN WorkFlowName VARCHAR(200), IN RuleName VARCHAR(200), IN Expression TEXT,
  IN LocalParamName VARCHAR(200), IN LocalParamExpression TEXT, IN SuccessEvent INT, IN ErrorMessage VARCHAR(500), IN ErrorType VARCHAR(100),
  IN RuleExpressionType VARCHAR(100), IN Action VARCHAR(200), IN IsActive BIT(1), IN CreatedBy INT, IN CreatedAt DATETIME, IN ModifiedBy INT,
  IN ModifiedAt DATETIME, IN IsDelete BIT(1))
BEGIN
  INSERT INTO RulesMaster (WorkFlowName, RuleName, Expression, LocalParamName, LocalParamExpression, SuccessEvent, ErrorMessage, ErrorType,
         RuleExpressionType, Action, IsActive, CreatedBy, CreatedAt, ModifiedBy, ModifiedAt, IsDelete)
  VALUES (WorkFlowName, RuleName, Expression, LocalParamName, LocalParamExpression, SuccessEvent, ErrorMessage, ErrorType,
         RuleExpressionType, Action, IFNULL(IsActive, 1), CreatedBy, CreatedAt, ModifiedBy, ModifiedAt, IFNULL(IsDelete, 0));
  SELECT LAST_INSERT_ID();
END //

CREATE PROCEDURE UPDATERulesMaster(IN Id INT, IN WorkFlowName VARCHAR(200), IN RuleName VARCHAR(200), IN Expression TEXT,
  IN LocalParamName VARCHAR(200), IN LocalParamExpression TEXT, IN SuccessEvent INT, IN ErrorMessage VARCHAR(500), IN ErrorType VARCHAR(100),
  IN RuleExpressionType VARCHAR(100), IN Action VARCHAR(200), IN IsActive BIT(1), IN CreatedBy INT, IN CreatedAt DATETIME, IN ModifiedBy INT,
  IN ModifiedAt DATETIME, IN IsDelete BIT(1))
BEGIN
  UPDATE RulesMaster r
     SET r.WorkFlowName = WorkFlowName, r.RuleName = RuleName, r.Expression = Expression, r.LocalParamName = LocalParamName,
         r.LocalParamExpression = LocalParamExpression, r.SuccessEvent = SuccessEvent, r.ErrorMessage = ErrorMessage, r.ErrorType = ErrorType,
         r.RuleExpressionType = RuleExpressionType, r.Action = Action, r.IsActive = IFNULL(IsActive, r.IsActive), r.ModifiedBy = ModifiedBy,
         r.ModifiedAt = ModifiedAt, r.IsDelete = IFNULL(IsDelete, r.IsDelete)
   WHERE r.Id = Id;
  SELECT ROW_COUNT();
END //

CREATE PROCEDURE GETRulesMasterByID(IN Id INT)
BEGIN
  SELECT r.Id, r.WorkFlowName, r.RuleName, r.Expression, r.LocalParamName, r.LocalParamExpression, r.SuccessEvent, r.ErrorMessage, r.ErrorType,
         r.RuleExpressionType, r.Action, r.IsActive, r.CreatedBy, r.CreatedAt, r.ModifiedBy, r.ModifiedAt, r.IsDelete
    FROM RulesMaster r WHERE r.Id = Id AND r.IsDelete = 0;
END //

CREATE PROCEDURE ListRulesMaster()
BEGIN
  SELECT r.Id, r.WorkFlowName, r.RuleName, r.Expression, r.LocalParamName, r.LocalParamExpression, r.SuccessEvent, r.ErrorMessage, r.ErrorType,
         r.RuleExpressionType, r.Action, r.IsActive, r.CreatedBy, r.CreatedAt, r.ModifiedBy, r.ModifiedAt, r.IsDelete
    FROM RulesMaster r WHERE r.IsDelete = 0 ORDER BY r.WorkFlowName, r.Id;
END //

CREATE PROCEDURE DELETERulesMasterByID(IN Id INT)
BEGIN
  UPDATE RulesMaster r SET r.IsDelete = 1 WHERE r.Id = Id AND r.IsDelete = 0;
  SELECT ROW_COUNT();
END //

-- Event
CREATE PROCEDURE CREATEEvent(IN EventId INT, IN InsertedDate DATETIME, IN LastUpdatedDate DATETIME, IN JsonData LONGTEXT,
  IN EventType VARCHAR(200), IN ModuleName VARCHAR(200))
BEGIN
  INSERT INTO Event (InsertedDate, LastUpdatedDate, JsonData, EventType, ModuleName)
  VALUES (InsertedDate, LastUpdatedDate, JsonData, EventType, ModuleName);
  SELECT LAST_INSERT_ID();
END //

CREATE PROCEDURE UPDATEEvent(IN EventId INT, IN InsertedDate DATETIME, IN LastUpdatedDate DATETIME, IN JsonData LONGTEXT,
  IN EventType VARCHAR(200), IN ModuleName VARCHAR(200))
BEGIN
  UPDATE Event e
     SET e.LastUpdatedDate = LastUpdatedDate, e.JsonData = JsonData, e.EventType = EventType, e.ModuleName = ModuleName
   WHERE e.EventId = EventId;
  SELECT ROW_COUNT();
END //

CREATE PROCEDURE GETEventByID(IN Id INT)
BEGIN
  SELECT e.EventId, e.InsertedDate, e.LastUpdatedDate, e.JsonData, e.EventType, e.ModuleName FROM Event e WHERE e.EventId = Id;
END //

CREATE PROCEDURE ListEvent()
BEGIN
  SELECT e.EventId, e.InsertedDate, e.LastUpdatedDate, e.JsonData, e.EventType, e.ModuleName FROM Event e ORDER BY e.EventId;
END //

CREATE PROCEDURE DELETEEventByID(IN Id INT)
BEGIN
  DELETE FROM Event WHERE EventId = Id;
  SELECT ROW_COUNT();
END //

-- ErrorInfo: errors kept by the services
CREATE PROCEDURE CREATEErrorInfo(IN Id INT, IN Code VARCHAR(50), IN Name VARCHAR(200), IN Message TEXT, IN ModuleId SMALLINT, IN EntityId SMALLINT,
  IN TaskId INT, IN ErrorType VARCHAR(100), IN InnerException TEXT, IN CreatedAt DATETIME, IN ModifiedAt DATETIME, IN IsActive BIT(1),
  IN UserId INT, IN SessionId INT, IN CreatedBy INT, IN ModifiedBy INT, IN UpdatedAt DATETIME)
BEGIN
  INSERT INTO ErrorInfo (Code, Name, Message, ModuleId, EntityId, TaskId, ErrorType, InnerException, CreatedAt, ModifiedAt, IsActive,
         UserId, SessionId, CreatedBy, ModifiedBy, UpdatedAt)
  VALUES (Code, Name, Message, ModuleId, EntityId, TaskId, ErrorType, InnerException, CreatedAt, ModifiedAt, IFNULL(IsActive, 1),
         UserId, SessionId, CreatedBy, ModifiedBy, UpdatedAt);
  SELECT LAST_INSERT_ID();
END //

CREATE PROCEDURE UPDATEErrorInfo(IN Id INT, IN Code VARCHAR(50), IN Name VARCHAR(200), IN Message TEXT, IN ModuleId SMALLINT, IN EntityId SMALLINT,
  IN TaskId INT, IN ErrorType VARCHAR(100), IN InnerException TEXT, IN CreatedAt DATETIME, IN ModifiedAt DATETIME, IN IsActive BIT(1),
  IN UserId INT, IN SessionId INT, IN CreatedBy INT, IN ModifiedBy INT, IN UpdatedAt DATETIME)
BEGIN
  UPDATE ErrorInfo x
     SET x.Code = Code, x.Name = Name, x.Message = Message, x.ModuleId = ModuleId, x.EntityId = EntityId, x.TaskId = TaskId,
         x.ErrorType = ErrorType, x.InnerException = InnerException, x.ModifiedAt = ModifiedAt, x.IsActive = IFNULL(IsActive, x.IsActive),
         x.UserId = UserId, x.SessionId = SessionId, x.ModifiedBy = ModifiedBy, x.UpdatedAt = UpdatedAt
   WHERE x.Id = Id;
  SELECT ROW_COUNT();
END //

CREATE PROCEDURE GETErrorInfoByID(IN Id INT)
BEGIN
  SELECT x.Id, x.Code, x.Name, x.Message, x.ModuleId, x.EntityId, x.TaskId, x.ErrorType, x.InnerException, x.CreatedAt, x.ModifiedAt,
         x.IsActive, x.UserId, x.SessionId, x.CreatedBy, x.ModifiedBy, x.UpdatedAt
    FROM ErrorInfo x WHERE x.Id = Id;
END //

CREATE PROCEDURE ListErrorInfo()
BEGIN
  SELECT x.Id, x.Code, x.Name, x.Message, x.ModuleId, x.EntityId, x.TaskId, x.ErrorType, x.InnerException, x.CreatedAt, x.ModifiedAt,
         x.IsActive, x.UserId, x.SessionId, x.CreatedBy, x.ModifiedBy, x.UpdatedAt
    FROM ErrorInfo x ORDER BY x.Id;
END //

CREATE PROCEDURE DELETEErrorInfoByID(IN Id INT)
BEGIN
  UPDATE ErrorInfo x SET x.IsActive = 0 WHERE x.Id = Id AND x.IsActive = 1;
  SELECT ROW_COUNT();
END //

-- Menu
CREATE PROCEDURE CREATEMenu(IN ID INT, IN Name VARCHAR(200), IN EntityId INT, IN PageId INT, IN Blank VARCHAR(50), IN FixedHref VARCHAR(500),
  IN StateRef VARCHAR(500), IN CreatedBy INT, IN CreatedAt DATETIME, IN IsActive BIT(1), IN OrganizationId INT, IN Priority INT, IN Type INT)
BEGIN
  INSERT INTO Menu (Name, EntityId, PageId, Blank, FixedHref, StateRef, CreatedBy, CreatedAt, IsActive, OrganizationId, Priority, Type)
  VALUES (Name, EntityId, PageId, Blank, FixedHref, StateRef, CreatedBy, CreatedAt, IFNULL(IsActive, 1), OrganizationId, Priority, Type);
  SELECT LAST_INSERT_ID();
END //

CREATE PROCEDURE UPDATEMenu(IN ID INT, IN Name VARCHAR(200), IN EntityId INT, IN PageId INT, IN Blank VARCHAR(50), IN FixedHref VARCHAR(500),
  IN StateRef VARCHAR(500), IN CreatedBy INT, IN CreatedAt DATETIME, IN IsActive BIT(1), IN OrganizationId INT, IN Priority INT, IN Type INT)
BEGIN
  UPDATE Menu m
     SET m.Name = Name, m.EntityId = EntityId, m.PageId = PageId, m.Blank = Blank, m.FixedHref = FixedHref, m.StateRef = StateRef,
         m.IsActive = IFNULL(IsActive, m.IsActive), m.OrganizationId = OrganizationId, m.Priority = Priority, m.Type = Type
   WHERE m.ID = ID;
  SELECT ROW_COUNT();
END //

CREATE PROCEDURE GETMenuByID(IN Id INT)
BEGIN
  SELECT m.ID, m.Name, m.EntityId, m.PageId, m.Blank, m.FixedHref, m.StateRef, m.CreatedBy, m.CreatedAt, m.IsActive, m.OrganizationId,
         m.Priority, m.Type
    FROM Menu m WHERE m.ID = Id;
END //

CREATE PROCEDURE ListMenu()
BEGIN
  SELECT m.ID, m.Name, m.EntityId, m.PageId, m.Blank, m.FixedHref, m.StateRef, m.CreatedBy, m.CreatedAt, m.IsActive, m.OrganizationId,
         m.Priority, m.Type
    FROM Menu m ORDER BY m.Priority, m.ID;
END //

CREATE PROCEDURE DELETEMenuByID(IN Id INT)
BEGIN
  UPDATE Menu m SET m.IsActive = 0 WHERE m.ID = Id AND m.IsActive = 1;
  SELECT ROW_COUNT();
END //

CREATE PROCEDURE ActiveMenuByID(IN Id INT, IN Status BIT(1))
BEGIN
  UPDATE Menu m SET m.IsActive = Status WHERE m.ID = Id;
  SELECT ROW_COUNT();
END //

-- SubMenu: the items of a menu
CREATE PROCEDURE CREATESubMenu(IN ID INT, IN Name VARCHAR(200), IN PageId INT, IN MenuId INT, IN Blank VARCHAR(50), IN FixedHref VARCHAR(500),
  IN StateRef VARCHAR(500), IN CreatedBy INT, IN CreatedAt DATETIME, IN IsActive BIT(1), IN Priority INT, IN OrganizationId INT,
  IN EntityId INT, IN Image VARCHAR(500), IN Content VARCHAR(500), IN StoreRights VARCHAR(500))
BEGIN
  INSERT INTO SubMenu (Name, PageId, MenuId, Blank, FixedHref, StateRef, CreatedBy, CreatedAt, IsActive, Priority, OrganizationId, EntityId, Image, Content, StoreRights)
  VALUES (Name, PageId, MenuId, Blank, FixedHref, StateRef, CreatedBy, CreatedAt, IFNULL(IsActive, 1), Priority, OrganizationId, EntityId, Image, Content, StoreRights);
  SELECT LAST_INSERT_ID();
END //

CREATE PROCEDURE UPDATESubMenu(IN ID INT, IN Name VARCHAR(200), IN PageId INT, IN MenuId INT, IN Blank VARCHAR(50), IN FixedHref VARCHAR(500),
  IN StateRef VARCHAR(500), IN CreatedBy INT, IN CreatedAt DATETIME, IN IsActive BIT(1), IN Priority INT, IN OrganizationId INT,
  IN EntityId INT, IN Image VARCHAR(500), IN Content VARCHAR(500), IN StoreRights VARCHAR(500))
BEGIN
  UPDATE SubMenu s
     SET s.Name = Name, s.PageId = PageId, s.MenuId = MenuId, s.Blank = Blank, s.FixedHref = FixedHref, s.StateRef = StateRef,
         s.IsActive = IFNULL(IsActive, s.IsActive), s.Priority = Priority, s.OrganizationId = OrganizationId,
         s.EntityId = EntityId, s.Image = Image, s.Content = Content, s.StoreRights = StoreRights
   WHERE s.ID = ID;
  SELECT ROW_COUNT();
END //

CREATE PROCEDURE GETSubMenuByID(IN Id INT)
BEGIN
  SELECT s.ID, s.Name, s.PageId, s.MenuId, s.Blank, s.FixedHref, s.StateRef, s.CreatedBy, s.CreatedAt, s.IsActive, s.Priority, s.OrganizationId, s.EntityId, s.Image, s.Content, s.StoreRights
    FROM SubMenu s WHERE s.ID = Id;
END //

CREATE PROCEDURE ListSubMenu()
BEGIN
  SELECT s.ID, s.Name, s.PageId, s.MenuId, s.Blank, s.FixedHref, s.StateRef, s.CreatedBy, s.CreatedAt, s.IsActive, s.Priority, s.OrganizationId,
         s.EntityId, s.Image, s.Content, s.StoreRights
    FROM SubMenu s ORDER BY s.MenuId, s.Priority, s.ID;
END //

CREATE PROCEDURE DELETESubMenuByID(IN Id INT)
BEGIN
  UPDATE SubMenu s SET s.IsActive = 0 WHERE s.ID = Id AND s.IsActive = 1;
  SELECT ROW_COUNT();
END //

CREATE PROCEDURE ActiveSubMenuByID(IN Id INT, IN Status BIT(1))
BEGIN
  UPDATE SubMenu s SET s.IsActive = Status WHERE s.ID = Id;
  SELECT ROW_COUNT();
END //

-- Reports: the report list, and the fields of the report that a parameter row names
CREATE PROCEDURE ListCrystalReportParamMaster()
BEGIN
  SELECT r.crystal_report_param_id, r.report_form_id, r.report_label_name, r.no_of_parameters, r.stored_procedure, r.report_form_name,
         r.dml_indicator, r.parent, r.level_no, r.display_order, r.report_parameters_list, r.is_head, r.visit_type, r.IsActive
    FROM Reports r ORDER BY r.display_order, r.crystal_report_param_id;
END //

CREATE PROCEDURE ListCrystalReportFieldMaster(IN ParamID INT)
BEGIN
  SELECT f.crystal_report_field_id, f.report_form_id, f.field_name, f.field_order, f.label_name, f.field_id, f.field_default_value,
         f.field_status, f.IsActive
    FROM ReportsField f JOIN Reports r ON r.report_form_id = f.report_form_id
   WHERE r.crystal_report_param_id = ParamID
   ORDER BY f.field_order, f.crystal_report_field_id;
END //
DELIMITER ;
