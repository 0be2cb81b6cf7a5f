/*
 * Drives the card-type pages as a logged-in admin. One card type is added, edited, shown on the
 * mobile form and deleted, and images are uploaded through a mocked posted file. The life-property
 * form's join of category links and properties is also checked.
 */
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Web;
using System.Web.Mvc;
using MIDENIA.App.BMC.UI.Controllers;
using MIDENIA.App.BMC.UI.ViewModels.WeiXin;
using MIDENIA.Framework.Data;
using MIDENIA.MetaData.WeiXin.Model;
using Moq;
using Xunit;

namespace MIDENIA.App.BMC.UI.Tests
{
    public class CustomerCardTests : Harness
    {
        /// <summary>
        /// The form ends with an empty selfFieldNameDatas, so tests can append the custom field
        /// list built by Fields.
        /// </summary>
        private const string Card = "customerCardName=金卡&cardFrontNumer=VIP&cardStartNumber=0001&createNum=100&removeEndNumber=4&cardImgUrl=a.png&selfFieldNameDatas=";

        public CustomerCardTests()
        {
            Invoke(new LoginController(), "ProcessUserLogin", "UserName=admin&UserPwd=123456");
        }

        private string Run(string action, string values = "", string method = "POST")
        {
            return Text(Invoke(new WeiXinCustomerCardTypeController(), action, values, method));
        }

        private static string Fields(string data)
        {
            // Field data separates entries with @ and their parts (name, type, may-be-empty) with
            // &. It must be encoded, or the & would split the form pairs.
            return HttpUtility.UrlEncode(data);
        }

        [Fact]
        public void OneCardTypeIsAddedEditedWithItsFieldsGuardedAndDeleted()
        {
            Assert.IsType<ViewResult>(Invoke(new WeiXinCustomerCardTypeController(), "AddCustomerCardType", "", "GET"));
            Assert.Equal("ok", Run("AddCustomerCardType", Card + Fields("姓名&文本&False@手机&手机号码&True")));
            // With a card type already saved, the same GET that gave the form at the start now
            // answers "no".
            Assert.Equal("no", Run("AddCustomerCardType", "", "GET"));

            Assert.Equal("ok", Run("CustomerCardTypeEdit", Card.Replace("金卡", "银卡") + Fields("姓名&文本&False@生日&日期&True")));
            var view = (ViewResult)Invoke(new WeiXinCustomerCardTypeController(), "CustomerCardTypeList", "", "GET");
            Assert.Equal("银卡", ((List<CustomerCardType>)view.ViewData["customerCardTypes"]).Single().CardName);
            // The mobile form shows the fields the back office defined for the card.
            var form = (ViewResult)Invoke(new WXCustomerCardMobileController(), "CustomerInfoForm", "", "GET");
            var fields = (List<SelfFieldName>)form.ViewData["selfFieldNames"];
            // The types given as 文本 and 日期 come back as the input keys text and date, and the edit
            // replaced 手机 with 生日.
            Assert.Equal(new[] { "姓名 text False", "生日 date True" }, fields.Select(f => f.FieldName + " " + f.TextInputKey + " " + f.IsAllowNull));

            Database.Execute("UPDATE V5ESB_WeiXin_CustomerCardType SET HandOutNum = 1");
            // With HandOutNum 1, the card type can be neither edited nor deleted; set back to 0,
            // both checks pass and the delete goes through.
            Assert.Equal(new[] { "no", "no" }, new[] { Run("CheckCanEdit"), Run("CheckCanDel") });
            Database.Execute("UPDATE V5ESB_WeiXin_CustomerCardType SET HandOutNum = 0");
            Assert.Equal(new[] { "ok", "ok" }, new[] { Run("CheckCanEdit"), Run("CustomerCardTypeDel") });
            Assert.Empty(new Repository<CustomerCardType>().GetAll());
            // Deleting the card type leaves its two field rows in place.
            Assert.Equal(2, new Repository<SelfFieldName>().GetAll().Count());
        }

        [Fact]
        public void ACardTypeIsAddedWithoutFieldsAndEditedWithATrailingSeparator()
        {
            Assert.Equal("ok", Run("AddCustomerCardType", Card));
            Assert.Equal("ok", Run("CustomerCardTypeEdit", Card + Fields("姓名&文本&False@")));
            // The trailing @ yields no empty field, so only 姓名 is stored.
            Assert.Equal(new[] { "姓名" }, new Repository<SelfFieldName>().GetAll().Select(f => f.FieldName));
        }

        [Theory]
        [InlineData("card.JPG", 512000, null)]
        [InlineData("card.jpg", 512001, "图片大小不能超过500KB")]
        [InlineData("card.bmp", 100, "图片类型只能为gif,png,jpg,jpeg")]
        public void CardImageUploadKeepsImagesUpTo500KB(string fileName, int length, string refused)
        {
            var file = new Mock<HttpPostedFileBase>();
            file.SetupGet(f => f.FileName).Returns(fileName);
            file.SetupGet(f => f.ContentLength).Returns(length);
            // SaveAs writes a one-byte file, so the accepted case can be checked by the file's
            // existence.
            file.Setup(f => f.SaveAs(It.IsAny<string>())).Callback((string path) => File.WriteAllBytes(path, new byte[1]));
            var files = new Mock<HttpFileCollectionBase>();
            files.Setup(f => f[0]).Returns(file.Object);
            SetupRequest = request => request.SetupGet(r => r.Files).Returns(files.Object);
            string answer = Run("UploadImage");
            // On success the answer is the saved file name; otherwise it is the refusal text.
            // 512000 bytes (500 KB) pass and 512001 fail, the upper-case .JPG passes, and .bmp is
            // refused.
            Assert.True(refused == null ? File.Exists(Path.Combine(Path.GetTempPath(), "UploadFile/WeiXin/CustomerCard/", answer)) : answer == refused, answer);
        }

        [Fact]
        public void LifePropertyFormJoinsTheCategoryLinksWithTheirProperties()
        {
            Database.Execute("INSERT INTO V5ESB_WeiXin_WXLifeProperty (ID, Name, SortOrder, Unit) VALUES (1, '面积', 1, '平方米'), (2, '户型', 2, NULL), (3, '朝向', 3, NULL)");
            Database.Execute("INSERT INTO V5ESB_WeiXin_WXLifeCatByProperty (CategoryID, PropertyID, IsMust, IsInput) VALUES (7, 2, 1, 0), (7, 1, 0, 1), (8, 3, 0, 0)");
            var view = (ViewResult)Invoke(new WXLifeController(), "Index", "categoryID=7", "GET");
            var props = (List<WXLifeModel>)view.ViewData["wxLifePropList"];
            // Only category 7's two links come back. 户型 comes first although 面积 has the lower
            // SortOrder, and IsMust and IsInput come from the link rows.
            Assert.Equal(new[] { "户型 True False", "面积 False True" }, props.Select(p => p.Name + " " + p.IsMust + " " + p.IsInput));
            Assert.Equal("平方米", props[1].Unit);
        }
    }
}
