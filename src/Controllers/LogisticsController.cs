/*
 * Manages courier print templates: listing and paging them, creating custom ones, editing their
 * layout, and deleting them with their element links. A template is either a system one
 * (TemplateType "S"), whose element positions alone can be edited and which is never deleted here,
 * or a custom one, whose name, company, image and size can also change. Every action creates its
 * own service objects and reads its inputs from Request, then answers with a view, a plain status
 * string such as "ok" or "error", or JSON. Company lists offered for a new or changed template
 * leave out companies that another template already uses.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Web;
using System.Web.Mvc;
using MIDENIA.Service.Delivery.Services.Interfaces;
using MIDENIA.Service.Delivery.Services;
using MIDENIA.MetaData.Delivery.Model;
using MIDENIA.App.BMC.UI.Infrastructure;
using MIDENIA.Framework.Web.Mvc;

namespace MIDENIA.App.BMC.UI.Controllers
{
    public class LogisticsController : AuthorizedController
    {

        #region  打印模板（自定义和系统模板）编辑


        public ActionResult EditPrintTemplate()
        {
            //获取待编辑的模板ID
            int ID = Convert.ToInt32(Request["ID"]);
            //通过ID查询待编辑的模板
            ITemplateService templateServ = new TemplateService();
            Template template = templateServ.Find(x => x.ID == ID);
            //判断该模板的类型，并用isSysOrSelf作为参数传递给页面的ViewData
            string isSysOrSelf = "";
            List<LogisticsCompany> logisticsCompanys = new List<LogisticsCompany>();
            // The view is told which mode to show through isSysOrSelf; system templates get an
            // empty company list because their company cannot be changed.
            if (template.TemplateType == "S")//系统快递模板,显示“正在使用统一快递面单”
            {
                isSysOrSelf = "sysTemplate";
            }
            else//自定义快递面单
            {
                //这里没有增删改查
                LogisticsCompanyService logisticsCompanyServ = new LogisticsCompanyService();
                List<LogisticsCompany> allLogisticsCompanys = logisticsCompanyServ.Filter(x => true).ToList();//所有的快递服务商
                // Collects the companies used by every other template; the current template's own
                // company is left out of this list so it stays selectable in the dropdown.
                List<int> existExpress = templateServ.Filter(x => x.ExpressID != template.ExpressID).Select(x => x.ExpressID).ToList();
                List<LogisticsCompany> canUserLogisticsCompanys = new List<LogisticsCompany>();
                // Keeps each company not taken by another template, e.g. companies 1, 2, 3 with
                // company 2 used elsewhere leave 1 and 3.
                foreach (var company in allLogisticsCompanys)
                {
                    if (!existExpress.Contains(company.ID))
                    {
                        canUserLogisticsCompanys.Add(company);
                    }
                }

                logisticsCompanys = canUserLogisticsCompanys;
                isSysOrSelf = "selfTemplate";
            }

            ViewData["logisticsCompanys"] = logisticsCompanys;//所有快递公司
            ViewData["template"] = template;//模板信息
            // The stored Length goes to the view as width, so the POST action below reads the
            // "length" field back as width to undo the swap.
            ViewData["firstPicWidth"] = template.Length;//显示区的面单高（页面的宽高是反的）
            ViewData["firstPicHeight"] = template.Width;//显示区的面单宽
            ViewData["isSysOrSelf"] = isSysOrSelf;//模板类型
            ViewData["expressID"] = template.ExpressID;//模板所属快递公司ID
            ViewData["templateID"] = ID;//模板ID
            ViewData["templatePic"] = template.ImageUrl;//模板地址
            return View();
        }

        /// <summary>
        /// 编辑打印模板
        /// </summary>
        /// <param name="collection"></param>
        /// <returns></returns>
        [HttpPost]
        public ActionResult EditPrintTemPlate(FormCollection collection)
        {
            //判断是自定义还是系统模板
            string isSysOrSelf = Request["isSysOrSelf"];
            //快递公司ID 
            int templateID = Convert.ToInt32(Request["templateID"]);
            //模板元素服务层
            ITemplateElementService templateElementServ = new TemplateElementService();
            // Element positions arrive as comma-separated "elementID_value" pairs; the part after
            // the underscore is kept as an uncut string.
            string sendDatas = Request["sendDatas"];//"sendDatas=1_1,2_2,3_3"
            string[] pairs = sendDatas.Split(',');//["1_1","2_2","3_3"]
            Dictionary<int, string> dic = new Dictionary<int, string>();//[1,1],[2,2],[3,3]
            foreach (var pair in pairs)
            {                
                // A pair such as "3_10,20" would be split at the comma first; a pair without an
                // underscore throws IndexOutOfRangeException, and a repeated element ID makes
                // Dictionary.Add throw ArgumentException.
                dic.Add(Convert.ToInt32(pair.Split('_')[0]), pair.Split('_')[1]);
            }
            // The current user's code is passed to the service along with the changes.
            string userCode = GetCurrentUser().UserCode;
            //系统模板，就去更新元素位置--templateElementServ
            if ("sysTemplate" == isSysOrSelf)
            {               
                // For system templates only the element positions in dic are passed on; name,
                // company, image and size are not read.
                templateElementServ.EditSysTemplate(templateID, dic, userCode);
            }
            else
            {
                //自定义模板由于可能更换了快递公司，就要针对模板和元素的操作了
                string templateName = Request["templateName"];
                string expressName = Request["expressName"];
                string picUrl = Request["picUrl"];
                int expressID = Convert.ToInt32(Request["expressID"]);
                decimal width = Convert.ToDecimal(Request["length"]);//面单宽，就是图片的长
                decimal length = Convert.ToDecimal(Request["width"]);//面单长，就是图片的宽
                // Custom templates may have switched company, so the template fields and the
                // element positions are handed to the service together.
                templateElementServ.EditSelefTemplate(templateName, expressID, width, length, expressName, templateID, picUrl, dic, userCode);
            }
            // Answers "ok" whatever the service calls returned; any exception above ends the
            // request instead.
            return Content("ok");
        }

        #endregion

        #region 打印模板

        /// <summary>
        /// 上传模板
        /// </summary>
        /// <returns></returns>
        public ActionResult UploadImage()
        {
            // Takes the first uploaded file; the save folder is an app-relative path.
            HttpPostedFileBase fileBase = Request.Files[0];
            string sSavePath = "~/Images/Logistics/";

            string searchResult = "";
            // The helper writes its outcome into searchResult through the ref parameter, and that
            // text goes back to the browser as is.
            ImageOptimizer.ReduceSizePic(fileBase, sSavePath, ref searchResult, false);


            return Content(searchResult);
        }

        /// <summary>
        /// 打印模板的（设置）列表
        /// </summary>
        /// <returns></returns>
        public ActionResult SetPrintTemplate()
        {
            LogisticsCompanyService logisticsCompanyServ = new LogisticsCompanyService();
            ITemplateService templateServ = new TemplateService();
            List<LogisticsCompany> logisticsCompanys = logisticsCompanyServ.Filter(x => true).ToList();
            // This is a query, not a list, so each Contains call below runs it again against the
            // data source.
            IQueryable<int> existExpress = templateServ.Filter(x=>true).Select(x => x.ExpressID);
            List<LogisticsCompany> freeLogisticsCompanys = new List<LogisticsCompany>();
            // An empty company list leaves freeLogisticsCompanys empty, which the view receives as
            // is.
            if (logisticsCompanys.Count > 0)
            {
                foreach (var company in logisticsCompanys)
                {
                    if (!existExpress.Contains(company.ID))
                    {
                        freeLogisticsCompanys.Add(company);
                    }
                }
            }
            // Only companies with no template at all are offered when a new custom template is set
            // up.
            ViewData["logisticsCompanys"] = freeLogisticsCompanys;//所有快递公司
            return View();
        }

        [HttpPost]
        public ActionResult AddSelfTemplate()
        {
            Decimal picWidth = Convert.ToDecimal(Request["picWidth"]);
            Decimal picHeight = Convert.ToDecimal(Request["picHeight"]);
            int expressID = Convert.ToInt32(Request["expressID"]);
            string expressName = Request["expressName"];
            string templateName = Request["templateName"];
            string selfImgUrl = Request["selfImgUrl"];
            string sendDatas = Request["sendDatas"];//"sendDatas=1_1,2_2,3_3"
            string[] pairs = sendDatas.Split(',');//["1_1","2_2","3_3"]
            Dictionary<int, string> dic = new Dictionary<int, string>();//[1,1],[2,2],[3,3]
            foreach (var pair in pairs)
            {
                // Same "elementID_value" parsing as in EditPrintTemPlate, with the same exceptions
                // on duplicate IDs or pairs lacking an underscore.
                dic.Add(Convert.ToInt32(pair.Split('_')[0]), pair.Split('_')[1]);
            }
            string userCode = GetCurrentUser().UserCode;
            ITemplateElementService templateElementServ = new TemplateElementService();

            // A return value above zero is read as success; zero or less gives "error".
            int result = templateElementServ.AddSelefTemplate(templateName, expressID, picHeight, picWidth, expressName, selfImgUrl, dic, userCode);
            if (result > 0)
            {
                return Content("ok");
            }

            return Content("error");
        }
        [HttpPost]
        public ActionResult TemplateEdit()
        {

            //不用判断自定义还是系统模板，因为走到修改已经必然是自定义的
            Decimal picWidth = Convert.ToDecimal(Request["picWidth"]);//面单宽
            Decimal picHeight = Convert.ToDecimal(Request["picHeight"]);//面但高
            // The "ID" field carries a company ID, and the template is found by that company
            // rather than by its own ID.
            int expressID = Convert.ToInt32(Request["ID"]);//模板所属快递公司
            string templateName = Request["templateName"];//模板名称
            ITemplateService templateServ = new TemplateService();
            Template template = templateServ.Find(x => x.ExpressID == expressID);//图片地址和快递公司
            if (template != null)
            {
                // Width goes into Length and height into Width, the same swapped convention the
                // edit view uses.
                template.Length = picWidth;
                template.Width = picHeight;
                template.TemplateName = templateName;
                // Modify returning zero or less and a missing template both answer "error".
                if (templateServ.Modify(template) > 0)
                {
                    return Content("ok");
                }
                return Content("error");
            }
            return Content("error");
        }

        /// <summary>
        /// 当打印模板的快递公司名称下拉框选中其中一个时
        /// </summary>
        /// <returns></returns>
        public ActionResult ExpressNameChanging()
        {
            if (string.IsNullOrEmpty(Request["ID"]))
            {
                return Content("快递公司ID为空");
            }
            // Non-numeric text here throws from Convert.ToInt32.
            int ExpressID = Convert.ToInt32(Request["ID"]);
            ITemplateService templateServ = new TemplateService();
            Template template = templateServ.Find(t => t.ExpressID == ExpressID);
            // The JSON fields are picPath, width taken from Length, and height taken from Width,
            // e.g. Length 230 and Width 127 give width 230, height 127.
            var templateNew = new { picPath = template.ImageUrl, width = template.Length, height = template.Width };
            string jsonResult = LitJson.JsonMapper.ToJson(templateNew);

            return Content(jsonResult);
        }

        public ActionResult PrintTemplateList()
        {
            ITemplateService templateService = new TemplateService();
            ITemplateElementService templateElementService = new TemplateElementService();
            // Collects the template ID of every element link, with one entry per link, so repeats
            // are possible.
            List<int> templateElements = templateElementService.Filter(x => true).Select(x => x.TemplateID).ToList();
            // Counts only templates that have at least one element link; a template with no
            // elements is left out of the total.
            ViewData["totalCount"] = templateService.Filter(x => templateElements.Contains(x.ID)).Count();
            return View();
        }

        public ActionResult PrintTemplateDetail()
        {
            // The raw id string is passed through to the view unchanged.
            ViewData["templateID"] = Request["id"];
            return View();
        }

        /// <summary>
        /// 取出模板的元素连接字符
        /// </summary>
        /// <returns></returns>
        public ActionResult GetTemPalteElement()
        {
            if (string.IsNullOrEmpty(Request["templateID"]))
            {
                return Content("error");
            }

            int templateID = Convert.ToInt32(Request["templateID"]);
            ITemplateService templateService = new TemplateService();
            Template template = templateService.Find(t => t.ID == templateID);
            ITemplateElementService templateElementService = new TemplateElementService();
            // Loads every element link of the template, each with its offset and element ID.
            List<TemplateElement> templateElements = templateElementService.Filter(t => t.TemplateID == templateID).ToList();
            IElementService elementService=new ElementService();
            List<Element> elements = new List<Element>();
            Element element = new Element();
            foreach (var item in templateElements)
            {
                // One lookup per link; a link whose element no longer exists is skipped, so label
                // can be shorter than TemplateElement.
                element = elementService.Find(t => t.ID == item.ElementID);
                if(element!=null)
                {
                    elements.Add(element);
                }
                
            }
            // TemplateElement keeps every link, while label holds one name per element found,
            // repeated when two links share an element.
            var model = new
            {
                TemplateImgurl = template.ImageUrl,
                TemplateLength = template.Length,
                TemplateWidth = template.Width,
                TemplateElement = templateElements.Select(t => new
                {
                    Offsetx = t.OffSetX,
                    Offsety = t.OffSetY,
                    ElementID =t.ElementID
                }),
                label = elements.Select(e => new
                {
                    ID=e.ID,
                    ElementName=e.ElementName,
                })
                
            };

            // AllowGet is needed because MVC refuses to return JSON to GET requests by default.
            return Json(model, JsonRequestBehavior.AllowGet);
        }

        /// <summary>
        /// 删除一个模板及其相关的元素连接
        /// </summary>
        /// <returns></returns>
        public ActionResult DeletePrintTemplate()
        {
            if (string.IsNullOrEmpty(Request["id"]))
            {
                return Content("error");
            }
            List<int> idlist = new List<int>();
            int templateID = Convert.ToInt32(Request["id"]);
            ITemplateService templateService = new TemplateService();
            // Matches only a system template, so a non-null result means the ID belongs to one.
            Template template = templateService.Find(x => x.ID == templateID && x.TemplateType=="S");
            if (template != null)//有，就是说明是系统模板,就不删除
            {
                return Content("can not delete sysTemplate");
            }

            idlist.Add(templateID);
            ITemplateElementService templateElementService = new TemplateElementService();
            // Any count above zero is reported as "ok"; zero, including for an ID that matches
            // nothing, gives "error".
            if (templateElementService.RemoveTemplateElements(idlist) > 0)
            {
                return Content("ok");
            }

            return Content("error");
        }

        
        /// <summary>
        /// 比删除多个模板及其相关的元素连接
        /// </summary>
        /// <returns></returns>
        [HttpPost]
        public ActionResult DeletePrintTemplates()
        {
            if (string.IsNullOrEmpty(Request["IDs"]))
            {
                return Content("error");
            }
            string[] IDlist = Request["IDs"].Split(',');
            List<int> idlist = new List<int>();//可以删除的模板--刨除掉系统默认的模板
            ITemplateService templateService = new TemplateService();
            Template template = new Template();
            int templateID = 0;
            int canNotDelnum = 0;
            for (int i = 0; i < IDlist.Length; i++)
            {
                // int.Parse throws on an empty or non-numeric entry, e.g. "3,,5".
                templateID = int.Parse(IDlist[i]);
                template = templateService.Find(x => x.ID == templateID && x.TemplateType == "S");
                if (template == null)
                {
                    idlist.Add(templateID);
                }
                else
                {
                    canNotDelnum++;
                }
            }

            
            ITemplateElementService templateElementService = new TemplateElementService();
            // Called even when every ID was a system template and idlist is empty.
            int result = templateElementService.RemoveTemplateElements(idlist);
            // Outcome for IDs "5,7" where 7 is a system template and removal succeeds: idlist [5],
            // canNotDelnum 1, so the second branch answers "del ok but have default sysTemplate".
            if (idlist.Count > 0 && result > 0 && canNotDelnum == 0)//允许删除的>0,且都删掉了，且不存在系统默认的模板
            {
                return Content("ok");
            }
            else if (idlist.Count > 0 && result > 0 && canNotDelnum > 0)//允许删除的>0,且都删掉了，单存在系统默认的模板
            {
                return Content("del ok but have default sysTemplate");
            }
            else if(idlist.Count == 0 && canNotDelnum > 0)//什么都没删
            {
                return Content("sysTemplate can not del");
            }
            else//允许删除的>0,但是模板没删掉
            {
                // Also reached when idlist is empty and canNotDelnum is 0, which happens only if
                // IDs held no entries.
                return Content("error");
            }
        }

        /// <summary>
        /// 打印模板的列表
        /// </summary>
        /// <param name="CurrentPageIndex"></param>
        /// <returns></returns>
        public ActionResult GetPrintTemplateView(int CurrentPageIndex)
        {
            int totalcount;
            // The page size is fixed at 15 rows.
            int PageSize = 15;
            string Where = Request["Where"];
            string Groups = Request["Groups"];
            ITemplateService templateService = new TemplateService();
            PagedList < Template > result = new PagedList<Template>();
            result.CurrentPageIndex = CurrentPageIndex;
            // Where and Groups are passed to the service as raw request text; the service fills
            // totalcount through the out parameter.
            result.DataSource = templateService.GetPrintTemplateList(Where,Groups, PageSize, CurrentPageIndex,out totalcount);                        
            result.TotalRecords = totalcount;
            // PagesNumber receives the number of rows on this page.
            result.PagesNumber = result.DataSource.Count;
            return PartialView("PrintTemplateView", result);
        }
        #endregion
    }
}
