-- The rows a fresh install needs. The admin logs in as admin / 123456 (kept as MD5).

INSERT INTO V5ESB_Security_Role (ID, RoleName, Status, CreatedBy, rowCreatedDate, ModifiedBy, rowModifiedDate)
VALUES (1, '平台管理员', 'N', 'admin', '2014-01-01 00:00:00', 'admin', '2014-01-01 00:00:00');

INSERT INTO V5ESB_Security_User (ID, UserCode, Password, RoleID, Status, TryTimes, DateLogined, CreatedBy, rowCreatedDate, ModifiedBy, rowModifiedDate)
VALUES (1, 'admin', 'E10ADC3949BA59ABBE56E057F20F883E', 1, 'N', 0, '2014-01-01 00:00:00', 'admin', '2014-01-01 00:00:00', 'admin', '2014-01-01 00:00:00');

INSERT INTO V5ESB_Security_UserRole (UserID, RoleID) VALUES (1, 1);

-- Channels: the platform itself, the own web/WeChat shop, the whole-network distribution channel and a Taobao shop.
INSERT INTO V5ESB_Market_Opened (ID, Code, Title, TypeID) VALUES (1, 'PLATFORM', '平台', 0);
INSERT INTO V5ESB_Market_Opened (ID, Code, Title, TypeID) VALUES (2, 'C001', '微商城', 1);
INSERT INTO V5ESB_Market_Opened (ID, Code, Title, TypeID) VALUES (3, 'C002', '全网分销', 2);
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

-- Taobao shops (400-499): authorising shops, importing their items, the distribution plug-in's shop list,
-- and the area lookups.
INSERT INTO V5ESB_Security_Menu (ID, MenuName, MenuUrl, ParentID, MenuType, NickName) VALUES
(400, '淘宝店铺', '', 0, 'P', ''),
(401, '店铺管理', '/Shop/Index?menuID=401', 400, 'P', '店铺管理|店铺管理|店铺管理'),
(402, '导入宝贝', '/ImportGoods/Index?menuID=402', 400, 'P', '导入宝贝|导入商品|导入商品'),
(403, '分销插件', '/DrpPlugin/Index?menuID=403', 400, 'P', '分销插件|分销插件|分销插件');

INSERT INTO V5ESB_Security_Action (ID, ControllerName, ActionName, Description) VALUES
(400, 'Shop', 'Index', '店铺列表'), (401, 'Shop', 'GenerateChannelCode', '新渠道代码'),
(402, 'Shop', 'DeleteShop', '删除店铺'), (403, 'Shop', 'Attestation', '重新授权'),
(404, 'Shop', 'ShopAuthorize', '店铺授权'), (405, 'Area', 'GetAreaList', '下级地区'),
(406, 'Area', 'GetLocationList', '地区位置'),
(410, 'ImportGoods', 'Index', '导入店铺'), (411, 'ImportGoods', 'Import', '导入商品'),
(412, 'ImportGoods', 'StartImport', '开始导入'), (413, 'ImportGoods', 'StartExecuteImport', '导入进度'),
(414, 'ImportGoods', 'ExecuteImport', '执行导入'), (415, 'ImportGoods', 'ImportSucceed', '导入成功'),
(416, 'ImportGoods', 'ImportFail', '导入失败'), (417, 'ImportGoods', 'StartImportFail', '重新导入'),
(418, 'ImportGoods', 'Grounding', '上架'), (419, 'ImportGoods', 'GetThisChannelTaobaoSid', '店铺ID'),
(420, 'DrpPlugin', 'Index', '分销插件'), (421, 'DrpPlugin', 'ChangeInfo', '修改插件信息'),
(422, 'DrpPlugin', 'GetTaobaoShop', '插件店铺列表');

INSERT INTO V5ESB_Security_MenuAction (MenuID, ActionID)
SELECT CASE WHEN ID < 410 THEN 401 WHEN ID < 420 THEN 402 ELSE 403 END, ID FROM V5ESB_Security_Action WHERE ID BETWEEN 400 AND 499;
-- Goods content (300-399): brands, store categories and commission rates of the platform; item groups,
-- the home-page carousel, brand articles, the column article and the help center of the own shop; QR
-- codes from the product list.
INSERT INTO V5ESB_Security_Menu (ID, MenuName, MenuUrl, ParentID, MenuType, NickName) VALUES
(300, '商品设置', '', 0, 'P', ''),
(301, '品牌管理', '/Commodity/CommodityProduction?menuID=301', 300, 'P', '品牌管理|品牌管理|品牌管理'),
(302, '店铺分类', '/Commodity/CommodityClassify?menuID=302', 300, 'P', '店铺分类|店铺分类|店铺分类'),
(303, '返点比', '/Commodity/CommissionRatioList?menuID=303', 300, 'P', '返点比|返点比|返点比'),
(310, '内容管理', '', 0, 'W', ''),
(311, '单品分组', '/ItemGroup/ItemGroupList?menuID=311', 310, 'W', '单品分组|单品分组|单品分组'),
(312, '首页轮播', '/ImageGroup/ImageGroupList?menuID=312', 310, 'W', '首页轮播|首页轮播|首页轮播'),
(313, '品牌设置', '/BrandSetting/BrandSettingList?menuID=313', 310, 'W', '品牌设置|品牌设置|品牌设置'),
(314, '专栏', '/ArticleGroup/ArticleGroupEdit?menuID=314', 310, 'W', '专栏|专栏|专栏'),
(315, '帮助中心', '/HelpCenter/HelpCenterList?menuID=315', 310, 'W', '帮助中心|帮助中心|帮助中心');

INSERT INTO V5ESB_Security_Action (ID, ControllerName, ActionName) VALUES
(300, 'Commodity', 'CommodityProduction'), (301, 'Commodity', 'ProductionAdd'), (302, 'Commodity', 'GetBrand'),
(303, 'Commodity', 'UpdateCommodityProduction'), (304, 'Commodity', 'AddProductLine'), (305, 'Commodity', 'UpdateProductLine'),
(306, 'Commodity', 'DeleteProduction'), (307, 'Commodity', 'CommodityRule'), (308, 'Commodity', 'CommodityConvention'),
(309, 'Commodity', 'CommodityLabel'), (310, 'Commodity', 'CommodityClassify'), (311, 'Commodity', 'ClassifyAdd'),
(312, 'Commodity', 'ClassifyUpdata'), (313, 'Commodity', 'AddCommodity'), (314, 'Commodity', 'UpdataCommodity'),
(315, 'Commodity', 'CategoryList'), (316, 'Commodity', 'DeleteClassigy'), (317, 'Commodity', 'AllDeleteClassigy'),
(318, 'Commodity', 'GetCommodity'), (319, 'Commodity', 'GetOpened'), (320, 'Commodity', 'GetOpenedOrSum'),
(321, 'Commodity', 'CommissionRatioList'), (322, 'Commodity', 'ShowCommissionRatioList'), (323, 'Commodity', 'GetCommissionRatioList'),
(324, 'Commodity', 'ModifyCommissionRate'), (325, 'Commodity', 'GetCommissionRate'),
(330, 'ItemGroup', 'Index'), (331, 'ItemGroup', 'ItemGroupList'), (332, 'ItemGroup', 'ItemGroupEdit'), (333, 'ItemGroup', 'GetItemGroupView'),
(334, 'ImageGroup', 'Index'), (335, 'ImageGroup', 'ImageGroupList'), (336, 'ImageGroup', 'ImageGroupEdit'), (337, 'ImageGroup', 'UploadImage'),
(340, 'BrandSetting', 'Index'), (341, 'BrandSetting', 'BrandSettingList'), (342, 'BrandSetting', 'AddBrandSetting'),
(343, 'BrandSetting', 'BrandSettingEdit'), (344, 'BrandSetting', 'DeleteBrandSetting'), (345, 'BrandSetting', 'UploadImage'),
(346, 'ArticleGroup', 'Index'), (347, 'ArticleGroup', 'ArticleGroupEdit'),
(350, 'HelpCenter', 'Index'), (351, 'HelpCenter', 'HelpCenterGroupEdit'), (352, 'HelpCenter', 'HelpCenterList'),
(353, 'HelpCenter', 'DeleteHelperCenter'), (354, 'HelpCenter', 'GetHelperCenterView'), (355, 'HelpCenter', 'AddHelpCenter'),
(356, 'HelpCenter', 'EditHelpCenter'),
(360, 'DimensionCode', 'DimensionCodesPrintPage'), (361, 'DimensionCode', 'GetDimensionCodes'), (362, 'DimensionCode', 'GetDimensionCodesByUrl');
UPDATE V5ESB_Security_Action SET Description = ControllerName || '-' || ActionName WHERE ID BETWEEN 300 AND 399;

INSERT INTO V5ESB_Security_MenuAction (MenuID, ActionID)
SELECT CASE WHEN ID <= 309 THEN 301 WHEN ID <= 320 THEN 302 WHEN ID <= 325 THEN 303 WHEN ID <= 333 THEN 311
  WHEN ID <= 337 THEN 312 WHEN ID <= 345 THEN 313 WHEN ID <= 347 THEN 314 WHEN ID <= 356 THEN 315 ELSE 201 END, ID
FROM V5ESB_Security_Action WHERE ID BETWEEN 300 AND 399;

-- The own shop's content groups (item groups "主推" and "活动", the carousel, brands, the help center), the
-- column article that the column page opens, and the front-end address its QR codes point to.
INSERT INTO V5ESB_DRP_SysGroup (ID, Type, ChannelCode, ParentID, Name, SortOrder) VALUES
(1, 'I', 'C001', 0, '主推', 2), (2, 'I', 'C001', 0, '活动', 1), (3, 'P', 'C001', 0, '首页轮播', 0),
(4, 'B', 'C001', 0, '品牌', 0), (5, 'L', 'C001', 0, '帮助中心', 0);
INSERT INTO V5ESB_DRP_Article (ID, Title, Summary, Content, Author, DatePublished, CreatedBy, DateCreated, ModifiedBy, DateModified)
VALUES (1, '专栏', '', '', '', '2014-01-01 00:00:00', 'admin', '2014-01-01 00:00:00', 'admin', '2014-01-01 00:00:00');

-- Shop settings (900-999): the own shop's store front, payment methods, mail servers, templates and WeChat Pay.
INSERT INTO V5ESB_Security_Menu (ID, MenuName, MenuUrl, ParentID, MenuType, NickName) VALUES
(900, '店铺设置', '', 0, 'PW', ''),
(901, '店铺信息', '/DrpSetting/EditDrpShop?menuID=901', 900, 'PW', '店铺信息|店铺信息|店铺信息'),
(902, '支付方式', '/DrpSetting/PaymentList?menuID=902', 900, 'PW', '支付方式|支付方式|支付方式'),
(903, '邮件服务器', '/DrpSetting/EmailConfigList?menuID=903', 900, 'PW', '邮件服务器|邮件服务器|邮件服务器'),
(904, '店铺模板', '/DrpSetting/SelectTemplate?menuID=904', 900, 'PW', '店铺模板|店铺模板|店铺模板'),
(905, '微信支付', '/DrpSetting/EditWxPay?menuID=905', 900, 'PW', '微信支付|微信支付|微信支付');

INSERT INTO V5ESB_Security_Action (ID, ControllerName, ActionName, Description) VALUES
(900, 'DrpSetting', 'EditDrpShop', '店铺信息'), (901, 'DrpSetting', 'UploadImage', '上传logo'),
(902, 'DrpSetting', 'EditShop', '保存店铺信息'), (903, 'DrpSetting', 'GetAreaByPID', '下级地区'),
(904, 'DrpSetting', 'TestEditDrpShop', '店铺信息'),
(910, 'DrpSetting', 'PaymentList', '支付方式'), (911, 'DrpSetting', 'AddPayment', '添加支付方式'),
(912, 'DrpSetting', 'EditPayment', '修改支付方式'), (913, 'DrpSetting', 'DeletePayment', '删除支付方式'),
(920, 'DrpSetting', 'EmailConfigList', '邮件服务器'), (921, 'DrpSetting', 'AddEmailConfig', '添加邮件服务器'),
(922, 'DrpSetting', 'EditEmailConfig', '修改邮件服务器'), (923, 'DrpSetting', 'DeleteEmailConfig', '删除邮件服务器'),
(924, 'DrpSetting', 'TestMessage', '发送测试邮件'),
(930, 'DrpSetting', 'SelectTemplate', '店铺模板'),
(940, 'DrpSetting', 'EditWxPay', '微信支付'), (941, 'DrpSetting', 'WxPayIssue', '微信支付常见问题'),
(942, 'DrpSetting', 'WxPayHelp', '微信支付设置帮助');

INSERT INTO V5ESB_Security_MenuAction (MenuID, ActionID)
SELECT 901 + (ID - 900) / 10, ID FROM V5ESB_Security_Action WHERE ID BETWEEN 900 AND 999;

-- The own shop's store-front templates.
INSERT INTO V5ESB_DRP_Template (ID, ChannelCode, Name, Folder) VALUES (1, 'C001', '默认模板', 'default'), (2, 'C001', '简约模板', 'simple');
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

-- Customers (800-899): members, grades, distributors and their audit, withdrawals and their rules,
-- distribution orders and sales. A fresh install has the own shop's default grades (direct and distribution
-- sale) and withdrawal rules without limits.
INSERT INTO V5ESB_Customer_Grade (ID, SaleType, ChannelCode, Name, IsDefault, DiscountRate, CreatedBy, DateCreated, ModifiedBy, DateModified) VALUES
(1, 1, 'C001', '默认等级', 1, 100, 'admin', '2014-01-01 00:00:00', 'admin', '2014-01-01 00:00:00'),
(2, 7, 'C001', '默认等级', 1, 100, 'admin', '2014-01-01 00:00:00', 'admin', '2014-01-01 00:00:00');
INSERT INTO V5ESB_Customer_SetCommission (MinaAmountCash) VALUES (0);

INSERT INTO V5ESB_Security_Menu (ID, MenuName, MenuUrl, ParentID, MenuType, NickName) VALUES
(800, '客户管理', '', 0, 'PW', ''),
(801, '会员列表', '/CustomerManage/CustomerList?menuID=801', 800, 'PW', '会员列表|会员列表|会员列表'),
(802, '会员等级', '/Customer/GradeList?menuID=802', 800, 'PW', '会员等级|会员等级|会员等级'),
(803, '分销商', '/CustomerManage/DistributorsList?menuID=803', 800, 'PW', '分销商|分销商|分销商'),
(804, '分销商审核', '/CustomerManage/DistributorsPendingAudit?menuID=804', 800, 'PW', '分销商审核|分销商审核|分销商审核'),
(805, '提现管理', '/CustomerManage/WithdrawalList?menuID=805', 800, 'PW', '提现管理|提现管理|提现管理'),
(806, '提现设置', '/CustomerManage/ShowWithdrawalList?menuID=806', 800, 'PW', '提现设置|提现设置|提现设置'),
(807, '分销订单', '/CustomerManage/TallupList?menuID=807', 800, 'PW', '分销订单|分销订单|分销订单'),
(808, '分销销售', '/CustomerManage/SalesTendency?menuID=808', 800, 'PW', '分销销售|分销销售|分销销售');

INSERT INTO V5ESB_Security_Action (ID, ControllerName, ActionName) VALUES
(800, 'Customer', 'GradeList'), (801, 'Customer', 'GetGradeView'), (802, 'Customer', 'AddGrade'), (803, 'Customer', 'EditGrade'),
(804, 'Customer', 'GetGradeInfo'), (805, 'Customer', 'DeleteSingle'), (806, 'Customer', 'DeleteGrades'), (807, 'Customer', 'DeleteAll'),
(808, 'Customer', 'ShopTypeChangeing'), (809, 'Customer', 'GetShopType'), (810, 'Customer', 'GetShopTypeCode'),
(820, 'CustomerManage', 'CustomerList'), (821, 'CustomerManage', 'PageSelected'), (822, 'CustomerManage', 'GetCustomerStraight'),
(823, 'CustomerManage', 'GetSubunderwriting'), (824, 'CustomerManage', 'Membership'), (825, 'CustomerManage', 'GetMembership'),
(826, 'CustomerManage', 'ReSetPassword'), (827, 'CustomerManage', 'SetCustomerPassWord'), (828, 'CustomerManage', 'GetFreezeNumberOrSolveFreeze'),
(829, 'CustomerManage', 'isFrozenOrNormal'), (830, 'CustomerManage', 'GetAllCustomerAndShopName'), (831, 'CustomerManage', 'demo'),
(832, 'CustomerManage', 'ShowDistributorsList'), (833, 'CustomerManage', 'CurrTest'),
(840, 'CustomerManage', 'DistributorsList'), (841, 'CustomerManage', 'GetDistributorsList'), (842, 'CustomerManage', 'GetCustomerDistributionView'),
(843, 'CustomerManage', 'SetExamine'), (844, 'CustomerManage', 'SetReject'),
(845, 'CustomerManage', 'DistributorsPendingAudit'), (846, 'CustomerManage', 'GetDistributorsPenList'), (847, 'CustomerManage', 'SetAuditStatus'),
(850, 'CustomerManage', 'WithdrawalList'), (851, 'CustomerManage', 'GetWithdrawalList'), (852, 'CustomerManage', 'ModifyCashFlowsStatus'),
(853, 'CustomerManage', 'GetCustomerCashAccount'),
(855, 'CustomerManage', 'ShowWithdrawalList'), (856, 'CustomerManage', 'EditSetCommission'),
(860, 'CustomerManage', 'TallupList'), (861, 'CustomerManage', 'GetTallupList'), (862, 'CustomerManage', 'ModifyComment'),
(863, 'CustomerManage', 'GetOrderNumberAndCustomerAccount'),
(870, 'CustomerManage', 'SalesTendency'), (871, 'CustomerManage', 'ShowDistriSaleList');
UPDATE V5ESB_Security_Action SET Description = ControllerName || '-' || ActionName WHERE ID BETWEEN 800 AND 899;

INSERT INTO V5ESB_Security_MenuAction (MenuID, ActionID)
SELECT CASE WHEN ID < 820 THEN 802 WHEN ID < 840 THEN 801 WHEN ID < 845 THEN 803 WHEN ID < 850 THEN 804
  WHEN ID < 855 THEN 805 WHEN ID < 860 THEN 806 WHEN ID < 870 THEN 807 ELSE 808 END, ID
FROM V5ESB_Security_Action WHERE ID BETWEEN 800 AND 899;
-- Orders (600-699): the order lists with shipping, batch edits, price changes, export, waybill printing and the
-- Taobao order download; the order settings (constants, problem-order conditions, tags, suspicious orders,
-- download settings, customer-service tags). Suspicious orders are not cancelled automatically at first.
INSERT INTO V5ESB_Order_Suspicious (ID, IsAutoCancel) VALUES (1, 0);

INSERT INTO V5ESB_Security_Menu (ID, MenuName, MenuUrl, ParentID, MenuType, NickName) VALUES
(600, '订单管理', '', 0, 'PWT', ''),
(601, '订单列表', '/OrderForm/OrderList?menuID=601', 600, 'PWT', '订单列表|订单列表|订单列表'),
(602, '分销订单', '/OrderForm/OrderList1?menuID=602', 600, 'PW', '分销订单|分销订单|分销订单'),
(603, '异常订单', '/OrderForm/OrderAlert?menuID=603', 600, 'PWT', '异常订单|异常订单|异常订单'),
(610, '订单设置', '', 0, 'P', ''),
(611, '常规设置', '/OrderSet/Routine?menuID=611', 610, 'P', '常规设置|常规设置|常规设置'),
(612, '问题订单', '/OrderSet/QuestionOrder?menuID=612', 610, 'P', '问题订单|问题订单|问题订单'),
(613, '自定义标签', '/OrderSet/OrderTag?menuID=613', 610, 'P', '自定义标签|自定义标签|自定义标签'),
(614, '疑似订单', '/OrderSet/SuspiciousSetting?menuID=614', 610, 'P', '疑似订单|疑似订单|疑似订单'),
(615, '下载设置', '/OrderSet/DownloadSetting?menuID=615', 610, 'P', '下载设置|下载设置|下载设置'),
(616, '客服标签', '/OrderSet/OrderGroup?menuID=616', 610, 'P', '客服标签|客服标签|客服标签');

INSERT INTO V5ESB_Security_Action (ID, ControllerName, ActionName, Description) VALUES
(600, 'OrderForm', 'Index', '订单查看'), (601, 'OrderForm', 'OrderList', '订单列表'), (602, 'OrderForm', 'OrderList1', '分销订单'),
(603, 'OrderForm', 'OrderAlert', '异常订单'), (604, 'OrderForm', 'OrderTableList', '订单分页'), (605, 'OrderForm', 'DistributorList', '分销订单分页'),
(606, 'OrderForm', 'GetOrdelView', '订单详情'), (607, 'OrderForm', 'GetOrderCustomer', '订单客户'), (608, 'OrderForm', 'GetOrderLog', '订单操作轨迹'),
(609, 'OrderForm', 'CustomerConsume', '客户消费'), (610, 'OrderForm', 'CustomerShopPath', '客户门店'), (611, 'OrderForm', 'IsOutOfDate', '店铺授权过期'),
(612, 'OrderForm', 'StartDownloadOrder', '下载淘宝订单'), (613, 'OrderForm', 'GetDownloadOrderStatus', '下载进度'),
(614, 'OrderForm', 'ClearDownloadOrder', '结束下载'), (615, 'OrderForm', 'UpdateLogistics', '修改物流'), (616, 'OrderForm', 'BatchSend', '批量发货'),
(617, 'OrderForm', 'GetOrderLogistics', '物流公司'), (618, 'OrderForm', 'CheckSend', '发货'), (619, 'OrderForm', 'DelayReceiveTime', '延长收货时间'),
(620, 'OrderForm', 'ChangeRemark', '修改备注'), (621, 'OrderForm', 'GetDivide', '分单'), (622, 'OrderForm', 'ExportOrder', '导出订单'),
(623, 'OrderForm', 'PrintPreview', '打印预览'), (624, 'OrderForm', 'ExpressPrintTemplate', '打印面单'),
(625, 'OrderForm', 'ChangeOrderPrintState', '标记已打印'), (626, 'OrderForm', 'JudgeIsCanPrint', '能否打印'),
(627, 'OrderForm', 'ModifyOrderTagId', '标记标签'), (628, 'OrderForm', 'ChangePrice', '修改价格'),
(650, 'OrderSet', 'Routine', '常规设置'), (651, 'OrderSet', 'QuestionOrder', '问题订单'), (652, 'OrderSet', 'GetGroupAll', '条件分组'),
(653, 'OrderSet', 'AddGroups', '新增条件分组'), (654, 'OrderSet', 'GroupDelete', '删除条件分组'), (655, 'OrderSet', 'GetGroupValue', '保存条件'),
(656, 'OrderSet', 'GetAreaList', '下级地区'), (657, 'OrderSet', 'OrderTag', '自定义标签'), (658, 'OrderSet', 'AddOrderTag', '新增标签'),
(659, 'OrderSet', 'ModifyOrderTag', '修改标签'), (660, 'OrderSet', 'RemoveOrderTag', '删除标签'), (661, 'OrderSet', 'TagAddUpdate', '保存标签'),
(662, 'OrderSet', 'TagDelete', '删除标签'), (663, 'OrderSet', 'SuspiciousSetting', '疑似订单'),
(664, 'OrderSet', 'GetSuspiciousUpdataTrue', '开启自动取消'), (665, 'OrderSet', 'GetSuspiciousUpdataFales', '关闭自动取消'),
(666, 'OrderSet', 'DownloadSetting', '下载设置'), (667, 'OrderSet', 'SaveDownloadSetting', '保存下载设置'),
(668, 'OrderSet', 'OrderGroup', '客服标签'), (669, 'OrderSet', 'AddOrderGroup', '新增客服标签'),
(670, 'OrderSet', 'ModifyOrderGroup', '修改客服标签'), (671, 'OrderSet', 'RemoveOrderGroup', '删除客服标签');

INSERT INTO V5ESB_Security_MenuAction (MenuID, ActionID)
SELECT CASE WHEN ID IN (602, 605) THEN 602 WHEN ID = 603 THEN 603 WHEN ID < 650 THEN 601 WHEN ID = 650 THEN 611
  WHEN ID < 657 THEN 612 WHEN ID < 663 THEN 613 WHEN ID < 666 THEN 614 WHEN ID < 668 THEN 615 ELSE 616 END, ID
FROM V5ESB_Security_Action WHERE ID BETWEEN 600 AND 699;

-- Promotions (1000-1099): discount and reduction promotions (list, detail, adding with the product search,
-- editing, closing and deleting) and coupons (list, voiding, issuing to members or grades).
INSERT INTO V5ESB_Security_Menu (ID, MenuName, MenuUrl, ParentID, MenuType, NickName) VALUES
(1000, '促销管理', '', 0, 'PW', ''),
(1001, '折扣促销', '/Promotion/PromotionList?menuID=1001&type=C', 1000, 'PW', '折扣促销|折扣促销|折扣促销'),
(1002, '减价促销', '/Promotion/PromotionList?menuID=1002&type=D', 1000, 'PW', '减价促销|减价促销|减价促销'),
(1003, '优惠券', '/Promotion/CouponList?menuID=1003', 1000, 'PW', '优惠券|优惠券|优惠券');

INSERT INTO V5ESB_Security_Action (ID, ControllerName, ActionName) VALUES
(1000, 'Promotion', 'PromotionList'), (1001, 'Promotion', 'GetShowPromotionView'), (1002, 'Promotion', 'GetChangingCount'),
(1003, 'Promotion', 'PromotionDetail'), (1004, 'Promotion', 'GetPromotionDetail'), (1005, 'Promotion', 'CheckProductIsDelete'),
(1006, 'Promotion', 'AddPromotion'), (1007, 'Promotion', 'checkPromotionNameRepeat'), (1008, 'Promotion', 'AddPromotion_Discount'),
(1009, 'Promotion', 'AddPromotion_Reduction'), (1010, 'Promotion', 'GetTableList'), (1011, 'Promotion', 'ShopTypeChangeing'),
(1012, 'Promotion', 'TypeCodeChangeing'), (1013, 'Promotion', 'SelectBy'), (1014, 'Promotion', 'CheckCanEdit'),
(1015, 'Promotion', 'PromotionEdit'), (1016, 'Promotion', 'PromotionEdit_BatchProduct'), (1017, 'Promotion', 'PromotionEdit_AllProduct'),
(1018, 'Promotion', 'PromotionEdit_ReductionNoQuery'), (1019, 'Promotion', 'PromotionEdit_ReductionHasQuery'),
(1020, 'Promotion', 'PromotionEdit_DiscountNoQuery'), (1021, 'Promotion', 'PromotionEdit_DiscountHasQuery'),
(1022, 'Promotion', 'PromotionEdit_Message'), (1023, 'Promotion', 'DeletePromotionSingle'), (1024, 'Promotion', 'ClosePromotions'),
(1025, 'Promotion', 'ClosePromotionSingle'),
(1050, 'Promotion', 'CouponList'), (1051, 'Promotion', 'GetShowCouponView'), (1052, 'Promotion', 'SetCancel'),
(1053, 'Promotion', 'SetSingleCancel'), (1054, 'Promotion', 'AddCoupon'), (1055, 'Promotion', 'GetAssociator'),
(1056, 'Promotion', 'GetMember');
UPDATE V5ESB_Security_Action SET Description = ControllerName || '-' || ActionName WHERE ID BETWEEN 1000 AND 1099;

INSERT INTO V5ESB_Security_MenuAction (MenuID, ActionID)
SELECT m.ID, a.ID FROM V5ESB_Security_Action a JOIN V5ESB_Security_Menu m
  ON (a.ID < 1050 AND m.ID IN (1001, 1002)) OR (a.ID >= 1050 AND m.ID = 1003)
WHERE a.ID BETWEEN 1000 AND 1099;
-- Customer cards (menu 1150, actions 1200-1209): the one card type with its self-defined fields, under the WeChat account menu;
-- the WeChat-life category property form belongs to publishing a product. The card's fields belong to the
-- table type TableType.CustomerCard (1); the input types are the kinds of input a field can take.
INSERT INTO V5ESB_WeiXin_SelfTableType (ID, TableType) VALUES (1, '1');
INSERT INTO V5ESB_WeiXin_SelfTextInputType (ID, TextInputKey, TextInputValue) VALUES
(1, 'text', '文本'), (2, 'number', '数字'), (3, 'tel', '手机号码'), (4, 'email', '邮箱'), (5, 'date', '日期');

INSERT INTO V5ESB_Security_Menu (ID, MenuName, MenuUrl, ParentID, MenuType, NickName) VALUES
(1150, '会员卡', '/WeiXinCustomerCardType/CustomerCardTypeList?menuID=1150', 500, 'PW', '会员卡|会员卡|会员卡');

INSERT INTO V5ESB_Security_Action (ID, ControllerName, ActionName) VALUES
(1200, 'WeiXinCustomerCardType', 'CustomerCardTypeList'), (1201, 'WeiXinCustomerCardType', 'AddCustomerCardType'),
(1202, 'WeiXinCustomerCardType', 'CustomerCardTypeEdit'), (1203, 'WeiXinCustomerCardType', 'CustomerCardTypeDel'),
(1204, 'WeiXinCustomerCardType', 'CheckCanEdit'), (1205, 'WeiXinCustomerCardType', 'CheckCanDel'),
(1206, 'WeiXinCustomerCardType', 'UploadImage'), (1207, 'WXLife', 'Index');
UPDATE V5ESB_Security_Action SET Description = ControllerName || '-' || ActionName WHERE ID BETWEEN 1200 AND 1209;

INSERT INTO V5ESB_Security_MenuAction (MenuID, ActionID)
SELECT CASE WHEN ID < 1207 THEN 1150 ELSE 202 END, ID FROM V5ESB_Security_Action WHERE ID BETWEEN 1200 AND 1209;

-- WeChat content (1100-1199): the custom menu and its publishing, auto-replies, functions, materials, the picture
-- library, award activities, share text, the account's QR image, posters, the recruit banner, the distributor-audit
-- switch and the sales pages. A fresh install has the activity types and the functions menus link to.
INSERT INTO V5ESB_WeiXin_ActivityType (ID, TypeName) VALUES (1, '大转盘'), (2, '砸金蛋'), (3, '刮刮乐'), (4, '九宫格');
INSERT INTO V5ESB_WeiXin_Function (ID, Name, Url, FunctionType, IsDisabled) VALUES
(1, '微商城首页', 'http://127.0.0.1:8080/', 1, 0),
(2, '大转盘', 'http://127.0.0.1:8080/WeiXinManage/ActivityPortal?key=BigWheel', 1, 0),
(3, '砸金蛋', 'http://127.0.0.1:8080/WeiXinManage/ActivityPortal?key=HitGoldenEgg', 1, 0),
(4, '刮刮乐', 'http://127.0.0.1:8080/WeiXinManage/ActivityPortal?key=ScratchFunny', 1, 0);

INSERT INTO V5ESB_Security_Menu (ID, MenuName, MenuUrl, ParentID, MenuType, NickName) VALUES
(1100, '微信内容', '', 0, 'PW', ''),
(1101, '自定义菜单', '/WeiXinManage/WeiXinMenuList?menuID=1101', 1100, 'PW', '自定义菜单|自定义菜单|自定义菜单'),
(1102, '自动回复', '/WeiXinManage/AutoReply?menuID=1102', 1100, 'PW', '自动回复|自动回复|自动回复'),
(1103, '功能管理', '/WeiXinManage/WeiXinFunctionList?menuID=1103', 1100, 'PW', '功能管理|功能管理|功能管理'),
(1104, '素材管理', '/WeiXinManage/MaterialManage?menuID=1104', 1100, 'PW', '素材管理|素材管理|素材管理'),
(1105, '图片库', '/WeiXinManage/PictureClassify?menuID=1105', 1100, 'PW', '图片库|图片库|图片库'),
(1106, '活动管理', '/WeiXinManage/ActivityControl?menuID=1106', 1100, 'PW', '活动管理|活动管理|活动管理'),
(1107, '分享文案', '/WeiXinManage/Share?menuID=1107', 1100, 'PW', '分享文案|分享文案|分享文案'),
(1108, '公众号二维码', '/WeiXinManage/OneKey?menuID=1108', 1100, 'PW', '公众号二维码|公众号二维码|公众号二维码'),
(1109, '海报', '/WeiXinManage/Spread?menuID=1109', 1100, 'PW', '海报|海报|海报'),
(1110, '分销商招募', '/WeiXinManage/Recruit?menuID=1110', 1100, 'PW', '分销商招募|分销商招募|分销商招募'),
(1111, '分销商审核', '/WeiXinManage/Audit?menuID=1111', 1100, 'PW', '分销商审核|分销商审核|分销商审核'),
(1112, '销售排行', '/WeiXinManage/salesRank?menuID=1112', 1100, 'PW', '销售排行|销售排行|销售排行'),
(1113, '销售概况', '/WeiXinManage/SalesSummary?menuID=1113', 1100, 'PW', '销售概况|销售概况|销售概况');

INSERT INTO V5ESB_Security_Action (ID, ControllerName, ActionName, Description) VALUES
(1100, 'WeiXinManage', 'WeiXinMenuList', '自定义菜单'), (1101, 'WeiXinManage', 'WeiXinMenuListPartial', '菜单列表'),
(1102, 'WeiXinManage', 'AddMenu', '添加菜单'), (1103, 'WeiXinManage', 'UpdateMenu', '修改菜单'),
(1104, 'WeiXinManage', 'AddMenus', '保存菜单'), (1105, 'WeiXinManage', 'GetMenuByID', '菜单'),
(1106, 'WeiXinManage', 'EditMenu', '编辑菜单'), (1107, 'WeiXinManage', 'DelMenu', '删除菜单'),
(1108, 'WeiXinManage', 'GetParentMenu', '一级菜单'), (1109, 'WeiXinManage', 'IsChildMenuFull', '子菜单已满'),
(1110, 'WeiXinManage', 'GetParentMenuOrder', '一级菜单排序'), (1111, 'WeiXinManage', 'GetChildMenuByID', '子菜单排序'),
(1112, 'WeiXinManage', 'GetFunction', '菜单功能'), (1113, 'WeiXinManage', 'GetMaterialList', '菜单素材'),
(1114, 'WeiXinManage', 'GetMaterialManageId', '选择图文'), (1115, 'WeiXinManage', 'UpdateMenuToWeiXin', '发布菜单'),
(1120, 'WeiXinManage', 'AutoReply', '自动回复'), (1121, 'WeiXinManage', 'GetAutoReply', '规则列表'),
(1122, 'WeiXinManage', 'ADDAutoReply', '添加规则'), (1123, 'WeiXinManage', 'EditText', '编辑规则'),
(1124, 'WeiXinManage', 'UpdateAutoReply', '保存规则'), (1125, 'WeiXinManage', 'ChangeAutoReply', '启用停用规则'),
(1126, 'WeiXinManage', 'GetConditions', '规则类型'),
(1130, 'WeiXinManage', 'WeiXinFunctionList', '功能管理'), (1131, 'WeiXinManage', 'WeiXinFunctionTable', '功能列表'),
(1132, 'WeiXinManage', 'SetEnabled', '开启关闭功能'),
(1135, 'WeiXinManage', 'MaterialManage', '素材管理'), (1136, 'WeiXinManage', 'SeleteMaterialManage', '选择素材'),
(1137, 'WeiXinManage', 'GetMaterialManage', '素材列表'), (1138, 'WeiXinManage', 'GetSingleMaterialManage', '素材列表'),
(1139, 'WeiXinManage', 'AddMaterialManages', '添加素材'), (1140, 'WeiXinManage', 'UpdateMaterialManages', '修改素材'),
(1141, 'WeiXinManage', 'AddMaterial', '添加素材'), (1142, 'WeiXinManage', 'AddMaterialManage', '保存素材'),
(1143, 'WeiXinManage', 'EditMaterialManage', '保存素材'), (1144, 'WeiXinManage', 'AllDelectMaterial', '删除素材'),
(1145, 'WeiXinManage', 'DelectMaterial', '删除素材'), (1146, 'WeiXinManage', 'GetViews', '素材'),
(1147, 'WeiXinManage', 'GetImaText', '图文'), (1148, 'WeiXinManage', 'UploadImage', '上传图片'),
(1149, 'WeiXinManage', 'UploadImageNone', '上传图片'), (1150, 'WeiXinManage', 'WeiXinHelp01', '帮助'),
(1151, 'WeiXinManage', 'WeiXinHelp02', '帮助'),
(1155, 'WeiXinManage', 'PictureClassify', '图片库'), (1156, 'WeiXinManage', 'GetPictureClassify', '图片列表'),
(1157, 'WeiXinManage', 'AddOddImageText', '添加图片'), (1158, 'WeiXinManage', 'AddEvenImageText', '添加图片'),
(1159, 'WeiXinManage', 'AddOddImage', '保存图片'),
(1160, 'WeiXinManage', 'ActivityControl', '活动管理'), (1161, 'WeiXinManage', 'GetActivity', '活动列表'),
(1162, 'WeiXinManage', 'AddActivityControl', '添加活动'), (1163, 'WeiXinManage', 'AddActivity', '保存活动'),
(1164, 'WeiXinManage', 'UpdateActivityControl', '修改活动'), (1165, 'WeiXinManage', 'UpadateActivity', '保存活动'),
(1166, 'WeiXinManage', 'GetActivityType', '活动类型'), (1167, 'WeiXinManage', 'SetDeteleActivity', '删除活动'),
(1168, 'WeiXinManage', 'SetStopActivity', '停止活动'), (1169, 'WeiXinManage', 'UpdateAward', '奖品发放'),
(1170, 'WeiXinManage', 'Share', '分享文案'), (1171, 'WeiXinManage', 'EditShare', '保存分享文案'),
(1172, 'WeiXinManage', 'OneKey', '公众号二维码'), (1173, 'WeiXinManage', 'setOneKey', '保存公众号二维码'),
(1175, 'WeiXinManage', 'Spread', '海报'), (1176, 'WeiXinManage', 'GetFriendView', '海报列表'),
(1177, 'WeiXinManage', 'SaveSpread', '保存海报'), (1178, 'WeiXinManage', 'GetFriendsCircle', '海报'),
(1179, 'WeiXinManage', 'DeleteFriendsCircle', '删除海报'), (1180, 'WeiXinManage', 'BatchDelRow', '删除海报'),
(1181, 'WeiXinManage', 'Recruit', '分销商招募'), (1182, 'WeiXinManage', 'SaveRecruit', '保存招募'),
(1183, 'WeiXinManage', 'Audit', '分销商审核'), (1184, 'WeiXinManage', 'SaveAudit', '保存审核设置'),
(1185, 'WeiXinManage', 'salesRank', '销售排行'), (1186, 'WeiXinManage', 'GetOrderReportList', '销售排行列表'),
(1187, 'WeiXinManage', 'GetProduct', '微名片'), (1188, 'WeiXinManage', 'SalesSummary', '销售概况');

INSERT INTO V5ESB_Security_MenuAction (MenuID, ActionID)
SELECT CASE WHEN ID < 1120 THEN 1101 WHEN ID < 1130 THEN 1102 WHEN ID < 1135 THEN 1103 WHEN ID < 1155 THEN 1104
  WHEN ID < 1160 THEN 1105 WHEN ID < 1170 THEN 1106 WHEN ID < 1172 THEN 1107 WHEN ID < 1175 THEN 1108 WHEN ID < 1181 THEN 1109
  WHEN ID < 1183 THEN 1110 WHEN ID < 1185 THEN 1111 WHEN ID < 1188 THEN 1112 ELSE 1113 END, ID
FROM V5ESB_Security_Action WHERE ID BETWEEN 1100 AND 1199;

-- Role 1 gets every menu, in the platform and in each channel whose type the menu serves.
INSERT INTO V5ESB_Security_RoleMenu (RoleID, MenuID, AppCode, CreatedBy, DateCreated, ModifiedBy, DateModified)
SELECT 1, m.ID, o.Code, 'admin', '2014-01-01 00:00:00', 'admin', '2014-01-01 00:00:00'
FROM V5ESB_Security_Menu m JOIN V5ESB_Market_Opened o
  ON (o.Code = 'PLATFORM' AND m.MenuType LIKE '%P%') OR (o.TypeID = 1 AND m.MenuType LIKE '%W%')
  OR (o.TypeID = 2 AND m.MenuType LIKE '%D%') OR (o.TypeID = 6 AND m.MenuType LIKE '%T%');
