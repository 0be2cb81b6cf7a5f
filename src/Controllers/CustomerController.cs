/*
 * Handles the customer grade screens: listing, adding, editing and deleting grade records through
 * GradeService, and returning HTML option lists of shops from ShopService for the grade forms'
 * drop-downs. Each action creates its own service instance and reads its inputs straight from
 * Request, so actions keep no state between calls. The write actions answer with short status
 * strings such as "ok", "no", "repeat" or "no meet" rather than views, and the calling page must
 * interpret them. A grade is unique by sale type, channel code and name, and the delete actions
 * refuse or skip grades flagged as default.
 */
#pragma warning disable 1591

namespace MIDENIA.App.BMC.UI.Controllers
{
	using System;
	using System.Collections.Generic;
	using System.Linq;
	using System.Text;
	using System.Web;
	using System.Web.Mvc;
	using System.Web.UI;
	using MIDENIA.App.BMC.UI;
	using MIDENIA.App.BMC.UI.Infrastructure;
	using MIDENIA.App.BMC.UI.ViewModels;
    using MIDENIA.MetaData.Customer.Model;
    using MIDENIA.Service.Customer.Services;
    using MIDENIA.Service.Customer.Services.Interfaces;
    using MIDENIA.Service.Market.Services;
    using MIDENIA.Framework.Web.Mvc;
    using MIDENIA.MetaData.Market.Model;
    public class CustomerController : AuthorizedController
    {
        /// <summary>
        /// 客户等级首页
        /// </summary>
        /// <returns></returns>
        public ActionResult GradeList()
        {
            var openedCode = Request["appCode"];
            ViewData["openedCode"] = openedCode;
            IGradeService gradeService = new GradeService();
            // GradeCount counts only grades with sale type 1, not every grade.
            ViewData["GradeCount"] = gradeService.Filter(g => g.SaleType == 1).Count();
			return View();
        }

        /// <summary>
        /// 客户等级添加
        /// </summary>
        /// <returns></returns>
        public ActionResult AddGrade()
        {
            IShopService shopService = new ShopService();
            // The form opens with the shops of shop type 1; ShopTypeChangeing returns option lists
            // for other types.
            ViewData["shops"] = shopService.GetShopsByShopType(1);
            return View();
        }

        [HttpPost]
	    public ActionResult AddGrade(FormCollection formCollection)
	    {
          
            // Convert.ToInt32 gives 0 for a missing shopType and throws on non-numeric text.
            var saleType=Convert.ToInt32(Request["shopType"]);
            var gradeName = Request["GradeName"];
            // An empty name, or a default grade (customerGrade "1"), takes the default grade name,
            // so the duplicate check below runs against that name.
            if (string.IsNullOrEmpty(gradeName) || Request["customerGrade"] == "1")
            {
                gradeName = "默认等级";
            }
            // The optional numeric fields stay at zero when blank; a value that is present but
            // malformed makes Convert throw a FormatException.
            decimal ConsumeAmount = 0m;
            int ConsumeTimes = 0;
            int DiscountRate = 0;
            if (!string.IsNullOrEmpty(Request["ConsumeAmount"]))
            {
                ConsumeAmount = Convert.ToDecimal(Request["ConsumeAmount"]);
            }
            if (!string.IsNullOrEmpty(Request["ConsumeTimes"]))
            {
                ConsumeTimes = Convert.ToInt32(Request["ConsumeTimes"]);
            }
            if (!string.IsNullOrEmpty(Request["DiscountRate"]))
            {
                DiscountRate = Convert.ToInt32(Request["DiscountRate"]);
            }
            // A channel code is required; without one the client gets "no meet" before any lookup
            // or write.
            if (string.IsNullOrEmpty(Request["shopTypeCode"]))
            {
                return Content("no meet");
            }
            var channelCode = Request["shopTypeCode"];
            IGradeService gradeService = new GradeService();
            // Duplicate check: if a grade named X already exists on channel C with sale type 1,
            // posting X again for C and 1 returns "repeat".
            var grade = gradeService.Find(g => g.SaleType == saleType && g.ChannelCode==channelCode && g.Name == gradeName);
            if (grade != null)
            {
                return Content("repeat");
            }
            var userName = GetCurrentUser().UserCode;
            var customerGrade = Request["customerGrade"];
            var gradeInfo = new Grade();
            // customerGrade "1" builds a default grade with zero thresholds, and "0" copies the
            // posted values; for any other value only the common fields below are set.
            if (customerGrade == "1")
            {
                gradeInfo.Name = "默认等级";
                gradeInfo.ConsumeAmount = 0m;
                gradeInfo.ConsumeTimes = 0;
                gradeInfo.IsDefault = true;
            }
            if (customerGrade == "0")
            {
                gradeInfo.Name = gradeName;
                gradeInfo.ConsumeAmount = ConsumeAmount;
                gradeInfo.ConsumeTimes = ConsumeTimes;
                gradeInfo.IsDefault = false;
            }
            gradeInfo.CreatedBy = userName;
            gradeInfo.DateCreated = DateTime.Now;
            // DiscountRate is stored for both kinds, so a default grade can still carry a
            // discount.
            gradeInfo.DiscountRate = DiscountRate;
            gradeInfo.ModifiedBy = userName;
            gradeInfo.DateModified = DateTime.Now;
            gradeInfo.ChannelCode = channelCode;
            gradeInfo.SaleType = saleType;
            gradeInfo.RoleID = 0;
            // A positive count from Add is treated as success; any other count answers "no".
            var count = gradeService.Add(gradeInfo);
            if (count > 0)
            {
                return Content("ok");
            }
            else
            {
                return Content("no");
            }
            }

        /// <summary>
        /// 客户等级修改
        /// </summary>
        /// <returns></returns>
        public ActionResult EditGrade(int id)
	    {
            IGradeService gradeService = new GradeService();
            var grade = gradeService.GetGrade(id);
            ViewData["grade"] = grade;
            return View();
	    }
        [HttpPost]
	    public ActionResult GetGradeInfo(int gradeID)
	    {
            IGradeService gradeService = new GradeService();
            var grade = gradeService.GetGrade(gradeID);
            // Returns the whole Grade entity loaded by GetGrade, serialized as JSON.
            return Json(grade,JsonRequestBehavior.AllowGet);
	    }
        [HttpPost]
        public ActionResult EditGrade(FormCollection formCollection)
        {
            // GradeID identifies the record being edited; Convert gives 0 when it is absent.
            var GradeID = Convert.ToInt32(Request["GradeID"]);
            IGradeService gradeService = new GradeService();
            var saleType = Convert.ToInt32(Request["shopType"]);
            if (string.IsNullOrEmpty(Request["shopTypeCode"]))
            {
                return Content("no meet");
            }
            var channelCode = Request["shopTypeCode"];
            var Name = Request["GradeName"];
            decimal ConsumeAmount = 0m;
            int ConsumeTimes = 0;
            int DiscountRate = 0;
            if (!string.IsNullOrEmpty(Request["ConsumeAmount"]))
            {
                ConsumeAmount = Convert.ToDecimal(Request["ConsumeAmount"]);
            }
            if (!string.IsNullOrEmpty(Request["ConsumeTimes"]))
            {
                ConsumeTimes = Convert.ToInt32(Request["ConsumeTimes"]);
            }
            if (!string.IsNullOrEmpty(Request["DiscountRate"]))
            {
                DiscountRate = Convert.ToInt32(Request["DiscountRate"]);
            }
            // The stored grade is loaded and changed in place, so fields not set below keep their
            // saved values, including CreatedBy and IsDefault.
            Grade grade = gradeService.GetGrade(GradeID);
            // Applies the same uniqueness rule as AddGrade but excludes the edited grade itself,
            // so saving a grade under its unchanged name is not reported as "edit repeat".
            var findGrade = gradeService.Find(g => g.SaleType == saleType && g.ChannelCode == channelCode && g.Name == Name && g.ID != GradeID);
            if (findGrade != null)
            {
                return Content("edit repeat");
            }
            var userName = GetCurrentUser().UserCode;
            var customerGrade = Request["customerGrade"];
            // For a default grade only the discount rate changes; its name and thresholds stay as
            // stored.
            if (customerGrade == "1")
            {
                grade.DiscountRate = DiscountRate;
            }
            if (customerGrade == "0")
            {
                grade.ConsumeAmount = ConsumeAmount;
                grade.ConsumeTimes = ConsumeTimes;
                grade.Name = Name;
                grade.DiscountRate = DiscountRate;
            }
            // Channel and sale type are overwritten for either kind of grade.
            grade.ChannelCode = channelCode;
            grade.SaleType = saleType;
            grade.DateModified = DateTime.Now;
            var count = gradeService.Modify(grade);
            if (count > 0)
            {
                return Content("ok");
            }
            else
            {
                return Content("no");
            }
        }
        /// <summary>
        /// 删除单个客户等级
        /// </summary>
        /// <returns></returns>
        
        [HttpPost]
        public ActionResult DeleteSingle()
        {
            var gradeId = Convert.ToInt32(Request["GradeID"]);
            IGradeService gradeService = new GradeService();
            var grade = gradeService.GetGrade(gradeId);
            // Default grades are refused with "is default" and never reach Remove.
            if (grade.IsDefault == true)
            {
                return Content("is default");
            }
            var count = gradeService.Remove(grade);
          
            if (count > 0)
            {
                return Content("ok");
            }
            else
            {
                return Content("no");
            }
	    }

        [HttpPost]
        public ActionResult DeleteGrades()
        {
            if (string.IsNullOrEmpty(Request["IDs"]))
            {
                return Content("error");
            }
            // IDs is a comma-separated list such as "3,7,9"; int.Parse throws on any blank or
            // non-numeric entry, for example one left by a trailing comma.
            string[] gradeIDs = Request["IDs"].Split(',');
            List<int> gradeListIDs = new List<int>();  
            IGradeService gradeService = new GradeService();
            Grade grade = new Grade();
            int defaultNum = 0;
            var gradeID=0;
            for (int i = 0; i < gradeIDs.Length; i ++)
            {
                gradeID = int.Parse(gradeIDs[i]);
                // Each id is looked up as a default grade. A match is counted in defaultNum and
                // kept out of the delete list; every other id, including one that matches no
                // record, is queued for deletion.
                grade = gradeService.Find(x => x.ID == gradeID && x.IsDefault == true);
                if (grade == null)
                {
                    gradeListIDs.Add(gradeID);
                }
                else
                {
                    defaultNum += 1;
                }
            }
          
           // DeleteGradesByIDs is called even when every id was a default grade and the list is
           // empty.
           var count= gradeService.DeleteGradesByIDs(gradeListIDs);
           // Example: for ids 3,7 where 7 is default, 3 is deleted and defaultNum is 1, which
           // answers "del ok but have default garde". Ids that are all default answer "default
           // garde can not del", and a zero delete count answers "error".
           if (gradeListIDs.Count > 0 && count > 0 && defaultNum == 0)
           {
               return Content("ok");
           }
           else if(gradeListIDs.Count > 0 && count > 0 && defaultNum > 0)
           {
               return Content("del ok but have default garde");
           }
           else if (gradeListIDs.Count == 0 && defaultNum > 0)
           {
               return Content("default garde can not del");
           }
           else
           {
               return Content("error");
           }
        }
        [HttpPost]
        public ActionResult DeleteAll()
        {
            return Content("error");
        }
        /// <summary>
        ///  重新获取客户等级视图
        /// </summary>
        /// <returns></returns>
        [HttpPost]
        public ActionResult GetGradeView()
        {
            IGradeService gradeService = new GradeService();
            PagedList<Grade> pagedResultGrades = new PagedList<Grade>();
            // All grades are loaded into the paged list's DataSource, newest modification first;
            // no page size or filter is applied here.
            pagedResultGrades.DataSource = gradeService.Filter(g => true).OrderByDescending(x => x.DateModified).ToList();
            return PartialView("GradeView", pagedResultGrades);
        }
        /// <summary>
        /// 通过销售类型返回门店信息
        /// </summary>
        /// <returns></returns>
        public ActionResult ShopTypeChangeing()
        {
            // Sale type 0 is rejected, and a missing parameter also converts to 0.
            var saleType = Convert.ToInt32(Request["saleType"]);
            if (saleType == 0)
            {
                return Content("error");
            }
            IShopService shopService = new ShopService();
            List<Opened> openeds = shopService.GetShopsByShopType(saleType);
            if (openeds != null)
            { 
                StringBuilder stringBuilder = new StringBuilder();
                foreach (var item in openeds)
                {
                    // Each shop becomes an option with its code as the value and its title as the
                    // label.
                    stringBuilder.Append("<option value=" + item.Code + ">" + item.Title + "</option>");
                }
                return Content(stringBuilder.ToString());
            }
            else
            {
                return Content("error");
            }
        }
        public ActionResult GetShopType()
        {
            // Unlike ShopTypeChangeing, sale type 0 is passed on to the shop lookup.
            var saleType = Convert.ToInt32(Request["saleType"]);
            IShopService shopService = new ShopService();
            List<Opened> openeds = shopService.GetShopsByShopType(saleType);
            if (openeds != null)
            {
                StringBuilder stringBuilder = new StringBuilder();
                foreach (var item in openeds)
                {
                    // Only shops whose code is "C001" are emitted, so other shops of this type
                    // never appear in the list.
                    if (item.Code == "C001")
                    {
                        stringBuilder.Append("<option value=" + item.Code + ">" + item.Title + "</option>");
                    }
                }
                return Content(stringBuilder.ToString());
            }
            else
            {
                return Content("error");
            }
        }
        public ActionResult GetShopTypeCode()
        {
            IShopService shopService = new ShopService();
            var shopTypeCode = Request["ChannelCode"];
            var saleType = Convert.ToInt32(Request["saleType"]);
          
            List<Opened> openeds = shopService.GetShopsByShopType(saleType);
            if (openeds != null)
            {
                StringBuilder stringBuilder = new StringBuilder();
                foreach (var item in openeds)
                {
                    // Emits only the shop matching the posted ChannelCode, marked selected, so an
                    // edit form can preselect the grade's channel; if nothing matches, the result
                    // is an empty string, the same as for a null list.
                    if (item.Code == shopTypeCode)
                    {
                        stringBuilder.Append("<option value=" + item.Code + "  selected='selected'>" + item.Title + "</option>");
                    }
                }
                return Content(stringBuilder.ToString());
            }
            else
            {
                return Content("");
            }
        }
    }
}

#pragma warning restore 1591
