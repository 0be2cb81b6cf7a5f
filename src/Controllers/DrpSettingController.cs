/*
 * Back-office actions for a distribution shop's settings: shop profile and logo, payment methods,
 * outgoing mail servers, template choice and WeChat Pay keys. Most POST actions read Request.Form
 * directly, load or build a model, pass it to a service created per request and answer with the
 * plain text "ok". GET actions fill ViewData or return a single record as JSON. Several actions
 * load the opened-shop record for the code "C001"; EditShop saves its Path with a trailing slash,
 * and SelectTemplate and WxPayHelp use that Path as their base URL. Payment credentials live in
 * QueryArray as three comma-joined values, written by the add and edit actions and split again by
 * EditWxPay.
 */
using System;
using System.Web;
using System.Web.Mvc;
using MIDENIA.App.BMC.UI.Infrastructure;
using MIDENIA.Service.DRP.Services;
using MIDENIA.MetaData.DRP.Model;
using MIDENIA.MetaData.Market.Model;
using MIDENIA.Service.Market.Services;
using MIDENIA.Portal.Taobao.Services;
using System.Drawing;
using System.IO;
using System.Collections.Generic;
using System.Net.Mail;
using System.Text;


namespace MIDENIA.App.BMC.UI.Controllers
{
    /// <summary>
    /// Derives from AuthorizedController, whereas DrpPluginController and ErrorController derive
    /// from Controller directly.
    /// </summary>
    public class DrpSettingController : AuthorizedController
    {
        /// <summary>
        /// 设置首页
        /// </summary>
        /// <returns></returns>
		public ActionResult Index()
		{
			return View();
		}

		public ActionResult Details(int id)
		{
			return View();
		}

		public ActionResult Create()
		{
			return View();
		}

		/// <summary>
		/// The posted collection is not read. The action redirects to Index, and the catch
		/// re-renders the form view only if that redirect throws.
		/// </summary>
		[HttpPost]
		public ActionResult Create(FormCollection collection)
		{
			try
			{
				return RedirectToAction("Index");
			}
			catch
			{
				return View();
			}
		}

		public ActionResult Edit(int id)
		{
			return View();
		}

		/// <summary>
		/// Same redirect-to-Index pattern as the Create post; neither id nor the collection is
		/// read.
		/// </summary>
		[HttpPost]
		public ActionResult Edit(int id, FormCollection collection)
		{
			try
			{
				return RedirectToAction("Index");
			}
			catch
			{
				return View();
			}
		}

		public ActionResult Delete(int id)
		{
			return View();
		}

		/// <summary>
		/// Same redirect-to-Index pattern as the Create post; neither id nor the collection is
		/// read.
		/// </summary>
		[HttpPost]
		public ActionResult Delete(int id, FormCollection collection)
		{
			try
			{
				return RedirectToAction("Index");
			}
			catch
			{
				return View();
			}
		}

        /// <summary>
        /// 编辑分销商商店信息展示
        /// </summary>
        /// <returns></returns>
        public ActionResult TestEditDrpShop()
        {
            return View();
        }

        /// <summary>
        /// 编辑分销商商店信息展示
        /// </summary>
        /// <returns></returns>
        public ActionResult EditDrpShop()
        {
            //获取开店日志
            string appCode = "C001";
            // The opened-shop record for "C001" goes to the view together with the code itself.
            // EditShop later reads appCode from the request to reload the same record.
            OpenedService os = new OpenedService();
            Opened opened = os.GetOpenedByCode(appCode);

            this.ViewData["DrpShop"] = opened;
            this.ViewData["appCode"] = appCode;

            return View();

        }

        /// <summary>
        /// 上传图片
        /// </summary>
        /// <returns></returns>
        [HttpPost]
        public string UploadImage()
        {
            string appCode = Request["appCode"];
            // Expects at least one uploaded file and handles only the first one.
            HttpPostedFileBase f = Request.Files[0];
            //全称
            string fullFileName = f.FileName;
            //大小
            int fullsize = f.ContentLength;
            //扩展名
            string fileType = Path.GetExtension(fullFileName).ToLower();
            //错误状态信息
            string errormsg = "";

            //类型不符合
            if (fileType != ".png" && fileType != ".gif" && fileType != ".jpg" && fileType != ".jpeg")
            {
                errormsg = "图片类型只能为gif,png,jpg,jpeg";
                return errormsg;
            }

            //大小不符合规定 最大80K=81920B
            if (fullsize > (10 * 1024 * 8))
            {
                errormsg = "图片大小不能超过80KB";
                return errormsg;
            }

            //带时间的随机名称
            Random rad = new Random();
            // The name is the current time as yyyyMMddhhmmss (hh is the 12-hour hour), then a
            // six-digit random number from 100000 to 999999, then the extension. A PNG therefore
            // gets 14 digits, 6 digits and ".png".
            string fileName = DateTime.Now.ToString("yyyyMMddhhmmss") + rad.Next(100000, 999999) + fileType;

            //上传服务器
            try
            {
                //服务器保存地址
                string serverFilePath = Server.MapPath("~/Images/DRP/");

                //如果文件夹不存在的话，就创建
                if (!Directory.Exists(serverFilePath))
                {
                    Directory.CreateDirectory(Server.MapPath("~/Images/DRP/"));
                }

                //如果确实存在文件，就删除
                if (System.IO.File.Exists(Server.MapPath("~/Images/DRP/") + fileName))
                {
                    System.IO.File.Delete(Server.MapPath("~/Images/DRP/") + fileName);
                }

                //保存文件
                f.SaveAs(Server.MapPath("~/Images/DRP/") + fileName);

                // On success the caller receives the new file name, and on failure an error
                // message in the same string. Callers must tell the two apart by content.
                errormsg = fileName;

                return errormsg;
            }
            catch (Exception ex)
            {
                errormsg = ex.Message;
                return errormsg;
            }
        }

        /// <summary>
        /// 获取市区根据pid
        /// </summary>
        /// <returns></returns>
        [HttpPost]
        public string GetAreaByPID()
        {
            // The parent id is taken from the first posted form value, whatever its key. A
            // non-numeric value throws in Convert.ToInt64.
            string pid = Request.Form[0];
            AreaService AreaSer = new AreaService();

            var list = AreaSer.GetAreaList(Convert.ToInt64(pid));

            System.Text.StringBuilder sb = new System.Text.StringBuilder();
            foreach (var item in list)
            {
                // Builds the JSON array by hand. Two areas give
                // [{"id":"1","name":"A"},{"id":"2","name":"B"}] once the trailing comma is
                // trimmed, and no areas give "[]".
                sb.Append("{\"id\":\"" + item.ID + "\",\"name\":\"" + item.Name + "\"},");
            }

            return "[" + sb.ToString().TrimEnd(',') + "]";
        }


        /// <summary>
        /// 编辑商店信息
        /// </summary>
        /// <returns></returns>
        [HttpPost]
        public ActionResult EditShop(FormCollection formCollection)
        {
            string appCode = Request["appCode"];
            OpenedService os = new OpenedService();

            Opened opened = os.GetOpenedByCode(appCode);

            // The posted name is read into title but never assigned; the shop title comes from
            // ShopName below.
            string title = Request["name"];
            opened.Code = appCode;
           
            //图片logo
            opened.rowCreatedDate = opened.rowCreatedDate == DateTime.MinValue ? DateTime.Now : opened.rowCreatedDate;
            opened.rowModifiedDate = DateTime.Now;
            // A freshly uploaded file name in file_upload takes precedence; otherwise the existing
            // LogoUrl field is kept as the icon.
            if (Request.Form["file_upload"] != "" && Request.Form["file_upload"] != null)
            {
                opened.Icon = Request.Form["file_upload"]; 
               
            }
            else
            {
                opened.Icon = Request.Form["LogoUrl"];
            }
            opened.Title = Request.Form["ShopName"];
            opened.SiteTitle = Request.Form["SiteTitle"];
            // Trim throws if SiteUrl is not posted, since Request.Form returns null for a missing
            // key.
            opened.Path = Request.Form["SiteUrl"].Trim();
            // Adds a trailing slash, so "shop" becomes "shop/", because WxPayHelp appends paths
            // such as "member/" directly onto Path. An empty path is left empty.
            if (opened.Path != "" && opened.Path.Substring(opened.Path.Length - 1) != "/")
            {
                opened.Path = opened.Path + "/";
            }
            os.ModifyOpened(opened);

            return Content("ok");
        }


        /// <summary>
        /// 支付方式列表
        /// </summary>
        /// <returns></returns>
        public ActionResult PaymentList()
        {
            PaymentService  Pay = new PaymentService();
            // Only the Alipay_Wap payment is listed, so the view receives a list of zero or one
            // entries. The list below looks the same record up a second time.
            Payment pa = Pay.GetPaymentByType("Alipay_Wap");
           
            if (pa == null)
            {
                this.ViewData["PaymentList"] = new List<Payment>(); 
            }
            else
            {
                List<Payment> pList = new List<Payment>() { Pay.GetPaymentByType("Alipay_Wap") };
                this.ViewData["PaymentList"] = pList; 
            }

            return View();
        }

        /// <summary>
        /// 添加支付方式窗口
        /// </summary>
        /// <returns></returns>
        public ActionResult AddPayment()
        {
            return View();
        }

        /// <summary>
        /// 添加支付方式
        /// </summary>
        /// <returns></returns>
        [HttpPost]
        public ActionResult AddPayment(FormCollection formCollection)
        {
            PaymentService Pay = new PaymentService();

            // The posted AlipayType acts as the duplicate key. Adding the same type twice returns
            // the "already exists" message and saves nothing.
            Payment pa = Pay.GetPaymentByType(Request.Form["AlipayType"]);

            if (pa == null)
            {
                Payment m = new MIDENIA.MetaData.DRP.Model.Payment();
                m.DllName = Request.Form["AlipayType"];
                // Credentials are kept as one comma-joined string in the order Account, PID, Key.
                // A comma inside any value would shift the parts when the string is split.
                m.QueryArray = Request.Form["Account"] + "," + Request.Form["PID"] + "," + Request.Form["Key"];
                m.Author = "V5SHOP";
                //支付宝担保交易
                if (m.DllName == "Alipay_Standard")
                {
                    m.Name = "支付宝(担保交易)";
                    m.DefaultDescription = "淘宝买家最熟悉的付款方式：买家先将交易资金存入支付宝并通知卖家发货，买家确认收货后资金自动进入卖家支付宝账户，完成交易。";
                    m.Description = m.DefaultDescription;
                }
                //支付宝及时到账
                else if (m.DllName == "Alipay_Instant")
                {
                    m.Name = "支付宝(即时到帐)";
                    m.DefaultDescription = "网上交易时，买家的交易资金直接打入卖家支付宝账户，快速回笼交易资金。";
                    m.Description = m.DefaultDescription;

                }
                //支付宝手机端
                else if (m.DllName == "Alipay_Wap")
                {
                    m.Name = "支付宝(手机端)";
                    m.DefaultDescription = "手机支付";
                    m.Description = m.DefaultDescription;
                }

                // Each new payment gets the same flags: active, no charge, sort order 1000, empty
                // Src and version V1.0.0.
                m.IsAct = 1;
                m.IsCharge = false;
                m.OrderID = 1000;
                m.Src = "";
                m.Version = "V1.0.0";

                Pay.AddPayment(m);

                return Content("ok");

            }
            else
            {
                return Content("该支付方式已存在!");
            }
        }

        /// <summary>
        /// 编辑支付方式窗口
        /// </summary>
        /// <returns></returns>
        public ActionResult EditPayment(int paymentId)
        {
            PaymentService Pay = new PaymentService();

            Payment pa = Pay.GetPaymentByID(paymentId);

            // Returns the record as JSON to GET requests; AllowGet is required for MVC to allow a
            // JSON result on GET.
            return Json(pa, JsonRequestBehavior.AllowGet);
        }

        /// <summary>
        /// 编辑支付方式
        /// </summary>
        /// <returns></returns>
        [HttpPost]
        public ActionResult EditPayment(FormCollection formCollection)
        {
            PaymentService Pay = new PaymentService();
            string id = Request.Form["id"];
            // Loads the existing record by the posted id and overwrites its type and credentials.
            // Only two types are handled below, so Alipay_Wap and any other type keep their stored
            // name and description.
            Payment m = Pay.GetPaymentByID(Convert.ToInt32(id));
            m.DllName = Request.Form["DllName"];
            m.QueryArray = Request.Form["Account"] + "," + Request.Form["PID"] + "," + Request.Form["Key"];
            m.Author = "V5SHOP";
            //支付宝担保交易
            if (m.DllName == "Alipay_Standard")
            {
                m.Name = "支付宝(担保交易)";
                m.DefaultDescription = "淘宝买家最熟悉的付款方式：买家先将交易资金存入支付宝并通知卖家发货，买家确认收货后资金自动进入卖家支付宝账户，完成交易。";
                m.Description = m.DefaultDescription;
            }
            //支付宝及时到账
            else if (m.DllName == "Alipay_Instant")
            {
                m.Name = "支付宝(及时到账)";
                m.DefaultDescription = "网上交易时，买家的交易资金直接打入卖家支付宝账户，快速回笼交易资金。";
                m.Description = m.DefaultDescription;

            }

            // These defaults are reapplied on every edit, so the payment is reactivated and its
            // sort order reset to 1000.
            m.IsAct = 1;
            m.IsCharge = false;
            m.OrderID = 1000;
            m.Src = "";
            m.Version = "V1.0.0";

            Pay.ModifyPayment(m);

            return Content("ok");

        }

        /// <summary>
        /// 删除付款方式
        /// </summary>
        /// <param name="formCollection"></param>
        /// <returns></returns>
        [HttpPost]
        public ActionResult DeletePayment(FormCollection formCollection)
        {
            PaymentService Pay = new PaymentService();

            // ids is a comma-separated list, and empty entries are skipped, so "3,5," deletes
            // payments 3 and 5. A missing ids field throws at Split.
            string ids = Request.Form["ids"];
            string[] arr = ids.Split(',');
            foreach (string str in arr)
            {
                if (str != "")
                {
                    Pay.DeletePaymentByID(Convert.ToInt32(str));
                }
            }

            return Content("ok");
        }


        /// <summary>
        /// 邮件服务器设置列表
        /// </summary>
        /// <returns></returns>
        public ActionResult EmailConfigList()
        {
            EmailConfigService Email = new EmailConfigService();

            this.ViewData["EmailConfigList"] = Email.GetEmailConfig();

            return View();
        }

        /// <summary>
        /// 添加邮件服务器窗口
        /// </summary>
        /// <returns></returns>
        public ActionResult AddEmailConfig()
        {
            return View();
        }

        /// <summary>
        /// 添加邮箱
        /// </summary>
        /// <returns></returns>
        [HttpPost]
        public ActionResult AddEmailConfig(FormCollection formCollection)
        {
            EmailConfigService Email = new EmailConfigService();
            EmailConfig em = new EmailConfig();
            em.Smtp = Request.Form["Smtp"];
            em.Port = Convert.ToInt32(Request.Form["Port"]);
            em.Name = Request.Form["Name"];
            em.LoginID = Request.Form["LoginID"];
            em.LoginPass = Request.Form["LoginPass"];
            em.RevertEmail = "";
            em.IsUsed = 1;
            em.Code = "gb2312";
            em.SendType = "net";
            em.IsDel = 0;

            // EmailConfigIsUsed runs first, then the new record is added with IsUsed = 1.
            // RevertEmail starts empty and can be set later only through EditEmailConfig.
            Email.EmailConfigIsUsed();
            Email.AddEmailConfig(em);
            return Content("ok");

        }



        /// <summary>
        /// 编辑
        /// </summary>
        /// <returns></returns>
        [HttpPost]
        public ActionResult EditEmailConfig(FormCollection formCollection)
        {
            EmailConfigService Email = new EmailConfigService();
            // A new object is filled from the Edit-prefixed fields plus the posted ID. Every
            // stored field is therefore replaced by posted values rather than merged with the
            // stored ones.
            EmailConfig em = new EmailConfig();
            em.ID = Convert.ToInt32(Request.Form["ID"]);
            em.Smtp = Request.Form["EditSmtp"];
            em.Port = Convert.ToInt32(Request.Form["EditPort"]);
            em.Name = Request.Form["EditName"];
            em.LoginID = Request.Form["EditLoginID"];
            em.LoginPass = Request.Form["EditLoginPass"];
            em.RevertEmail = Request.Form["RevertEmail"];
            em.IsUsed = Convert.ToInt32(Request.Form["IsUsed"]);
            // Code, SendType and IsDel are reset to the same fixed values used when adding.
            em.Code = "gb2312";
            em.SendType = "net";
            em.IsDel = 0;

            Email.ModifyEmailConfig(em);
            return Content("ok");

        }

        /// <summary>
        /// 打开邮件设置页
        /// </summary>
        /// <returns></returns>

        public ActionResult EditEmailConfig(int emailConfigId)
        {
            EmailConfigService Email = new EmailConfigService();

            EmailConfig emailConfig = Email.GetEmailConfigByID(emailConfigId);

            // Returns one configuration as JSON by id, for GET requests.
            return Json(emailConfig, JsonRequestBehavior.AllowGet);

        }

        //TestMessage
        public string TestMessage()
        {

            // Sends a test message to txtEmail without SSL, using LoginID both as the login and as
            // the sender address. Port must be numeric, or Convert.ToInt32 throws.
            bool sent = SendMail(Request.QueryString["Smtp"], Request.QueryString["LoginID"], Request.QueryString["LoginPass"], Request.QueryString["LoginID"], Request.QueryString["txtEmail"], "测试邮件", "测试邮件发送!", Convert.ToInt32(Request.QueryString["Port"]), false);
            if (sent)
            {
                return "发送成功!";    
            }
            return "发送失败!";   
        }

        /// <summary>
        /// Returns true when SmtpClient.Send completes and false on any exception, so the cause of
        /// a failure is not passed to the caller.
        /// </summary>
        private static bool SendMail(string smtpserver, string userName, string pwd,
            string strfrom, string strto, string subj, string bodys, int SendPort, bool ssl)
        {
            try
            {
                SmtpClient sc = new SmtpClient();
                sc.DeliveryMethod = SmtpDeliveryMethod.Network;
                sc.Host = smtpserver;
                sc.Port = SendPort;
                sc.EnableSsl = ssl;
                sc.Credentials = new System.Net.NetworkCredential(userName, pwd);
                MailMessage msg = new MailMessage(strfrom, strto);
                msg.Subject = subj;
                msg.Body = bodys;
                // The body uses the server's default system code page and is sent as HTML with
                // high priority.
                msg.BodyEncoding = Encoding.Default;
                msg.IsBodyHtml = true;
                msg.Priority = MailPriority.High;
                sc.Send(msg);
                return true;
            }
            catch (Exception)
            {
                return false;
            }
        }


        /// <summary>
        /// 删除邮件服务器设置
        /// </summary>
        /// <param name="formCollection"></param>
        /// <returns></returns>
        [HttpPost]
        public ActionResult DeleteEmailConfig(FormCollection formCollection)
        {
            EmailConfigService Email = new EmailConfigService();

            // Same comma-separated id handling as DeletePayment: empty entries are skipped, and
            // each id is deleted with a separate call.
            string ids = Request.Form["ids"];
            string[] arr = ids.Split(',');
            foreach (string str in arr)
            {
                if (str != "")
                {
                    Email.DeleteEmailConfigByID(Convert.ToInt32(str));
                }
            }

            return Content("ok");
        }

        /// <summary>
        /// 选择模板
        /// </summary>
        /// <returns></returns>
        public ActionResult SelectTemplate()
        {
            TemplateService templateService = new TemplateService();
            // Templates and the site path are both looked up for the code "C001", and the path
            // reaches the view as ajaxUrl.
            ViewData["TemplatList"] = templateService.GetTemplatList("C001");
            OpenedService openedservice = new OpenedService();
            string sitepath = openedservice.GetOpenedByCode("C001").Path;
            ViewData.Add("ajaxUrl", sitepath);
            return View();
        }

        /// <summary>
        /// 编辑微信支付配置选项
        /// </summary>
        /// <returns></returns>
        public ActionResult EditWxPay()
        {
            PaymentService Pay = new PaymentService();

            Payment pa = Pay.GetPaymentByDllName("WxPay");

            if (pa == null)
            {
                this.ViewData["paySignKey"] = "";
                this.ViewData["PartnerID"] = "";
                this.ViewData["PartnerKey"] = "";
                this.ViewData["isact"] = "false";
            }
            else
            {
                // QueryArray is stored as PartnerID,PartnerKey,paySignKey, so indexes 0, 1 and 2
                // map to those keys. A value with fewer than three parts throws here.
                string[] arrKey = pa.QueryArray.Split(',');
                this.ViewData["paySignKey"] = arrKey[2];
                this.ViewData["PartnerID"] = arrKey[0];
                this.ViewData["PartnerKey"] = arrKey[1];
                // IsAct 1 is shown as "true"; any other value is shown as "false".
                this.ViewData["isact"] = pa.IsAct.ToString() == "1" ? "true" : "false";
            }
            return View();
        }

        //展示微信支付常见问题
        public ActionResult WxPayIssue()
        {
            return View();
        }
        //展示微信支付设置帮助文档
        public ActionResult WxPayHelp()
        {
            List<string> UrlList = new List<string>();
            OpenedService openedService = new OpenedService();
            Opened opened = openedService.GetOpenedByCode("C001");
            string Url = opened.Path;

            // Each URL is built by appending to the shop Path, which EditShop keeps ending in "/".
            // Service.aspx is added twice, so the list has four entries.
            UrlList.Add(Url + "member/");
            UrlList.Add(Url + "member/WxPay.aspx");
            UrlList.Add(Url + "weblogin/Service.aspx");
            UrlList.Add(Url + "weblogin/Service.aspx");
            this.ViewData["UrlList"] = UrlList;
            
            return View();
        }

        /// <summary>
        /// 编辑微信支付配置选项
        /// </summary>
        /// <returns></returns>
        [HttpPost]
        public ActionResult EditWxPay(FormCollection formCollection)
        {
            PaymentService Pay = new PaymentService();

            Payment pa = Pay.GetPaymentByDllName("WxPay");

            if (pa == null)
            {
                pa = new Payment();
                pa.Author = "V5SHOP";
                pa.DefaultDescription = "微信支付";
                pa.Description = "微信支付";
                pa.DllName = "WxPay";
                // Only an isact value of "on" activates the payment; a missing or different value
                // saves it as inactive.
                if (!string.IsNullOrEmpty(formCollection["isact"]) && formCollection["isact"] == "on")
                {
                    pa.IsAct = 1;
                }
                else
                {
                    pa.IsAct = 0;
                }
                
                pa.IsCharge = false;
                pa.Name = "微信支付";
                pa.OrderID = 1000;
                // Written in the same PartnerID, PartnerKey, paySignKey order that the GET action
                // splits by index.
                pa.QueryArray = formCollection["PartnerID"] +","+ formCollection["PartnerKey"]+"," + formCollection["paySignKey"];
                pa.Src = "";
                pa.Version = "V1.0.0";
                Pay.AddPayment(pa);
            }
            else
            {
                if (!string.IsNullOrEmpty(formCollection["isact"]) && formCollection["isact"] == "on")
                {
                    pa.IsAct = 1;
                }
                else
                {
                    pa.IsAct = 0;
                }
                // An existing record gets only its active flag and keys updated; its name,
                // description and other fields stay as stored.
                pa.QueryArray = formCollection["PartnerID"] + "," + formCollection["PartnerKey"] + "," + formCollection["paySignKey"];
                Pay.ModifyPayment(pa);
            }

            return Content("ok");

        }



    }
}
