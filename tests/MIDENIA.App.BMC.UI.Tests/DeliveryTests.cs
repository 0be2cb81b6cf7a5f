/*
 * Drives the dispatching and logistics controllers end to end: the constructor logs in as admin,
 * and each test posts form-encoded values to actions by name through Invoke. Each test then checks
 * the action's text reply, the model or view data of a returned view, or rows read back through
 * the delivery services and repositories. The tests cover logistics companies, sender addresses,
 * region pickers, delivery templates with their fee rows, print templates and the large-item
 * sender flag. The asserted IDs and counts assume every test starts from the same seeded data; for
 * example, the first company a test adds is expected to get ID 5.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Web.Mvc;
using MIDENIA.App.BMC.UI.Controllers;
using MIDENIA.Framework.Web.Mvc;
using MIDENIA.MetaData.Delivery.Messaging;
using MIDENIA.MetaData.Delivery.Model;
using MIDENIA.MetaData.Delivery.Report;
using MIDENIA.MetaData.Delivery.View;
using MIDENIA.Service.Delivery.Repositories;
using MIDENIA.Service.Delivery.Services;
using Xunit;

namespace MIDENIA.App.BMC.UI.Tests
{
    public class DeliveryTests : Harness
    {
        /// <summary>
        /// Sender address form values: province, city and district codes, plus hidden fields
        /// carrying their display names. Tests derive variants with string.Replace, so each
        /// replaced fragment must appear here exactly once as written. The hidden province value
        /// starts with a space, and the listing expects the stored name without it.
        /// </summary>
        private const string Address = "txtContacts=张三&selProvince=440000&selCity=440300&selArea=440305&LogisticsPhone=科技园&txtZipCode=518000"
            + "&txtZone=0755&txtTelephone=8888&txtCellphone=138&txtCompsany=ACME&hideselProvince= 广东省&hideselCity=深圳市&hideselArea=南山区";

        /// <summary>
        /// Template form with two fee rows. Row 0 is the default: a start fee of 12 for the first
        /// unit and 6 for each further unit. Row 1 applies to the area in furniture_areas_n1, with
        /// 8 and 4. The stored default row is read back with the area name for the whole country.
        /// </summary>
        private const string Transport = "AddressType=2&Supports=&InsuranceRate=&InsuranceFee=&Valuation=1&LogisticsAddress=0&HidResult=1"
            + "&StartStandard0=1&StartFee0=12&StartAddStandard0=1&StartAddFee0=6"
            + "&furniture_areas_n1=110000&furniture_areas_name_n1=北京&StartStandard1=1&StartFee1=8&StartAddStandard1=1&StartAddFee1=4";

        public DeliveryTests()
        {
            // Must run before any action, because later assertions expect CreatedBy and ModifiedBy
            // to be the logged-in admin.
            Invoke(new LoginController(), "ProcessUserLogin", "UserName=admin&UserPwd=123456");
        }

        /// <summary>
        /// Returns the action's result as text. Tests that need a view's model or ViewData call
        /// Invoke directly and cast the result instead.
        /// </summary>
        private string Dispatch(string action, string values)
        {
            return Text(Invoke(new DispatchingController(), action, values));
        }

        private string Logistics(string action, string values)
        {
            return Text(Invoke(new LogisticsController(), action, values));
        }

        [Fact]
        public void LogisticsCompaniesAreAddedListedChangedAndDeleted()
        {
            Assert.Equal("ok", Dispatch("AddLogistics", "txtLogistics=韵达&rdStatus=N&LogisticsPhone=95546&txtJaneSpell=YD"));
            // The name differs but the short code (JaneSpell) YD is already taken, so the add is
            // refused; uniqueness is checked on the code.
            Assert.Equal("repeat", Dispatch("AddLogistics", "txtLogistics=韵达二&rdStatus=N&LogisticsPhone=1&txtJaneSpell=YD"));
            var page = (PartialViewResult)Invoke(new DispatchingController(), "LogisticsList", "logisticsCompanyPageIndex=1&CurrentPageSize=2&groups=q1", "GET");
            var list = (PagedList<LogisticsCompany>)page.Model;
            // Five companies in all: the four expected beforehand plus the one just added. With
            // CurrentPageSize=2 only two rows come back, and the first row has code SF rather than
            // the new one.
            Assert.Equal(5, page.ViewData["all"]);
            Assert.Equal("5|2|SF", list.TotalRecords + "|" + list.DataSource.Count + "|" + list.DataSource[0].JaneSpell);

            var company = (LogisticsCompany)((JsonResult)Invoke(new DispatchingController(), "GetLogisticsCompany", "companyId=5")).Data;
            Assert.Equal("韵达|admin", company.Name + "|" + company.CreatedBy);
            // The edit form repeats the add fields with a Modify prefix and a hidden ID; each call
            // appends its own short code.
            string modify = "ModifyHidLogisticsCompanyID=5&ModifytxtLogistics=韵达快递&ModifyrdStatus=D&ModifyLogisticsPhone=1&ModifytxtJaneSpell=";
            // SF belongs to another company, so the change is refused. Re-posting the company's
            // own code YD succeeds, which shows the check skips the row being edited.
            Assert.Equal("JaneSpell repeat", Dispatch("SetUpdateLogistics", modify + "SF"));
            Assert.Equal("ok", Dispatch("SetUpdateLogistics", modify + "YD"));
            Assert.Equal("韵达快递|D", new LogisticsCompanyService().GetLogisticsCompany(5).Name + "|" + new LogisticsCompanyService().GetLogisticsCompany(5).Status);

            // A single delete answers with a JSON status object whose Code is "0" and whose
            // Message is empty.
            Assert.Equal("{\"Code\":\"0\",\"Message\":\"\"}", Dispatch("DeleteLogistics", "id=5"));
            // The bulk delete takes a JSON array of ID strings in srt. Afterwards only IDs 3 and 4
            // are left, so both deletes removed their rows.
            Dispatch("AllDeleteLogistics", "srt=[\"1\",\"2\"]");
            Assert.Equal(new[] { 3, 4 }, new LogisticsCompanyService().GetAll().Select(c => c.ID));
        }

        [Fact]
        public void SenderAddressesAreAddedListedChangedAndDeleted()
        {
            Assert.Equal("ok", Dispatch("AddMailAddressLogistics", Address));
            Assert.Equal("ok", Dispatch("AddMailAddressLogistics", Address.Replace("张三", "李四").Replace("txtZone=0755&txtTelephone=8888", "txtZone=&txtTelephone=")));
            var list = (PagedList<LogisticsAddress>)((PartialViewResult)Invoke(new DispatchingController(), "GetMailAddressLogistics", "logisticsAddressPageIndex=1&CurrentPageSize=15&groups=q1", "GET")).Model;
            // Tel joins zone and number with a hyphen ("0755" and "8888" give "0755-8888"). When
            // both are empty Tel is empty, with no lone hyphen.
            Assert.Equal(new[] { "广东省|0755-8888", "广东省|" }, list.DataSource.Select(a => a.ProvinceName + "|" + a.Tel));

            var address = (LogisticsAddress)((JsonResult)Invoke(new DispatchingController(), "GetMailAddRess", "mailAddRessId=1")).Data;
            Assert.Equal("张三|南山区", address.Contacts + "|" + address.DistrictName);
            // Builds the edit form by adding the Modify prefix to every key: the literal covers
            // the first key and the & replacement covers the rest, so "&txtZone=0755" becomes
            // "&ModifytxtZone=0755". The hidden district name is then blanked and the contact
            // renamed.
            string modify = "hidAddressID=1&Modify" + Address.Replace("&", "&Modify").Replace("hideselArea=南山区", "hideselArea=").Replace("张三", "王五");
            Assert.Equal("ok", Dispatch("UpdataMailAddressLogistics", modify));
            address = new LogisticsCompanyService().GetLogisticsAddress(1);
            // The district name stays as stored even though the hidden name was posted blank, and
            // ModifiedBy is taken from the session user.
            Assert.Equal("王五|南山区|admin", address.Contacts + "|" + address.DistrictName + "|" + address.ModifiedBy);

            Invoke(new DispatchingController(), "UpdateIsDefault", "ID=2");
            Invoke(new DispatchingController(), "UpdateIsDefault", "ID=1");
            // After setting 2 and then 1 as default, the listing holds exactly one default
            // address, so each call clears the flag on the other.
            Assert.Equal(new[] { true, false }, new LogisticsCompanyService().GetlogisticsAddressList("", 1, 15, out int total).Select(a => a.IsDefault));

            Dispatch("MailAddressDelete", "id=1");
            // The re-added address is expected to take ID 3. The bulk delete of 2 and 3 therefore
            // leaves no address, which the zero count confirms.
            Dispatch("AddMailAddressLogistics", Address);
            Dispatch("AllDeleteMailAddress", "srt=[\"2\",\"3\"]");
            Assert.Equal(0, new LogisticsCompanyService().GetAddressLogisticsCount("", "q1"));
        }

        [Fact]
        public void RegionPickersListTheChildrenOfARegion()
        {
            Assert.Contains("\"Name\":\"广东省\"", Dispatch("Province", ""));
            Assert.Contains("深圳市", Dispatch("GetCity", "id=440000"));
            // Area on a city code lists only that city's districts. A district of another city
            // appears only when GetCityArea is asked for that city's code.
            Assert.DoesNotContain("朝阳区", Dispatch("Area", "id=440300"));
            Assert.Contains("朝阳区", Dispatch("GetCityArea", "id=110100"));
        }

        [Fact]
        public void DeliveryTemplatesAreAddedWithTheirFeesChangedDisabledAndDeleted()
        {
            Assert.Equal("ok", Dispatch("AddTransporttion", "TextName=家具&" + Transport));
            // The name of a template expected to exist beforehand is refused with "repeat".
            Assert.Equal("repeat", Dispatch("AddTransporttion", "TextName=默认快递&" + Transport));
            var list = (PagedList<DeliveryReport>)((PartialViewResult)Invoke(new DispatchingController(), "TransportationList", "transportationPageIndex=1", "GET")).Model;
            // Each row shows the template name and its express company name, with the template
            // that existed beforehand listed first.
            Assert.Equal("默认快递|顺丰速运,家具|申通快递", string.Join(",", list.DataSource.Select(d => d.Name + "|" + d.ExpressName)));

            // The edit page for template 2 puts three things in ViewData: the template view, the
            // default fee row (StartFee as the string "12") and the list of per-area fee rows.
            var view = (ViewResult)Invoke(new DispatchingController(), "UpdateTransportation", "id=2", "GET");
            Assert.Equal("家具", ((DeliveryTemplateView)view.ViewData["deliveryTemplate"]).DeliveryTemplate.Name);
            Assert.Equal("12", ((ToDeliveryFee)view.ViewData["deliveryFee"]).StartFee);
            Assert.Equal("北京|8", string.Join(",", ((List<ToDeliveryFee>)view.ViewData["deliveryFeeList"]).Select(f => f.Area + "|" + f.StartFee)));

            // A rename to another template's name is refused on update as well as on add.
            Assert.Equal("repeat", Dispatch("UpdataTransporttion", "hidID=2&TextName=默认快递&" + Transport));
            // Here HidResult is 0 and the default start fee is 12.5. The update then replaces the
            // fee rows, leaving only the whole-country row with the new fee.
            Assert.Equal("ok", Dispatch("UpdataTransporttion", "hidID=2&TextName=大件&" + Transport.Replace("HidResult=1", "HidResult=0").Replace("StartFee0=12&", "StartFee0=12.5&")));
            Assert.Equal(new[] { "全国|12.5" }, new DeliveryFeeRepository().Filter(f => f.DeliveryTemplateID == 2).Select(f => f.Area + "|" + f.StartFee));

            // Valuation=1 on the form matches the by-weight billing text that is returned for
            // template 1.
            Assert.Equal("按重量", Dispatch("BillingMethods", "id=1"));
            Assert.Contains("申通快递", Dispatch("GetDespatchingLogistics", ""));
            Dispatch("Delect", "id=2");
            Assert.Equal("[{\"ID\":1,\"Name\":\"默认快递\"}]", Dispatch("GetTransportation", ""));
            // DeleteDispatching and the bulk delete together leave no templates and no fee rows,
            // so fee rows go with their template.
            Dispatch("DeleteDispatching", "id=2");
            Dispatch("AllDeleteTransportation", "srt=[\"1\"]");
            Assert.Empty(new DeliveryTemplateRepository().GetAll());
            Assert.Empty(new DeliveryFeeRepository().GetAll());
            // A blank fee in an area row makes the add answer "on" rather than "ok".
            Assert.Equal("on", Dispatch("AddTransporttion", "TextName=X&" + Transport.Replace("StartFee1=8", "StartFee1=")));
        }

        [Fact]
        public void AFeeRowThatCannotBeSavedLeavesNoTemplateAndKeepsTheOldFees()
        {
            // A zero area fee is refused the same way, and no template is kept: re-adding the same
            // name straight after succeeds instead of answering "repeat".
            Assert.Equal("on", Dispatch("AddTransporttion", "TextName=家具&" + Transport.Replace("StartFee1=8", "StartFee1=0")));
            Assert.Equal("ok", Dispatch("AddTransporttion", "TextName=家具&" + Transport));

            int id = new DeliveryTemplateRepository().Find(t => t.Name == "家具").ID;
            // A fractional start standard (0.5) on the default row makes the update throw. The fee
            // rows from the successful add must then read exactly as before, so nothing of the
            // failed update is kept.
            Assert.ThrowsAny<Exception>(() => Dispatch("UpdataTransporttion", "hidID=" + id + "&TextName=家具&" + Transport.Replace("StartStandard0=1&", "StartStandard0=0.5&")));
            Assert.Equal("全国|12,北京|8", string.Join(",", new DeliveryFeeRepository().Filter(f => f.DeliveryTemplateID == id).Select(f => f.Area + "|" + f.StartFee)));
        }

        [Fact]
        public void PrintTemplatesAreAddedEditedAndDeletedButSystemTemplatesAreKept()
        {
            Dispatch("AddLogistics", "txtLogistics=韵达&rdStatus=N&LogisticsPhone=1&txtJaneSpell=YD");
            var set = (ViewResult)Invoke(new LogisticsController(), "SetPrintTemplate", "", "GET");
            // Only the company just added is offered on the settings page; the four expected
            // beforehand are not listed.
            Assert.Equal(new[] { 5 }, ((List<LogisticsCompany>)set.ViewData["logisticsCompanys"]).Select(c => c.ID));
            // sendDatas holds comma-separated elementID_x:y entries. "3_30.5:40" places element 3
            // at offset 30.5, 40.
            Assert.Equal("ok", Logistics("AddSelfTemplate", "picWidth=800&picHeight=450&expressID=5&expressName=韵达&templateName=韵达面单&selfImgUrl=/a.png&sendDatas=1_10:20,3_30.5:40"));
            var page = (PagedList<Template>)((PartialViewResult)Invoke(new LogisticsController(), "GetPrintTemplateView", "CurrentPageIndex=1", "GET")).Model;
            // The new template gets ID 5, brings the total to five and, as the last row, has
            // TemplateType C.
            Assert.Equal("5|1|C", page.TotalRecords + "|" + page.CurrentPageIndex + "|" + page.DataSource.Last().TemplateType);

            var edit = (ViewResult)Invoke(new LogisticsController(), "EditPrintTemplate", "ID=5", "GET");
            Assert.Equal("selfTemplate|800|450", edit.ViewData["isSysOrSelf"] + "|" + edit.ViewData["firstPicWidth"] + "|" + edit.ViewData["firstPicHeight"]);
            Assert.Equal(new[] { 5 }, ((List<LogisticsCompany>)edit.ViewData["logisticsCompanys"]).Select(c => c.ID));
            // An edit replaces the element list and the stored size. From "2_1:2" only element 2
            // at (1, 2) remains, as the check below reads back "2:1:2".
            Assert.Equal("ok", Logistics("EditPrintTemPlate", "isSysOrSelf=selfTemplate&templateID=5&sendDatas=2_1:2&templateName=新&expressName=韵达&picUrl=/b.png&expressID=5&length=810&width=460"));
            var elements = (JsonResult)Invoke(new LogisticsController(), "GetTemPalteElement", "templateID=5", "GET");
            // Data is an anonymous object, so its ToString prints members as "Name = value"; the
            // check reads the stored length and width through that text.
            Assert.Contains("TemplateLength = 810, TemplateWidth = 460", elements.Data.ToString());
            Assert.Equal("2:1:2", string.Join(",", new TemplateElementService().Filter(e => e.TemplateID == 5).ToList().Select(e => e.ElementID + ":" + e.OffSetX + ":" + e.OffSetY)));
            Assert.Equal("ok", Logistics("TemplateEdit", "picWidth=900&picHeight=500&ID=5&templateName=三"));
            // The picture path comes from the earlier edit (/b.png), while the size comes from the
            // TemplateEdit call just before.
            Assert.Equal("{\"picPath\":\"/b.png\",\"width\":900,\"height\":500}", Logistics("ExpressNameChanging", "ID=5"));

            // Elements of system template 1 can be replaced even though the template itself cannot
            // be deleted.
            Assert.Equal("ok", Logistics("EditPrintTemPlate", "isSysOrSelf=sysTemplate&templateID=1&sendDatas=1_5:6"));
            Assert.Single(new TemplateElementService().Filter(e => e.TemplateID == 1));
            Assert.Equal("can not delete sysTemplate", Text(Invoke(new LogisticsController(), "DeletePrintTemplate", "id=1", "GET")));
            Assert.Equal("sysTemplate can not del", Logistics("DeletePrintTemplates", "IDs=1,2"));
            // A batch that mixes system template 1 with self template 5 deletes 5 and reports that
            // the system one was kept. The next two checks confirm that template 5 and its
            // elements are gone.
            Assert.Equal("del ok but have default sysTemplate", Logistics("DeletePrintTemplates", "IDs=1,5"));
            Assert.Null(new TemplateService().Find(t => t.ID == 5));
            Assert.Empty(new TemplateElementService().Filter(e => e.TemplateID == 5));
        }

        [Fact]
        public void UpdatesendOutGoodsMakesOneAddressTheLargeItemsSender()
        {
            Dispatch("AddMailAddressLogistics", Address);
            Dispatch("AddMailAddressLogistics", Address);
            Invoke(new DispatchingController(), "UpdatesendOutGoods", "id=1");
            Invoke(new DispatchingController(), "UpdatesendOutGoods", "id=2");
            // After marking 1 and then 2, the large-item flag sits on one address only, so each
            // call moves the flag.
            Assert.Equal(new[] { false, true }, new LogisticsCompanyService().GetlogisticsAddressList("", 1, 15, out int total).Select(a => a.Type));
        }
    }
}
