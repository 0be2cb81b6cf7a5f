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

-- Delivery: logistics companies, sender addresses, delivery templates and waybill print templates.
INSERT INTO V5ESB_Security_Menu (ID, MenuName, MenuUrl, ParentID, MenuType, NickName) VALUES
(700, '配送管理', '', 0, 'PW', ''),
(701, '物流公司', '/Dispatching/LogisticsCompanyList?menuID=701', 700, 'PW', '物流公司|物流公司|物流公司'),
(702, '发货地址', '/Dispatching/LogisticsMailAddress?menuID=702', 700, 'PW', '发货地址|发货地址|发货地址'),
(703, '运送方式', '/Dispatching/Transportation?menuID=703', 700, 'PW', '运送方式|运送方式|运送方式'),
(704, '打印模板', '/Logistics/PrintTemplateList?menuID=704', 700, 'PW', '打印模板|打印模板|打印模板');

INSERT INTO V5ESB_Security_Action (ID, ControllerName, ActionName, Description) VALUES
(700, 'Dispatching', 'LogisticsCompanyList', 'Dispatching-LogisticsCompanyList'), (701, 'Dispatching', 'LogisticsList', 'Dispatching-LogisticsList'),
(702, 'Dispatching', 'AddLogisticsCompany', 'Dispatching-AddLogisticsCompany'), (703, 'Dispatching', 'GetLogisticsCompany', 'Dispatching-GetLogisticsCompany'),
(704, 'Dispatching', 'AddLogistics', 'Dispatching-AddLogistics'), (705, 'Dispatching', 'SetUpdateLogistics', 'Dispatching-SetUpdateLogistics'),
(706, 'Dispatching', 'DeleteLogistics', 'Dispatching-DeleteLogistics'), (707, 'Dispatching', 'AllDeleteLogistics', 'Dispatching-AllDeleteLogistics'),
(708, 'Dispatching', 'LogisticsMailAddress', 'Dispatching-LogisticsMailAddress'), (709, 'Dispatching', 'AddMailAddress', 'Dispatching-AddMailAddress'),
(710, 'Dispatching', 'GetMailAddRess', 'Dispatching-GetMailAddRess'), (711, 'Dispatching', 'GetMailAddressLogistics', 'Dispatching-GetMailAddressLogistics'),
(712, 'Dispatching', 'AddMailAddressLogistics', 'Dispatching-AddMailAddressLogistics'), (713, 'Dispatching', 'UpdataMailAddressLogistics', 'Dispatching-UpdataMailAddressLogistics'),
(714, 'Dispatching', 'AllDeleteMailAddress', 'Dispatching-AllDeleteMailAddress'), (715, 'Dispatching', 'MailAddressDelete', 'Dispatching-MailAddressDelete'),
(716, 'Dispatching', 'UpdateIsDefault', 'Dispatching-UpdateIsDefault'), (717, 'Dispatching', 'UpdatesendOutGoods', 'Dispatching-UpdatesendOutGoods'),
(718, 'Dispatching', 'GetProvinceOrCity', 'Dispatching-GetProvinceOrCity'), (719, 'Dispatching', 'GetCityArea', 'Dispatching-GetCityArea'),
(720, 'Dispatching', 'Province', 'Dispatching-Province'), (721, 'Dispatching', 'GetCity', 'Dispatching-GetCity'),
(722, 'Dispatching', 'Area', 'Dispatching-Area'), (723, 'Dispatching', 'Transportation', 'Dispatching-Transportation'),
(724, 'Dispatching', 'AddTransportation', 'Dispatching-AddTransportation'), (725, 'Dispatching', 'TransportationList', 'Dispatching-TransportationList'),
(726, 'Dispatching', 'UpdateTransportation', 'Dispatching-UpdateTransportation'), (727, 'Dispatching', 'GetTransportation', 'Dispatching-GetTransportation'),
(728, 'Dispatching', 'BillingMethods', 'Dispatching-BillingMethods'), (729, 'Dispatching', 'GetDespatchingLogistics', 'Dispatching-GetDespatchingLogistics'),
(730, 'Dispatching', 'GetLogisticsAddress', 'Dispatching-GetLogisticsAddress'), (731, 'Dispatching', 'AddTransporttion', 'Dispatching-AddTransporttion'),
(732, 'Dispatching', 'UpdataTransporttion', 'Dispatching-UpdataTransporttion'), (733, 'Dispatching', 'DeleteDispatching', 'Dispatching-DeleteDispatching'),
(734, 'Dispatching', 'Delect', 'Dispatching-Delect'), (735, 'Dispatching', 'AllDeleteTransportation', 'Dispatching-AllDeleteTransportation'),
(736, 'Dispatching', 'GetOnlinePayment', 'Dispatching-GetOnlinePayment'), (737, 'Dispatching', 'GetDeliveryFee', 'Dispatching-GetDeliveryFee'),
(738, 'Dispatching', 'GetDeliveryFeeModel', 'Dispatching-GetDeliveryFeeModel'), (739, 'Logistics', 'PrintTemplateList', 'Logistics-PrintTemplateList'),
(740, 'Logistics', 'GetPrintTemplateView', 'Logistics-GetPrintTemplateView'), (741, 'Logistics', 'PrintTemplateDetail', 'Logistics-PrintTemplateDetail'),
(742, 'Logistics', 'GetTemPalteElement', 'Logistics-GetTemPalteElement'), (743, 'Logistics', 'EditPrintTemplate', 'Logistics-EditPrintTemplate'),
(744, 'Logistics', 'SetPrintTemplate', 'Logistics-SetPrintTemplate'), (745, 'Logistics', 'AddSelfTemplate', 'Logistics-AddSelfTemplate'),
(746, 'Logistics', 'TemplateEdit', 'Logistics-TemplateEdit'), (747, 'Logistics', 'ExpressNameChanging', 'Logistics-ExpressNameChanging'),
(748, 'Logistics', 'UploadImage', 'Logistics-UploadImage'), (749, 'Logistics', 'DeletePrintTemplate', 'Logistics-DeletePrintTemplate'),
(750, 'Logistics', 'DeletePrintTemplates', 'Logistics-DeletePrintTemplates');

INSERT INTO V5ESB_Security_MenuAction (MenuID, ActionID)
SELECT CASE WHEN ID <= 707 THEN 701 WHEN ID <= 722 THEN 702 WHEN ID <= 738 THEN 703 ELSE 704 END, ID FROM V5ESB_Security_Action WHERE ID BETWEEN 700 AND 750;
INSERT INTO V5ESB_Security_MenuAction (MenuID, ActionID) SELECT 703, ID FROM V5ESB_Security_Action WHERE ID BETWEEN 718 AND 722;

-- Regions for the pickers: China (1), its provinces, cities and districts.
INSERT INTO V5ESB_Area_Area (ID, ParentID, Name) VALUES
(1, 0, '中国'), (110000, 1, '北京'), (310000, 1, '上海'), (440000, 1, '广东省'),
(110100, 110000, '北京市'), (310100, 310000, '上海市'), (440100, 440000, '广州市'), (440300, 440000, '深圳市'),
(110101, 110100, '东城区'), (110105, 110100, '朝阳区'), (310101, 310100, '黄浦区'), (310104, 310100, '徐汇区'),
(440106, 440100, '天河区'), (440305, 440300, '南山区');

INSERT INTO V5ESB_Delivery_OnlinePayment (ID, Code, Name) VALUES (1, 'WxPay', '微信支付'), (2, 'Alipay', '支付宝');

-- Express companies with their system waybill templates (TemplateType S) and the printable elements,
-- laid out in two columns on each system template.
INSERT INTO V5ESB_Delivery_LogisticsCompany (ID, Name, JaneSpell, Status, Tel, Logo, Type, CreatedBy, DateCreated, ModifiedBy, DateModified) VALUES
(1, '顺丰速运', 'SF', 'N', '95338', '', '', 'admin', '2014-01-01 00:00:00', '', '2014-01-01 00:00:00'),
(2, '申通快递', 'STO', 'N', '95543', '', '', 'admin', '2014-01-01 00:00:00', '', '2014-01-01 00:00:00'),
(3, '中通快递', 'ZTO', 'N', '95311', '', '', 'admin', '2014-01-01 00:00:00', '', '2014-01-01 00:00:00'),
(4, 'EMS', 'EMS', 'N', '11183', '', '', 'admin', '2014-01-01 00:00:00', '', '2014-01-01 00:00:00');

INSERT INTO V5ESB_Delivery_Template (ID, TemplateName, TemplateType, ExpressID, ExpressName, ImageUrl, Length, Width, CreatedBy, ModifiedBy)
SELECT ID, Name || '面单', 'S', ID, Name, '', 870, 480, 'admin', 'admin' FROM V5ESB_Delivery_LogisticsCompany;

-- A default delivery template, so that products have one to choose.
INSERT INTO V5ESB_Delivery_DeliveryTemplate (ID, Name, Status, ExpressID, LogisticsAddressID, ConsignAreaID, Address, Assumer, Valuation, ChargeType,
  Supports, EnableInsurance, InsuranceRate, InsuranceFee, OuterNo, CreatedBy, rowCreatedDate, ModifiedBy, rowModifiedDate)
VALUES (1, '默认快递', 'N', 1, 1, 0, '', 0, 0, '', '', 0, 0, 0, '0', 'admin', '2014-01-01 00:00:00', '', '2014-01-01 00:00:00');
INSERT INTO V5ESB_Delivery_DeliveryFee (DeliveryTemplateID, ServiceType, Destination, Area, StartStandard, StartFee, AddStandard, AddFee,
  CreatedBy, DateCreated, ModifiedBy, DateModified)
VALUES (1, '', '1', '全国', '1', '10', '1', '5', 'admin', '2014-01-01 00:00:00', '', '2014-01-01 00:00:00');

INSERT INTO V5ESB_Delivery_Element (ID, ElementName) VALUES
(1, '订单编号'), (2, '寄件公司'), (3, '收件人'), (4, '收件邮编'), (5, '空白'), (6, '寄件地址'), (7, '收件人手机'),
(8, '空格'), (9, '寄件电话'), (10, '寄件邮编'), (11, '收件地址'), (12, '发货单号'), (13, '备注');

INSERT INTO V5ESB_Delivery_TemplateElement (TemplateID, ElementID, OffSetX, OffSetY)
SELECT t.ID, e.ID, 40 + ((e.ID - 1) % 2) * 420, 60 + ((e.ID - 1) / 2) * 50
FROM V5ESB_Delivery_Template t, V5ESB_Delivery_Element e;

-- WeChat account (500-599): authorisation, followers and groups, group messages, incoming messages and the
-- prize centre. A fresh install has an empty authorisation row and the default follower group 1; the platform
-- and the own shop are served at the start script's default address.
UPDATE V5ESB_Market_Opened SET Path = 'http://127.0.0.1:8080/' WHERE Code IN ('PLATFORM', 'C001');
INSERT INTO V5ESB_WeiXin_Warranty (ID, AppID, AppSecret, Token, AccessToken, publicNumber) VALUES (1, '', '', '', '', '');
INSERT INTO V5ESB_WeiXin_UserGroup (ID, GroupName, ParentID, ModifyBy, ModifyDate) VALUES (1, '默认分组', 0, 'admin', '2014-01-01 00:00:00');

INSERT INTO V5ESB_Security_Menu (ID, MenuName, MenuUrl, ParentID, MenuType, NickName) VALUES
(500, '微信公众号', '', 0, 'PW', ''),
(501, '公众号授权', '/WeiXinManage/Warranty?menuID=501', 500, 'PW', '公众号授权|公众号授权|公众号授权'),
(502, '粉丝管理', '/WeiXinManage/WeiXinUserManageList?menuID=502', 500, 'PW', '粉丝管理|粉丝管理|粉丝管理'),
(503, '分组管理', '/WeiXinManage/UserGroupManageList?menuID=503', 500, 'PW', '分组管理|分组管理|分组管理'),
(504, '分组群发', '/WeiXinManage/SendUserGroupMessageList?menuID=504', 500, 'PW', '分组群发|分组群发|分组群发'),
(505, '留言管理', '/WeiXinManage/MessageManageList?menuID=505', 500, 'PW', '留言管理|留言管理|留言管理'),
(506, '奖品中心', '/WeiXinManage/AwardsManageList?menuID=506', 500, 'PW', '奖品中心|奖品中心|奖品中心');

INSERT INTO V5ESB_Security_Action (ID, ControllerName, ActionName, Description) VALUES
(500, 'WeiXinManage', 'Warranty', '公众号授权'), (501, 'WeiXinManage', 'Empower', '公众号授权'),
(502, 'WeiXinManage', 'WarrantyHelperArticle', '授权帮助'),
(510, 'WeiXinManage', 'WeiXinUserManageList', '粉丝管理'), (511, 'WeiXinManage', 'GetUserGroupView', '粉丝列表'),
(512, 'WeiXinManage', 'AddWeiXinUserToUserGroup', '移入分组'), (513, 'WeiXinManage', 'EditUserMessage', '更新粉丝信息'),
(514, 'WeiXinManage', 'WeiXinUserinfoDetail', '粉丝详情'), (515, 'WeiXinManage', 'GetWeiXinUserinfoDetail', '粉丝详情'),
(516, 'WeiXinManage', 'SendBatchMessage', '群发消息'), (517, 'WeiXinManage', 'SendSingleMessage', '发送消息'),
(520, 'WeiXinManage', 'UserGroupManageList', '分组管理'), (521, 'WeiXinManage', 'AddWeiXinUserGroup', '添加分组'),
(522, 'WeiXinManage', 'WeiXinUserGroupEdit', '编辑分组'), (523, 'WeiXinManage', 'UserGroupDeleteSingle', '删除分组'),
(524, 'WeiXinManage', 'UserGroupDeleteBatch', '删除分组'),
(525, 'WeiXinManage', 'SendUserGroupMessageList', '分组群发'), (526, 'WeiXinManage', 'SendUserGroupMessage', '分组群发'),
(530, 'WeiXinManage', 'MessageManageList', '留言管理'), (531, 'WeiXinManage', 'GetMessageManageView', '留言列表'),
(532, 'WeiXinManage', 'DeleteMessage', '删除留言'), (533, 'WeiXinManage', 'MessageManageDetail', '留言详情'),
(534, 'WeiXinManage', 'ReturnReplyMsgDetail', '留言回复'), (535, 'WeiXinManage', 'ReplyMessage', '回复留言'),
(536, 'WeiXinManage', 'ListennerMaxMessageID', '新留言'),
(540, 'WeiXinManage', 'AwardsManageList', '奖品中心'), (541, 'WeiXinManage', 'GetAwardsManageView', '中奖记录'),
(542, 'WeiXinManage', 'AwardsOperation', '处理中奖记录'), (543, 'WeiXinManage', 'Test', '活动预览');

INSERT INTO V5ESB_Security_MenuAction (MenuID, ActionID)
SELECT CASE WHEN ID < 510 THEN 501 WHEN ID < 520 THEN 502 WHEN ID < 525 THEN 503 WHEN ID < 530 THEN 504 WHEN ID < 540 THEN 505 ELSE 506 END, ID
FROM V5ESB_Security_Action WHERE ID BETWEEN 500 AND 599;

-- Role 1 gets every menu, in the platform and in each channel whose type the menu serves.
INSERT INTO V5ESB_Security_RoleMenu (RoleID, MenuID, AppCode, CreatedBy, DateCreated, ModifiedBy, DateModified)
SELECT 1, m.ID, o.Code, 'admin', '2014-01-01 00:00:00', 'admin', '2014-01-01 00:00:00'
FROM V5ESB_Security_Menu m JOIN V5ESB_Market_Opened o
  ON (o.Code = 'PLATFORM' AND m.MenuType LIKE '%P%') OR (o.TypeID = 1 AND m.MenuType LIKE '%W%')
  OR (o.TypeID = 2 AND m.MenuType LIKE '%D%') OR (o.TypeID = 6 AND m.MenuType LIKE '%T%');
