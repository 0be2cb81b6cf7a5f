-- Tables and report views of the back office (SQLite). Tables are V5ESB_<Module>_<Entity>,
-- columns are the entity's properties.

CREATE TABLE V5ESB_Security_User (
    ID INTEGER PRIMARY KEY,
    UserCode TEXT NOT NULL,
    Password TEXT,
    RoleID INTEGER NOT NULL DEFAULT 0,
    Status TEXT NOT NULL DEFAULT 'N',
    TryTimes INTEGER NOT NULL DEFAULT 0,
    DateLogined DATETIME,
    CreatedBy TEXT,
    rowCreatedDate DATETIME,
    ModifiedBy TEXT,
    rowModifiedDate DATETIME
);

CREATE TABLE V5ESB_Security_UserRole (
    UserID INTEGER NOT NULL,
    RoleID INTEGER NOT NULL
);

CREATE TABLE V5ESB_Security_Role (
    ID INTEGER PRIMARY KEY,
    RoleName TEXT NOT NULL,
    Status TEXT,
    CreatedBy TEXT,
    rowCreatedDate DATETIME,
    ModifiedBy TEXT,
    rowModifiedDate DATETIME
);

CREATE TABLE V5ESB_Security_RoleMenu (
    ID INTEGER PRIMARY KEY,
    RoleID INTEGER NOT NULL,
    MenuID INTEGER NOT NULL,
    AppCode TEXT NOT NULL,
    CreatedBy TEXT,
    DateCreated DATETIME,
    ModifiedBy TEXT,
    DateModified DATETIME
);

CREATE TABLE V5ESB_Security_Menu (
    ID INTEGER PRIMARY KEY,
    MenuName TEXT NOT NULL,
    MenuUrl TEXT,
    ParentID INTEGER NOT NULL DEFAULT 0,
    MenuType TEXT,
    NickName TEXT
);

CREATE TABLE V5ESB_Security_MenuAction (
    MenuID INTEGER NOT NULL,
    ActionID INTEGER NOT NULL
);

CREATE TABLE V5ESB_Security_Action (
    ID INTEGER PRIMARY KEY,
    ControllerName TEXT NOT NULL,
    ActionName TEXT NOT NULL,
    Description TEXT,
    CreatedBy TEXT,
    DateCreated DATETIME,
    ModifiedBy TEXT,
    DateModified DATETIME
);

CREATE TABLE V5ESB_Market_Opened (
    ID INTEGER PRIMARY KEY,
    Code TEXT NOT NULL,
    Title TEXT,
    TypeID INTEGER NOT NULL DEFAULT 0
);

CREATE TABLE V5ESB_Security_Contact (
    ID INTEGER PRIMARY KEY,
    CompanyName TEXT,
    Contacts TEXT,
    Tel TEXT,
    Mobile TEXT,
    Address TEXT,
    ProvinceID INTEGER NOT NULL DEFAULT 0,
    ProvinceName TEXT,
    CityID INTEGER NOT NULL DEFAULT 0,
    CityName TEXT,
    DistrictID INTEGER NOT NULL DEFAULT 0,
    DistrictName TEXT,
    CreatedBy TEXT,
    DateCreated DATETIME,
    ModifiedBy TEXT,
    DateModified DATETIME
);

CREATE VIEW V5ESB_Security_UserReport AS
SELECT u.ID, u.UserCode, u.Status, u.RoleID, r.RoleName, u.DateLogined
FROM V5ESB_Security_User u LEFT JOIN V5ESB_Security_Role r ON r.ID = u.RoleID;
