/*
 * Serves the system pages and saves the company contact. SystemContact puts
 * ContactService.GetContact's result into ViewData for its view. EditContact builds a Contact from
 * the posted form and passes it to ContactService.EditContact.
 */
using System;
using System.Web;
using System.Web.Mvc;
using MIDENIA.MetaData.Security.Model;
using MIDENIA.Service.Security.Services;
using MIDENIA.Framework.Web.Mvc;

namespace MIDENIA.App.BMC.UI.Controllers
{
    public class SystemController : Controller
    {
        public ActionResult Index()
        {
            return View();
        }

        public ActionResult SystemContact()
        {
            //展示联系方式
            ContactService contactService = new MIDENIA.Service.Security.Services.ContactService();
            ViewData["Contact"] = contactService.GetContact();
            return View();
        }

        //提交-联系方式-编辑
        [HttpPost]
        public ActionResult EditContact(FormCollection formCollection)
        {
            // ID is fixed at 1, so every submission targets that contact. City, district and
            // province IDs are read from fields named ...Name. Convert.ToInt32 gives 0 for a
            // missing field and throws FormatException on non-numeric text. The matching name
            // properties are left empty, and "ok" is returned without inspecting EditContact's
            // outcome.
            Contact c = new Contact();
            c.ID = 1;
            c.Address = Request.Form["Address"];
            c.CityID = Convert.ToInt32(Request.Form["CityName"]);
            c.CityName = "";
            c.Contacts = Request.Form["Contacts"];
            c.CreatedBy = "测试";
            c.DateCreated = DateTime.Now;
            c.DateModified = DateTime.Now;
            c.DistrictID = Convert.ToInt32(Request.Form["DistrictName"]);
            c.DistrictName = "";
            c.Mobile = Request.Form["Mobile"];
            c.ModifiedBy = "测试";
            c.ProvinceID = Convert.ToInt32(Request.Form["ProvinceName"]);
            c.ProvinceName = "";
            c.Tel = Request.Form["Tel"];
            c.CompanyName = Request.Form["CompanyName"];
            ContactService contactService = new MIDENIA.Service.Security.Services.ContactService();
            contactService.EditContact(c);
            return Content("ok");
        }

    }
}
