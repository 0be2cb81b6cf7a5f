/*
 * Serves the back-office pages and AJAX calls for logistics companies, mailing addresses and
 * delivery templates with their per-area fee rows. List actions read paging and filter values from
 * the request, ask a service for one page and wrap it in a PagedList for a partial view, while
 * lookup actions return a service's string or entity as JSON. Write actions copy posted form
 * fields onto an entity, stamp the current user and time, persist through a service or repository,
 * and answer with short plain-text codes such as ok, no, repeat or on. Adding or editing a
 * delivery template saves the template first, then builds one fee row per numbered group of form
 * fields. The delete and disable actions catch any exception, log it and return an Error
 * serialized to JSON with code -1.
 */
using System;
using System.Collections.Generic;
using System.Web;
using System.Web.Mvc;
using LitJson;
using MIDENIA.App.BMC.UI.Infrastructure;
using MIDENIA.Framework.Web.Mvc;
using MIDENIA.MetaData.Base.Enums;
using MIDENIA.MetaData.Delivery.Messaging;
using MIDENIA.MetaData.Delivery.Model;
using MIDENIA.MetaData.Delivery.Report;
using MIDENIA.Service.Delivery.Repositories;
using MIDENIA.Service.Delivery.Services;
using MIDENIA.Service.Delivery.Services.Interfaces;
using V5ESB.Utilities;
using MIDENIA.Framework.MetaData.Messaging;

namespace MIDENIA.App.BMC.UI.Controllers
{
    /// <summary>
    /// 配送方式
    /// </summary>
    public class DispatchingController : AuthorizedController
    {
        /// <summary>
        /// 当前页显示条数
        /// </summary>
        private const int CurrentPageSize = 15;

        /// <summary>
        /// Created along with the controller, so each instance has its own service objects; several
        /// actions below ignore these fields and construct a new service per call.
        /// </summary>
        private readonly ILogisticsCompanyService _logisticsService = new LogisticsCompanyService();

        private readonly IDeliveryService _deliveryService = new DeliveryService();

        private readonly DispatcingService _dispatcingService = new DispatcingService();

        /// <summary>
        /// 物流配置
        /// </summary>
        /// <returns></returns>
        public ActionResult LogisticsCompanyList()
        {
            return View();
        }

        /// <summary>
        /// 物流配置列表
        /// </summary>
        /// <param name="logisticsCompanyPageIndex"></param>
        /// <returns></returns>
        public ActionResult LogisticsList(int logisticsCompanyPageIndex)
        {
            int logisticsTotalRecords;
            // Page size comes from the request rather than the CurrentPageSize constant; a missing
            // value becomes 0, because Convert.ToInt32 treats a null string as zero.
            int currentPageSize = Convert.ToInt32(Request["CurrentPageSize"]);
            string groups = Request["groups"];
            string where = Request["Where"];
            var list = new PagedList<LogisticsCompany>();
            list.CurrentPageIndex = logisticsCompanyPageIndex;
            // The total count for ViewData["all"] is fetched only when the client sends groups,
            // and ParseGroups runs first with the raw value.
            if (groups != null)
            {
                ParseGroups(groups);
                ViewData["all"] = _logisticsService.GetLogisticsCount(where, "q1");
            }
            
            // Fills logisticsTotalRecords through the out parameter, which becomes TotalRecords so
            // the view can build its pager.
            list.DataSource = _logisticsService.GetLogisticsCompany(where, logisticsCompanyPageIndex, currentPageSize, out logisticsTotalRecords);
            list.TotalRecords = logisticsTotalRecords;
            // PagesNumber holds the number of rows returned for this page; e.g. with 37 records at
            // size 15, the last page gives 7.
            list.PagesNumber = list.DataSource.Count;
            return PartialView("LogisticsView",list);
        }

        
        
        /// <summary>
        /// 物流方式
        /// </summary>
        /// <returns></returns>
        public ActionResult TransportationList(int transportationPageIndex)
        {
            int logisticsTotalRecords;
            string where = Request["Where"];
            var list = new PagedList<DeliveryReport>();
            list.CurrentPageIndex = transportationPageIndex;
            // Uses the fixed size of 15 and an empty second argument; unlike the other lists, it
            // ignores CurrentPageSize and groups from the request.
            list.DataSource = _deliveryService.GetDeliveryList(where, "", CurrentPageSize, transportationPageIndex, out logisticsTotalRecords);
            list.TotalRecords = logisticsTotalRecords;
            list.PagesNumber = list.DataSource.Count; 
            return PartialView("TransportationView", list);
        }

       /// <summary>
        /// 添加物流公司
        /// </summary>
        /// <returns></returns>
        public ActionResult AddLogisticsCompany()
        {
            return View();
        }

        /// <summary>
        /// 获取物流公司
        /// </summary>
        /// <returns></returns>
        public ActionResult GetLogisticsCompany(int companyId)
        {
            var company = _logisticsService.GetLogisticsCompany(companyId);
            // With DenyGet, MVC refuses to send this JSON in answer to a GET request, so callers
            // must POST.
            return Json(company, JsonRequestBehavior.DenyGet);
        }

        /// <summary>
        /// 快递邮寄地址
        /// </summary>
        /// <returns></returns>
        public ActionResult LogisticsMailAddress()
        {
            // The view reads the area list from ViewData["Province"] to fill its first drop-down.
            ViewData["Province"] = _logisticsService.GetAreaList();
            return View();
        }

        /// <summary>
        /// 添加邮寄地址
        /// </summary>
        /// <returns></returns>
        public ActionResult AddMailAddress()
        {
            return View();
        }

        /// <summary>
        /// 添加物流方式
        /// </summary>
        /// <returns></returns>
        public ActionResult AddTransportation()
        {
            return View();
        }
        
        /// <summary>
        /// 获取邮寄地址
        /// </summary>
        /// <param name="mailAddRessId"></param>
        /// <returns></returns>
        public ActionResult GetMailAddRess(int mailAddRessId)
        {
            var address=_logisticsService.GetLogisticsAddress(mailAddRessId);
            // Returns the address entity as JSON under the same POST-only rule as
            // GetLogisticsCompany.
            return Json(address, JsonRequestBehavior.DenyGet);
        }

        /// <summary>
        ///物流方式
        /// </summary>
        /// <returns></returns>
        public ActionResult Transportation()
        {
            return View();
        }

        /// <summary>
        /// 修改运送方式
        /// </summary>
        /// <param name="id"></param>
        /// <returns></returns>
        public ActionResult UpdateTransportation(int id)
        {
            // Loads the template and both forms of its fee data, all keyed by the same template
            // id; the fee data comes through this controller's GetDeliveryFee(int) and
            // GetDeliveryFeeModel.
            ViewData["deliveryTemplate"] = _deliveryService.GetDeliveryTemplate(id);
            ViewData["deliveryFeeList"]=GetDeliveryFee(id);
            ViewData["deliveryFee"] = GetDeliveryFeeModel(id);
            return View();
        }
        /// <summary>
        /// 获取
        /// </summary>
        /// <returns></returns>
        public string GetTransportation()
        {
            // The service is called once for the debug log and again for the returned value.
            Logger.Debug(_dispatcingService.GetTransportation());
            return _dispatcingService.GetTransportation();
        }

        /// <summary>
        /// 添加物流公司
        /// </summary>
        /// <param name="formCollection"></param>
        /// <returns></returns>
        [HttpPost]
        public ActionResult AddLogistics(FormCollection formCollection)
        {
            LogisticsCompany logisticsCompany = new LogisticsCompany();
            string logisticsCompanyName = Request["txtLogistics"];
            string logisticsState = Request["rdStatus"];
            string logisticsPhone = Request["LogisticsPhone"];
            string janteSpell= Request["txtJaneSpell"];
            // A true result from IsNullJaneSpells stops the action with repeat before any field is
            // set or anything is saved.
            if (_logisticsService.IsNullJaneSpells(janteSpell))
            {
                return Content("repeat");
            }
            logisticsCompany.Status = logisticsState;
            logisticsCompany.JaneSpell = janteSpell;
            logisticsCompany.Name = logisticsCompanyName;
            logisticsCompany.Tel = logisticsPhone;
            // Logo, ModifiedBy and Type start empty; only the creator and both timestamps are
            // stamped here.
            logisticsCompany.Logo = string.Empty;
            logisticsCompany.ModifiedBy = string.Empty;
            logisticsCompany.CreatedBy = GetCurrentUser().UserCode;
            logisticsCompany.Type = string.Empty;
            logisticsCompany.DateCreated = DateTime.Now;
            logisticsCompany.DateModified = DateTime.Now;
            // The return value of Add decides the reply: any positive number gives ok, and zero or
            // less gives no.
            int i=_logisticsService.Add(logisticsCompany);
            if (i>0)
            {
                return Content("ok");
            }
            else
            {
                return Content("no");
            }
        }

        /// <summary>
        /// 删除物流公司
        /// </summary>
        /// <param name="id"></param>
        /// <returns></returns>
        public string DeleteLogistics(int id)
        {
            
            try
            {
                _logisticsService.DeleteLogistics(id);
                // Success is signalled by the serialized Error.Empty; a thrown exception is logged
                // in full, and only its message goes back, with code -1.
                return Error.Empty.ToJson();
            }
            catch (Exception ex)
            {
                Logger.Error(ex.ToString());
                return new Error("-1", ex.Message).ToJson();
            }
        }
        
        /// <summary>
        /// 批量删除物流公司
        /// </summary>
        /// <param name="srt"></param>
        /// <returns></returns>
        public string AllDeleteLogistics(string srt)
        {
            
            try
            {
                // srt is expected to be a JSON array of id strings; a malformed value throws
                // inside the try and comes back as the -1 error.
                var ids = AppHelper.JsonDeserialize<List<string>>(srt);
                _logisticsService.AllDeleteLogistics(ids);
                return Error.Empty.ToJson();
            }
            catch (Exception ex)
            {
                Logger.Error(ex.ToString());
                return new Error("-1", ex.Message).ToJson();
            }
        }
      
        /// <summary>
        /// 修改物流公司
        /// </summary>
        /// <returns></returns>
        [HttpPost]
        public ActionResult SetUpdateLogistics()
        {
            // A missing or empty id field converts to 0; the value is turned back into a string
            // and parsed again for both the lookup and the duplicate check.
            string hidLogisticsCompanyID = Convert.ToInt32(Request["ModifyHidLogisticsCompanyID"]).ToString();
            LogisticsCompany logisticsCompany = _logisticsService.GetLogisticsCompany(Convert.ToInt32(hidLogisticsCompanyID));
            string modifyLogisticsCompanyName = Request["ModifytxtLogistics"];
            string modifyLogisticsState = Request["ModifyrdStatus"];
            string modifyLogisticsPhone = Request["ModifyLogisticsPhone"];
            string modifyJaneSpell = Request["ModifytxtJaneSpell"];
            // Posted fields are copied onto the loaded entity before the duplicate check, but
            // Modify is reached only when that check passes.
            logisticsCompany.Name = modifyLogisticsCompanyName;
            logisticsCompany.JaneSpell = modifyJaneSpell;
            logisticsCompany.ModifiedBy = GetCurrentUser().UserCode;
            logisticsCompany.DateModified = DateTime.Now;
            logisticsCompany.Status = modifyLogisticsState;
            logisticsCompany.Tel = modifyLogisticsPhone;
            // Passes the company id along with the spelling; a true result returns JaneSpell
            // repeat, which differs from the plain repeat text used by AddLogistics.
            if (_logisticsService.IsNullJaneSpells(modifyJaneSpell,Convert.ToInt32(hidLogisticsCompanyID)))
            {
                return Content("JaneSpell repeat");
            }
            int i = _logisticsService.Modify(logisticsCompany);
             
            if (i>0)
            {
                return Content("ok");
            }
            else
            {
                return Content("no");
            }

        }


        /// <summary>
        /// 获取第一级行政区(省市级)
        /// </summary>
        /// <param name="id"></param>
        public string GetProvinceOrCity(int id)
        {
            try
            {
              // Returns the service's string as is; only a thrown exception is turned into the -1
              // error JSON.
              return _logisticsService.GetProvinceOrCity(id);
            }
            catch (Exception ex)
            {
                Logger.Error(ex.ToString());
                return new Error("-1", ex.Message).ToJson();
            }
        }

        /// <summary>
        /// 获取二级行政区(省市级)--(市县级)
        /// </summary>
        /// <param name="id"></param>
        /// <returns></returns>
        public string GetCityArea(int id)
        {
            try
            {
                return _logisticsService.GetCityArea(id);
            }
            catch (Exception ex)
            {
                Logger.Error(ex.ToString());
                return new Error("-1", ex.Message).ToJson();
            }
        }

        /// <summary>
        /// Builds a new address that is not the default; the province, city and district ids come
        /// from the selects, while their display names come from separate hidden fields.
        /// </summary>
        [HttpPost]
        public ActionResult AddMailAddressLogistics()
        {
            LogisticsAddress logisticsAddress = new LogisticsAddress();
            string contactsName = Request["txtContacts"];
            // Missing select values convert to 0 rather than throwing.
            int provinceId = Convert.ToInt32(Request["selProvince"]);
            int cityId = Convert.ToInt32(Request["selCity"]);
            int districtcId = Convert.ToInt32(Request["selArea"]);
            // The street address is read from the field named LogisticsPhone.
            string mailingAddress = Request["LogisticsPhone"];
            string zipcode = Request["txtZipCode"];
            // Joins area code and number with a dash, e.g. 010 and 1234567 give 010-1234567; when
            // both are empty or missing, the result is a lone dash, which is cleared below.
            string phoneNumber = Request["txtZone"] + "-" + Request["txtTelephone"];
            string telephone = Request["txtCellphone"];
            string compsany = Request["txtCompsany"];
            string provinceName = Request["hideselProvince"];
            string cityName = Request["hideselCity"];
            string districtName = Request["hideselArea"];
            

            logisticsAddress.Address = mailingAddress;
            logisticsAddress.CityID = cityId;
            logisticsAddress.CityName = cityName;
            logisticsAddress.CompanyName = compsany;
            logisticsAddress.Contacts = contactsName;
            logisticsAddress.CreatedBy = GetCurrentUser().UserCode;
            logisticsAddress.DateCreated = DateTime.Now;
            logisticsAddress.DateModified =DateTime.Now;
            logisticsAddress.DistrictID = districtcId;
            logisticsAddress.DistrictName = districtName;
            logisticsAddress.Mobile = telephone;
            logisticsAddress.ModifiedBy = string.Empty;
            logisticsAddress.ProvinceID = provinceId;
            // Leading whitespace is stripped from the province name only.
            logisticsAddress.ProvinceName = provinceName.TrimStart();
            logisticsAddress.Remark = string.Empty;
            if (phoneNumber == "-")
            {
                phoneNumber = "";
            }
            logisticsAddress.Tel = phoneNumber;
            logisticsAddress.Type = false;
            logisticsAddress.Zip = zipcode;
            logisticsAddress.IsDefault = false;
            // Replies no only when all three area names are empty; if any one of them is present,
            // the save goes ahead.
            if (string.IsNullOrEmpty(logisticsAddress.CityName) && string.IsNullOrEmpty(logisticsAddress.ProvinceName) && string.IsNullOrEmpty(logisticsAddress.DistrictName))
            {
                return Content("no");
            }
            int i=  _logisticsService.AddAddress(logisticsAddress);
            if (i > 0)
            {
                return Content("ok");
            }
            else
            {
                return Content("no");
            }
        }

        /// <summary>
        /// 修改快递邮寄地址
        /// </summary>
        /// <returns></returns>
        [HttpPost]
        public ActionResult UpdataMailAddressLogistics()
        {
            // Loads the stored address first, so fields not posted here keep their saved values:
            // Type, IsDefault, Remark, CreatedBy and DateCreated.
            int addressId = Convert.ToInt32(Request["hidAddressID"]);
            LogisticsAddress logisticsAddress = _logisticsService.GetLogisticsAddress(addressId);

            string modifyContactsName = Request["ModifytxtContacts"];
            int modifyProvinceId = Convert.ToInt32(Request["ModifyselProvince"]);
            int modifyCityId = Convert.ToInt32(Request["ModifyselCity"]);
            int modifyDistrictcId = Convert.ToInt32(Request["ModifyselArea"]);
            string modifyMailingAddress = Request["ModifyLogisticsPhone"];
            string modifyZipcode = Request["ModifytxtZipCode"];
            string modifyphoneNumber = Request["ModifytxtZone"] + "-" + Request["ModifytxtTelephone"];
            string modifyTelephone = Request["ModifytxtCellphone"];
            string modifyCompsany = Request["ModifytxtCompsany"];
            // If ModifyhideselProvince posts as an empty string, the saved province name is kept;
            // any other value, including whitespace, replaces it. The city and district lines
            // below follow the same rule.
            string modifyProvinceName = Request["ModifyhideselProvince"] == "" ? logisticsAddress.ProvinceName : Request["ModifyhideselProvince"];
            string modifyCityName = Request["ModifyhideselCity"] == "" ? logisticsAddress.CityName : Request["ModifyhideselCity"];
            string modifyDistrictName = Request["ModifyhideselArea"] == "" ? logisticsAddress.DistrictName : Request["ModifyhideselArea"];


            logisticsAddress.Address = modifyMailingAddress;
            logisticsAddress.CityID = modifyCityId;
            logisticsAddress.CityName = modifyCityName;
            logisticsAddress.CompanyName = modifyCompsany;
            logisticsAddress.Contacts = modifyContactsName;
            logisticsAddress.DateModified = DateTime.Now;
            logisticsAddress.DistrictID = modifyDistrictcId;
            logisticsAddress.DistrictName = modifyDistrictName;
            logisticsAddress.Mobile = modifyTelephone;
            logisticsAddress.ModifiedBy = GetCurrentUser().UserCode;
            logisticsAddress.ProvinceID = modifyProvinceId;
            logisticsAddress.ProvinceName = modifyProvinceName.TrimStart();
            if (modifyphoneNumber == "-")
            {
                modifyphoneNumber = "";
            }
            logisticsAddress.Tel = modifyphoneNumber;
            
            logisticsAddress.Zip =modifyZipcode;
            
            // As with the other saves, a positive count from ModifyAddress is reported as ok and
            // anything else as no.
            int i  = _logisticsService.ModifyAddress(logisticsAddress);

            if (i>0)
            {
                return Content("ok");
            }
            else
            {
                return Content("no");
            }
            
        }

        /// <summary>
        /// 获取邮寄地址
        /// </summary>
        /// <returns></returns>
        public ActionResult GetMailAddressLogistics(int logisticsAddressPageIndex)
        {
            
            int addressTotalRecords;
            // Same paging pattern as LogisticsList, but over addresses and with a locally created
            // service instead of the field.
            int currentPageSize = Convert.ToInt32(Request["CurrentPageSize"]);
            string groups = Request["groups"];
            string where = Request["Where"];
            ILogisticsCompanyService mailAddress = new LogisticsCompanyService();
            var list = new PagedList<LogisticsAddress>();
            list.CurrentPageIndex = logisticsAddressPageIndex;
            if (groups != null)
            {
                ParseGroups(groups);
                ViewData["all"] = mailAddress.GetAddressLogisticsCount(where, "q1");
            }

            list.DataSource = mailAddress.GetlogisticsAddressList(where, logisticsAddressPageIndex, currentPageSize, out addressTotalRecords);
            list.TotalRecords = addressTotalRecords;
            list.PagesNumber = list.DataSource.Count;
            return PartialView("LogisticsMailAddRessView",list);
        }

        /// <summary>
        /// 批量删除邮寄地址
        /// </summary>
        /// <param name="srt"></param>
        /// <returns></returns>
        public string AllDeleteMailAddress(string srt)
        {
           
            try
            {
                // Unlike AllDeleteLogistics, the service's own string result is returned instead
                // of Error.Empty.
                var ids = AppHelper.JsonDeserialize<List<string>>(srt);
                LogisticsCompanyService companyService= new LogisticsCompanyService();
                return companyService.AllDeleteMailAddress(ids);
            }
            catch (Exception ex)
            {
                Logger.Error(ex.ToString());
                return new Error("-1", ex.Message).ToJson();
            }
        }

        /// <summary>
        /// 删除邮寄地址
        /// </summary>
        /// <param name="id"></param>
        /// <returns></returns>
        public string MailAddressDelete(int id)
        {
           
            try
            {
                LogisticsCompanyService companyService = new LogisticsCompanyService();
                // Returns the service's string directly; only exceptions are mapped to the -1
                // error JSON.
                return companyService.MailAddressDelete(id);
            }
            catch (Exception ex)
            {
                Logger.Error(ex.ToString());
                return new Error("-1", ex.Message).ToJson();
            }
        }
      
        /// <summary>
        /// 获取省份
        /// </summary>
        /// <returns></returns>
        public string Province()
        {
            // Returns the service's string unchanged, with no exception handling, so errors
            // propagate out of the action; GetCity and Area below follow the same shape.
            LogisticsCompanyService companyService = new LogisticsCompanyService();
            return companyService.Province();
        }

        /// <summary>
        /// 获取城市
        /// </summary>
        /// <param name="id"></param>
        /// <returns></returns>
        public string GetCity(int id)
        {
            LogisticsCompanyService companyService = new LogisticsCompanyService();
            return companyService.GetCity(id);
        }

        /// <summary>
        /// 获取区县
        /// </summary>
        /// <param name="id"></param>
        /// <returns></returns>
        public string Area(int id)
        {
            LogisticsCompanyService companyService = new LogisticsCompanyService();
            return companyService.Area(id);
        }

        /// <summary>
        /// 获取支付方式
        /// </summary>
        /// <returns></returns>
        public List<OnlinePayment> GetOnlinePayment()
        {
            return _dispatcingService.GetOnlinePayment();
        }

        /// <summary>
        /// 获取配送运费
        /// </summary>
        /// <returns></returns>
        public List<ToDeliveryFee> GetDeliveryFee()
        {
            return _dispatcingService.GetDeliveryFee();
        }

        /// <summary>
        /// 通过模板ID获取配送运费
        /// </summary>
        /// <returns></returns>
        public List<ToDeliveryFee> GetDeliveryFee(int id)
        {
            // Used by UpdateTransportation to fill ViewData["deliveryFeeList"] for the template
            // being edited.
            return _dispatcingService.GetDeliveryFee(id);
        }

        /// <summary>
        /// Used by UpdateTransportation to fill ViewData["deliveryFee"].
        /// </summary>
        public ToDeliveryFee GetDeliveryFeeModel(int id)
        {
            return _dispatcingService.GetDeliveryFeeModel(id);
        }

        /// <summary>
        /// 获取计算方法
        /// </summary>
        /// <returns></returns>
        public string BillingMethods(int id)
        {
            return _dispatcingService.BillingMethods(id);
        }

        /// <summary>
        /// 获取物流公司
        /// </summary>
        /// <returns></returns>
        public string GetDespatchingLogistics()
        {
            return _dispatcingService.GetDespatchingLogistics();
        }

        /// <summary>
        /// 添加物流方式
        /// </summary>
        /// <returns></returns>
        [HttpPost]
        public ActionResult AddTransporttion() 
        {
            // Creates a delivery template and its fee rows from one post; i holds the latest save
            // count and decides the final reply.
            int i = 0;
            bool EnableInsurance = false;
            // int.Parse throws on a missing or non-numeric value, unlike the Convert calls used
            // elsewhere; AddressType, Valuation and LogisticsAddress are all read this way.
            int AddressType = int.Parse(Request["AddressType"]);
            string Supports = Request["Supports"];
            // Insurance is enabled only when the posted value is exactly EnableInsurance; any
            // other value, or a missing field, leaves it off.
            if (Request["EnableInsurance"] == "EnableInsurance")
            {
                EnableInsurance = true;
            }
            else
            {
                EnableInsurance = false;
            }
            string InsuranceRate = Request["InsuranceRate"];
            string InsuranceFee = Request["InsuranceFee"];
            int Valuation = int.Parse(Request["Valuation"]);
            long LogisticsAddress = long.Parse(Request["LogisticsAddress"]);
            string name = Request["TextName"];
            // Address and ChargeType stay empty, LogisticsAddressID is fixed at 1, and the posted
            // LogisticsAddress goes into ConsignAreaID.
            DeliveryTemplate template = new DeliveryTemplate()
            {
                Address = string.Empty,
                Assumer = 0,  //付款方式 Sender(买家承担)=0x00000002, Receiver(卖家承担)=0x00000004, Both(买卖家都承担)=0x00000006
                ChargeType = string.Empty,  //费用类型 1为指定，2为统一，3只有全国
                ConsignAreaID = LogisticsAddress,
                CreatedBy = GetCurrentUser().UserCode,
                rowCreatedDate = DateTime.Now,
                rowModifiedDate = DateTime.Now,
                EnableInsurance = EnableInsurance,
                ExpressID = AddressType, //物流方式
                LogisticsAddressID = 1,
                ModifiedBy = string.Empty,
                Name = name,
                OuterNo = "0",  //商家的物流设置ID
                 Status = "N", //状态 N表示可用 D表示删除
                Supports = Supports,
                Valuation = Valuation
            };
            // An empty or missing insurance fee or rate becomes 0; otherwise Decimal.Parse
            // applies, e.g. 12.5 gives 12.5m, and non-numeric text throws.
            if (string.IsNullOrEmpty(InsuranceFee))
            {
                template.InsuranceFee = 0;
            }
            else
            {
                template.InsuranceFee = Decimal.Parse(InsuranceFee);
            }
            if (string.IsNullOrEmpty(InsuranceRate))
            {
                template.InsuranceRate = 0;
            }
            else
            {
                template.InsuranceRate = Decimal.Parse(InsuranceRate);
            }
            // The template is added first and then looked up by name; the changes are saved only
            // when Find returns null, otherwise the reply is repeat and no fee rows are read.
            DeliveryTemplateRepository templateRepository = new DeliveryTemplateRepository();
            templateRepository.Add(template);
            var result = templateRepository.Find(x => x.Name== name);
            if (result == null)
            {
                i = templateRepository.SaveChanges();
            }
            else
            {
                return Content("repeat");
            }
            // HidResult is the index of the last fee row, so the loop runs lastFeeRow + 1 times.
            // HidResult 2 reads the fields suffixed 0, 1 and 2, and a missing value converts to 0
            // and reads one row.
            int lastFeeRow = Convert.ToInt32(Request["HidResult"]);
            DeliveryFeeRepository feeRepository = new DeliveryFeeRepository();
            for (int j = 0; j < lastFeeRow + 1; j++)
            {
                DeliveryFee fee = new DeliveryFee();
                // A missing area field defaults to 1, which is stored as the destination and
                // mapped to the nationwide label below.
                var areas = Request["furniture_areas_n" + j];
                if (areas == null)
                {
                    areas = "1";
                }
                var StartStandard = Convert.ToInt32(Request["StartStandard" + j]);
                var StartFee = Request["StartFee" + j];
                var StartAddStandard = Convert.ToInt32(Request["StartAddStandard" + j]);
                var StartAddFee = Request["StartAddFee" + j];
                var furnitureAreasName = Request["furniture_areas_name_n" + j];
                double startFeeAmount= 0,addFeeAmount=0;
                // TryParse leaves 0 on failure, so empty or non-numeric fee text counts as zero.
                double.TryParse(StartFee, out startFeeAmount);
                double.TryParse(StartAddFee, out addFeeAmount);
                // Any row with a zero start fee or add fee makes the action remove the template
                // saved above, save that removal and return on before the fee repository is saved.
                // For example, StartFee 10 with an empty StartAddFee triggers it.
                if (startFeeAmount==0||addFeeAmount==0)
                {
                    templateRepository.Remove(template);
                    templateRepository.SaveChanges();
                    return Content("on");
                }
                // The fee amounts are stored as the posted text, not the parsed doubles; both
                // standards are stored as the converted integer turned back into a string.
                fee.AddFee = StartAddFee;
                fee.DeliveryTemplateID = template.ID;
                fee.AddStandard = StartAddStandard.ToString();
                fee.Destination = areas;
                fee.ModifiedBy = string.Empty;
                if (areas =="1")
                {
                    fee.Area = "全国";
                }
                else
                {
                    fee.Area = furnitureAreasName;
                }
                fee.CreatedBy = GetCurrentUser().UserCode;
                fee.DateCreated = DateTime.Now;
                fee.DateModified = DateTime.Now;
                fee.ServiceType = string.Empty;
                fee.StartStandard = StartStandard.ToString();
                fee.StartFee = StartFee;
                feeRepository.Add(fee);
            }
            // One SaveChanges covers every fee row added in the loop; a positive count gives ok,
            // otherwise on.
            i = feeRepository.SaveChanges();
            if (i>0)
            {
                return Content("ok");
            }
            else
            {
                return Content("on");
            }
            
        }

        /// <summary>
        /// 获取物流地址
        /// </summary>
        /// <returns></returns>
        public string GetLogisticsAddress()
        {
            return _dispatcingService.GetLogisticsAddress();
        }

        /// <summary>
        /// 修改物流方式
        /// </summary>
        /// <returns></returns>
        [HttpPost]
        public ActionResult UpdataTransporttion() 
        {
            // Edits a template and replaces all its fee rows; the name check, the template save
            // and the fee rebuild run in that order, and each can end the request early.
            var templateRepository = new DeliveryTemplateRepository();
            var deliveryFeeRepository = new DeliveryFeeRepository();
                string name = Request["TextName"];
                var sameName = templateRepository.Find(x =>x.Name==name);
                int ID = Convert.ToInt32(Request["hidID"]);
                // A template with the same name is accepted only when it is the one being edited;
                // e.g. renaming template 5 to a name held by template 8 replies repeat.
                if (sameName!=null)
                {
                    if (sameName.ID!=ID)
                    {
                        return Content("repeat");
                    }
                }
                
                 DeliveryTemplate template=  templateRepository.Find(x => x.ID== ID);
                 // An id with no stored template ends with no before anything is changed.
                 if (template==null)
                 {
                     return Content("no");
                 }
                
                int i = 0;
                bool EnableInsurance = false;
                int AddressType = int.Parse(Request["AddressType"]);
                string Supports = Request["Supports"];
                // Valuation is taken from the stored template and written back unchanged, so the
                // posted Valuation, though parsed, does not alter it.
                int Valuation = template.Valuation;
                if (Request["EnableInsurance"] == "EnableInsurance")
                {
                    EnableInsurance = true;
                }
                else
                {
                    EnableInsurance = false;
                }
                string InsuranceRate = Request["InsuranceRate"];
               string InsuranceFee = Request["InsuranceFee"] ;
                  int Valu = int.Parse(Request["Valuation"]);
                string chargeType = Request["ChargeType"] ;
                long LogisticsAddress = long.Parse(Request["LogisticsAddress"]);
                // Every other template field is overwritten from the post or with the same fixed
                // values AddTransporttion uses; this includes CreatedBy and rowCreatedDate.
                template.Address = string.Empty;
                template.Assumer = 0;  //付款方式 Sender(买家承担)=0x00000002, Receiver(卖家承担)=0x00000004, Both(买卖家都承担)=0x00000006
                template.ChargeType = string.Empty;  //费用类型 1为指定，2为统一，3只有全国
                template.ConsignAreaID = LogisticsAddress;
                template.CreatedBy = GetCurrentUser().UserCode;
                template.rowCreatedDate =DateTime.Now;
                template.rowModifiedDate = DateTime.Now;
                template.EnableInsurance = EnableInsurance;
                template.ExpressID = AddressType; //物流方式
                template.LogisticsAddressID = 1;
                template.ModifiedBy = GetCurrentUser().UserCode;
                template.Name = name;
                template.OuterNo = "0";  //商家的物流设置ID
                template.Status = "N"; //状态 N表示可用 D表示删除
                template.Supports = Supports;
               template.Valuation = Valuation;
               // Same rule as in AddTransporttion: an empty insurance fee or rate becomes 0, and
               // other text goes through Decimal.Parse.
               if (string.IsNullOrEmpty(InsuranceFee))
               {
                   template.InsuranceFee = 0;
               }
               else
               {
                   template.InsuranceFee = Decimal.Parse(InsuranceFee);
               }
               if (string.IsNullOrEmpty(InsuranceRate))
               {
                   template.InsuranceRate = 0;
               }
               else
               {
                   template.InsuranceRate = Decimal.Parse(InsuranceRate);
               }
                templateRepository.Modify(template);
                 i =  templateRepository.SaveChanges();
                 // A save count of zero or less stops with no before the fee rows are touched.
                 if (i<=0)
                 {
                     return Content("no");
                 }

                // Existing fee rows of this template are removed before the posted rows are added,
                // so the post must carry the full set of rows.
                if (ID !=0)
                {
                    deliveryFeeRepository.Remove(x=>x.DeliveryTemplateID==ID);
                }
                
                
                int lastFeeRow = Convert.ToInt32(Request["HidResult"]);
                for (int j = 0; j < lastFeeRow + 1; j++)
                {
                    DeliveryFee fee = new DeliveryFee();
                    var areas = Request["furniture_areas_n" + j];
                    // Here an empty string also falls back to 1, not only a missing field as in
                    // AddTransporttion.
                    if (string.IsNullOrEmpty(areas))
                    {
                        areas = "1";
                    }
                    var StartStandard =Convert.ToInt32(Request["StartStandard" + j]);
                    // Convert.ToDecimal turns a missing fee into 0 and throws on non-numeric text.
                    // Unlike AddTransporttion there is no zero-fee check, so zero fees are stored,
                    // as the decimal's string form.
                    var StartFee = Convert.ToDecimal(Request["StartFee" + j]);
                    var StartAddStandard = Convert.ToInt32(Request["StartAddStandard" + j]);
                    var StartAddFee = Convert.ToDecimal(Request["StartAddFee" + j]);
                    var furnitureAreasName = Request["furniture_areas_name_n" + j];
                   
                    fee.AddFee = StartAddFee.ToString();
                    fee.DeliveryTemplateID = template.ID;
                    fee.AddStandard = StartAddStandard.ToString();
                    fee.Destination = areas;
                    fee.ModifiedBy = string.Empty;
                    if (areas == "1")
                    {
                        fee.Area = "全国";
                    }
                    else
                    {
                        fee.Area = furnitureAreasName;
                    }
                    fee.CreatedBy = GetCurrentUser().UserCode;
                    fee.DateCreated = DateTime.Now;
                    fee.DateModified = DateTime.Now;
                    fee.ServiceType = string.Empty;
                    fee.StartStandard = StartStandard.ToString();
                    fee.StartFee = StartFee.ToString();
                    deliveryFeeRepository.Add(fee);
                }
                // A positive count from the fee save gives ok, otherwise on.
                i = deliveryFeeRepository.SaveChanges();
                if (i>0)
                {
                    return Content("ok");
                }
                else
                {
                    return Content("on");
                }
        }

        /// <summary>
        /// 删除物流方式
        /// </summary>
        /// <param name="id"></param>
        /// <returns></returns>
        public string DeleteDispatching(int id)
        {        
            try
            {
               
                // Uses a fresh service and returns its string result directly; failures come back
                // as the -1 error JSON.
                DispatcingService service = new DispatcingService();
                string result= service.DeleteDispatching(id);
                return result;
            }
            catch (Exception ex)
            {
                Logger.Error(ex.ToString());
                return new Error("-1", ex.Message).ToJson();
            }
        }

        /// <summary>
        /// 禁用物流
        /// </summary>
        /// <param name="id"></param>
        /// <returns></returns>
        public string Delect(int id)
        {
            try
            {
                DispatcingService service = new DispatcingService();
                return service.Delect(id);
            }
            catch (Exception ex)
            {
                Logger.Error(ex.ToString());
                return new Error("-1", ex.Message).ToJson();
            }
        }


        /// <summary>
        /// 批量删除物流方式
        /// </summary>
        /// <param name="srt"></param>
        /// <returns></returns>
        public string AllDeleteTransportation(string srt)
        {

            try
            {
                // srt must deserialize to a list of id strings, and the whole list is passed to
                // the service in one call.
                var ids = AppHelper.JsonDeserialize<List<string>>(srt);
                DispatcingService dispatcing = new DispatcingService();
                return dispatcing.AllDeleteTransportation(ids);
            }
            catch (Exception ex)
            {
                Logger.Error(ex.ToString());
                return new Error("-1", ex.Message).ToJson();
            }
        }

        /// <summary>
        /// 大件商品发货
        /// </summary>
        /// <param name="id"></param>
        public void UpdatesendOutGoods(int id) 
        {
            // Returns nothing to the client and has no try/catch, so a service exception
            // propagates out of the action.
            DispatcingService service=new DispatcingService();
            service.UpdatesendOutGoods(id);
        }
    
        /// <summary>
        /// 更新默认地址
        /// </summary>
        /// <param name="ID"></param>
        public void UpdateIsDefault(int ID) 
        {
            // Like UpdatesendOutGoods, this returns no content and lets exceptions propagate; the
            // posted ID is handed to the service unchanged.
            DispatcingService service = new DispatcingService();
            service.UpdateIsDefault(ID);
        }
    }
}
