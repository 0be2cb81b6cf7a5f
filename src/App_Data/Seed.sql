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
