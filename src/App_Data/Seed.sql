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

-- Role 1 gets every menu, in the platform and in each channel whose type the menu serves.
INSERT INTO V5ESB_Security_RoleMenu (RoleID, MenuID, AppCode, CreatedBy, DateCreated, ModifiedBy, DateModified)
SELECT 1, m.ID, o.Code, 'admin', '2014-01-01 00:00:00', 'admin', '2014-01-01 00:00:00'
FROM V5ESB_Security_Menu m JOIN V5ESB_Market_Opened o
  ON (o.Code = 'PLATFORM' AND m.MenuType LIKE '%P%') OR (o.TypeID = 1 AND m.MenuType LIKE '%W%')
  OR (o.TypeID = 2 AND m.MenuType LIKE '%D%') OR (o.TypeID = 6 AND m.MenuType LIKE '%T%');
