/*
 * An MVC controller for the order settings pages. Page actions return views, some seeded with
 * ViewData such as blank model objects serialized to JSON as templates and the working shop list.
 * The string actions handle AJAX calls. Each one deserializes a JSON payload, saves it through a
 * repository or OrderService, and replies with Error.Empty JSON on success, an Error JSON with
 * code "-1" and the exception message on failure, or an empty string in some no-op cases. The
 * shopService, tagRepository and areaService fields are created with each controller instance and
 * shared by the actions that use them.
 */
using System;
using System.Collections.Generic;
using System.Web;
using System.Web.Mvc;
using MIDENIA.App.BMC.UI.Infrastructure;
using Newtonsoft.Json;
using MIDENIA.Portal.Taobao.Services;
using MIDENIA.Service.Market.Services;
using MIDENIA.Service.Order.Services;
using MIDENIA.Service.Order.Services.Interfaces;
using MIDENIA.Service.Order.Repositories;
using MIDENIA.Service.Order.Data;
using MIDENIA.MetaData.Order.Model;
using MIDENIA.MetaData.Order.View;
using V5ESB.Utilities;
using MIDENIA.Framework.MetaData.Messaging;

namespace MIDENIA.App.BMC.UI.Controllers
{
    public class OrderSetController : AuthorizedController
    {
        /// <summary>
        /// Created once per controller instance and used by Routine and DownloadSetting to fill
        /// ViewData["list"] with the working shops.
        /// </summary>
        IShopService shopService = new ShopService();

        #region 订单常量
        public ActionResult Routine()
        {
            // These are new, unsaved objects serialized only as JSON templates for the view. The
            // GroupView gets one empty GroupValue so its serialized list holds a sample entry
            // instead of being empty.
            DownloadSetting downloadSetting = new DownloadSetting();
            OrderTag orderTag = new OrderTag();
            GroupView groupView = new GroupView();
            GroupValue groupValue = new GroupValue();
            groupView.Group = new Group();
            groupView.GroupValues = new List<GroupValue>();
            groupView.GroupValues.Add(groupValue);

            ViewData["list"] = shopService.GetWorkingShop();
            ViewData["json"] = downloadSetting.ToJson();
            ViewData["tagJson"] = orderTag.ToJson();
            ViewData["GroupView"] = groupView.ToJson();
            ViewData["GroupValue"] = groupValue.ToJson();
            return View();
        }
        #endregion


        #region 问题订单条件设置
        public ActionResult QuestionOrder()
        {
            GroupView groupView = new GroupView();
            GroupValue groupValue = new GroupValue();
            groupView.Group = new Group();
            groupView.GroupValues = new List<GroupValue>();
            groupView.GroupValues.Add(groupValue);
            ViewData["GroupView"] = groupView.ToJson();
            GroupValueRepository groupValueRepository = new GroupValueRepository();
            // Nine separate lookups fill ViewData. ConditionTagID 1 with ConditionID 1 to 7
            // becomes commodity1 to commodity7, ConditionTagID 2 with ConditionID 10 becomes
            // address, and ConditionTagID 3 with ConditionID 13 becomes Client.
            ViewData["commodity1"] = groupValueRepository.Find(x => x.ConditionTagID == 1 && x.ConditionID == 1);
            ViewData["commodity2"] = groupValueRepository.Find(x => x.ConditionTagID == 1 && x.ConditionID == 2);
            ViewData["commodity3"] = groupValueRepository.Find(x => x.ConditionTagID == 1 && x.ConditionID == 3);
            ViewData["commodity4"] = groupValueRepository.Find(x => x.ConditionTagID == 1 && x.ConditionID == 4);
            ViewData["commodity5"] = groupValueRepository.Find(x => x.ConditionTagID == 1 && x.ConditionID == 5);
            ViewData["commodity6"] = groupValueRepository.Find(x => x.ConditionTagID == 1 && x.ConditionID == 6);
            ViewData["commodity7"] = groupValueRepository.Find(x => x.ConditionTagID == 1 && x.ConditionID == 7);
            ViewData["address"] = groupValueRepository.Find(x => x.ConditionTagID == 2 && x.ConditionID == 10);
            ViewData["Client"] = groupValueRepository.Find(x => x.ConditionTagID == 3 && x.ConditionID == 13);

            return View();
        }
        #endregion

        #region 自定义标签
        /// <summary>
        /// Shared by TagAddUpdate and TagDelete, so both work through the same repository instance
        /// within one controller instance.
        /// </summary>
        OrderTagRepository tagRepository = new OrderTagRepository();

        /// <summary>
        /// Works as an upsert keyed on the payload's ID. If a stored tag matches, its name is
        /// replaced and the modifier and time are stamped. If none matches, a new tag is built from
        /// the payload's Name only, so the payload's ID is not carried over. The reply depends on
        /// the SaveChanges count: nonzero gives Error.Empty JSON, zero gives an empty string.
        /// </summary>
        public String TagAddUpdate(String orderTag)
        {
            int i = 0;
            try
            {
                OrderTag model = orderTag.JsonDeserialize<OrderTag>();
                if (model == null)
                {
                    // Thrown on purpose so the catch below turns a payload that deserializes to
                    // null into a "-1" error with the message 格式错误.
                    throw new Exception("格式错误");
                }
                OrderTag savedTag = tagRepository.Find(x => x.ID == model.ID);
                if (savedTag != null)
                {
                    savedTag.Name = model.Name;
                    // Color is cleared to an empty string in both branches, whatever colour the
                    // payload carries.
                    savedTag.Color = "";
                    savedTag.ModifiedBy = GetCurrentUser().UserCode;
                    savedTag.DateModified = DateTime.Now;
                    tagRepository.Modify(savedTag);
                    i=tagRepository.SaveChanges();//保存
                    Logger.Debug("TagAddUpdate->Modify Success");
                }
                else
                {
                    OrderTag newTag = new OrderTag();
                    newTag.ModifiedBy = GetCurrentUser().UserCode;
                    newTag.Name = model.Name;
                    newTag.Color = "";
                    newTag.DateModified = DateTime.Now;
                    newTag.DateCreated = DateTime.Now;
                    newTag.CreatedBy = GetCurrentUser().UserCode;
                    tagRepository.Add(newTag);
                    i=tagRepository.SaveChanges();//保存
                    Logger.Debug("TagAddUpdate->Add Success");
                }
                // i holds the value returned by whichever SaveChanges ran. A result of 0 falls
                // through to the empty-string reply, not an error.
                if (i != 0)
                {
                    return MIDENIA.Framework.MetaData.Messaging.Error.Empty.ToJson();
                }
                return "";
            }
            catch (Exception ex)
            {
                Logger.Error(ex.ToString());
                return new Error("-1", ex.Message).ToJson();
            }
        }

      
        #region 查找条件分组
        /// <summary>
        /// 查找条件分组
        /// </summary>
        public string GetGroupAll()
        {
            Logger.Debug("12345124wserajhnik");
            // Loads every group, because Get is called with no filter, ordering or includes. Each
            // group is projected into a row of strings. string.Concat turns a null field into "",
            // dates are formatted yyyy-MM-dd, and a null DateModified becomes "". When no groups
            // exist the reply is an empty string, not an empty rows array.
            GroupRepository groupRepository = new GroupRepository();
            List<object> rows = new List<object>();
            var group = groupRepository.Get(null, null, "");
            foreach (Group g in group)
            {
                rows.Add(new
                {
                    ID = g.ID,
                    Name = string.Concat(g.Name),
                    Status = string.Concat(g.Status),
                    CreatedBy = string.Concat(g.CreatedBy),
                    DateCreated = g.DateCreated.ToString("yyyy-MM-dd"),
                    ModifiedBy = string.Concat(g.ModifiedBy),
                    DateModified = (g.DateModified == null ? "" : g.DateModified.Value.ToString("yyyy-MM-dd"))
                });
            }
            if (rows.Count > 0)
            {
                // total comes from the repository's Count property rather than rows.Count.
                return JsonConvert.SerializeObject(new { total = groupRepository.Count, rows = rows });
            }
            return "";
        }
        #endregion
        #region 新增条件分组
        /// <summary>
        /// 新增条件分组
        /// </summary>
        [AcceptVerbs(HttpVerbs.Post)]
        public string AddGroups(string groupView)
        {
            Logger.Debug("12345678" + groupView);
            IOrderService orderServices=new OrderService();
            try
            {
                // A null result is thrown as 格式错误. Exceptions from SaveGroup are caught too, so
                // both come back as "-1" error JSON.
                GroupView g = groupView.JsonDeserialize<GroupView>();
                if (g == null)
                {
                    throw new Exception("格式错误");
                }
                orderServices.SaveGroup(g);
                return MIDENIA.Framework.MetaData.Messaging.Error.Empty.ToJson();
            }
            catch (Exception ex)
            {
                Logger.Error(ex.ToString());
                return new Error("-1", ex.Message).ToJson();
            }
        }
        #endregion



        #region 删除条件分组
        /// <summary>
        /// 删除条件分组
        /// </summary>
        [AcceptVerbs(HttpVerbs.Post)]
        public string GroupDelete(string group)
        {
            GroupRepository groupRepository = new GroupRepository();
            try
            {
                // A payload that deserializes to null deletes nothing and returns an empty string.
                // Otherwise groups are removed by groupview.Group.ID, and the SaveChanges result
                // is not checked before Error.Empty is returned.
                GroupView groupview = group.JsonDeserialize<GroupView>();
                if (groupview != null)
                {

                  groupRepository.Remove(b => b.ID==groupview.Group.ID);
                  groupRepository.SaveChanges();
                    return MIDENIA.Framework.MetaData.Messaging.Error.Empty.ToJson();

                }
                return "";
            }
            catch (Exception ex)
            {
                Logger.Error(ex.ToString());
                return new Error("-1", ex.Message).ToJson();
            }

        }
        #endregion








        #endregion




        #region 条件设置

        /// <summary>
        /// A missing or malformed payload, or one without a group values list, comes back as a
        /// "-1" error JSON. A payload with no group values returns an empty string and saves nothing.
        /// </summary>
        public String GetGroupValue(String groupViews)
        {
            // Validation happens outside the try. A bad payload therefore returns its error before
            // an OrderService is created, and an empty GroupValues list returns "" without calling
            // the service.
            GroupView groupView = (groupViews ?? "").JsonDeserialize<GroupView>();
            if (groupView == null || groupView.GroupValues == null)
            {
                return new Error("-1", "格式错误").ToJson();
            }
            if (groupView.GroupValues.Count == 0)
            {
                return "";
            }
            try
            {
                OrderService orderServices = new OrderService();
                // The current user is passed along with the GroupView, so the service receives
                // both the payload and the acting user.
                orderServices.groupValueSave(groupView, GetCurrentUser());
                return  MIDENIA.Framework.MetaData.Messaging.Error.Empty.ToJson();
            }
            catch (Exception ex)
            {
                Logger.Error(ex.ToString());
                return new Error("-1", ex.Message).ToJson();
            }
        }
        #endregion

        #region 自动取消标记
        /// <summary>
        /// A plain pass-through to OrderService. The action returns void, so the HTTP response body
        /// is empty and any exception is not caught here.
        /// </summary>
        public void GetSuspiciousUpdataTrue()
        {
            OrderService orderServices = new OrderService();
            orderServices.GetSuspiciousUpdataTrue();
        }
        #endregion
        #region 自动取消标记
        /// <summary>
        /// Same shape as GetSuspiciousUpdataTrue, calling the service's GetSuspiciousUpdataFales
        /// instead.
        /// </summary>
        public void GetSuspiciousUpdataFales()
        {
            OrderService orderServices = new OrderService();
            orderServices.GetSuspiciousUpdataFales();
        }

        #endregion



        #region 获取省市
        IAreaService areaService = new AreaService();

        public string GetAreaList()
        {
            // The ID comes from the query string, not from an action parameter. A missing or
            // non-numeric value leaves ID at 0, because TryParse also writes 0 on failure. For
            // example, ?ID=42 gives 42, while ?ID=abc and no ID both give 0.
            var strID = Request.QueryString["ID"];
            long ID = 0;
            if (!string.IsNullOrEmpty(strID))
            {
                long.TryParse(strID, out ID);
            }
            var list = areaService.GetAreaList(ID);
            // The area list is serialized with Json.NET directly, so the caller receives a JSON
            // array string rather than a view.
            return Newtonsoft.Json.JsonConvert.SerializeObject(list);

        }
        #endregion

        #region 下载设置
        public ActionResult DownloadSetting()
        {
            // The view gets three things: the stored settings serialized with
            // AppHelper.JsonSerializer, a blank DownloadSetting as a JSON template, and the
            // working shop list shared with Routine.
            IOrderService orderService = new OrderService();
            var list = orderService.GetDownloadSetting();//查询列表

            ViewData["currentSetting"] = AppHelper.JsonSerializer(list);//当前设置的列表
            ViewData["json"] = new DownloadSetting().ToJson();
            ViewData["list"] = shopService.GetWorkingShop();
            return View();
        }
        #endregion



        #region 保存下载设置
        /// <summary>
        /// 保存下载设置
        /// </summary>
        [AcceptVerbs(HttpVerbs.Post)]
        public string SaveDownloadSetting(string objList)//传进来的参数
        {
            Logger.Debug("objList" + objList);
            IOrderService orderService = new OrderService();
            try
            {
                // The payload must be a JSON array. The whole list goes to SaveDownloadSettings in
                // one call, and an empty array is not null, so it reaches the service as it is.
                List<DownloadSetting> model = objList.JsonDeserialize<List<DownloadSetting>>();
                if (model == null)
                {
                    throw new Exception("格式错误");
                }
                orderService.SaveDownloadSettings(model);
                return MIDENIA.Framework.MetaData.Messaging.Error.Empty.ToJson();
            }
            catch (Exception ex)
            {
                Logger.Error(ex.ToString());
                return new Error("-1", ex.Message).ToJson();
            }
        }
        #endregion
        #region 自定义标签
        /// <summary>
        /// This and the three actions below only render their views. They put nothing into
        /// ViewData.
        /// </summary>
        public ActionResult OrderTag()
        {
            return View();
        }

        /// <summary>
        ///  新增自定义标签
        /// </summary>
        public ActionResult AddOrderTag()
        {
            return View();
        }

        /// <summary>
        /// 修改自定义标签
        /// </summary>
        public ActionResult ModifyOrderTag()
        {
            return View();
        }


        /// <summary>
        /// 删除自定义标签
        /// </summary>
        public ActionResult RemoveOrderTag()
        {
            return View();
        }



        #region 删除标签
        /// <summary>
        /// 删除自定义标签
        /// </summary>
        [AcceptVerbs(HttpVerbs.Post)]
        public string TagDelete(string orderTag)
        {
            try
            {
                // This follows the same pattern as GroupDelete. A null payload returns "" and
                // nothing is removed. Otherwise tags whose ID matches the payload's ID are removed
                // and Error.Empty is returned without checking the SaveChanges count, unlike
                // TagAddUpdate, which checks it.
                OrderTag model = orderTag.JsonDeserialize<OrderTag>();
                if (model != null)
                {          
                  tagRepository.Remove(b => b.ID==model.ID);
                  tagRepository.SaveChanges();//保存
                    return MIDENIA.Framework.MetaData.Messaging.Error.Empty.ToJson();
                }
                return "";
            }
                catch (Exception ex)
                {
                    Logger.Error(ex.ToString());
                    return new Error("-1", ex.Message).ToJson();
                }
            }
            #endregion
        #endregion
#region 客服标签设置
        /// <summary>
        /// The customer-service tag pages below are view-only actions with no data loading.
        /// </summary>
        public ActionResult OrderGroup()
        {
            return View();
        }

        /// <summary>
        ///  新增客服标签
        /// </summary>
        public ActionResult AddOrderGroup()
        {
            return View();
        }

        /// <summary>
        /// 修改客服标签
        /// </summary>
        public ActionResult ModifyOrderGroup()
        {
            return View();
        }


        /// <summary>
        /// 删除客服标签
        /// </summary>
        public ActionResult RemoveOrderGroup()
        {
            return View();
        }
        #endregion
        #region 疑似订单选项设置
        /// <summary>
        /// 疑似订单选项设置
        /// </summary>
        public ActionResult SuspiciousSetting()
        {
            // Renders the view with no ViewData.
            return View();
        }
        #endregion
       
    }
}
