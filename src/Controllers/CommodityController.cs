/*
 * Backs the product-maintenance pages: it serves views and partial views for brands (product
 * lines), product categories and commission ratios, and handles their add, edit and delete
 * requests. Write actions read named form fields from Request, fill or load a ProductLine or
 * ProductCategory, call the matching service and answer with short status strings such as "ok",
 * "no" or "repeat", or with a JSON error object. List actions build a PagedList and render it
 * through a named partial view. The product-category and product-line services are shared per
 * controller instance, and other services are created inside each action.
 */
namespace MIDENIA.App.BMC.UI.Controllers
{ 
    using System;
    using System.Collections.Generic;
    using System.Web.Mvc;
    using MIDENIA.App.BMC.UI.Infrastructure;
    using MIDENIA.Framework.MetaData.Messaging;
    using MIDENIA.Framework.Web.Mvc;
    using MIDENIA.MetaData.Market.Model;
    using MIDENIA.MetaData.Product.Messaging;
    using MIDENIA.MetaData.Product.Model;
    using MIDENIA.MetaData.Product.View;
    using MIDENIA.Service.Market.Services;
    using MIDENIA.Service.Product.Services;
    using MIDENIA.Service.Product.Services.Interfaces;
    using V5ESB.Utilities;
    using Newtonsoft.Json;

    public class CommodityController : AuthorizedController
    {
        /// <summary>
        /// Holds the JSON text that GetCommodity builds. It is an instance field, so its content
        /// lives as long as the controller object.
        /// </summary>
        private string response = string.Empty;
        private readonly IProductCategoryService _productCategoryService = new ProductCategoryService();
        /// <summary>
        /// 创建Service实例
        /// </summary>
        private IProductLineService productLineService = new ProductLineService();

        /// <summary>
        /// 当前分页量
        /// </summary>
        public readonly int CurrentPageSize = 20;

        /// <summary>
        /// 商品规则
        /// </summary>
        /// <returns></returns>
        public ActionResult CommodityRule()
        {
            return View();
        }

        /// <summary>
        /// 返点比
        /// </summary>
        /// <returns></returns>
        public ActionResult CommissionRatioList()
        {
            return View();
        }

        public ActionResult ShowCommissionRatioList()
        {
            return View();
        }

        /// <summary>
        /// 修改商品
        /// </summary>
        /// <returns></returns>
        public ActionResult UpdateCommodityProduction(int id)
        {
            ProductLine productLine = productLineService.GetProductLineByID(id);
            // JsonRequestBehavior.AllowGet is needed because MVC otherwise refuses to return JSON
            // to a GET request.
            return Json(productLine, JsonRequestBehavior.AllowGet);
        }

        /// <summary>
        /// 商品约定
        /// </summary>
        /// <returns></returns>
        public ActionResult CommodityConvention()
        {
            return View();
        }

        /// <summary>
        /// 商品分类维护
        /// </summary>
        /// <returns></returns>
        public ActionResult CommodityClassify()
        {
            // A missing MenuCode becomes an empty string, so Replace never runs on null. Any "#"
            // characters are removed, so "#M01" becomes "M01" in the view data.
            string strAppCode = Request["MenuCode"] ?? string.Empty;
            ViewData["menuCode"] = strAppCode.Replace("#", string.Empty);
            // The app code is fixed, so the classify list in GetOpenedOrSum is always loaded for
            // "C001".
            string appCode = "C001";
            ViewData["appCode"] = appCode;
            ViewData["GetOpenedOrSum"] = GetOpenedOrSum(appCode);
            return View();
        }

        /// <summary>
        /// 商品关键字维护
        /// </summary>
        /// <returns></returns>
        public ActionResult CommodityLabel()
        {
            return View();
        }

        /// <summary>
        /// 修改分类
        /// </summary>
        /// <returns></returns>
        public ActionResult ClassifyUpdata(int ID)
        {
            ProductCategory category = _productCategoryService.GetProductCategory(ID);

            return Json(category, JsonRequestBehavior.AllowGet);
        }

        /// <summary>
        /// 商品品牌维护
        /// </summary>
        /// <returns></returns>
        public ActionResult CommodityProduction()
        {
            return View();
        }

        /// <summary>
        /// 分类添加
        /// </summary>
        /// <returns></returns>
        public ActionResult ClassifyAdd()
        {
            return View();
        }

        /// <summary>
        /// 品牌添加
        /// </summary>
        /// <returns></returns>
        public ActionResult ProductionAdd()
        {
            ProductLineView viewProductModel = new ProductLineView();
            viewProductModel.productLine = new ProductLine();
            // Gives the view an empty product line, serialized to JSON, to use as the starting
            // model of the add form.
            ViewData["ProductLineView"] = viewProductModel.ToJson();
            return View();
        }

        /// <summary>
        /// 品牌列表
        /// </summary>
        /// <param name="CurrentPageIndex"></param>
        /// <returns></returns>
        public ActionResult GetBrand(int CurrentPageIndex)
        {
            int count;
            BrandInProductService brandService = new BrandInProductService();
            PagedList<ProductLine> list = new PagedList<ProductLine>();
            list.CurrentPageIndex = CurrentPageIndex;
            // The service reports the total row count through count, and the pager needs that
            // count to work out the number of pages.
            list.DataSource = brandService.GetBrandPageList(CurrentPageIndex, CurrentPageSize, out count);
            list.TotalRecords = count;
            return this.PartialView("CommodityProductionView", list);
        }

        /// <summary>
        /// 添加品牌
        /// </summary>
        /// <returns></returns>
        public string AddProductLine()
        {
            try
            {
                // Field mapping: txtSalesPriceRate1 fills the maximum sales rate and
                // txtSalesPriceRate fills the minimum.
                string name = Request["txtProduct"];
                string salesPriceRateMax = Request["txtSalesPriceRate1"];
                string wholeSalePriceRate = Request["txtWholeSalePriceRate"];
                string distributionPriceRate = Request["txtDistributionPriceRate"];
                string salesPriceRateMin = Request["txtSalesPriceRate"];
                ProductLine productLine = new ProductLine();
                // decimal.Parse throws when a rate field is missing or not a number. The catch
                // below then logs the error and returns an Error JSON with code "-1" instead of
                // "ok" or "no".
                productLine.DistributionPriceRate = decimal.Parse(distributionPriceRate);
                productLine.SalesPriceRateMin = decimal.Parse(salesPriceRateMin);
                productLine.SalesPriceRateMax = decimal.Parse(salesPriceRateMax);
                productLine.WholeSalePriceRate = decimal.Parse(wholeSalePriceRate);
                productLine.Name = name;
                productLine.DateModified = DateTime.Now;
                productLine.DateCreated = DateTime.Now;
                productLine.ModifiedBy = string.Empty;
                // The creator is taken from the signed-in user. ModifiedBy stays empty until the
                // first edit.
                productLine.CreatedBy = GetCurrentUser().UserCode;
                int i = productLineService.Add(productLine);
                // A positive return value from Add counts as success. Zero or less returns "no".
                if (i > 0)
                {
                    return "ok";
                }
                else
                {
                    return "no";
                }
            }
            catch (Exception ex)
            {
                Logger.Error(ex.ToString());
                var error = new MIDENIA.Framework.MetaData.Messaging.Error("-1", ex.Message);
                return error.ToJson();
            }
        }

        /// <summary>
        /// 修改品牌
        /// </summary>
        /// <returns></returns>
        public string UpdateProductLine()
        {
            try
            {
                int edithidUpdateId = Convert.ToInt32(Request["edithidUpdateId"]);
                // The existing row is loaded and then overwritten. If no row matches the id,
                // setting its properties throws, and the catch below turns that into the "-1"
                // error JSON.
                ProductLine productLine = productLineService.GetProductLineByID(edithidUpdateId);
                string name = Request["edittxtProduct"];
                string wholeSalePriceRate = Request["edittxtWholeSalePriceRate"];
                string distributionPriceRate = Request["edittxtDistributionPriceRate"];
                string salesPriceRateMax = Request["edittxtSalesPriceRate1"];
                string salesPriceRateMin = Request["edittxtSalesPriceRate"];
                productLine.DistributionPriceRate = decimal.Parse(distributionPriceRate);
                productLine.SalesPriceRateMin = decimal.Parse(salesPriceRateMin);
                productLine.SalesPriceRateMax = decimal.Parse(salesPriceRateMax);
                productLine.WholeSalePriceRate = decimal.Parse(wholeSalePriceRate);
                productLine.Name = name;
                productLine.DateModified = DateTime.Now;
                productLine.ModifiedBy = GetCurrentUser().UserCode;
                int i = productLineService.Modify(productLine);
                if (i > 0)
                {
                    // Runs only after the first Modify succeeds. It passes the id and the four
                    // rates to a second service overload in the order minimum sales, maximum
                    // sales, distribution, wholesale, and its result does not change the "ok"
                    // reply.
                    productLineService.Modify(edithidUpdateId, decimal.Parse(salesPriceRateMin), decimal.Parse(salesPriceRateMax), decimal.Parse(distributionPriceRate), decimal.Parse(wholeSalePriceRate));
                    return "ok";
                }
                else
                {
                    return "no";
                }
            }
            catch (Exception ex)
            {
                Logger.Error(ex.ToString());
                var error = new MIDENIA.Framework.MetaData.Messaging.Error("-1", ex.Message);
                return error.ToJson();
            }
        }

        /// <summary>
        /// 删除品牌
        /// </summary>
        /// <param name="srt"></param>
        /// <returns></returns>
        public string DeleteProduction(string srt)
        {
            try
            {
                // srt is a JSON array of id strings, for example ["3","7"]. The service returns
                // its own result string, which is passed back as it stands.
                List<string> list = AppHelper.JsonDeserialize<List<string>>(srt);
                BrandInProductService brandService = new BrandInProductService();
                string result = brandService.DeleteProduction(list);
                return result;
            }
            catch (Exception ex)
            {
                Logger.Error(ex.ToString());
                var error = new MIDENIA.Framework.MetaData.Messaging.Error("-1", ex.Message);
                return error.ToJson();
            }
        }

        /// <summary>
        /// 商品名称添加
        /// </summary>
        /// <returns></returns>
        public string GetCommodity()
        {
            ProductCategoryService productCategoryService = new ProductCategoryService();
            List<ProductNameTemporary> dataSource = productCategoryService.GetCategoryTree();
            
            // An empty tree returns "" rather than a JSON object with an empty list.
            if (dataSource.Count != 0)
            {
                foreach (ProductNameTemporary item in dataSource)
                {
                    // Appends one object per node, each followed by a comma. The id is written
                    // unquoted as a number. JsonConvert.ToString quotes and escapes the name and
                    // channel code, and null values become "".
                    response += "{\"value\":" + item.Id + ",\"text\":" + JsonConvert.ToString(item.Name ?? string.Empty) + ",\"Code\":" + JsonConvert.ToString(item.ChannelCode ?? string.Empty) + "},";
                }

                // Drops the final comma and wraps the items. With two nodes the result is
                // {"list":[{"value":1,"text":"A","Code":"X"},{"value":2,"text":"B","Code":"Y"}]}.
                return response = "{\"list\":[" + response.Substring(0, response.Length - 1) + "]}";
            }
            else
            {
                return "";
            }
        }

        /// <summary>
        /// 获取环境
        /// </summary>
        /// <returns></returns>
        public string GetOpened()
        {
            OpenedService openedService = new OpenedService();
            return openedService.GetOpened();
        }

        /// <summary>
        /// Public helper that CommodityClassify uses to put the classify list for an app code into
        /// view data.
        /// </summary>
        public List<Classify> GetOpenedOrSum(string appCode)
        {
            ProductCategoryService productCategoryService = new ProductCategoryService();
            return productCategoryService.GetClassifies(appCode);
        }

        /// <summary>
        /// 添加分类
        /// </summary>
        /// <param name="formCollection"></param>
        /// <returns></returns>
        [System.Web.Mvc.HttpPost]
        public ActionResult AddCommodity(FormCollection formCollection)
        {
            bool addresult = false;
            ProductCategory categoryModel = new ProductCategory();
            // Int32.Parse throws when selClassify is missing or not numeric. Nothing in this
            // action catches the exception.
            Int32 selClassify = Int32.Parse(Request["selClassify"]);
            string texName = Request["texName"];
            string hidClassify = Request["hidClassify"];
            string channelCode = Request["selIrrigationDitch"];

            // Looks up a product in the chosen parent category before the name check. The result
            // decides below whether a child category may be added.
            Product prod = productLineService.GetFirstProductInCategory(selClassify);
            // A name that is already in use returns "repeat" before anything is written.
            if (!_productCategoryService.IsNameUnused(texName))
            {
                return Content("repeat");
            }
            // A category is added only at the top level (parent 0) or under a parent that has no
            // product. Otherwise addresult stays false and the reply is "no".
            if (selClassify == 0 || prod == null)
            {
                categoryModel.ParentID = selClassify;
                categoryModel.Name = texName;
                categoryModel.ProductTypeID = 0;
                categoryModel.SEOTitle = hidClassify;
                categoryModel.SEOKeyword = texName;
                categoryModel.SEODescription = texName;
                // Every new category gets depth 1, order 0, TBCID 0 and status 1. The name is also
                // used as the SEO keyword and SEO description, and the hidden classify field
                // becomes the SEO title.
                categoryModel.Depth = 1;
                categoryModel.Odr = 0;
                categoryModel.TBCID = 0;
                categoryModel.Status = 1;
                categoryModel.rowCreatedDate = DateTime.Now;
                categoryModel.rowModifiedDate = DateTime.Now;
                categoryModel.IsDel = false;
                categoryModel.ChannelCode = channelCode;
                addresult = _productCategoryService.Add(categoryModel);
            }
            if (addresult)
            {
                return Content("ok");
            }
            return Content("no");
        }

        /// <summary>
        /// 修改分类
        /// </summary>
        /// <param name="formCollection"></param>
        /// <returns></returns>
        [System.Web.Mvc.HttpPost]
        public ActionResult UpdataCommodity(FormCollection formCollection)
        {
            bool addresult = false;
            Int32 editCategoryId = Convert.ToInt32(Request["editCategoryId"]);
            ProductCategory categoryModel = _productCategoryService.GetProductCategory(editCategoryId);
            string editselClassify = Request["editselClassify"];
            string edittexName = Request["edittexName"];
            string edithidClassify = Request["edithidClassify"];
            string channelCode = Request["edithidIrrigationDitch"];
            // Passes the category's own id along with the new name to the uniqueness check. A
            // taken name returns "repeat" before any field is changed.
            if (!_productCategoryService.IsNameUnused(edittexName, editCategoryId))
            {
                return Content("repeat");
            }
            // ParentID and Status are left as loaded. Only the name, SEO fields and channel code
            // come from the form, and the other fields are reset to the same fixed values that
            // AddCommodity uses.
            categoryModel.Name = edittexName;
            categoryModel.ProductTypeID = 0;
            categoryModel.SEOTitle = edithidClassify;
            categoryModel.SEOKeyword = edittexName;
            categoryModel.SEODescription = edittexName;
            categoryModel.Depth = 1;
            categoryModel.Odr = 0;
            categoryModel.TBCID = 0;
            categoryModel.ChannelCode = channelCode;
            categoryModel.IsDel = false;
            addresult = _productCategoryService.Modify(categoryModel);
            if (addresult)
            {
                return Content("ok");
            }
            return Content("no");
        }

        /// <summary>
        /// 分类
        /// </summary>
        /// <param name="CategoryPageIndex"></param>
        /// <returns></returns>
        public ActionResult CategoryList(int CategoryPageIndex)
        {
            ProductCategoryService productCategoryService = new ProductCategoryService();
            int totalCount;
            string strGroups = Request["groups"];
            // When groups are given, the page query runs once here only to store its total in view
            // data as count_irrigation. It then runs again below with the same arguments to fill
            // the list.
            if (!string.IsNullOrEmpty(strGroups))
            {
                productCategoryService.GetCategoryTreePage(strGroups, CategoryPageIndex, CurrentPageSize, out totalCount);
                ViewData["count_irrigation"] = totalCount;
            }
            PagedList<ProductNameTemporary> list = new PagedList<ProductNameTemporary>();
            list.CurrentPageIndex = CategoryPageIndex;
            // The totalCount written by this second call is the one the pager uses.
            list.DataSource = productCategoryService.GetCategoryTreePage(strGroups, CategoryPageIndex, CurrentPageSize, out totalCount);
            list.TotalRecords = totalCount;
            return this.PartialView("CommodtyClassifyView", list);
        }

        /// <summary>
        /// 删除分类
        /// </summary>
        /// <param name="ID"></param>
        /// <returns></returns>
        public string DeleteClassigy(int ID)
        {
            string result;
            try
            {
                // The service result is turned into a string. On an exception the action logs it
                // and returns the "-1" error JSON instead.
                result = _productCategoryService.DeleteCategory(ID).ToString();
            }
            catch (Exception ex)
            {
                Logger.Error(ex.ToString());
                var error = new MIDENIA.Framework.MetaData.Messaging.Error("-1", ex.Message);
                result = error.ToJson();
            }
            return result;
        }

        /// <summary>
        /// 批量删除分类
        /// </summary>
        /// <param name="srt"></param>
        /// <returns></returns>
        public string AllDeleteClassigy(string srt)
        {
            try
            {
                // srt has the same JSON array-of-ids form as in DeleteProduction.
                List<string> list = AppHelper.JsonDeserialize<List<string>>(srt);
                string result = _productCategoryService.DeleteCategories(list);
                return result;
            }
            catch (Exception ex)
            {
                Logger.Error(ex.ToString());
                var error = new MIDENIA.Framework.MetaData.Messaging.Error("-1", ex.Message);
                return error.ToJson();
            }
        }

        /// <summary>
        /// 返点比列表
        /// </summary>
        /// <param name="CurrentPageIndex">当前页</param>
        /// <param name="PageSize">每页条数</param>
        /// <param name="Where">条件</param>
        /// <returns>返回表格控件</returns>
        public ActionResult GetCommissionRatioList(int CurrentPageIndex, int PageSize, string Where)
        {
            PagedList<ProductCategory> list = new PagedList<ProductCategory>();
            int count;
            // The filter and groups are read from the request by name, with Groups capitalized.
            string strwhere = Request["Where"];
            string strGroups = Request["Groups"];
            list.CurrentPageIndex = CurrentPageIndex;
            // Groups are parsed, and the "q1" count is placed in view data as QianBu, only when a
            // Groups field was sent.
            if (strGroups != null)
            {
                ParseGroups(strGroups);
                ViewData["QianBu"] = _productCategoryService.GetCommissionRatioCount(strwhere, "q1");
            }
            list.DataSource = _productCategoryService.GetCommissionRatioList(strwhere, strGroups, PageSize, CurrentPageIndex, out count);
            list.TotalRecords = count;
            // PagesNumber is set to the number of rows on the current page, not to the number of
            // pages.
            list.PagesNumber = list.DataSource.Count;
            return this.PartialView("CommissionRatioView", list);
        }

        /// <summary>
        /// 批量修改返点率
        /// </summary>
        /// <param name="Srt"></param>
        /// <param name="CommissionRate"></param>
        /// <param name="NextCommissionRate"></param>
        /// <returns></returns>
        public ActionResult ModifyCommissionRate(string Srt, decimal CommissionRate, decimal NextCommissionRate)
        {
            // Srt is a JSON array of category ids. Both rates are applied to every id in it, and
            // the service's result string is returned as plain content. Nothing in this action
            // catches a malformed Srt.
            List<string> list = AppHelper.JsonDeserialize<List<string>>(Srt);
            string result = _productCategoryService.ModifyCommissionRate(list, CommissionRate, NextCommissionRate);
            return Content(result);
        }

        /// <summary>
        /// 获取返点
        /// </summary>
        /// <param name="id"></param>
        /// <returns></returns>
        public string GetCommissionRate(int id)
        {
            // Returns the matching category as JSON, or "" when no category has that id.
            ProductCategory category = _productCategoryService.Find(x => x.ID == id);
            if (category != null)
            {
                return AppHelper.JsonSerializer<ProductCategory>(category);
            }
            return "";
        }
    }
}
