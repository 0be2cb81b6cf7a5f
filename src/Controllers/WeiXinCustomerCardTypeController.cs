/*
 * Manages the customer card type and the custom fields that go with it, and treats the card type
 * table as holding one record. Each action picks that record with Find(x => true), and the add
 * page refuses once any record exists. Posted values are read from Request by key. Custom fields
 * arrive as one delimited string, which DealWidthSelfFieldNames turns into SelfFieldName objects
 * tied to the card's SelfTableType from GetTableType. The lookup lists in _FieldTypes and
 * _TextInputTypes are cached per controller instance, and the key lookups load them on first use.
 * Actions reply with plain-text markers such as "ok", "no" and "error", or with a message.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Web;
using System.Web.Mvc;
using MIDENIA.App.BMC.UI.Infrastructure;
using MIDENIA.Portal.WeiXin.Services;
using MIDENIA.Portal.WeiXin.Services.Interfaces;
using MIDENIA.MetaData.WeiXin.Model;
using MIDENIA.Framework.Web.Enum;
using System.Web.Security;
using System.IO;

namespace MIDENIA.App.BMC.UI.Controllers
{
    public class WeiXinCustomerCardTypeController : AuthorizedController
    {
        /// <summary>
        /// 类型
        /// </summary>
        private List<SelfFieldType> _FieldTypes;
        /// <summary>
        /// 类型
        /// </summary>
        private List<SelfTextInputType> _TextInputTypes;
        /// <summary>
        /// 显示所有自定义会员卡类型
        /// </summary>
        /// <returns></returns>
        public ActionResult CustomerCardTypeList()
        {
            ICustomerCardTypeService customerCardTypeService = new CustomerCardTypeService();
            // The always-true predicate returns every card type record, and the view reads the
            // list under the key customerCardTypes.
            List<CustomerCardType> customerCardTypes = customerCardTypeService.Filters(x => true).ToList();
            ViewData["customerCardTypes"] = customerCardTypes;
            return View();
        }


        /// <summary>
        /// 添加自定义会员卡类型
        /// </summary>
        /// <returns></returns>
        public ActionResult AddCustomerCardType()
        {
            ICustomerCardTypeService customerCardTypeService = new CustomerCardTypeService();
            // Any existing record blocks adding, and the caller receives "no" instead of the form,
            // so the form is only shown while the table is empty.
            CustomerCardType customerCardType = customerCardTypeService.Find(x => true);
            if (customerCardType != null)
            {
                return Content("no");
            }
            //获取卡类型实体
            SelfTableType selfTableType = GetTableType();
            //获取字段名列表
            ISelfFieldNameService selfFieldNameService = new SelfFieldNameService();
            // Only field names whose SelfTableTypeID matches the card table type are shown, so
            // fields defined for other table types stay out of this form.
            List<SelfFieldName> selfFieldNames = selfFieldNameService.Filters(x => x.SelfTableTypeID == selfTableType.ID).ToList();

            //数据投放
            ViewData["SelfFieldNames"] = selfFieldNames;
            // Besides returning the list, this call also refreshes the _TextInputTypes cache that
            // GetTextTypeKey reads.
            ViewData["SelfTextInputTypes"] = GetSelfTextInputTypes();
            return View();

        }



        /// <summary>
        /// 会员卡类型添加
        /// </summary>
        /// <param name="collection"></param>
        /// <returns></returns>
        [HttpPost]
        public ActionResult AddCustomerCardType(FormCollection collection)
        {
            string CardName = Request["customerCardName"];
            string CardFrontNumer = Request["cardFrontNumer"];
            string CardStartNumber = Request["cardStartNumber"];
            // Convert.ToInt32 turns a missing createNum (null) into 0 and throws FormatException
            // on non-numeric text.
            int CreateNum = Convert.ToInt32(Request["createNum"]);
            string RemoveEndNumber = Request["removeEndNumber"];
            string CardImgUrl = Request["cardImgUrl"];
            // The current user's code is stamped into both CreateBy and ModifyBy on the card and
            // on every custom field built below.
            string userName = GetCurrentUser().UserCode;
            //新增会员卡设置表内容



            CustomerCardType customerCardType = new CustomerCardType()
            {
                CardFrontNumer = CardFrontNumer,
                CardImgUrl = CardImgUrl,
                CardName = CardName,
                CardStartNumber = CardStartNumber,
                CardType = "B",
                CreateNum = CreateNum,
                DefalutAmount = 0.00M,
                DefaultIntegral = 0,
                HandOutNum = 0,
                ExpriedDate = DateTime.Now.AddYears(1000),
                IsBound = false,
                IsDel = false,
                OpenWay = "A",
                RemoveEndNumber = RemoveEndNumber,
                UseInstructions = "",
                CreateBy = userName,
                ModifyBy = userName,
                CreateDate = DateTime.Now,
                ModifyDate = DateTime.Now
            };

            //数据自定义字段处理
            string selfFieldNameDatas = Request["selfFieldNameDatas"];
            // Parses the posted custom field string into entities for the card table type; a null
            // or empty string gives an empty list.
            List<SelfFieldName> selfFieldNames = DealWidthSelfFieldNames(selfFieldNameDatas, userName);
            ICustomerCardTypeService customerCardTypeService = new CustomerCardTypeService();
            // New cards get fixed defaults set above: CardType "B", OpenWay "A", zero amount and
            // integral, HandOutNum 0 and an expiry 1000 years ahead. The service receives the
            // card, its field list and the table type id in one call.
            int res = customerCardTypeService.AddCustomerCardType(customerCardType, selfFieldNames,GetTableType().ID);
            // Any positive count from the service counts as success; zero or less is reported as
            // "error".
            if (res>0)
            {
                return Content("ok");
            }
            return Content("error");
        }


        /// <summary>
        /// 返回编辑会员卡类型页面
        /// </summary>
        /// <returns></returns>
        public ActionResult CustomerCardTypeEdit()
        {
            ViewData["SelfTextInputTypes"] = GetSelfTextInputTypes();
            ICustomerCardTypeService customerCardTypeService = new CustomerCardTypeService();
            // The record found here is passed to the view as is, which can be null when no card
            // type exists yet.
            var customerCardType = customerCardTypeService.Find(x => true);
            ViewData["customerCardType"] = customerCardType;

            //获取卡类型实体
            SelfTableType selfTableType = GetTableType();
            //获取字段名列表
            ISelfFieldNameService selfFieldNameService = new SelfFieldNameService();
            List<SelfFieldName> selfFieldNames = selfFieldNameService.Filters(x => x.SelfTableTypeID == selfTableType.ID).ToList();

            //数据投放

            ViewData["SelfFieldNames"] = selfFieldNames;

            return View();
        }

        /// <summary>
        /// 编辑会员卡
        /// </summary>
        /// <param name="collection"></param>
        /// <returns></returns>
        [HttpPost]
        public ActionResult CustomerCardTypeEdit(FormCollection collection)
        {
            string CardName = Request["customerCardName"];
            string CardFrontNumer = Request["cardFrontNumer"];
            string CardStartNumber = Request["cardStartNumber"];
            // Same conversion as in the add path: a missing value becomes 0 and non-numeric text
            // throws.
            int CreateNum = Convert.ToInt32(Request["createNum"]);
            string RemoveEndNumber = Request["removeEndNumber"];
            string CardImgUrl = Request["cardImgUrl"];
            string userName = GetCurrentUser().UserCode;

            //修改会员卡类型信息
            ICustomerCardTypeService customerCardTypeService = new CustomerCardTypeService();
            // The loaded entity is changed in place. CardType, OpenWay, HandOutNum, the default
            // amounts, the expiry and the Create fields keep their stored values.
            CustomerCardType customerCardType = customerCardTypeService.Find(x => true);
            customerCardType.CardFrontNumer = CardFrontNumer;
            customerCardType.CardImgUrl = CardImgUrl;
            customerCardType.CardName = CardName;
            customerCardType.CardStartNumber = CardStartNumber;
            customerCardType.CreateNum = CreateNum;
            customerCardType.RemoveEndNumber = RemoveEndNumber;
            customerCardType.ModifyBy = userName;
            customerCardType.ModifyDate = DateTime.Now;
            //数据自定义字段处理
            string selfFieldNameDatas = Request["selfFieldNameDatas"];
            // The whole field list is rebuilt from the posted string, exactly as in the add path,
            // so the service gets a complete new list rather than changes.
            List<SelfFieldName> selfFieldNames = DealWidthSelfFieldNames(selfFieldNameDatas, userName);

            // As with adding, a positive count from the service means success.
            int res = customerCardTypeService.EditCustomerCardType(customerCardType, selfFieldNames, GetTableType().ID);
            if (res > 0)
            {
                return Content("ok");
            }
            return Content("error");
        }



        /// <summary>
        /// 删除会员卡类型
        /// </summary>
        /// <returns></returns>
        [HttpPost]
        public ActionResult CustomerCardTypeDel()
        {
            ICustomerCardTypeService customerCardTypeService = new CustomerCardTypeService();
            CustomerCardType customerCardType = customerCardTypeService.Find(x => true);
            // Deletes whichever record Find returns. Callers are expected to ask CheckCanDel
            // first, which allows this only while no cards have been handed out.
            int res =customerCardTypeService.RemoveCustomerCardType(customerCardType);
            if (res > 0)
            {
                return Content("ok");
            }
            return Content("error");

        }



        /// <summary>
        /// 处理自定义字段
        /// </summary>
        /// <param name="selfFieldNameDatas"></param>
        /// <returns></returns>
        public List<SelfFieldName> DealWidthSelfFieldNames(string selfFieldNameDatas, string userName)
        {
            // Entries are separated by '@', and each entry has '&'-separated parts: the field
            // name, the input type value and the nullable flag. For example
            // "Phone&text&True@Age&number&False" gives two fields, and only the first allows null.
            // Empty entries are dropped. An entry with fewer than three parts throws
            // IndexOutOfRangeException.
            List<SelfFieldName> selfFieldNames = new List<SelfFieldName>();
            //数据自定义字段处理

            string[] dats = (selfFieldNameDatas ?? "").Split(new[] { '@' }, StringSplitOptions.RemoveEmptyEntries);
            // The table type is looked up once per call and shared by every field built in the
            // loop.
            var SelfTableTypeID = GetTableType().ID;
            foreach (string data in dats)
            {
                string[] vals = data.Split('&');
                //获取类型key
                string textInputKey = GetTextTypeKey(vals[1]);

                // FieldTypeKey and FieldTypeValue stay empty. The input type is stored both as the
                // posted value and as its mapped key, which is "" when no type matches.
                // IsAllowNull is true only for the exact, case-sensitive text "True".
                SelfFieldName selfFieldName = new SelfFieldName()
                {
                    FieldName = vals[0],
                    FieldTypeKey = "",
                    FieldTypeValue = "",
                    TextInputKey = textInputKey,
                    TextInputValue = vals[1],
                    SelfTableTypeID = SelfTableTypeID,
                    CreateBy = userName,
                    CreateDate = DateTime.Now,
                    IsAllowNull = vals[2] == "True",
                    ModifyBy = userName,
                    ModifyDate = DateTime.Now
                };
                selfFieldNames.Add(selfFieldName);
            }
            return selfFieldNames;
        }

        /// <summary>
        /// 根据类型值获取类型key
        /// </summary>
        /// <param name="fieldTypeValue"></param>
        /// <returns></returns>
        public string GetFieldTypeKey(string fieldTypeValue)
        {
            var fieldTypeKey = "";
            // The cache is loaded lazily, and only when it is null. An empty list from the service
            // is not reloaded.
            if (_FieldTypes == null)
            {
                GetSelfFieldNames();
            }
            // The first type whose value matches wins; if none matches, the method returns "".
            foreach (SelfFieldType type in _FieldTypes)
            {
                if (fieldTypeValue == type.FieldTypeValue)
                {
                    fieldTypeKey = type.FieldTypeKey;
                    break;
                }
            }
            return fieldTypeKey;
        }

        /// <summary>
        /// 根据输入框类型值获取类型key
        /// </summary>
        /// <param name="textTypeValue"></param>
        /// <returns></returns>
        public string GetTextTypeKey(string textTypeValue)
        {
            var textInputKey = "";
            // Loads the input types on first use through the same method the GET actions call.
            if (_TextInputTypes == null)
            {
                GetSelfTextInputTypes();
            }
            // The first matching input type supplies the key; if nothing matches, the method
            // returns "".
            foreach (SelfTextInputType type in _TextInputTypes)
            {
                if (textTypeValue == type.TextInputValue)
                {
                    textInputKey = type.TextInputKey;
                    break;
                }
            }
            return textInputKey;
        }
        /// <summary>
        /// 获取表单类型
        /// </summary>
        /// <returns></returns>
         public List<SelfFieldType> GetSelfFieldNames()
        {
            ISelfFieldTypeService selfFieldTypeService = new SelfFieldTypeService();
            // Despite its name, this method loads field types. Every call reloads all rows and
            // replaces the cache.
            _FieldTypes = selfFieldTypeService.Filters(x => true).ToList();
            return _FieldTypes;
        }

        /// <summary>
        /// 获取输入类型
        /// </summary>
        /// <returns></returns>
        public List<SelfTextInputType> GetSelfTextInputTypes()
        {
            ISelfTextInputTypeService selfTextInputTypeService = new SelfTextInputTypeService();
            // Every call reloads all rows and replaces the cache, so the GET actions always show
            // current types.
            _TextInputTypes = selfTextInputTypeService.Filters(x => true).ToList();
            return _TextInputTypes;
        }

         /// <summary>
         /// 获取表类型
         /// </summary>
         /// <returns></returns>
        private SelfTableType GetTableType()
        {
            // The CustomerCard enum member is compared as its numeric string, because TableType is
            // matched as text.
            var tableType = ((int)TableType.CustomerCard).ToString();
            ISelfTableTypeService selfTableTypeService = new SelfTableTypeService();
            var selfTableType = selfTableTypeService.Find(x => x.TableType == tableType);
            if (selfTableType == null)
            {
                // Without the seeded row, every action that builds or lists custom fields fails
                // here.
                throw new Exception("--------------->/WeiXinCustomerCardType/GetTableType SelfTableType表没有基础数据");
            }
            return selfTableType;
        }


        #region 检查能否可以修改

        /// <summary>
        /// 检查能否可以修改
        /// </summary>
        /// <returns></returns>
        public ActionResult CheckCanEdit()
        {
            // Edit and delete share one rule, so both checks always return the same answer.
            return Content(CheckOpration());
        }


        /// <summary>
        /// 检查能否可以删除
        /// </summary>
        /// <returns></returns>
        public ActionResult CheckCanDel()
        {
            return Content(CheckOpration());
        }


        public string CheckOpration()
        {
            ICustomerCardTypeService customerCardTypeService = new CustomerCardTypeService();
            CustomerCardType customerCardType = customerCardTypeService.Find(x => true);

            // Changes are allowed only while no cards have been handed out. A HandOutNum of zero
            // or less gives "ok"; anything higher gives "no".
            if (customerCardType.HandOutNum <= 0)
            {
                return "ok";
            }
            return "no";

        }

        #endregion

        #region 头像上传
        /// <summary>
        /// 头像上传
        /// </summary>
        /// <returns></returns>
        [HttpPost]
        public ActionResult UploadImage()
        {
            // Only the first file in the request is handled; any others are ignored.
            HttpPostedFileBase file = Request.Files[0];
            var imgLength = file.ContentLength;
            // 512000 bytes equals 500 × 1024, which matches the 500KB limit named in the message.
            if (imgLength > 512000)
            {
                return Content("图片大小不能超过500KB");

            }

            string basePath = "~/UploadFile/WeiXin/CustomerCard/";
            string imgformat = "";
            string result = "";
            string fileName = file.FileName;     //获取图片的文件名  

            // Path.GetExtension keeps the dot. Lowercasing lets ".PNG" or ".JPG" pass the check
            // below.
            string fileExtension = Path.GetExtension(fileName).ToLower();
            if (fileExtension != ".png" && fileExtension != ".gif" && fileExtension != ".jpg" && fileExtension != ".jpeg")
            {
                imgformat = "图片类型只能为gif,png,jpg,jpeg";
                return Content(imgformat);
            }

            Random ran = new Random();

            // The name is a 14-digit timestamp, then a six-digit random number from 100000 to
            // 999999, then the extension. "hh" gives a 12-hour hour, so the random part is what
            // tells apart uploads made at the same clock reading.
            var savename = DateTime.Now.ToString("yyyyMMddhhmmss") + ran.Next(100000, 999999) + fileExtension;

            try
            {
                var path = Server.MapPath(basePath);
                // The folder is created on first upload, so a fresh deployment needs no upload
                // directory in advance.
                if (!Directory.Exists(path))
                {
                    Directory.CreateDirectory(Server.MapPath(basePath));
                }

                //将图片另存为保存在服务器的指定的路径中  

                string savaPath = Server.MapPath(basePath) + savename;
                file.SaveAs(savaPath);
                result = savename;
                // Only the generated file name is returned, not the folder path.
                return Content(result);
            }
            catch (Exception ex)
            {
                // Any failure while creating the folder or saving sends the exception message back
                // in the same plain-text body used for a successful file name.
                result = ex.Message;
                return Content(result);
            }


        }
        #endregion


    }
}
