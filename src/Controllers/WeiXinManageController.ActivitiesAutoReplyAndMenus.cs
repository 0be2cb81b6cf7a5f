/*
 * Serves the WeiXin back-office pages and AJAX endpoints for marketing activities, keyword and
 * follow auto-replies, image-text materials, image uploads and custom menus. Page actions fill
 * ViewData with JSON templates or loaded models (AwardReport, ImageTextSettingsView, MenuReport).
 * The views edit these and post them back as JSON strings, which the save actions deserialize
 * through AppHelper and hand to services. Activity actions share the injected
 * _activityAwardsService field; most other actions construct their service inside the call. An
 * auto-reply rule and its MaterialPlus key/URL rows are linked by the rule ID, so the rule is
 * always written before its rows.
 */
#region using

using System;
using System.Collections.Generic;
using System.Linq;
using System.Web;
using System.Web.Mvc;
using System.Web.Routing;
using System.IO;
using MIDENIA.App.BMC.UI.Infrastructure;
using MIDENIA.App.BMC.UI.Mapping.WeiXin;
using MIDENIA.App.BMC.UI.ViewModels.WeiXin;
using MIDENIA.Framework.MetaData;
using MIDENIA.Framework.MetaData.Messaging;
using MIDENIA.Framework.Web.Mvc;
using MIDENIA.MetaData.Market.Model;
using MIDENIA.MetaData.WeiXin.Model;
using MIDENIA.MetaData.WeiXin.Report;
using MIDENIA.Portal.WeiXin.Services;
using MIDENIA.Portal.WeiXin.Services.Interfaces;
using V5ESB.Utilities;
using MIDENIA.Service.Market.Services;
using LitJson;
using Framework = MIDENIA.Framework.MetaData;
using MIDENIA.Portal.WeiXin.ViewModels;
using Newtonsoft.Json;
using ThoughtWorks.QRCode.Codec;
using System.Drawing.Drawing2D;
using System.Drawing.Imaging;

#endregion

namespace MIDENIA.App.BMC.UI.Controllers
{
    public partial class WeiXinManageController : AuthorizedController
    {
        /// <summary>
        /// Seeds the add-activity page with a skeleton AwardReport and an empty MaterialManage,
        /// both as JSON, and passes MenuCode and appCode from the request straight through to the
        /// view.
        /// </summary>
        public ActionResult AddActivityControl()
        {
            ViewData["MenuCode"] = Request["MenuCode"];
            ViewData["appCode"] = Request["appCode"];

            AwardReport AwardReport = new AwardReport();
            AwardReport.activityAwards = new ActivityAwards();
            ActivityRule ActivityRule = new ActivityRule();
            Award award = new Award();
            // Both lists are created and given one blank element each, so the serialized template
            // carries awardList and activityRule arrays of length one for the editor to bind its
            // first row to.
            AwardReport.awardList=new List<Award>();
            AwardReport.activityRule = new List<ActivityRule>();
            AwardReport.awardList.Add(award);
            AwardReport.activityRule.Add(ActivityRule);
            ViewData["awardReport"] = AwardReport.ToJson();
            MaterialManage Material = new MaterialManage();
            ViewData["materialManage"] = AppHelper.JsonSerializer(Material);
            
            return View();
        }

        //存储活动
        public ActionResult AddActivity(string awardReport, string materialManage)
        {
            // Both JSON strings are deserialized and passed on unchecked, together with the
            // current user. The service's string result is written verbatim as the response body.
            AwardReport AwardReport = AppHelper.JsonDeserialize<AwardReport>(awardReport);
            MaterialManage Material = AppHelper.JsonDeserialize<MaterialManage>(materialManage);
            return Content(_activityAwardsService.AddActivity(AwardReport, Material, GetCurrentUser()));
        }

        //更改活动
        public ActionResult UpadateActivity(string awardReport, string materialManageJosn)
        {
            // The parameter name materialManageJosn must match the posted field name, or model
            // binding leaves it null. Apart from that, this mirrors AddActivity but calls
            // UpdateActivity.
            AwardReport AwardReport = AppHelper.JsonDeserialize<AwardReport>(awardReport);
            MaterialManage Material = AppHelper.JsonDeserialize<MaterialManage>(materialManageJosn);
            return Content(_activityAwardsService.UpdateActivity(AwardReport, Material, GetCurrentUser()));
        }

        //活动管理
        public ActionResult ActivityControl()
        {
            ViewData["MenuCode"] = Request["MenuCode"];
            ViewData["appCode"] = Request["appCode"];
            return View();
        }

       
        //弹窗更改活动
        public ActionResult UpdateActivityControl(int id)
        {
            // The report is fetched twice. The first result goes into ViewData as an object; the
            // second has AwardContentName blanked and is the one serialized as awardReportJosn.
            ViewData["MenuCode"] = Request["MenuCode"];
            ViewData["awardReport"] = _activityAwardsService.GetActivityAwardsList(id);
            AwardReport awardReport = _activityAwardsService.GetActivityAwardsList(id);
            awardReport.activityAwards.AwardContentName = "";
            ViewData["awardReportJosn"] = awardReport.ToJson();
                IMaterialManageService materialManageService=new MaterialManageService();
            if (awardReport.activityAwards != null)
            {
                // Material data reaches the view only when the activity references a material ID
                // and the lookup returns a record; otherwise ViewData["materialManage"] is left
                // unset.
                if (awardReport.activityAwards.MaterialManageID!=null)
                {
                    var materialManage = materialManageService.GetMaterialManageById(awardReport.activityAwards.MaterialManageID.Value);
                    if (materialManage!=null)
                    {
                        ViewData["materialManage"] = AppHelper.JsonSerializer(materialManage);
                    }
                }
            }
            return View();
        }
            
        public String GetActivityType() {
           // Returns the service's string as the raw response body.
           return _activityAwardsService.GetActivityType();
        }

        public ActionResult PictureClassify()
        {
            return View();
        }
        public ActionResult AddOddImageText()
        {
            return View();
        }

        public ActionResult AddEvenImageText()
        {
            return View();
        }

        /// <summary>
        /// Shows one image-text material by ID. It also looks up the Opened entry with code
        /// "PLATFORM" and exposes its Path to the view as SiteUrl.
        /// </summary>
        [Skip]
        public ActionResult WeiXinParticular(int ID)
        {
            IAutoresponderSettings autoresponderSettingsService = new AutoresponderSettingsService();
            MaterialManage model = autoresponderSettingsService.GetImageText(ID);
            ViewData["ImageParticular"] = model;

            OpenedService OpenedService = new OpenedService();
            Opened Opened = OpenedService.GetOpenedByCode("PLATFORM");
            ViewData["SiteUrl"] = Opened.Path;

            return View();
        }

        /// <summary>
        /// 添加自动回复
        /// </summary>
        /// <returns></returns>
        public ActionResult ADDAutoReply() {

            // Types "1" and "3" hold at most one rule each here. If GetConditionsID returns
            // anything other than the string "false", the request is redirected to EditText for
            // that rule, keeping appCode, MenuCode and type. For example, type=1 with stored rule
            // 42 goes to EditText?...&ID=42&type=1, and Response.End stops the rest of the action.
            AutoresponderSettingsService autoresponderSettingsService = new AutoresponderSettingsService();
            //获取类型
            string type = Request["type"];
            ViewData["type"] = type;

            //查找是否有添加的关注
            bool isNull = false;
            //检验SearchImages 是否存在记录
            string existingRuleID = "";
            if (type == "1")
            {
                // Convert.ToInt32 runs only after type has matched "1" or "3", so it cannot fail
                // on this path.
                existingRuleID = autoresponderSettingsService.GetConditionsID(Convert.ToInt32(type));
                if (existingRuleID != "false")
                {
                    Response.Redirect("EditText?appCode=" + Request["appCode"] + "&MenuCode=" + Request["MenuCode"] + "&ID=" + existingRuleID+"&type="+type);
                    Response.End();
                }
                else
                {
                    isNull = true;
                }
            }
            else if (type == "3") { 
                    existingRuleID = autoresponderSettingsService.GetConditionsID(Convert.ToInt32(type));
                    if (existingRuleID != "false")
                    {
                        Response.Redirect("EditText?appCode=" + Request["appCode"] + "&MenuCode=" + Request["MenuCode"] + "&ID=" + existingRuleID+"&type="+type);
                        Response.End();
                    }
                    else
                    {
                        isNull = true;
                    }
                }
                else
                {
                    // Every other type, including a missing one, goes straight to create mode
                    // without any lookup.
                    isNull = true;
                }
            //不存在的时候新建
            if (isNull) {
                FunctionService FunctionService = new FunctionService();
                List<Function> Function = FunctionService.GetFunctionType(1);
                ViewData["FunctionType"] = AppHelper.JsonSerializer(Function);
                AutoresponderSettings autoresponderSettings = new AutoresponderSettings();
                ViewData["autoresponderSettings"] = AppHelper.JsonSerializer(autoresponderSettings);

                ViewData["Conditions1"] = autoresponderSettingsService.GetConditions(1);
                ViewData["Conditions3"] = autoresponderSettingsService.GetConditions(3);
            }
            return View();
        
        }

        /// <summary>
        /// 编辑自动回复
        /// </summary>
        /// <returns></returns>
        public ActionResult EditText() {
            AutoresponderSettingsService autoresponderSettingsService = new AutoresponderSettingsService();

            // The condition lists and function types are loaded the same way as in create mode, so
            // the edit view can render the same selectors.
            ViewData["Conditions1"] = autoresponderSettingsService.GetConditions(1);
            ViewData["Conditions3"] = autoresponderSettingsService.GetConditions(3);
            FunctionService FunctionService = new FunctionService();
            List<Function> Function = FunctionService.GetFunctionType(1);
            ViewData["FunctionType"] = AppHelper.JsonSerializer(Function);

            ViewData["type"] = Request["Type"];
            //请求当前ID
            int id = Convert.ToInt32(Request["ID"]);

            AutoresponderSettingsService AutoresponderSettings = new AutoresponderSettingsService();
            ImageTextSettingsView ImageTextSettings = new ImageTextSettingsView();
            //获得IamgeSet数据
            ImageTextSettings.autoresponderSettings = AutoresponderSettings.EditText(id);
            //通过IamgeSet数据获取MaterialManageID
            //通过MaterialManageID获取原图文列表
            IMaterialManageService MaterialManageService = new MaterialManageService();
            // The rule's MaterialManageID selects the image-text list the rule currently replies
            // with.
            List<MaterialManage> MaterialManageList = MaterialManageService.GetMaterialList(ImageTextSettings.autoresponderSettings.MaterialManageID).materialManageList;
            ImageTextSettings.imageTexts = MaterialManageList;

            //查询素材添加的加入的链接或者关键词
            MaterialPlusService MaterialPlusService = new MaterialPlusService();
            // Attached key/URL rows are trimmed and joined with commas, in the format the save
            // actions split on. For example, rows "hi " and "menu" become "hi,menu"; the trailing
            // comma is cut only when something was joined.
            List<MaterialPlus> MaterialPluss = MaterialPlusService.GetMaterialPlusByAutoresponderID(ImageTextSettings.autoresponderSettings.ID);
            string keysOrUrls="";
            foreach (MaterialPlus m in MaterialPluss)
            {
                keysOrUrls += m.KeyOrUrl.Trim() + ",";
            }
            if (keysOrUrls!="")
            {
                keysOrUrls = keysOrUrls.Substring(0, keysOrUrls.Length - 1);
            }
            ViewData["MaterialPlus"] = keysOrUrls;
            // Text is kept only for items whose MessageType is 1. Any other type, or null, has
            // Text cleared before the model reaches the view.
            for (int i = 0; i < ImageTextSettings.imageTexts.Count; i++)
            {
                if (ImageTextSettings.imageTexts[i].MessageType!=1 || ImageTextSettings.imageTexts[i].MessageType==null)
                {
                    ImageTextSettings.imageTexts[i].Text = "";
                }
            }
            ViewData["imageTextSettingsView"] = ImageTextSettings;
            ViewData["imageTextSettingsViewJson"] = ImageTextSettings.ToJson();
            
             // This empty AutoresponderSettings is a separate JSON template, independent of the
             // loaded rule above.
             AutoresponderSettings autoresponderSettings = new AutoresponderSettings();
             ViewData["autoresponderSettings"] = AppHelper.JsonSerializer(autoresponderSettings);
             return View();
        }
        /// <summary>
        /// 保存新建自动回复
        /// </summary>
        /// <param name="formCollection"></param>
        /// <returns></returns>
        [HttpPost]
        public string ADDAutoReply(FormCollection formCollection) {
            //Get AutoresponderSettings 自动回复规则
            string autoresponderSettingsJson=Request["autoresponderSettings"];
            // The rule arrives as JSON in the autoresponderSettings field. Audit user fields are
            // set to empty strings and both timestamps to the server's current time.
            MetaData.WeiXin.Model.AutoresponderSettings autoresponderSettings = AppHelper.JsonDeserialize<MetaData.WeiXin.Model.AutoresponderSettings>(autoresponderSettingsJson);

            AutoresponderSettingsService autoresponderSettingsService = new AutoresponderSettingsService();

            autoresponderSettings.CreatedBy = "";
            autoresponderSettings.ModifiedBy = "";
            autoresponderSettings.rowCreatedDate = DateTime.Now;
            autoresponderSettings.rowModifiedDate = DateTime.Now;
            // The MaterialPlus rows below take autoresponderSettings.ID after this call, so they
            // link to the new rule only if Add sets the generated ID on the object.
            autoresponderSettingsService.Add(autoresponderSettings);

            //MaterialPlus 加入素材
            string keysOrUrls = Request["MaterialPlus"];
            // An empty field adds no rows. Otherwise each comma-separated piece becomes one
            // untrimmed row, so "hi,menu" makes two rows and "a,,b" makes three, the middle one
            // empty.
            if (keysOrUrls!="")
            {
                List<MaterialPlus> MaterialPluss=new List<MaterialPlus>();
                MaterialPlusService MaterialPlusService = new MaterialPlusService();
                string[] strs = keysOrUrls.Split(',');
                foreach (string key in  strs)
	            {
                    MaterialPlus Plus = new MIDENIA.MetaData.WeiXin.Model.MaterialPlus();
                    Plus.AutoresponderID = autoresponderSettings.ID;
                    Plus.KeyOrUrl = key;
                    MaterialPluss.Add(Plus);
	            }
                MaterialPlusService.AddMaterialPluss(MaterialPluss);
            }
            return "ok";

        }
        /// <summary>
        /// 保存编辑自动回复
        /// </summary>
        /// <param name="formCollection"></param>
        /// <returns></returns>
        [HttpPost]
        public string UpdateAutoReply(FormCollection formCollection) {
            // Update works as delete-and-reinsert. The stored rule is loaded by ID, all its
            // MaterialPlus rows are removed, the rule is overwritten, and the rows are rebuilt
            // from the posted list.
            int id = Convert.ToInt32(Request["ID"]);
            //Get AutoresponderSettings 自动回复规则
            AutoresponderSettingsService autoresponderSettingsServiceEntity = new AutoresponderSettingsService();
            AutoresponderSettings autoresponderSettingsEntity = autoresponderSettingsServiceEntity.Get(id);
            //先删除数据库再添加
            MaterialPlusService MaterialPlusService = new MaterialPlusService();
                        
            // Rows are deleted before the rule is edited, so if a later step throws, the rule is
            // left with no key/URL rows.
            MaterialPlusService.DeleteMaterialPlusByAutoresponderID(autoresponderSettingsEntity.ID);

            string autoresponderSettingsJson = Request["autoresponderSettings"];
             MetaData.WeiXin.Model.AutoresponderSettings autoresponderSettings = AppHelper.JsonDeserialize<MetaData.WeiXin.Model.AutoresponderSettings>(autoresponderSettingsJson);
            autoresponderSettings.CreatedBy = "";
            autoresponderSettings.ModifiedBy = "";
            autoresponderSettings.rowCreatedDate = DateTime.Now;
            autoresponderSettings.rowModifiedDate = DateTime.Now;
            // The ID is forced to the stored rule's ID, so the update targets the requested record
            // whatever ID the posted JSON carries. rowCreatedDate is still reset to now.
            autoresponderSettings.ID = autoresponderSettingsEntity.ID;
            autoresponderSettingsServiceEntity.EditAutoresponderSettings(autoresponderSettings);

            //MaterialPlus 加入素材
            string keysOrUrls = Request["MaterialPlus"];
            // Uses the same comma splitting as ADDAutoReply, stamping each row with the stored
            // rule's ID.
            if (keysOrUrls!="")
            {
                
                List<MaterialPlus> MaterialPluss=new List<MaterialPlus>();
                string[] strs = keysOrUrls.Split(',');
                foreach (string key in  strs)
                {
                    MaterialPlus Plus=new MIDENIA.MetaData.WeiXin.Model.MaterialPlus();
                    Plus.AutoresponderID = autoresponderSettings.ID;
                    Plus.KeyOrUrl = key;
                    MaterialPluss.Add(Plus);
                }
                MaterialPlusService.AddMaterialPluss(MaterialPluss);
            }

            return "ok";
        }

        /// <summary>
        /// 插入图文
        /// </summary>
        /// <returns></returns>
        [ValidateInput(false)]
        public ActionResult AddOddImage()
        {
            // ValidateInput(false) lets HTML in the posted fields past ASP.NET request validation.
            // The ImageText is built from the form with SonID 0 and the current user as creator
            // and modifier.
            IpictureClassifyService pictureClassifyService = new PictureClassifyService();
            string Name = Request["txtName"];
            string ImageUrl = Request["HidImg"];
            string ChainedUrl = Request["txtChainedUrl"];
            string Describe = Request["HidDescribe"];
            ImageText imageText = new ImageText();
            imageText.ChainedUrl = ChainedUrl;
            imageText.ImgesUrl = ImageUrl;
            imageText.Name = Name;
            imageText.Describe = Describe;
            imageText.SonID = 0;
            imageText.ModifiedBy = GetCurrentUser().UserCode;
            imageText.CreatedBy = GetCurrentUser().UserCode;
            imageText.DateCreated = DateTime.Now;
            imageText.DateModified = DateTime.Now;

            int result = pictureClassifyService.Add(imageText);
            // Any positive count from the service is reported as "ok"; zero or a negative value
            // gives "no".
            if (result > 0)
            {
                return Content("ok");
            }
            else
            {
                return Content("no");
            }
        }
        /// <summary>
        /// 自动回复
        /// </summary>
        /// <returns></returns>
        public ActionResult AutoReply()
        {
            return View();
        }
        /// <summary>
        /// 图片大小不能超过500KB
        /// </summary>
        /// <returns></returns>
        public string UploadImage()
        {
            // Only the first posted file is read. The extension check lowercases the name, so
            // ".JPG" passes. Failures come back as plain message strings and success as the stored
            // file name, so the caller tells them apart by content.
            HttpPostedFileBase photo = Request.Files[0];
            string fileName = photo.FileName;
            int length = photo.ContentLength;
            string extension = Path.GetExtension(fileName).ToLower();
            string result = "";
            if (extension != ".png" && extension != ".gif" && extension != ".jpg" && extension != ".jpeg")
            {
                result = "图片类型只能为gif,png,jpg,jpeg";
                return result;
            }
            // 512000 bytes is 500 × 1024, the 500KB limit named in the message; a file of exactly
            // 512000 bytes is accepted.
            if (length > 512000)
            {
                result = "图片大小不能超过500KB";
                return result;
            }
            Random r = new Random();
            // The name is 14 timestamp digits plus a random 6-digit number from 100000 to 999998
            // (Next's upper bound is exclusive), followed by the extension. "hh" is the 12-hour
            // clock, so morning and evening uploads share timestamps and rely on the random part
            // to differ.
            string picName = DateTime.Now.ToString("yyyyMMddhhmmss") + r.Next(100000, 999999) + extension;
            try
            {
                string path = Server.MapPath("~/UploadFile/WeiXin/");
                // The upload folder is created on first use. Any exception while saving turns into
                // its message, which is returned in place of a file name.
                if (!Directory.Exists(path))
                {
                    Directory.CreateDirectory(Server.MapPath("~/UploadFile/WeiXin/"));
                }

                photo.SaveAs(Server.MapPath("~/UploadFile/WeiXin/") + picName);
                result = picName;
            }
            catch (Exception ex)
            {
                result = ex.Message;
                
            }
            return result;
        }
        /// <summary>
        /// 图片不限制大小
        /// </summary>
        /// <returns></returns>
        public string UploadImageNone()
        {
            // Same flow as UploadImage, including naming, folder creation and error reporting, but
            // with no size limit.
            HttpPostedFileBase photo = Request.Files[0];
            string fileName = photo.FileName;
            int length = photo.ContentLength;
            string extension = Path.GetExtension(fileName).ToLower();
            string result = "";
            if (extension != ".png" && extension != ".gif" && extension != ".jpg" && extension != ".jpeg")
            {
                result = "图片类型只能为gif,png,jpg,jpeg";
                return result;
            }
            Random r = new Random();
            string picName = DateTime.Now.ToString("yyyyMMddhhmmss") + r.Next(100000, 999999) + extension;
            try
            {
                string path = Server.MapPath("~/UploadFile/WeiXin/");
                if (!Directory.Exists(path))
                {
                    Directory.CreateDirectory(Server.MapPath("~/UploadFile/WeiXin/"));
                }

                photo.SaveAs(Server.MapPath("~/UploadFile/WeiXin/") + picName);
                result = picName;
            }
            catch (Exception ex)
            {
                result = ex.Message;
            }
            return result;
        }

        public string GetImaText()
        {
            IMaterialManageService MaterialManageService = new MaterialManageService();
            List<MaterialManage> materialManages = MaterialManageService.GetImaTextVews();
            string result = string.Empty;
            // Returns an empty string rather than "[]" when the service yields null or no items.
            if (materialManages != null && materialManages.Count() > 0)
            {
                result = AppHelper.JsonSerializer(materialManages);
            }
            return result;
        }

        /// <summary>
        /// 图片列表
        /// </summary>
        /// <returns></returns>
        public ActionResult GetPictureClassify(int PictureClassifyPageIndex)
        {
            // The page size is fixed at 15, and the raw Where request value goes straight to the
            // service. PagesNumber receives the number of rows on this page, not a page count
            // derived from totalNumber.
            int totalNumber = 0;
            int pageSize = 15;
            string Where = Request["Where"];
            IpictureClassifyService pictureClassifyService = new PictureClassifyService();
            PagedList<ImageText> ImageText = new PagedList<ImageText>();
            ImageText.CurrentPageIndex = PictureClassifyPageIndex;
            ImageText.DataSource = pictureClassifyService.GetPictureClassify(Where, PictureClassifyPageIndex, pageSize,out totalNumber);
            ImageText.TotalRecords = totalNumber;
            ImageText.PagesNumber = ImageText.DataSource.Count;
            return PartialView("PictureClassifyView", ImageText);
        }
        /// <summary>
        /// 自动回复
        /// </summary>
        /// <returns></returns>
        public ActionResult GetAutoReply(int AutoReplyIndex)
        {
            int totalNumber = 0;
            int pageSize = 15;
            string Where = Request["Where"];
            string Groups = Request["Groups"];

            IAutoresponderSettings autoresponderSettingsService = new AutoresponderSettingsService();
            PagedList<AutoresponderSettings> AutoresponderSettings = new PagedList<AutoresponderSettings>();
            AutoresponderSettings.CurrentPageIndex = AutoReplyIndex;
            // Only when Groups is supplied is ParseGroups called and the count for status "q1" put
            // into ViewData["all"]. Groups is passed to the query either way.
            if(Groups!=null)
            {
                ParseGroups(Groups);
                //当前用户按状态查询的总数
                ViewData["all"] = autoresponderSettingsService.GetAutoresponderSettingsCount(Where, "q1");
            }
            // As in GetPictureClassify, totalNumber comes back through the out parameter and
            // PagesNumber is the row count of the current page.
            AutoresponderSettings.DataSource = autoresponderSettingsService.GetAutoresponderSettings(Where,Groups, pageSize, AutoReplyIndex, out totalNumber);
            AutoresponderSettings.TotalRecords = totalNumber;
            AutoresponderSettings.PagesNumber = AutoresponderSettings.DataSource.Count;
            return PartialView("AutoReplyList", AutoresponderSettings);
        }

        /// <summary>
        /// 活动控制
        /// </summary>
        /// <param name="activityIndex"></param>
        /// <returns></returns>
        public ActionResult GetActivity(int activityIndex)
        {
            int totalNumber = 0;
            int pageSize = 15;
            string Where = Request["Where"];
            string Groups = Request["Groups"];
            IActivityAwardsService activityAwardsService = new ActivityAwardsService();
            PagedList<ActivityAwards> ActivityAwards = new PagedList<ActivityAwards>();
            ActivityAwards.CurrentPageIndex = activityIndex;
            // Mirrors GetAutoReply's Groups handling, without the status count.
            if (Groups != null)
            {
                ParseGroups(Groups);
            }
            ActivityAwards.DataSource =  activityAwardsService.GetActivityAwards(Where, Groups, pageSize, activityIndex, out totalNumber);
            ActivityAwards.TotalRecords = totalNumber;
            ActivityAwards.PagesNumber = ActivityAwards.DataSource.Count;
            return PartialView("ActivityControlView", ActivityAwards);
        }

        /// <summary>
        /// 删除活动
        /// </summary>
        /// <param name="srt"></param>
        /// <returns></returns>
        public string SetDeteleActivity(string srt){
            IActivityAwardsService activityAwardsService = new ActivityAwardsService();
            // srt is a JSON array of activity ID strings, for example ["3","7"]. The service's
            // string result is returned unchanged.
            IList<string> activityIDs = AppHelper.JsonDeserialize<List<string>>(srt);
            return activityAwardsService.SetDeteleActivity(activityIDs);
        }
        /// <summary>
        /// 停止活动
        /// </summary>
        /// <param name="srt"></param>
        /// <returns></returns>
        public string SetStopActivity(string srt)
        {
            IActivityAwardsService activityAwardsService = new ActivityAwardsService();
            // Takes the same JSON ID array format as SetDeteleActivity.
            IList<string> activityIDs = AppHelper.JsonDeserialize<List<string>>(srt);
            return activityAwardsService.SetStopActivity(activityIDs);
        }
        /// <summary>
        /// 获取规则
        /// </summary>
        /// <returns></returns>
        public string GetConditions()
        {
            IConditions conditionsService = new ConditionsService();
            // Returns the service's string as the raw response body.
            return conditionsService.GetConditions();
        }
        /// <summary>
        /// 修改自动回复状态
        /// </summary>
        /// <returns></returns>
        public string ChangeAutoReply(string autoReplyStr) {

            try
            {
                // The IDs are a JSON array of strings. Success returns Error.Empty as JSON; any
                // exception is logged and returned as an Error with code "-1" and the exception
                // message, so the client checks the code rather than the HTTP status.
                IList<string> autoReplyIDs = AppHelper.JsonDeserialize<List<string>>(autoReplyStr);
                IAutoresponderSettings autoresponderSettings = new AutoresponderSettingsService();
                autoresponderSettings.AllChangeAutoReply(autoReplyIDs);
                return Error.Empty.ToJson();
            }
            catch (Exception ex)
            {
                Logger.Error(ex.ToString());
                return new Error("-1", ex.Message).ToJson();
            }
        }
        /// <summary>
        /// 菜单添加申成
        /// </summary>
        /// <returns></returns>
        public ActionResult UpdateMenu()
        {
            FunctionService FunctionService = new FunctionService();
            List<Function> Function = FunctionService.GetFunctionType(1);
            ViewData["FunctionType"] = AppHelper.JsonSerializer(Function);

            ViewData["menuId"] = Request.QueryString["ID"];
            // The menu ID comes from the query string; a missing ID converts to 0.
            int menuId = Convert.ToInt32(Request.QueryString["ID"]);

            //获取微信要编辑的对象
            MenuReport model = new MenuReport();
            ICreateMenuService createMenuService = new CreateMenuService();
            Menu menu= createMenuService.GetMenuByID(menuId);
            model.menu = menu;

               // Materials and key/URL rows are loaded only when the menu references a material.
               // Unlike auto-replies, the key/URL rows are found by menu.Key rather than by a
               // numeric ID.
               if (menu.MaterialManageID!=null)
                {
                IMaterialManageService MaterialManageService = new MaterialManageService();
                    List<MaterialManage> MaterialManageList = MaterialManageService.GetMaterialList(menu.MaterialManageID.Value).materialManageList;
                    model.materialManage = MaterialManageList;


                    //查询素材添加的加入的链接或者关键词
                    MaterialPlusService MaterialPlusService = new MaterialPlusService();
                    List<MaterialPlus> MaterialPluss = MaterialPlusService.GetMaterialPlusByMenukey(menu.Key);
                    string keysOrUrls = "";
                    foreach (MaterialPlus m in MaterialPluss)
                {
                        // Joined into the same comma format as in EditText, without a trailing
                        // comma.
                        keysOrUrls += m.KeyOrUrl.Trim() + ",";
                   }
                    if (keysOrUrls != "")
                   {
                        keysOrUrls = keysOrUrls.Substring(0, keysOrUrls.Length - 1);
                   }
                    ViewData["MaterialPlus"] = keysOrUrls;
           }
            

            // The whole MenuReport is serialized as one JSON object for the edit view.
            ViewData["weiXinMenuModel"] = model.ToJson();

            return View();
        }
        public string GetMaterialList(string MaterialId)
        {
            int MaterialInt = 0;
            IMaterialManageService MaterialManageService = new MaterialManageService();
            // A null or empty id falls back to 0 before the lookup; a non-numeric value throws.
            // The literal "{}" is returned when the service returns null.
            if (!string.IsNullOrEmpty(MaterialId))
            {
                MaterialInt = Convert.ToInt32(MaterialId);
            }

            MaterialManageReport MaterialManageReport = MaterialManageService.GetMaterialList(MaterialInt);
            if (MaterialManageReport != null)
            {
                return AppHelper.JsonSerializer(MaterialManageReport);
            }
            else
            {
                return "{}";
            }
        }

        /// <summary>
        /// 选择图文
        /// </summary>
        /// <returns></returns>
       public string GetMaterialManageId(string MaterialId)
        {
            int MaterialInt = 0;
            IMaterialManageService MaterialManageService = new MaterialManageService();
            if (!string.IsNullOrEmpty(MaterialId))
            {
                MaterialInt = Convert.ToInt32(MaterialId);
            }

            // The service already returns a string, and serializing it again yields a quoted JSON
            // string literal rather than an object. "{}" is returned only when that string is
            // null.
            string MaterialManageReport = MaterialManageService.GetMaterialManageByIdStr(MaterialInt);
            if (MaterialManageReport != null)
            {
                return AppHelper.JsonSerializer(MaterialManageReport);
            }
            else
            {
                return "{}";
            }
        }

        public ActionResult AddMenu()
        {
            FunctionService FunctionService = new FunctionService();
            List<Function> Function = FunctionService.GetFunctionType(1);
            ViewData["FunctionType"] = AppHelper.JsonSerializer(Function);

            // Mirrors AddActivityControl: a blank menu and a one-element material list give the
            // editor one empty text/image entry to bind to.
            MenuReport model = new MenuReport();
            Menu menu = new Menu();


            //一个空的素材 用于显示文字和图片
            MaterialManage materialManage = new MaterialManage();
            model.menu = menu;
            model.materialManage = new List<MaterialManage>();
            model.materialManage.Add(materialManage);

            ViewData["weiXinMenuModel"] = model.ToJson();
            return View();
        }

        public ActionResult GetFunction()
        {
            ICreateMenuService createMenuService = new CreateMenuService();
            // Returns the service's string as the raw response body.
            return Content(createMenuService.GetFunction());
        }
        /// <summary>
        /// 微信菜单列表页
        /// </summary>
        /// <returns></returns>
        public ActionResult WeiXinMenuList()
        {
            // Only an empty Menu is sent as a JSON template; the table itself is rendered by
            // WeiXinMenuListPartial.
            Menu menu=new Menu();
            ViewData["weiXinMenuModel"] = AppHelper.JsonSerializer(menu);
            return View();
        }
        /// <summary>
        /// 微信菜单列表页
        /// </summary>
        /// <returns></returns>
        public ActionResult WeiXinMenuListPartial()
        {
            ICreateMenuService createMenuService = new CreateMenuService();

            // No paging is applied. Every menu is mapped, sorted by ID and placed on a single
            // page, with TotalRecords equal to the item count and CurrentPageIndex left at its
            // default.
            PagedList<WeiXinMenuModel> pagingList = new PagedList<WeiXinMenuModel>();

            var result = createMenuService.GetAllMenuList();

            WeiXinMenu mapper = new WeiXinMenu();
            var pagedItem = mapper.ConvertToWeiXinMenuList(result).OrderBy(x => x.ID).ToList();


            pagingList.DataSource = pagedItem;
            pagingList.TotalRecords = pagedItem.Count;

            return PartialView("WeiXinMenuTable", pagingList);
        }

        public string GetParentMenu()
        {
            ICreateMenuService createMenuService = new CreateMenuService();
            List<Menu> menus = createMenuService.GetMenuFather();
            string result = string.Empty;
            // Returns an empty string when there are no parent menus, rather than an empty JSON
            // array.
            if (menus != null && menus.Count() > 0)
            {
                result = AppHelper.JsonSerializer(menus);
            }
            return result;
        }

        public string IsChildMenuFull(int selectValue)
        {
            ICreateMenuService createMenuService = new CreateMenuService();
            // Returns "1" when the parent's child slots are full and "0" otherwise.
            bool result = createMenuService.IsChildMenuFull(selectValue);
            if (!result)
            {
                return "0";
            }
            else {
                return "1";
            }
        }
        /// <summary>
        /// ValidateInput(false) allows HTML in the posted menu JSON. The result codes are inverted
        /// from the usual: "0" means the service reported a positive count, "增加失败" covers a zero or
        /// negative count, and "数据格式有误" is returned when deserialization yields null. MaterialPlus
        /// is passed to the service as the raw comma string.
        /// </summary>
        [ValidateInput(false)]
        public string AddMenus(string weiXinMenuModelString,string MaterialPlus)
        {
            ICreateMenuService createMenuService = new CreateMenuService();
            MenuReport weiXinMenuModel = AppHelper.JsonDeserialize<MenuReport>(weiXinMenuModelString);
            if (weiXinMenuModel != null)
            {
                if (createMenuService.AddMenu(weiXinMenuModel, MaterialPlus) > 0)
                {
                    return "0";
                }
                else
                {
                    return "增加失败";
                }
            }
            else
            {
                return "数据格式有误";
            }
        }

    }
}
