-- Tables and report views of the back office (SQLite). Tables are V5ESB_<Module>_<Entity>,
-- columns are the entity's properties.

CREATE TABLE V5ESB_Security_User (
    ID INTEGER PRIMARY KEY AUTOINCREMENT,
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
    ID INTEGER PRIMARY KEY AUTOINCREMENT,
    RoleName TEXT NOT NULL,
    Status TEXT,
    CreatedBy TEXT,
    rowCreatedDate DATETIME,
    ModifiedBy TEXT,
    rowModifiedDate DATETIME
);

CREATE TABLE V5ESB_Security_RoleMenu (
    ID INTEGER PRIMARY KEY AUTOINCREMENT,
    RoleID INTEGER NOT NULL,
    MenuID INTEGER NOT NULL,
    AppCode TEXT NOT NULL,
    CreatedBy TEXT,
    DateCreated DATETIME,
    ModifiedBy TEXT,
    DateModified DATETIME
);

CREATE TABLE V5ESB_Security_Menu (
    ID INTEGER PRIMARY KEY AUTOINCREMENT,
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
    ID INTEGER PRIMARY KEY AUTOINCREMENT,
    ControllerName TEXT NOT NULL,
    ActionName TEXT NOT NULL,
    Description TEXT,
    CreatedBy TEXT,
    DateCreated DATETIME,
    ModifiedBy TEXT,
    DateModified DATETIME
);

CREATE TABLE V5ESB_Market_Opened (
    ID INTEGER PRIMARY KEY AUTOINCREMENT,
    Code TEXT NOT NULL,
    Title TEXT,
    TypeID INTEGER NOT NULL DEFAULT 0,
    Path TEXT,
    Icon TEXT,
    SiteTitle TEXT,
    rowCreatedDate DATETIME,
    rowModifiedDate DATETIME,
    AuditStatus INTEGER NOT NULL DEFAULT 0
);

CREATE TABLE V5ESB_Security_Contact (
    ID INTEGER PRIMARY KEY AUTOINCREMENT,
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
-- Authorised Taobao shops: Session is the access token, valid ExpiresIn seconds from CreateData; ShopID is
-- the Taobao user ID; IsDel marks a deleted shop, which a new authorisation brings back.
CREATE TABLE V5ESB_Market_Shop (
    ChannelCode TEXT NOT NULL,
    Title TEXT,
    Account TEXT,
    Session TEXT,
    ExpiresIn INTEGER NOT NULL DEFAULT 0,
    CreateData DATETIME,
    ID INTEGER PRIMARY KEY AUTOINCREMENT,
    ShopID TEXT,
    AppKey INTEGER NOT NULL DEFAULT 0,
    AppSecret TEXT,
    Refresh_Token TEXT,
    R1_Expires_in INTEGER,
    R2_Expires_in INTEGER,
    Re_Expires_in INTEGER,
    W1_Expires_in INTEGER,
    W2_Expires_in INTEGER,
    AreaInfo TEXT,
    Address TEXT,
    ZipCode TEXT,
    Sender TEXT,
    MobilePhone TEXT,
    TelPhone TEXT,
    ShopUrl TEXT,
    IsDel INTEGER NOT NULL DEFAULT 0
);

CREATE TABLE V5ESB_Customer_CustomerShop (
    Account TEXT NOT NULL,
    Type INTEGER NOT NULL DEFAULT 0,
    Title TEXT,
    DateCreated DATETIME
);

-- The distribution plug-in's contact details and state per Taobao shop, and its list of shops.
CREATE TABLE V5ESB_DRP_V5Plugin_Info (
    ShopId INTEGER NOT NULL,
    QQ TEXT,
    Tel TEXT,
    Email TEXT,
    WeiBo TEXT,
    Remark TEXT,
    State INTEGER NOT NULL DEFAULT 0,
    Date TEXT
);

CREATE VIEW V5ESB_DRP_Shop_TaoBao AS
SELECT s.ID AS ShopId, s.ChannelCode, s.Title, s.Account, i.QQ, i.Tel, i.Email, i.WeiBo, i.Remark,
    IFNULL(i.State, 0) AS State, i.Date
FROM V5ESB_Market_Shop s LEFT JOIN V5ESB_DRP_V5Plugin_Info i ON i.ShopId = s.ID
WHERE s.IsDel = 0;

-- Products: a product has one or more details (SKUs); ItemInChannel and ProductInChannel hold it and its
-- details in each channel (Status 1 on sale, 0 in stock; NumIID the item's ID in a Taobao shop).
CREATE TABLE V5ESB_Product_Product (
    ID INTEGER PRIMARY KEY AUTOINCREMENT,
    Name TEXT NOT NULL,
    OuterCode TEXT,
    TBCID INTEGER NOT NULL DEFAULT 0,
    TBPID INTEGER NOT NULL DEFAULT 0,
    ProductLineID INTEGER NOT NULL DEFAULT 0,
    Status INTEGER NOT NULL DEFAULT 0,
    TagID INTEGER NOT NULL DEFAULT 0,
    IsSpecificationEnabled INTEGER NOT NULL DEFAULT 0,
    Stock INTEGER NOT NULL DEFAULT 0,
    SalesPrice NUMERIC NOT NULL DEFAULT 0,
    Sort INTEGER NOT NULL DEFAULT 0,
    IsBold INTEGER NOT NULL DEFAULT 0,
    IsDel INTEGER NOT NULL DEFAULT 0,
    DefaultImageData TEXT
);

CREATE TABLE V5ESB_Product_ProductDetail (
    ID INTEGER PRIMARY KEY AUTOINCREMENT,
    ProductID INTEGER NOT NULL,
    GoodsNo TEXT,
    Specification TEXT,
    SalesPrice NUMERIC NOT NULL DEFAULT 0,
    MarketPrice TEXT,
    Stock INTEGER NOT NULL DEFAULT 0
);

CREATE TABLE V5ESB_Product_ProductLine (
    ID INTEGER PRIMARY KEY AUTOINCREMENT,
    Name TEXT NOT NULL,
    SalesPriceRateMin NUMERIC NOT NULL DEFAULT 0,
    SalesPriceRateMax NUMERIC NOT NULL DEFAULT 0,
    WholeSalePriceRate NUMERIC NOT NULL DEFAULT 0,
    DistributionPriceRate NUMERIC NOT NULL DEFAULT 0,
    CreatedBy TEXT,
    DateCreated DATETIME,
    ModifiedBy TEXT,
    DateModified DATETIME
);

CREATE TABLE V5ESB_Product_ProductCategory (
    ID INTEGER PRIMARY KEY AUTOINCREMENT,
    ChannelCode TEXT NOT NULL,
    Name TEXT NOT NULL,
    ParentID INTEGER NOT NULL DEFAULT 0,
    ProductTypeID INTEGER NOT NULL DEFAULT 0,
    SEOTitle TEXT,
    SEOKeyword TEXT,
    SEODescription TEXT,
    Depth INTEGER NOT NULL DEFAULT 1,
    Odr INTEGER NOT NULL DEFAULT 0,
    TBCID INTEGER NOT NULL DEFAULT 0,
    Status INTEGER NOT NULL DEFAULT 1,
    IsDel INTEGER NOT NULL DEFAULT 0,
    CommissionRate NUMERIC NOT NULL DEFAULT 0,
    NextCommissionRate NUMERIC NOT NULL DEFAULT 0,
    rowCreatedDate DATETIME,
    rowModifiedDate DATETIME
);

CREATE TABLE V5ESB_Product_ProductInCategory (
    ProductID INTEGER NOT NULL,
    CategoryID INTEGER NOT NULL,
    ChannelCode TEXT NOT NULL
);

CREATE TABLE V5ESB_Product_ProductFoodSecurityInfo (
    ProductID INTEGER NOT NULL,
    PrdLicenseNo TEXT,
    Factory TEXT,
    ShelfLife TEXT
);

CREATE TABLE V5ESB_Product_ItemInChannel (
    ID INTEGER PRIMARY KEY AUTOINCREMENT,
    ProductID INTEGER NOT NULL,
    ChannelCode TEXT NOT NULL,
    ProductName TEXT,
    ProductNo TEXT,
    SalesPrice NUMERIC NOT NULL DEFAULT 0,
    Status INTEGER NOT NULL DEFAULT 0,
    IsDel INTEGER NOT NULL DEFAULT 0,
    IsRecommend INTEGER NOT NULL DEFAULT 0,
    NumIID INTEGER NOT NULL DEFAULT 0
);

CREATE TABLE V5ESB_Product_ProductInChannel (
    ID INTEGER PRIMARY KEY AUTOINCREMENT,
    ProductID INTEGER NOT NULL,
    ProductDetailID INTEGER NOT NULL,
    ChannelCode TEXT NOT NULL,
    GoodsNo TEXT,
    SalesPrice NUMERIC NOT NULL DEFAULT 0,
    IsDel INTEGER NOT NULL DEFAULT 0
);

-- The product list: products not deleted, with the channels they are on sale in.
CREATE VIEW V5ESB_Product_ProductViewReport AS
SELECT p.ID, p.Name, p.OuterCode, p.SalesPrice, p.Stock, p.Status, p.IsBold, p.Sort,
    (SELECT group_concat(i.ChannelCode) FROM V5ESB_Product_ItemInChannel i
     WHERE i.ProductID = p.ID AND i.IsDel = 0 AND i.Status = 1) AS Channels
FROM V5ESB_Product_Product p
WHERE p.IsDel = 0;

-- Taobao categories (ID is the Taobao cid), their properties, property values and sales specs.
CREATE TABLE V5ESB_Category_Category (
    ID INTEGER PRIMARY KEY AUTOINCREMENT,
    ParentID INTEGER NOT NULL DEFAULT 0,
    Name TEXT NOT NULL,
    IsParent INTEGER NOT NULL DEFAULT 0
);

CREATE TABLE V5ESB_Category_CategoryByProperty (
    CategoryID INTEGER NOT NULL,
    PropertyID INTEGER NOT NULL,
    IsKeyProp INTEGER NOT NULL DEFAULT 0,
    IsSaleProp INTEGER NOT NULL DEFAULT 0,
    IsInputProp INTEGER NOT NULL DEFAULT 0,
    IsEnumProp INTEGER NOT NULL DEFAULT 0,
    IsColorProp INTEGER NOT NULL DEFAULT 0,
    IsItemProp INTEGER NOT NULL DEFAULT 0,
    IsMust INTEGER NOT NULL DEFAULT 0,
    IsMulti INTEGER NOT NULL DEFAULT 0,
    ChildTemplate TEXT
);

CREATE TABLE V5ESB_Category_Property (
    ID INTEGER PRIMARY KEY AUTOINCREMENT,
    Name TEXT NOT NULL,
    ParentID INTEGER NOT NULL DEFAULT 0,
    ParentVID INTEGER NOT NULL DEFAULT 0
);

CREATE TABLE V5ESB_Category_PropertyValue (
    ID INTEGER NOT NULL,
    CategoryID INTEGER NOT NULL,
    PropertyID INTEGER NOT NULL,
    Name TEXT NOT NULL,
    IsParent INTEGER NOT NULL DEFAULT 0,
    ParentVID INTEGER NOT NULL DEFAULT 0
);

CREATE TABLE V5ESB_Category_CategoryBySpec (
    CategoryID INTEGER NOT NULL,
    SpecID INTEGER NOT NULL,
    IsAllowAlias INTEGER NOT NULL DEFAULT 0
);

CREATE TABLE V5ESB_Category_CategoryBySpecValue (
    CategoryID INTEGER NOT NULL,
    SpecID INTEGER NOT NULL,
    SpecValueID INTEGER NOT NULL
);

CREATE TABLE V5ESB_Category_Spec (
    ID INTEGER PRIMARY KEY AUTOINCREMENT,
    Name TEXT NOT NULL,
    IsMulti INTEGER NOT NULL DEFAULT 0,
    IsMust INTEGER NOT NULL DEFAULT 0
);

CREATE TABLE V5ESB_Category_SpecValue (
    ID INTEGER PRIMARY KEY AUTOINCREMENT,
    Value TEXT NOT NULL
);

CREATE TABLE V5ESB_Area_Area (
    ID INTEGER PRIMARY KEY AUTOINCREMENT,
    ParentID INTEGER NOT NULL DEFAULT 0,
    Name TEXT NOT NULL
);

CREATE TABLE V5ESB_Delivery_LogisticsCompany (
    ID INTEGER PRIMARY KEY AUTOINCREMENT,
    Name TEXT NOT NULL,
    JaneSpell TEXT,
    Status TEXT,
    Tel TEXT,
    Logo TEXT,
    Type TEXT,
    CreatedBy TEXT,
    DateCreated DATETIME,
    ModifiedBy TEXT,
    DateModified DATETIME
);

CREATE TABLE V5ESB_Delivery_LogisticsAddress (
    ID INTEGER PRIMARY KEY AUTOINCREMENT,
    Contacts TEXT,
    CompanyName TEXT,
    ProvinceID INTEGER NOT NULL DEFAULT 0,
    ProvinceName TEXT,
    CityID INTEGER NOT NULL DEFAULT 0,
    CityName TEXT,
    DistrictID INTEGER NOT NULL DEFAULT 0,
    DistrictName TEXT,
    Address TEXT,
    Zip TEXT,
    Tel TEXT,
    Mobile TEXT,
    Remark TEXT,
    Type INTEGER NOT NULL DEFAULT 0,
    IsDefault INTEGER NOT NULL DEFAULT 0,
    CreatedBy TEXT,
    DateCreated DATETIME,
    ModifiedBy TEXT,
    DateModified DATETIME
);

CREATE TABLE V5ESB_Delivery_DeliveryTemplate (
    ID INTEGER PRIMARY KEY AUTOINCREMENT,
    Name TEXT NOT NULL,
    Status TEXT NOT NULL DEFAULT 'N',
    ExpressID INTEGER NOT NULL DEFAULT 0,
    LogisticsAddressID INTEGER NOT NULL DEFAULT 0,
    ConsignAreaID INTEGER NOT NULL DEFAULT 0,
    Address TEXT,
    Assumer INTEGER NOT NULL DEFAULT 0,
    Valuation INTEGER NOT NULL DEFAULT 0,
    ChargeType TEXT,
    Supports TEXT,
    EnableInsurance INTEGER NOT NULL DEFAULT 0,
    InsuranceRate NUMERIC NOT NULL DEFAULT 0,
    InsuranceFee NUMERIC NOT NULL DEFAULT 0,
    OuterNo TEXT,
    CreatedBy TEXT,
    rowCreatedDate DATETIME,
    ModifiedBy TEXT,
    rowModifiedDate DATETIME
);

CREATE TABLE V5ESB_Delivery_DeliveryFee (
    ID INTEGER PRIMARY KEY AUTOINCREMENT,
    DeliveryTemplateID INTEGER NOT NULL,
    ServiceType TEXT,
    Destination TEXT,
    Area TEXT,
    StartStandard TEXT,
    StartFee TEXT,
    AddStandard TEXT,
    AddFee TEXT,
    CreatedBy TEXT,
    DateCreated DATETIME,
    ModifiedBy TEXT,
    DateModified DATETIME
);

CREATE TABLE V5ESB_DRP_ProductShare (
    ID INTEGER PRIMARY KEY AUTOINCREMENT,
    ProductID INTEGER NOT NULL,
    ParentID INTEGER NOT NULL DEFAULT 0,
    LoginName TEXT
);

CREATE TABLE V5ESB_WeiXin_UserInfo (
    WeiXinUserName TEXT NOT NULL,
    NickName TEXT,
    ID INTEGER PRIMARY KEY AUTOINCREMENT,
    CustomerID INTEGER NOT NULL DEFAULT 0,
    WeiXinOpenID TEXT,
    WeiXinUserPwd TEXT,
    SubscribeState INTEGER NOT NULL DEFAULT 0,
    LoginTimes INTEGER NOT NULL DEFAULT 0,
    UserGroupID INTEGER,
    DrawTimes INTEGER NOT NULL DEFAULT 0,
    DrawDate DATETIME,
    ModifyBy TEXT,
    rowCreatedDate DATETIME,
    rowModifiedDate DATETIME
);

CREATE TABLE V5ESB_Delivery_OnlinePayment (
    ID INTEGER PRIMARY KEY AUTOINCREMENT,
    Code TEXT NOT NULL,
    Name TEXT NOT NULL
);

CREATE TABLE V5ESB_Delivery_Template (
    ID INTEGER PRIMARY KEY AUTOINCREMENT,
    TemplateName TEXT,
    TemplateType TEXT NOT NULL DEFAULT 'C',
    ExpressID INTEGER NOT NULL DEFAULT 0,
    ExpressName TEXT,
    ImageUrl TEXT,
    Length NUMERIC NOT NULL DEFAULT 0,
    Width NUMERIC NOT NULL DEFAULT 0,
    CreatedBy TEXT,
    ModifiedBy TEXT
);

CREATE TABLE V5ESB_Delivery_Element (
    ID INTEGER PRIMARY KEY AUTOINCREMENT,
    ElementName TEXT NOT NULL
);

CREATE TABLE V5ESB_Delivery_TemplateElement (
    ID INTEGER PRIMARY KEY AUTOINCREMENT,
    TemplateID INTEGER NOT NULL,
    ElementID INTEGER NOT NULL,
    OffSetX NUMERIC NOT NULL DEFAULT 0,
    OffSetY NUMERIC NOT NULL DEFAULT 0
);

CREATE VIEW V5ESB_Delivery_DeliveryReport AS
SELECT t.ID, t.Name, t.Status, c.Name AS ExpressName, t.Valuation, t.EnableInsurance, t.rowModifiedDate
FROM V5ESB_Delivery_DeliveryTemplate t LEFT JOIN V5ESB_Delivery_LogisticsCompany c ON c.ID = t.ExpressID;

CREATE VIEW V5ESB_Delivery_ToDeliveryFee AS
SELECT f.ID, f.DeliveryTemplateID, t.Name AS TemplateName, f.Destination, f.Area,
       f.StartStandard, f.StartFee, f.AddStandard, f.AddFee
FROM V5ESB_Delivery_DeliveryFee f JOIN V5ESB_Delivery_DeliveryTemplate t ON t.ID = f.DeliveryTemplateID;

-- Goods content: system groups (Type I item groups, P picture groups, B brands, L help center; ParentID 0
-- is a channel's root group), the articles, images and products in them, and the help article list.
CREATE TABLE V5ESB_DRP_SysGroup (
    ID INTEGER PRIMARY KEY AUTOINCREMENT,
    Type TEXT NOT NULL,
    ChannelCode TEXT,
    ParentID INTEGER NOT NULL DEFAULT 0,
    Name TEXT,
    SortOrder INTEGER NOT NULL DEFAULT 0,
    ModifiedBy TEXT
);

CREATE TABLE V5ESB_DRP_Article (
    ID INTEGER PRIMARY KEY AUTOINCREMENT,
    Title TEXT,
    Summary TEXT,
    Content TEXT,
    Author TEXT,
    DatePublished DATETIME,
    CreatedBy TEXT,
    DateCreated DATETIME,
    ModifiedBy TEXT,
    DateModified DATETIME
);

CREATE TABLE V5ESB_DRP_ArticleGroup (
    ID INTEGER PRIMARY KEY AUTOINCREMENT,
    ArticleID INTEGER NOT NULL,
    SysGroupID INTEGER NOT NULL,
    Title TEXT,
    SubTitle TEXT,
    Author TEXT,
    SortOrder INTEGER NOT NULL DEFAULT 0,
    DatePublished DATETIME,
    CreatedBy TEXT,
    DateCreated DATETIME,
    ModifiedBy TEXT,
    DateModified DATETIME
);

CREATE TABLE V5ESB_DRP_ImageGroup (
    ID INTEGER PRIMARY KEY AUTOINCREMENT,
    SysGroupID INTEGER NOT NULL,
    Title TEXT,
    ImageUrl TEXT,
    Hyperlink TEXT,
    Alt TEXT,
    SortOrder INTEGER NOT NULL DEFAULT 0,
    CreatedBy TEXT,
    DateCreated DATETIME,
    ModifiedBy TEXT,
    DateModified DATETIME
);

CREATE TABLE V5ESB_DRP_ItemGroup (
    SysGroupID INTEGER NOT NULL,
    ProductID INTEGER NOT NULL,
    Value INTEGER NOT NULL DEFAULT 0,
    CreatedBy TEXT,
    ModifiedBy TEXT
);

CREATE VIEW V5ESB_DRP_HelpDoc AS
SELECT g.ArticleID, a.Title, g.SysGroupID, s.Name AS GroupName, s.ChannelCode, g.SortOrder, a.DateModified
FROM V5ESB_DRP_ArticleGroup g JOIN V5ESB_DRP_Article a ON a.ID = g.ArticleID
JOIN V5ESB_DRP_SysGroup s ON s.ID = g.SysGroupID
WHERE s.Type = 'L';
-- Shop settings: payment methods (Alipay and WeChat Pay), mail servers and the store front's templates.
CREATE TABLE V5ESB_DRP_Payment (
    ID INTEGER PRIMARY KEY AUTOINCREMENT,
    Name TEXT,
    DllName TEXT NOT NULL,
    QueryArray TEXT,
    Author TEXT,
    DefaultDescription TEXT,
    Description TEXT,
    IsAct INTEGER NOT NULL DEFAULT 0,
    IsCharge INTEGER NOT NULL DEFAULT 0,
    OrderID INTEGER NOT NULL DEFAULT 0,
    Src TEXT,
    Version TEXT
);

CREATE TABLE V5ESB_DRP_EmailConfig (
    ID INTEGER PRIMARY KEY AUTOINCREMENT,
    Smtp TEXT,
    Port INTEGER NOT NULL DEFAULT 25,
    Name TEXT,
    LoginID TEXT,
    LoginPass TEXT,
    RevertEmail TEXT,
    IsUsed INTEGER NOT NULL DEFAULT 0,
    Code TEXT,
    SendType TEXT,
    IsDel INTEGER NOT NULL DEFAULT 0
);

CREATE TABLE V5ESB_DRP_Template (
    ID INTEGER PRIMARY KEY AUTOINCREMENT,
    ChannelCode TEXT NOT NULL,
    Name TEXT NOT NULL,
    Folder TEXT
);

-- WeChat account: authorisation, followers and their groups, messages and replies, lottery activities.
CREATE TABLE V5ESB_WeiXin_Warranty (
    ID INTEGER PRIMARY KEY AUTOINCREMENT,
    AppID TEXT,
    AppSecret TEXT,
    Token TEXT,
    AccessToken TEXT,
    publicNumber TEXT,
    PublicImgUrl TEXT
);

CREATE TABLE V5ESB_WeiXin_UserInfoDetail (
    ID INTEGER PRIMARY KEY AUTOINCREMENT,
    OpenID TEXT NOT NULL,
    NickName TEXT,
    Sex INTEGER NOT NULL DEFAULT 0,
    Subscribe INTEGER NOT NULL DEFAULT 0,
    SubscribeTime DATETIME,
    City TEXT,
    Province TEXT,
    Country TEXT,
    Language TEXT,
    HeadImgUrl TEXT
);

CREATE TABLE V5ESB_WeiXin_UserGroup (
    ID INTEGER PRIMARY KEY AUTOINCREMENT,
    GroupName TEXT NOT NULL,
    ParentID INTEGER NOT NULL DEFAULT 0,
    ModifyBy TEXT,
    ModifyDate DATETIME
);

CREATE TABLE V5ESB_WeiXin_LeaveMessage (
    ID INTEGER PRIMARY KEY AUTOINCREMENT,
    UserInfoID INTEGER NOT NULL,
    Content TEXT,
    CreateDate DATETIME,
    IsDel INTEGER NOT NULL DEFAULT 0
);

CREATE TABLE V5ESB_WeiXin_ReplyMessage (
    ID INTEGER PRIMARY KEY AUTOINCREMENT,
    LeaveMessageID INTEGER NOT NULL,
    Content TEXT,
    CreateDate DATETIME
);

CREATE TABLE V5ESB_WeiXin_ActivityAwards (
    ID INTEGER PRIMARY KEY AUTOINCREMENT,
    AwardsName TEXT,
    ActivityTypeName TEXT,
    StartDate DATETIME,
    FinishDate DATETIME,
    AwardContentName TEXT,
    MaterialManageID INTEGER
);

CREATE TABLE V5ESB_WeiXin_ActivityType (
    ID INTEGER PRIMARY KEY AUTOINCREMENT,
    TypeName TEXT NOT NULL
);

CREATE TABLE V5ESB_WeiXin_ActivityRule (
    ID INTEGER PRIMARY KEY AUTOINCREMENT,
    ActivItyAwardsID INTEGER NOT NULL,
    RuleConditionID INTEGER NOT NULL DEFAULT 0,
    RuleID INTEGER NOT NULL DEFAULT 0,
    RuleAmount NUMERIC NOT NULL DEFAULT 0,
    DrawTime INTEGER NOT NULL DEFAULT 0,
    Member INTEGER NOT NULL DEFAULT 0
);

CREATE TABLE V5ESB_WeiXin_Award (
    ID INTEGER PRIMARY KEY AUTOINCREMENT,
    ActivityAwardsID INTEGER NOT NULL,
    AwardGrade TEXT,
    PrizeID INTEGER,
    PrizeName TEXT,
    CommodityName TEXT,
    CommodityPrice NUMERIC,
    PrizeProbability TEXT,
    LeftAwardsNumber INTEGER,
    StartDate TEXT,
    FinishDate TEXT
);

CREATE TABLE V5ESB_WeiXin_AwardRecord (
    ID INTEGER PRIMARY KEY AUTOINCREMENT,
    ActivityID INTEGER NOT NULL,
    ActivityName TEXT,
    ActivityStartDate DATETIME,
    ActivityEndDate DATETIME,
    AwardGrade TEXT,
    AwardName TEXT,
    AwardTypeName TEXT,
    AwardPrice NUMERIC NOT NULL DEFAULT 0,
    AwardState INTEGER NOT NULL DEFAULT 0,
    CustomerID INTEGER NOT NULL,
    UseStartDate DATETIME,
    UseEndDate DATETIME,
    GiveOutAwardDate DATETIME,
    Name TEXT,
    Moblie TEXT,
    AddressInfo TEXT,
    Remark TEXT,
    CreateDate DATETIME,
    ModifyDate DATETIME
);

CREATE TABLE V5ESB_WeiXin_DrawRecord (
    ID INTEGER PRIMARY KEY AUTOINCREMENT,
    ActivityID INTEGER NOT NULL,
    OpenID TEXT NOT NULL,
    DrawTimes INTEGER NOT NULL DEFAULT 0,
    DrawDate DATETIME
);

CREATE VIEW V5ESB_WeiXin_UserGroupReport AS
SELECT u.ID, u.WeiXinOpenID, u.NickName, u.UserGroupID, g.GroupName, d.City, d.SubscribeTime
FROM V5ESB_WeiXin_UserInfo u LEFT JOIN V5ESB_WeiXin_UserGroup g ON g.ID = u.UserGroupID
LEFT JOIN V5ESB_WeiXin_UserInfoDetail d ON d.OpenID = u.WeiXinOpenID
WHERE u.SubscribeState = 1;

CREATE VIEW V5ESB_WeiXin_UserGroup_UserInfo AS
SELECT g.ID, g.GroupName, g.ModifyDate,
       (SELECT COUNT(*) FROM V5ESB_WeiXin_UserInfo u WHERE u.UserGroupID = g.ID AND u.SubscribeState = 1) AS UserCount
FROM V5ESB_WeiXin_UserGroup g;

CREATE VIEW V5ESB_WeiXin_MessageManageReport AS
SELECT (SELECT MAX(r.ID) FROM V5ESB_WeiXin_ReplyMessage r WHERE r.LeaveMessageID = m.ID) AS ID,
       m.ID AS LeaveMessageID, m.UserInfoID, m.IsDel AS LeaveMessage_IsDel, m.Content, m.CreateDate, u.NickName, u.WeiXinOpenID
FROM V5ESB_WeiXin_LeaveMessage m LEFT JOIN V5ESB_WeiXin_UserInfo u ON u.ID = m.UserInfoID;

CREATE VIEW V5ESB_WeiXin_LeaveMessage_UserInfoReport AS
SELECT m.ID AS LeaveMessageID, m.UserInfoID, m.IsDel, m.Content, m.CreateDate, u.NickName, u.WeiXinOpenID
FROM V5ESB_WeiXin_LeaveMessage m LEFT JOIN V5ESB_WeiXin_UserInfo u ON u.ID = m.UserInfoID;

CREATE VIEW V5ESB_WeiXin_AwardsManageView AS
SELECT r.ID, r.ActivityID, r.ActivityName, r.AwardGrade, r.AwardName, r.AwardState, r.CustomerID, u.NickName,
       r.Name, r.Moblie, r.AddressInfo, r.Remark, r.CreateDate, r.GiveOutAwardDate
FROM V5ESB_WeiXin_AwardRecord r LEFT JOIN V5ESB_WeiXin_UserInfo u ON u.CustomerID = r.CustomerID AND r.CustomerID <> 0;

-- Customers of the own shop, their addresses, accounts and coupons; orders, invoices and carts.
CREATE TABLE V5ESB_Customer_Customer (
    ID INTEGER PRIMARY KEY AUTOINCREMENT,
    Source TEXT,
    RoleID INTEGER NOT NULL DEFAULT 0,
    Account TEXT,
    Password TEXT,
    Status INTEGER NOT NULL DEFAULT 0,
    LevelID INTEGER NOT NULL DEFAULT 0,
    Type INTEGER NOT NULL DEFAULT 0,
    RegDate DATETIME
);

CREATE TABLE V5ESB_Customer_Address (
    ID INTEGER PRIMARY KEY AUTOINCREMENT,
    CustomerID INTEGER NOT NULL,
    Name TEXT,
    Moblie TEXT,
    Tel TEXT,
    Email TEXT,
    PostCode TEXT,
    AreaCode TEXT,
    AddressInfo TEXT,
    Remark TEXT,
    IsDefault INTEGER NOT NULL DEFAULT 0
);

CREATE TABLE V5ESB_Customer_Account (
    ID INTEGER PRIMARY KEY AUTOINCREMENT,
    CustomerID INTEGER NOT NULL
);

CREATE TABLE V5ESB_Customer_AccountEntry (
    ID INTEGER PRIMARY KEY AUTOINCREMENT,
    CustomerID INTEGER NOT NULL,
    Amount NUMERIC NOT NULL DEFAULT 0,
    TradeDate DATETIME
);

CREATE TABLE V5ESB_Customer_Transaction (
    ID INTEGER PRIMARY KEY AUTOINCREMENT,
    CustomerID INTEGER NOT NULL
);

CREATE TABLE V5ESB_Customer_Coupon (
    ID INTEGER PRIMARY KEY AUTOINCREMENT,
    ChannelCode TEXT,
    Amount NUMERIC NOT NULL DEFAULT 0,
    CouponType TEXT,
    SaleType INTEGER NOT NULL DEFAULT 0,
    GradeID INTEGER NOT NULL DEFAULT 0,
    RoleID INTEGER NOT NULL DEFAULT 0,
    MessageID INTEGER NOT NULL DEFAULT 0,
    Status TEXT,
    TotalCount INTEGER NOT NULL DEFAULT 0,
    UsedCount INTEGER NOT NULL DEFAULT 0,
    DateStart DATETIME,
    DateExpired DATETIME,
    CreatedBy TEXT,
    DateCreated DATETIME,
    ModifiedBy TEXT,
    DateModified DATETIME
);

CREATE TABLE V5ESB_Order_Order (
    ID INTEGER PRIMARY KEY AUTOINCREMENT,
    OrderNumber TEXT NOT NULL,
    Source TEXT,
    AppCode TEXT,
    Code TEXT,
    CustomerID INTEGER NOT NULL DEFAULT 0,
    DrpCustomerID INTEGER NOT NULL DEFAULT 0,
    BuyerNick TEXT,
    IsDRP INTEGER NOT NULL DEFAULT 0,
    Amount NUMERIC NOT NULL DEFAULT 0,
    Payment TEXT,
    PaymentStatusID INTEGER NOT NULL DEFAULT 1,
    StatusID INTEGER NOT NULL DEFAULT 1,
    PrintStatusID INTEGER NOT NULL DEFAULT 1,
    TagID INTEGER NOT NULL DEFAULT 0,
    ExpressName TEXT,
    ExpressNumber TEXT,
    Remark TEXT,
    Comment TEXT,
    DateCreated DATETIME,
    DateSend DATETIME,
    DateReceiveEnd DATETIME
);

CREATE TABLE V5ESB_Order_OrderProduct (
    ID INTEGER PRIMARY KEY AUTOINCREMENT,
    OrderNumber TEXT NOT NULL,
    ProductName TEXT,
    OuterCode TEXT,
    Price NUMERIC NOT NULL DEFAULT 0,
    Quantity INTEGER NOT NULL DEFAULT 0,
    CommissionAmount NUMERIC NOT NULL DEFAULT 0
);

CREATE TABLE V5ESB_Order_Invoice (
    ID INTEGER PRIMARY KEY AUTOINCREMENT,
    OrderNumber TEXT NOT NULL,
    OrderCode TEXT,
    Code TEXT,
    ReceivingName TEXT,
    ReceivingMobilePhone TEXT,
    ReceivingPostCode TEXT,
    ReceivingAddress TEXT,
    Remark TEXT
);

CREATE TABLE V5ESB_Order_Cart (
    ID INTEGER PRIMARY KEY AUTOINCREMENT,
    ChannelCode TEXT
);

-- Orders: their operation log, price changes, custom tags, problem-order condition groups and values,
-- the suspicious-order setting and the Taobao download settings; the order grid and customer reports.
CREATE TABLE V5ESB_Order_OrderLog (
    ID INTEGER PRIMARY KEY AUTOINCREMENT,
    OrderNumber TEXT NOT NULL,
    Content TEXT,
    CreatedBy TEXT,
    DateCreated DATETIME
);

CREATE TABLE V5ESB_Order_OrderPrice (
    ID INTEGER PRIMARY KEY AUTOINCREMENT,
    OrderNumber TEXT,
    Type INTEGER NOT NULL DEFAULT 0,
    Price NUMERIC NOT NULL DEFAULT 0,
    PaymentType INTEGER NOT NULL DEFAULT 0,
    Remark TEXT,
    CreatedBy TEXT,
    rowCreatedDate DATETIME,
    rowModifiedDate DATETIME
);

CREATE TABLE V5ESB_Order_OrderTag (
    ID INTEGER PRIMARY KEY AUTOINCREMENT,
    Name TEXT,
    Color TEXT,
    CreatedBy TEXT,
    DateCreated DATETIME,
    ModifiedBy TEXT,
    DateModified DATETIME
);

CREATE TABLE V5ESB_Order_Group (
    ID INTEGER PRIMARY KEY AUTOINCREMENT,
    Name TEXT,
    Status TEXT,
    CreatedBy TEXT,
    DateCreated DATETIME,
    ModifiedBy TEXT,
    DateModified DATETIME
);

CREATE TABLE V5ESB_Order_GroupValue (
    ID INTEGER PRIMARY KEY AUTOINCREMENT,
    GroupID INTEGER NOT NULL DEFAULT 0,
    ConditionTagID INTEGER NOT NULL DEFAULT 0,
    ConditionID INTEGER NOT NULL DEFAULT 0,
    Value TEXT,
    ModifiedBy TEXT,
    DateModified DATETIME
);

CREATE TABLE V5ESB_Order_Suspicious (
    ID INTEGER PRIMARY KEY AUTOINCREMENT,
    IsAutoCancel INTEGER NOT NULL DEFAULT 0
);

CREATE TABLE V5ESB_Order_DownloadSetting (
    ID INTEGER PRIMARY KEY AUTOINCREMENT,
    ChannelCode TEXT,
    IsAuto INTEGER NOT NULL DEFAULT 0,
    Interval INTEGER NOT NULL DEFAULT 0
);

CREATE VIEW V5ESB_Order_OrderReport AS
SELECT o.ID, o.OrderNumber, o.Code, o.AppCode, o.Source, o.BuyerNick AS Customer, i.ReceivingName, i.ReceivingMobilePhone,
       o.Amount, o.Payment, o.PaymentStatusID, o.StatusID, o.PrintStatusID, o.TagID, o.IsDRP, o.ExpressName, o.ExpressNumber,
       o.Remark, o.DateCreated
FROM V5ESB_Order_Order o LEFT JOIN V5ESB_Order_Invoice i ON i.OrderNumber = o.OrderNumber;

-- Customer grades per channel and sale type, distributors (customers of Type 7 with their micro-shop, an
-- Opened row of TypeID 2), their cash accounts and withdrawals, the withdrawal rules and the audit setting.
CREATE TABLE V5ESB_Customer_Grade (
    ID INTEGER PRIMARY KEY AUTOINCREMENT,
    SaleType INTEGER NOT NULL DEFAULT 0,
    ChannelCode TEXT,
    Name TEXT,
    IsDefault INTEGER NOT NULL DEFAULT 0,
    ConsumeAmount NUMERIC NOT NULL DEFAULT 0,
    ConsumeTimes INTEGER NOT NULL DEFAULT 0,
    DiscountRate INTEGER NOT NULL DEFAULT 0,
    RoleID INTEGER NOT NULL DEFAULT 0,
    CreatedBy TEXT,
    DateCreated DATETIME,
    ModifiedBy TEXT,
    DateModified DATETIME
);

CREATE TABLE V5ESB_Customer_CustomerByProductLine (
    CustomerID INTEGER NOT NULL,
    ChannelCode TEXT NOT NULL
);

CREATE TABLE V5ESB_Customer_CustomerCashAccount (
    ID INTEGER PRIMARY KEY AUTOINCREMENT,
    CustomerID INTEGER NOT NULL,
    Amount NUMERIC NOT NULL DEFAULT 0
);

CREATE TABLE V5ESB_Customer_CustomerCashFlow (
    ID INTEGER PRIMARY KEY AUTOINCREMENT,
    CustomerID INTEGER NOT NULL,
    Amount NUMERIC NOT NULL DEFAULT 0,
    Status INTEGER NOT NULL DEFAULT 0,
    AdminID INTEGER NOT NULL DEFAULT 0,
    AdminName TEXT,
    DateCreated DATETIME
);

CREATE TABLE V5ESB_Customer_SetCommission (
    MinaAmountCash NUMERIC NOT NULL DEFAULT 0,
    IntTimes INTEGER,
    Day INTEGER
);

CREATE TABLE V5ESB_WeiXin_DistributorsAudit (
    ID INTEGER PRIMARY KEY AUTOINCREMENT,
    NeedExamine INTEGER NOT NULL DEFAULT 0
);

CREATE VIEW V5ESB_Customer_CustomerReport AS
SELECT c.ID, c.Account, c.Source, c.RoleID, c.Type, c.Status, c.LevelID, g.Name AS GradeName, c.RegDate,
       (SELECT COUNT(*) FROM V5ESB_Order_Order o WHERE o.CustomerID = c.ID AND o.StatusID <> 6) AS ConsumeTimes,
       (SELECT IFNULL(SUM(o.Amount), 0) FROM V5ESB_Order_Order o WHERE o.CustomerID = c.ID AND o.StatusID <> 6) AS ConsumeAmount
FROM V5ESB_Customer_Customer c LEFT JOIN V5ESB_Customer_Grade g ON g.ID = c.LevelID;

CREATE VIEW V5ESB_Customer_CustomerDistributionReport AS
SELECT c.ID, c.Account, c.Type, c.RegDate, o.Code, o.Title AS ShopName, IFNULL(o.AuditStatus, 0) AS AuditStatus
FROM V5ESB_Customer_Customer c LEFT JOIN V5ESB_Customer_CustomerByProductLine l ON l.CustomerID = c.ID
LEFT JOIN V5ESB_Market_Opened o ON o.Code = l.ChannelCode;

CREATE VIEW V5ESB_Order_DistributionSalesReport AS
SELECT c.ID, c.Account,
       (SELECT o.Title FROM V5ESB_Customer_CustomerByProductLine l JOIN V5ESB_Market_Opened o ON o.Code = l.ChannelCode WHERE l.CustomerID = c.ID) AS ShopName,
       (SELECT COUNT(*) FROM V5ESB_Order_Order d WHERE d.DrpCustomerID = c.ID) AS OrderCount,
       (SELECT IFNULL(SUM(d.Amount), 0) FROM V5ESB_Order_Order d WHERE d.DrpCustomerID = c.ID) AS SalesAmount
FROM V5ESB_Customer_Customer c WHERE c.Type = 7;

-- Promotions (Type C discount, D reduction; ItemScope A whole shop, P the products in PromotionItem),
-- their SMS templates, and coupons issued to customers.
CREATE TABLE V5ESB_Customer_Promotion (
    ID INTEGER PRIMARY KEY AUTOINCREMENT,
    Name TEXT,
    Type TEXT,
    ItemScope TEXT,
    ChannelCode TEXT,
    SaleType INTEGER NOT NULL DEFAULT 0,
    GradeID INTEGER NOT NULL DEFAULT 0,
    RoleID INTEGER NOT NULL DEFAULT 0,
    Discount NUMERIC NOT NULL DEFAULT 0,
    Reduction NUMERIC NOT NULL DEFAULT 0,
    Tag TEXT,
    MessageID INTEGER NOT NULL DEFAULT 0,
    Status TEXT,
    DateStart DATETIME,
    DateEnd DATETIME,
    DateClosed DATETIME,
    CreatedBy TEXT,
    DateCreated DATETIME,
    ModifiedBy TEXT,
    DateModified DATETIME
);

CREATE TABLE V5ESB_Customer_PromotionItem (
    PromotionID INTEGER NOT NULL,
    ProductID INTEGER NOT NULL,
    OriginalPrice NUMERIC NOT NULL DEFAULT 0,
    Discount NUMERIC NOT NULL DEFAULT 0,
    Reduction NUMERIC NOT NULL DEFAULT 0,
    CurrentPrice NUMERIC NOT NULL DEFAULT 0,
    CreatedBy TEXT,
    DateCreated DATETIME,
    ModifiedBy TEXT,
    DateModified DATETIME
);

CREATE TABLE V5ESB_Customer_Message (
    ID INTEGER PRIMARY KEY AUTOINCREMENT,
    Code TEXT,
    Title TEXT,
    Content TEXT,
    Type TEXT,
    Source INTEGER NOT NULL DEFAULT 0,
    SendUserIP TEXT,
    CreateDate DATETIME,
    ModifyDate DATETIME
);

CREATE TABLE V5ESB_Customer_CustomerCoupon (
    CouponID INTEGER NOT NULL,
    CustomerID INTEGER NOT NULL,
    CouponCode TEXT,
    Status TEXT,
    CreatedBy TEXT,
    DateCreated DATETIME,
    ModifiedBy TEXT,
    DateModified DATETIME
);

CREATE VIEW V5ESB_Customer_PromotionReport AS
SELECT p.ID, p.Name, p.Type, p.ItemScope, p.ChannelCode, o.Title AS ChannelName, p.SaleType, p.Status, p.DateStart, p.DateEnd
FROM V5ESB_Customer_Promotion p LEFT JOIN V5ESB_Market_Opened o ON o.Code = p.ChannelCode;

CREATE VIEW V5ESB_Customer_PromotionItemReport AS
SELECT i.PromotionID, i.ProductID, p.Name, p.OuterCode, i.OriginalPrice, i.Discount, i.Reduction, i.CurrentPrice
FROM V5ESB_Customer_PromotionItem i LEFT JOIN V5ESB_Product_Product p ON p.ID = i.ProductID AND p.IsDel = 0;

CREATE VIEW V5ESB_Customer_CouponReport AS
SELECT c.ID, c.ChannelCode, c.Amount, c.SaleType, c.GradeID, c.RoleID, c.Status, c.TotalCount, c.UsedCount,
       (SELECT COUNT(*) FROM V5ESB_Customer_CustomerCoupon cc WHERE cc.CouponID = c.ID) AS CustomerCount,
       c.DateStart, c.DateExpired, c.DateCreated
FROM V5ESB_Customer_Coupon c;
-- WeChat content: customer cards with their self-defined fields, and the WeChat-life category properties.
CREATE TABLE V5ESB_WeiXin_CustomerCardType (
    ID INTEGER PRIMARY KEY AUTOINCREMENT,
    CardName TEXT,
    CardFrontNumer TEXT,
    CardStartNumber TEXT,
    CreateNum INTEGER NOT NULL DEFAULT 0,
    RemoveEndNumber TEXT,
    CardImgUrl TEXT,
    CardType TEXT,
    DefalutAmount NUMERIC NOT NULL DEFAULT 0,
    DefaultIntegral INTEGER NOT NULL DEFAULT 0,
    HandOutNum INTEGER NOT NULL DEFAULT 0,
    ExpriedDate DATETIME,
    IsBound INTEGER NOT NULL DEFAULT 0,
    IsDel INTEGER NOT NULL DEFAULT 0,
    OpenWay TEXT,
    UseInstructions TEXT,
    CreateBy TEXT,
    CreateDate DATETIME,
    ModifyBy TEXT,
    ModifyDate DATETIME
);

CREATE TABLE V5ESB_WeiXin_SelfTableType (
    ID INTEGER PRIMARY KEY AUTOINCREMENT,
    TableType TEXT NOT NULL
);

CREATE TABLE V5ESB_WeiXin_SelfFieldType (
    ID INTEGER PRIMARY KEY AUTOINCREMENT,
    FieldTypeKey TEXT,
    FieldTypeValue TEXT
);

CREATE TABLE V5ESB_WeiXin_SelfTextInputType (
    ID INTEGER PRIMARY KEY AUTOINCREMENT,
    TextInputKey TEXT,
    TextInputValue TEXT
);

CREATE TABLE V5ESB_WeiXin_SelfFieldName (
    ID INTEGER PRIMARY KEY AUTOINCREMENT,
    SelfTableTypeID INTEGER NOT NULL,
    FieldName TEXT,
    FieldTypeKey TEXT,
    FieldTypeValue TEXT,
    TextInputKey TEXT,
    TextInputValue TEXT,
    IsAllowNull INTEGER NOT NULL DEFAULT 0,
    CreateBy TEXT,
    CreateDate DATETIME,
    ModifyBy TEXT,
    ModifyDate DATETIME
);

CREATE TABLE V5ESB_WeiXin_WXLifeProperty (
    ID INTEGER PRIMARY KEY AUTOINCREMENT,
    Name TEXT,
    ParentID INTEGER NOT NULL DEFAULT 0,
    SortOrder INTEGER NOT NULL DEFAULT 0,
    Unit TEXT
);

CREATE TABLE V5ESB_WeiXin_WXLifeCatByProperty (
    CategoryID INTEGER NOT NULL,
    PropertyID INTEGER NOT NULL,
    IsMust INTEGER NOT NULL DEFAULT 0,
    IsMulti INTEGER NOT NULL DEFAULT 0,
    IsItemProp INTEGER NOT NULL DEFAULT 0,
    IsInput INTEGER NOT NULL DEFAULT 0,
    IsEnum INTEGER NOT NULL DEFAULT 0
);
-- WeChat content: the custom menu, materials (text and image-text), auto-reply rules and their keywords, the
-- functions menus link to, the picture library, share text, posters, the recruit banner, the sales ranking.
CREATE TABLE V5ESB_WeiXin_Menu (
    ID INTEGER PRIMARY KEY AUTOINCREMENT,
    ParentID INTEGER,
    SortOrder INTEGER,
    Name TEXT,
    type TEXT,
    Key TEXT,
    Url TEXT,
    ClickTime INTEGER,
    MaterialManageID INTEGER,
    DateCreated DATETIME,
    DateModified DATETIME
);

CREATE TABLE V5ESB_WeiXin_MaterialManage (
    ID INTEGER PRIMARY KEY AUTOINCREMENT,
    SonId INTEGER NOT NULL DEFAULT 0,
    MessageType INTEGER,
    Title TEXT,
    ImgUrl TEXT,
    Abstract TEXT,
    Text TEXT,
    Url TEXT,
    CreateDate DATETIME
);

CREATE TABLE V5ESB_WeiXin_AutoresponderSettings (
    ID INTEGER PRIMARY KEY AUTOINCREMENT,
    Name TEXT,
    Conditions INTEGER NOT NULL,
    MaterialManageID INTEGER NOT NULL DEFAULT 0,
    CreatedBy TEXT,
    ModifiedBy TEXT,
    rowCreatedDate DATETIME,
    rowModifiedDate DATETIME
);

CREATE TABLE V5ESB_WeiXin_MaterialPlus (
    ID INTEGER PRIMARY KEY AUTOINCREMENT,
    AutoresponderID INTEGER NOT NULL DEFAULT 0,
    MenuKey TEXT,
    KeyOrUrl TEXT
);

CREATE TABLE V5ESB_WeiXin_Function (
    ID INTEGER PRIMARY KEY AUTOINCREMENT,
    Name TEXT NOT NULL,
    Url TEXT,
    FunctionType INTEGER NOT NULL DEFAULT 1,
    IsDisabled INTEGER NOT NULL DEFAULT 0
);

CREATE TABLE V5ESB_WeiXin_ImageText (
    ID INTEGER PRIMARY KEY AUTOINCREMENT,
    Name TEXT,
    ImgesUrl TEXT,
    ChainedUrl TEXT,
    Describe TEXT,
    SonID INTEGER NOT NULL DEFAULT 0,
    CreatedBy TEXT,
    ModifiedBy TEXT,
    DateCreated DATETIME,
    DateModified DATETIME
);

CREATE TABLE V5ESB_WeiXin_DRPShare (
    ID INTEGER PRIMARY KEY AUTOINCREMENT,
    Title TEXT,
    Content TEXT
);

CREATE TABLE V5ESB_WeiXin_FriendsCircle (
    ID INTEGER PRIMARY KEY AUTOINCREMENT,
    Description TEXT,
    CircleImg TEXT,
    CreateUser TEXT,
    ModifyUser TEXT,
    CreateDate DATETIME,
    ModifyDate DATETIME
);

CREATE TABLE V5ESB_WeiXin_CustomerFriends (
    ID INTEGER PRIMARY KEY AUTOINCREMENT,
    CustomerID INTEGER NOT NULL,
    FriendsID INTEGER NOT NULL
);

CREATE TABLE V5ESB_WeiXin_Recruit (
    ID INTEGER PRIMARY KEY AUTOINCREMENT,
    ImgUrl TEXT,
    IsEnable INTEGER NOT NULL DEFAULT 0
);

CREATE VIEW V5ESB_WeiXin_OrderReportProduct AS
SELECT p.ProductName, p.OuterCode, SUM(p.Quantity) AS SaleCount, SUM(p.Price * p.Quantity) AS SaleAmount,
       COUNT(DISTINCT p.OrderNumber) AS OrderCount
FROM V5ESB_Order_OrderProduct p JOIN V5ESB_Order_Order o ON o.OrderNumber = p.OrderNumber
WHERE o.PaymentStatusID = 2
GROUP BY p.ProductName, p.OuterCode;
