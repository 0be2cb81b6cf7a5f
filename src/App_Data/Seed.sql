-- The rows a fresh install needs. The admin logs in as admin / 123456 (kept as MD5).

INSERT INTO V5ESB_Security_Role (ID, RoleName, Status, CreatedBy, rowCreatedDate, ModifiedBy, rowModifiedDate)
VALUES (1, '平台管理员', 'N', 'admin', '2014-01-01 00:00:00', 'admin', '2014-01-01 00:00:00');

INSERT INTO V5ESB_Security_User (ID, UserCode, Password, RoleID, Status, TryTimes, DateLogined, CreatedBy, rowCreatedDate, ModifiedBy, rowModifiedDate)
VALUES (1, 'admin', 'E10ADC3949BA59ABBE56E057F20F883E', 1, 'N', 0, '2014-01-01 00:00:00', 'admin', '2014-01-01 00:00:00', 'admin', '2014-01-01 00:00:00');

INSERT INTO V5ESB_Security_UserRole (UserID, RoleID) VALUES (1, 1);

-- Channels: the platform itself, the own web/WeChat shop and two Taobao shops.
INSERT INTO V5ESB_Market_Opened (ID, Code, Title, TypeID) VALUES (1, 'PLATFORM', '平台', 0);
INSERT INTO V5ESB_Market_Opened (ID, Code, Title, TypeID) VALUES (2, 'C001', '微商城', 1);
INSERT INTO V5ESB_Market_Opened (ID, Code, Title, TypeID) VALUES (3, 'C002', '淘宝店铺一', 6);
INSERT INTO V5ESB_Market_Opened (ID, Code, Title, TypeID) VALUES (4, 'C003', '淘宝店铺二', 6);

-- Menus, actions and menu actions of each area's pages, in ID ranges: 1-199 users and roles
-- (100 is the hidden group), 200-299 products, 300-399 goods content, 400-499 Taobao shops,
-- 500-599 WeChat account, 600-699 orders, 700-799 delivery, 800-899 customers,
-- 900-999 shop settings, 1000-1099 promotions, 1100-1199 WeChat content.
-- A top menu has ParentID 0; a page's MenuUrl is /Controller/Action?menuID=<ID>; MenuType holds
-- P (platform), W (own shop, Opened.TypeID 1), D (distribution, 2), T (Taobao, 6);
-- NickName is the page's name in Taobao shops|other channels|the own shop.

-- Users, roles and the platform contact.
INSERT INTO V5ESB_Security_Contact (ID, CompanyName) VALUES (1, '');

INSERT INTO V5ESB_Security_Menu (ID, MenuName, MenuUrl, ParentID, MenuType, NickName) VALUES
(1, '系统管理', '', 0, 'P', ''),
(2, '用户管理', '/User/UserList?menuID=2', 1, 'P', '用户管理|用户管理|用户管理'),
(3, '角色管理', '/Role/RoleList?menuID=3', 1, 'P', '角色管理|角色管理|角色管理'),
(4, '联系方式', '/System/SystemContact?menuID=4', 1, 'P', '联系方式|联系方式|联系方式');

INSERT INTO V5ESB_Security_Action (ID, ControllerName, ActionName, Description) VALUES
(1, 'User', 'UserList', 'User-UserList'), (2, 'User', 'GetUserView', 'User-GetUserView'),
(3, 'User', 'AddUser', 'User-AddUser'), (4, 'User', 'EditUser', 'User-EditUser'),
(5, 'User', 'GetUserInfo', 'User-GetUserInfo'), (6, 'User', 'DeleteUserSingle', 'User-DeleteUserSingle'),
(7, 'User', 'DeleteUsers', 'User-DeleteUsers'), (8, 'User', 'DeleteAll', 'User-DeleteAll'),
(9, 'User', 'FreezeUsers', 'User-FreezeUsers'), (10, 'User', 'FreezeAll', 'User-FreezeAll'),
(11, 'User', 'UNFreezeUsers', 'User-UNFreezeUsers'), (12, 'User', 'UNFreezeAll', 'User-UNFreezeAll'),
(13, 'Role', 'RoleList', 'Role-RoleList'), (14, 'Role', 'GetRoleView', 'Role-GetRoleView'),
(15, 'Role', 'AddRole', 'Role-AddRole'), (16, 'Role', 'EditRole', 'Role-EditRole'),
(17, 'Role', 'DeleteRole', 'Role-DeleteRole'), (18, 'Role', 'DeleteRoles', 'Role-DeleteRoles'),
(19, 'Role', 'ReturnAppMenusForEdit', 'Role-ReturnAppMenusForEdit'), (20, 'Role', 'ReturnAppMenusForAdd', 'Role-ReturnAppMenusForAdd'),
(21, 'Role', 'ReturnPlatFormMenusForEdit', 'Role-ReturnPlatFormMenusForEdit'), (22, 'Role', 'ReturnPlatFormMenusForAdd', 'Role-ReturnPlatFormMenusForAdd'),
(23, 'System', 'SystemContact', 'System-SystemContact'), (24, 'System', 'EditContact', 'System-EditContact');

INSERT INTO V5ESB_Security_MenuAction (MenuID, ActionID)
SELECT CASE WHEN ID <= 12 THEN 2 WHEN ID <= 22 THEN 3 ELSE 4 END, ID FROM V5ESB_Security_Action WHERE ID <= 24;
-- Products (200-299): the product list with its publishing, pricing and sorting, adding and editing a
-- product (with the category and delivery lookups), and the product share tree.
INSERT INTO V5ESB_Security_Menu (ID, MenuName, MenuUrl, ParentID, MenuType, NickName) VALUES
(200, '商品管理', '', 0, 'PWT', '宝贝管理|商品管理|商品管理'),
(201, '商品列表', '/Product/Index?menuID=201', 200, 'PWT', '宝贝列表|商品列表|商品列表'),
(202, '发布商品', '/Product/AddProduct?menuID=202', 200, 'PWT', '发布宝贝|发布商品|发布商品'),
(203, '商品分享', '/Product/ProductShare?menuID=203', 200, 'PW', '商品分享|商品分享|商品分享');

INSERT INTO V5ESB_Security_Action (ID, ControllerName, ActionName, Description) VALUES
(200, 'Product', 'Index', '商品列表'),
(201, 'Product', 'ProductList', '商品列表分页'),
(202, 'Product', 'SearchProducts', '搜索商品'),
(203, 'Product', 'GetProductCountByGroups', '商品数'),
(204, 'Product', 'ProductDetail', '商品详情'),
(205, 'Product', 'ProductView', '查看商品'),
(206, 'Product', 'ProductGrounding', '上架'),
(207, 'Product', 'Undercarriage', '下架'),
(208, 'Product', 'SetProductOnSale', '上架商品'),
(209, 'Product', 'SetProductInStock', '下架商品'),
(210, 'Product', 'IsOutOfDate', '店铺授权是否过期'),
(211, 'Product', 'PublishToSingleChannel', '发布到渠道'),
(212, 'Product', 'PublishOK', '发布成功'),
(213, 'Product', 'DeleteProduct', '删除商品'),
(214, 'Product', 'DeleteAllSelectedProduct', '删除所选商品'),
(215, 'Product', 'RecommendToChannel', '推荐'),
(216, 'Product', 'UnRecommendToChannel', '取消推荐'),
(217, 'Product', 'ChanngeProductInCategory', '设置店铺分类'),
(218, 'Product', 'UpdatePrice', '批量调价'),
(219, 'Product', 'UpdateTitle', '批量改标题'),
(220, 'Product', 'ChangeSort', '排序'),
(221, 'Product', 'GetItemInChannelProductName', '渠道商品名称'),
(222, 'Product', 'IsTimerEnabled', '定时任务状态'),
(230, 'Product', 'AddProduct', '发布商品'),
(231, 'Product', 'SaveProduct', '保存商品'),
(232, 'Product', 'SaveProductAndPublish', '保存并发布'),
(233, 'Product', 'PublishProductForAdd', '发布新商品'),
(234, 'Product', 'SaveOK', '保存成功'),
(235, 'Product', 'UploadImage', '上传图片'),
(236, 'Product', 'DeleteProductImg', '删除图片'),
(240, 'Product', 'GetImpowerChannel', '合作渠道'),
(241, 'Product', 'GetTaobaoAllDeliveryTemplate', '运费模版'),
(242, 'Product', 'GetDeliveryTemplate', '运费模版运费'),
(243, 'Product', 'GetDeliveryCalculate', '起步运费'),
(244, 'Product', 'GetDestributionSpec', '分销规格'),
(245, 'Product', 'GetProductLineInfo', '产品线'),
(246, 'Product', 'GetProductInCategoryIDsByProductIDAndChannelCode', '商品的店铺分类'),
(247, 'Product', 'GetProductByID', '商品'),
(248, 'Product', 'GetProductInCategoryInfo', '店铺分类'),
(250, 'Category', 'Categories', '类目'),
(251, 'Category', 'Properties', '类目属性'),
(252, 'Category', 'GetAllPropertiesByCategory', '类目全部属性'),
(253, 'Category', 'PropertyValues', '属性值'),
(254, 'Category', 'SubPropertyValues', '子属性值'),
(255, 'Category', 'Specs', '销售规格'),
(256, 'Category', 'SpecValues', '销售规格值'),
(257, 'Category', 'GetCategoryByTBCID', '淘宝类目路径'),
(258, 'Category', 'GetPropertyByCatoryID', '淘宝类目属性值'),
(260, 'Product', 'ProductShare', '商品分享'),
(261, 'Product', 'GetProductShare', '商品分享列表');

INSERT INTO V5ESB_Security_MenuAction (MenuID, ActionID)
SELECT 201, ID FROM V5ESB_Security_Action WHERE ID BETWEEN 200 AND 248 AND ID NOT BETWEEN 230 AND 239
UNION ALL SELECT 202, ID FROM V5ESB_Security_Action WHERE ID BETWEEN 230 AND 258
UNION ALL SELECT 203, ID FROM V5ESB_Security_Action WHERE ID BETWEEN 260 AND 261;

-- Role 1 gets every menu, in the platform and in each channel whose type the menu serves.
INSERT INTO V5ESB_Security_RoleMenu (RoleID, MenuID, AppCode, CreatedBy, DateCreated, ModifiedBy, DateModified)
SELECT 1, m.ID, o.Code, 'admin', '2014-01-01 00:00:00', 'admin', '2014-01-01 00:00:00'
FROM V5ESB_Security_Menu m JOIN V5ESB_Market_Opened o
  ON (o.Code = 'PLATFORM' AND m.MenuType LIKE '%P%') OR (o.TypeID = 1 AND m.MenuType LIKE '%W%')
  OR (o.TypeID = 2 AND m.MenuType LIKE '%D%') OR (o.TypeID = 6 AND m.MenuType LIKE '%T%');
