/*
 * Serves the product management screens of an MVC back office: listing and searching products,
 * editing them, publishing them to sales channels, repricing and retitling them, uploading their
 * images and tracing how they were shared. Most actions pull request values, pass them to the
 * shared product or shop service, and hand the result to a view or return it as a JSON or plain
 * string. Write actions follow one convention: Error.Empty JSON on success, code "-1" with the
 * exception message when something throws, and code "-2" with joined sync messages when the
 * service reports channel errors. The share breadcrumb is kept in Session between calls to
 * GetProductShare, so those calls depend on each other's order.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Text;
using System.Web;
using System.Web.Mvc;
using System.Configuration;
using System.IO;
using System.Text.RegularExpressions;

using MIDENIA.App.BMC.UI.Infrastructure;
using MIDENIA.App.BMC.UI.ViewModels.Product;
using MIDENIA.Framework.MetaData.Messaging;
using MIDENIA.Framework.Services;
using MIDENIA.Framework.Web.Mvc;
using MIDENIA.MetaData.Market.Model;
using MIDENIA.MetaData.Product.Messaging;
using MIDENIA.MetaData.Product.Model;
using MIDENIA.MetaData.Product.View;
using MIDENIA.Service.Delivery.Services;
using MIDENIA.Service.Market.Services;
using MIDENIA.Service.Product.Services;
using V5ESB.Utilities;
using Newtonsoft.Json.Linq;
using Newtonsoft.Json;
using MIDENIA.Service.Product.Common;
using MIDENIA.Service.DRP.Services;
using MIDENIA.Portal.WeiXin.Services;
using MIDENIA.App.BMC.UI.Mapping.Product;
using MIDENIA.App.BMC.UI.Mapping.Common;
using MIDENIA.MetaData.Delivery.Model;
using MIDENIA.MetaData.Delivery.View;
using MIDENIA.MetaData.WeiXin.Model;
using MIDENIA.Service.Product.Entities;


namespace MIDENIA.App.BMC.UI.Controllers
{
    /// <summary>
    /// Every action runs under AuthorizedController; the two service fields below are created with
    /// each controller instance and shared by all of its actions.
    /// </summary>
    public class ProductController : AuthorizedController
    {
        private IShopService shopService = new ShopService();
        private IProductService productService = new ProductService();
    
        //
        // GET: /Product/
        public ActionResult Index(int? page)
        {
            // Loads everything the list page needs up front: authorised channels, product lines
            // and an empty price template for the client to fill.
            ViewData["shop"] = shopService.GetImpowerOpenedForProduct();
            ViewData["productLineInfo"] = productService.GetProductLineInfo();

            // The template holds exactly one blank ChannelPriceRate, so the serialized JSON shows
            // the client the shape of a rate entry without any values.
            SetOnSaleRequest priceTemplateRequest = new SetOnSaleRequest();
            priceTemplateRequest.ChannelPriceRates = new List<ChannelPriceRate>();
            priceTemplateRequest.ChannelPriceRates.Add(new ChannelPriceRate());
            ViewData["priceTemplate"] = priceTemplateRequest.ToJson();

            string appCode = Request["appCode"];
            // A missing appCode becomes an empty string, so the view never receives null.
            appCode = appCode == null ? "" : appCode;
            ViewData["appCode"] = appCode;
            return View();
        }

        public ActionResult ProductGrounding(int productId)
        {
            ProductPriceViewModel priceModel = new ProductPriceViewModel();

            // Builds the listing form from the working shops and the product's current sales
            // price; a missing detail row raises BizException instead of rendering an empty form.
            priceModel.shops = shopService.GetWorkingShop();
            ProductDetail detail = productService.GetProductDetail(productId);
            if (detail == null)
            {
                throw new BizException(String.Format("产品明细不存在，产品ID[{0}]", productId));
            }
            priceModel.SalesPrice = detail.SalesPrice;
            priceModel.ProductID = productId;

            return View(priceModel);
        }

        public ActionResult Undercarriage()
        {
            ViewData["list"] = shopService.GetWorkingShop();
            return View();
        }

        public ActionResult ProductList(int ProductPageIndex)
        {
            int totalRecord;
            string where = Request["Where"];
            string groups = Request["Groups"];
            PagedList<ProductViewReport> data = new PagedList<ProductViewReport>();
            data.CurrentPageIndex = ProductPageIndex;
            // Group counts are only computed when a Groups value is posted; each of the five count
            // codes runs against the same Where filter so the tabs show totals for the current
            // search.
            if (groups != null)
            {
                string[] parentGroups = ParseGroups(groups);
                string groupValue = GetGroupValue(parentGroups[0]);
                ViewData["tempQuanBu"] = productService.GetProductCount(where, "q1");
                ViewData["d1"] = productService.GetProductCount(where, "d1");
                ViewData["d2"] = productService.GetProductCount(where, "d2");
                ViewData["d3"] = productService.GetProductCount(where, "d3");
                ViewData["d4"] = productService.GetProductCount(where, "d4");

            }
            // Pages are fixed at 15 rows; the service fills totalRecord with the unpaged count, so
            // requesting page 3 returns rows 31 to 45 while TotalRecords stays the full total.
            IList<ProductViewReport> productList = productService.GetProductList(where, groups, ProductPageIndex, 15, out totalRecord);
            data.DataSource = productList;
            data.TotalRecords = totalRecord;
            data.PagesNumber = data.DataSource.Count;

            return PartialView("ProductList", data);
        }

        /// <summary>
        /// Search results are not paged: the whole match list is converted with the appCode and
        /// TotalRecords is simply its count.
        /// </summary>
        public ActionResult SearchProducts(string condition, string appCode)
        {           
            PagedList<ViewModels.Product.ProductList> data = new PagedList<ViewModels.Product.ProductList>();
            List<Product> productList = productService.SearchProducts(condition, appCode);
            List<ViewModels.Product.ProductList> productLists = Mapping.Product.ProductList.ConvertToProductList(productList, appCode);
            data.DataSource = productLists;
            data.TotalRecords = productLists.Count;
           
            return PartialView("ProductList", data);
        }

        public int GetProductCountByGroups()
        {
            int totalRecord;
            string where = Request["Where"];
            string groups = Request["Groups"];
            // Convert.ToInt32 turns a missing CurrentPageIndex into 0 rather than throwing.
            int currentPageIndex = Convert.ToInt32(Request["CurrentPageIndex"]);

            // Only the out total of the paged query is used; the returned page itself is
            // discarded.
            productService.GetPagedProduct(out totalRecord, where, groups, currentPageIndex, 15);
            return totalRecord;
        }

        [ValidateInput(false)]
        public ActionResult AddProduct(int? productID)
        {
            // A null or zero ID opens an empty editor for a new product; any other value loads the
            // existing product for editing.
            if (productID == 0 || !productID.HasValue)
            {
                return View();
            }

            int productIDInt = 0;
            // For a non-null int the parse of its own string form always succeeds, so in practice
            // the else branch is unreachable.
            if (int.TryParse(productID.ToString(), out productIDInt))
            {
                ProductView productView = productService.GetProductView(productIDInt);
                string productViewStr = AppHelper.JsonSerializer<ProductView>(productView);
                ProductFoodSecurityInfo productFoodSecurityInfo = productService.GetProductFoodSecurityInfo(productIDInt);
                // When there is no food security record the view receives an empty string instead
                // of JSON, and the client has to handle both forms.
                string foodSecurityInfoStr = "";
                if (productFoodSecurityInfo != null)
                {
                        foodSecurityInfoStr = AppHelper.JsonSerializer<ProductFoodSecurityInfo>(productFoodSecurityInfo);
                }

                ViewData["productViewObj"] = productViewStr;
                ViewData["foodSecurityInfo"] = foodSecurityInfoStr;
                // Opening the product in the editor also clears its bold flag through the service.
                productService.SetProductNoBold(productIDInt);
                return View();
            }
            else
            {
                return View();
            }
        }

        public ActionResult ProductDetail(int? productID, string appCode)
        {
            int productIDInt = 0;

            // A null or zero ID makes the action return null, so the response has no view.
            if (productID.HasValue && productID != 0 && int.TryParse(productID.ToString(), out productIDInt))
            {
                ProductView productView = productService.GetProductView(productIDInt);
                // Any appCode except "PLATFORM" gets the product's channel-specific name in place
                // of its base name before anything is built from the view object.
                if (productView != null && appCode != "PLATFORM")//如果不是总部登陆，则显示新名称
                {
                    string newName = productService.GetItemInChannelProductName(productView.Product.ID, appCode);
                    productView.Product.Name = newName;
                }
                if (productView != null)
                {
                    List<ProductChennelInfoModel> productChannelInfoList = ProductChennelInfo.ConvertToProductChennelInfoModelList(productView);
                    List<MetaData.Product.Model.Product> preAndNextProduct = productService.GetPreAndNextProduct(productIDInt, appCode);
                    string tbCategoryName = productService.GetTBCategoryName(productView.Product.TBCID);

                    ProductLine productLine = productService.GetProductLineByID(productView.Product.ProductLineID);
                    string productLineName = "";
                    if (productLine != null)
                    {
                        productLineName = productLine.Name;
                    }
                    // The view only gets a two-state flag: 1 when Status is exactly 1 and 0 for
                    // every other status.
                    int skuSaleState = productView.Product.Status == 1 ? 1 : 0;
                    // The service derives the lowest and highest SKU prices from the loaded
                    // product view; the view receives the dictionary unchanged.
                    Dictionary<int, string> lowestAndHighestPriceDic = productService.GetSKUPriceRange(productView);
                    
                    ViewData["productObj"] = productView;
                    ViewData["productChannelList"] = productChannelInfoList;
                    ViewData["preAndNext"] = preAndNextProduct;
                    ViewData["TBCategoryName"] = tbCategoryName;
                    ViewData["productLineName"] = productLineName;
                    ViewData["skuSaleState"] = skuSaleState;
                    ViewData["skuDic"] = lowestAndHighestPriceDic;
                    productService.SetProductNoBold(productIDInt);
                }
                else
                {
                    // An unknown ID still renders the view, with productObj set to an empty string
                    // as the marker for "not found".
                    ViewData["productObj"] = "";
                }
                return View();
            }
            else
            {
                return null;
            }
        }

        /// <summary>
        /// Repeats ProductDetail step for step, including the channel renaming and the bold reset,
        /// so a change made to one action usually has to be made in the other as well.
        /// </summary>
        public ActionResult ProductView(int? productID, string appCode)
        {
            int productID_Int = 0;
            if (productID.HasValue && productID != 0 && int.TryParse(productID.ToString(), out productID_Int))
            {
                ProductView productView = productService.GetProductView(productID_Int);
                if (productView != null && appCode != "PLATFORM")//如果不是总部登陆，则显示新名称
                {
                    string newName = productService.GetItemInChannelProductName(productView.Product.ID, appCode);
                    productView.Product.Name = newName;
                }
                if (productView != null)
                {
                    List<ProductChennelInfoModel> productChannelInfoList = ProductChennelInfo.ConvertToProductChennelInfoModelList(productView);
                    List<MetaData.Product.Model.Product> preAndNextProduct = productService.GetPreAndNextProduct(productID_Int, appCode);
                    string tbCategoryName = productService.GetTBCategoryName(productView.Product.TBCID);

                    ProductLine productLine = productService.GetProductLineByID(productView.Product.ProductLineID);
                    string productLineName = "";
                    if (productLine != null)
                    {
                        productLineName = productLine.Name;
                    }
                    int skuSaleState = productView.Product.Status == 1 ? 1 : 0;
                    Dictionary<int, string> lowestAndHighestPriceDic = productService.GetSKUPriceRange(productView);

                    ViewData["productObj"] = productView;
                    ViewData["productChannelList"] = productChannelInfoList;
                    ViewData["preAndNext"] = preAndNextProduct;
                    ViewData["TBCategoryName"] = tbCategoryName;
                    ViewData["productLineName"] = productLineName;
                    ViewData["skuSaleState"] = skuSaleState;
                    ViewData["skuDic"] = lowestAndHighestPriceDic;
                    productService.SetProductNoBold(productID_Int);
                }
                else
                {
                    ViewData["productObj"] = "";
                }
                return View();
            }
            else
            {
                return null;
            }
        }

        /// <summary>
        /// Input validation is turned off because the posted JSON carries rich-text HTML.
        /// </summary>
        [ValidateInput(false)]
        [AcceptVerbs(HttpVerbs.Post)]
        public string SaveProduct(string productViewStr, string foodSecurityInfoStr)
        {
            try
            {
                // Both payloads have to deserialize before anything is saved; a null from either
                // one aborts the save with a format error.
                ProductView productView = AppHelper.JsonDeserialize<ProductView>(productViewStr);
                ProductFoodSecurityInfo foodSecurityInfo = AppHelper.JsonDeserialize<ProductFoodSecurityInfo>(foodSecurityInfoStr);
                if (productView == null || foodSecurityInfo == null)
                {
                    throw new Exception("格式错误");
                }

                int productIDInt = productService.SaveProduct(productView, foodSecurityInfo);
                // On success the response is the bare new product ID, not JSON, so the client
                // tells success from failure by the format of the reply.
                return productIDInt.ToString();

            }
            catch (Exception ex)
            {
                this.Logger.Error(ex.ToString());
                return new Error("-1", ex.Message).ToJson();
            }
        }

        /// <summary>
        /// 发布新建的产品
        /// </summary>
        /// <param name="setOnSaleRequestStr"></param>
        /// <returns></returns>
        [ValidateInput(false)]
        [AcceptVerbs(HttpVerbs.Post)]
        public string PublishProductForAdd(string setOnSaleRequestStr)
        {
            List<SyncError> syncErrors = new List<SyncError>();
            try
            {
                SetOnSaleRequest setOnSaleRequest = AppHelper.JsonDeserialize<SetOnSaleRequest>(setOnSaleRequestStr);
                if (setOnSaleRequest == null)
                {
                    throw new Exception("设置发布的价格格式错误");
                }
                // The service collects channel failures in syncErrors instead of throwing them, so
                // a publish can partly succeed and still come back as "-2".
                productService.PublishProduct(setOnSaleRequest, ref syncErrors);
                if (syncErrors.Count == 0)
                {
                    return Error.Empty.ToJson();
                }
                else
                {
                    // Sync messages are flattened as message, then each sub-message followed by
                    // ';', then '##' per error; for example an error "A" with subs "x" and "y"
                    // becomes "Ax;y;##".
                    StringBuilder sbMessage = new StringBuilder();
                    foreach (SyncError syncError in syncErrors)
                    {
                        sbMessage.Append(syncError.Message);
                        foreach (SubSyncError subSyncError in syncError.SubSyncErrors)
                        {
                            sbMessage.Append(subSyncError.Message + ";");
                        }
                        sbMessage.Append("##");
                    }
                    return new Error("-2", sbMessage.ToString()).ToJson();
                }
            }
            catch (Exception ex)
            {
                this.Logger.Error(ex.ToString());
                return new Error("-1", ex.Message).ToJson();
            }
        }

        /// <summary>
        /// 编辑保存商品并发布
        /// </summary>
        /// <param name="productViewStr"></param>
        /// <param name="setOnSaleRequestStr"></param>
        /// <param name="foodSecurityInfoStr"></param>
        /// <returns></returns>
        [ValidateInput(false)]
        [AcceptVerbs(HttpVerbs.Post)]
        public string SaveProductAndPublish(string productViewStr, string setOnSaleRequestStr, string foodSecurityInfoStr)
        {
            List<SyncError> syncErrors = new List<SyncError>();
            try
            {
                // All three payloads are parsed and checked before anything is written, so a
                // malformed price or food security payload never leaves a half-saved product.
                ProductView productView = AppHelper.JsonDeserialize<ProductView>(productViewStr);
                if (productView == null)
                {
                    throw new Exception("编辑商品格式错误");
                }

                SetOnSaleRequest setOnSaleRequest = AppHelper.JsonDeserialize<SetOnSaleRequest>(setOnSaleRequestStr);
                if (setOnSaleRequest == null)
                {
                    throw new Exception("设置发布的价格格式错误");
                }

                ProductFoodSecurityInfo foodSecurityInfo = AppHelper.JsonDeserialize<ProductFoodSecurityInfo>(foodSecurityInfoStr);
                if (foodSecurityInfo == null)
                {
                    throw new Exception("食品安全信息格式错误");
                }

                // The product is forced to TagID 1 whenever it is saved through this combined
                // save-and-publish route.
                productView.Product.TagID = 1;

                // The save has to happen before the publish so that the publish request applies to
                // the stored product.
                int productIDInt = productService.SaveProduct(productView, foodSecurityInfo);
                Regex digits = new Regex(@"^\d+$");
                // The regex only matches non-negative IDs, so a negative return from SaveProduct
                // stops the publish with an error.
                if (digits.IsMatch(productIDInt.ToString()))
                {
                    productService.PublishProduct(setOnSaleRequest, ref syncErrors);
                }
                else
                {
                    throw new Exception("编辑保存发生错误");
                }

                if (syncErrors.Count == 0)
                {
                    return Error.Empty.ToJson();
                }
                else
                {
                    StringBuilder sbMessage = new StringBuilder();
                    foreach (SyncError syncError in syncErrors)
                    {
                        sbMessage.Append(syncError.Message);
                        foreach (SubSyncError subSyncError in syncError.SubSyncErrors)
                        {
                            sbMessage.Append(subSyncError.Message + ";");
                        }
                        sbMessage.Append("##");
                    }
                    return new Error("-2", sbMessage.ToString()).ToJson();
                }
            }
            catch (Exception ex)
            {
                this.Logger.Error(ex.ToString());
                return new Error("-1", ex.Message).ToJson();
            }
        }

        [ValidateInput(false)]
        [AcceptVerbs(HttpVerbs.Post)]
        public string PublishToSingleChannel(string channelItemViewObjStr, string destributionPriceStr, string productInCategoryCategoryIDsStr)
        {
            SyncError syncError = new SyncError();
            try
            {
                ChannelItemView channelItemView = AppHelper.JsonDeserialize<ChannelItemView>(channelItemViewObjStr);
                if (channelItemView == null)
                {
                    throw new Exception("渠道商品格式错误");
                }
                List<int> productInCategoryCategoryIDs = AppHelper.JsonDeserialize<List<int>>(productInCategoryCategoryIDsStr);
                // Only channel code "C002" needs a distribution price; that payload is parsed and
                // required only for this code, and every other channel passes null.
                if (channelItemView.ChannelItem.ChannelCode == "C002")
                {
                    DestributionPrice destributionPrice = AppHelper.JsonDeserialize<DestributionPrice>(destributionPriceStr);
                    if (destributionPrice == null)
                    {
                        throw new Exception("分销价格格式错误");
                    }
                    productService.PublishToSingleChannel(channelItemView, destributionPrice, productInCategoryCategoryIDs, ref syncError);
                }
                else
                {
                    productService.PublishToSingleChannel(channelItemView, null, productInCategoryCategoryIDs, ref syncError);
                }
                // Since && binds tighter than ||, the call counts as a success when syncError is
                // null, or when its message is empty and it has no sub-errors.
                if (syncError == null || string.IsNullOrEmpty(syncError.Message) && syncError.SubSyncErrors.Count == 0)
                {
                    return Error.Empty.ToJson();
                }
                else
                {
                    // Unlike the multi-channel paths, sub-messages here are joined with no
                    // separator and no '##' marker.
                    StringBuilder sbMessage = new StringBuilder();
                    sbMessage.Append(syncError.Message);
                    foreach (SubSyncError subSyncError in syncError.SubSyncErrors)
                    {
                        sbMessage.Append(subSyncError.Message);
                    }
                    return new Error("-2", sbMessage.ToString()).ToJson();
                }
            }
            catch (Exception ex)
            {
                this.Logger.Error(ex.ToString());
                return new Error("-1", ex.Message).ToJson();
            }
        }

        [HttpPost]
        public String UploadImage()
        {
            // The reply is a plain string: empty when no file arrives, an error text when a check
            // fails, or the stored file name on success, which the rich-text editor puts into its
            // image path.
            HttpPostedFileBase postedFile = Request.Files[0];
            //如果文件不存在
            if (postedFile == null)
            {
                return string.Empty;//不需要考虑文件上传失败的情况（除了参数不正确），富文本框中将自动过滤无效的图片路径
            }
            string fileName = postedFile.FileName;//客户端文件名 
            int fileSize = postedFile.ContentLength;
            // The extension is lowercased before the check, so "photo.JPG" passes as ".jpg".
            string strExt = Path.GetExtension(fileName).ToLower();//后缀名称		 
            string errInfo = "";

            //验证文件类型是否被允许
            if (strExt != ".png" && strExt != ".gif" && strExt != ".jpg" && strExt != ".jpeg")
            {
                errInfo = "图片类型只能为gif,png,jpg,jpeg";
                return errInfo;
            }

            // 512000 bytes is 500 × 1024, which matches the 500KB in the message; a file of
            // exactly 512000 bytes is still accepted.
            if (fileSize > 512000)
            {
                errInfo = "图片大小不能超过500KB";
                return errInfo;
            }

            //防止重命名文件重复
            Random random = new Random();
            //保存后的文件名
            string saveFileName = System.DateTime.Now.ToString("yyyyMMddhhmmss") + random.Next(100000, 999999) + strExt;
            try
            {
                //生成文件路径
                string FileDic = Server.MapPath("~/UploadFile/Product/");
                if (!Directory.Exists(FileDic))
                {
                    Directory.CreateDirectory(Server.MapPath("~/UploadFile/Product/"));
                }
                // The original is saved first because both thumbnails are read from this stored
                // file.
                postedFile.SaveAs(Server.MapPath("~/UploadFile/Product/") + saveFileName);
                errInfo = saveFileName;
                string originPath = FileDic;//富文本加入上传的图片
                // Each thumbnail size comes from an app setting; a missing setting falls back to
                // 320 by 320 inside CreateThumbnail.
                CreateThumbnail(saveFileName, originPath, ConfigurationManager.AppSettings["WeixinPic"]);//产品列表的缩略图
                CreateThumbnail(saveFileName, originPath, ConfigurationManager.AppSettings["WeixinDetailBigPic"]);//产品详情大图
            }
            catch (System.Exception ex)
            {
                // Any failure while saving or thumbnailing sends back the exception message in
                // place of a file name.
                errInfo = ex.Message;
            }
            return errInfo;
        }

        /// <summary>
        /// 创建缩略图
        /// </summary>
        private void CreateThumbnail(string uploadFileName, string originPath, string thumbnailImageSize)
        {
            // The setting is read as "width*height"; "160*120" gives 160 by 120, and int.TryParse
            // sets a part that fails to parse to 0.
            int width = 320;
            int height = 320;
            if (!String.IsNullOrEmpty(thumbnailImageSize))
            {
                string[] size = thumbnailImageSize.Split('*');
                int.TryParse(size[0], out width);
                int.TryParse(size[1], out height);
            }
            // Thumbnails are grouped into folders by width alone, so "160*120" is written under
            // ~/ThumbnailImage/160/UploadFile/Product/ with the same file name as the original.
            string thumbPath = Server.MapPath("~/ThumbnailImage/" + width + "/UploadFile/Product/");
            if (!Directory.Exists(thumbPath))
            {
                Directory.CreateDirectory(Server.MapPath("~/ThumbnailImage/" + width + "/UploadFile/Product/"));
            }
            var thumbnail = new ThumbnailImage();
            string error = "";
            // The error text filled in by MakeThumbnail is never read, so a failed thumbnail does
            // not change what UploadImage returns.
            thumbnail.MakeThumbnail(originPath + uploadFileName, thumbPath + uploadFileName, width, height, ref error);
        }

        public int DeleteProductImg(string imgName)
        {
            // The base folder is resolved to a full path and given a trailing separator, so a
            // sibling folder whose name only begins with "Product" fails the prefix test below.
            string baseDir = Path.GetFullPath(Server.MapPath("~/UploadFile/Product/"));
            if (!baseDir.EndsWith(Path.DirectorySeparatorChar.ToString()))
            {
                baseDir += Path.DirectorySeparatorChar;
            }
            // Combining and then resolving turns segments like "../x.png" into an absolute path;
            // any result outside the upload folder returns 0 and nothing is deleted.
            string imgPath = Path.GetFullPath(Path.Combine(baseDir, imgName ?? string.Empty));
            if (!imgPath.StartsWith(baseDir, StringComparison.OrdinalIgnoreCase))
            {
                return 0;
            }
            // The return is 1 only when a file was actually deleted, and 0 when the name is
            // rejected or the file does not exist.
            if (System.IO.File.Exists(imgPath))
            {
                System.IO.File.Delete(imgPath);
                return 1;

            }
            else
            {
                return 0;
            }
        }

        public string DeleteProduct(int id, string appCode)
        {
            try
            {
                // Only "PLATFORM" deletes the product itself; every caller, that one included,
                // then has its state updated through SetProductState.
                if (appCode == "PLATFORM")//如果是总部登陆
                {
                    productService.DeleteProduct(id);
                }
                productService.SetProductState(id);
                return Error.Empty.ToJson();
            }
            catch (Exception ex)
            {
                this.Logger.Error(ex.ToString());
                return new Error("-1", ex.Message).ToJson();
            }
        }

        [HttpPost]
        public string DeleteAllSelectedProduct()
        {
            string productIDs = Request.Form["deleteProductIDArray"];
            string appCode = Request.Form["appCode"];
            // The IDs arrive as a JSON array of strings posted in the form.
            List<string> productArray = JsonConvert.DeserializeObject<List<string>>(productIDs);
            foreach (string productID in productArray)
            {
                // Convert.ToInt32 runs outside the try, so a non-numeric ID throws out of the
                // action instead of producing the "-1" error JSON.
                int productIDInt = Convert.ToInt32(productID);
                try
                {
                    if (appCode == "PLATFORM")//如果是总部登陆
                    {
                        productService.DeleteProduct(productIDInt);
                    }
                    productService.SetProductState(productIDInt);
                }
                catch (Exception ex)
                {
                    this.Logger.Error(ex.ToString());
                    // Processing stops at the first failure; products handled before it keep their
                    // changes, and the remaining ones are not touched.
                    return new Error("-1", ex.Message).ToJson();
                }
            }
            return Error.Empty.ToJson();
        }

        public string GetImpowerChannel()
        {
            // This local service shadows the shopService field, so the call runs on a fresh
            // instance.
            IShopService shopService = new ShopService();
            List<Opened> openeds = shopService.GetImpowerOpenedForProduct();
            string jsonData = JsonConvert.SerializeObject(openeds);

            return jsonData;
        }
       
        /// <summary>
        /// 取得淘宝所有运费模版信息
        /// </summary>
        /// <returns></returns>
        public string GetTaobaoAllDeliveryTemplate()
        {
            DeliveryService deliveryService = new DeliveryService();
            List<DeliveryTemplate> deliveryTemplates = deliveryService.GetDeliveryTemplates();
            string jsonData = JsonConvert.SerializeObject(deliveryTemplates);

            return jsonData;
        }

        public string GetDeliveryTemplate(long id)
        {
            DeliveryService deliveryService = new DeliveryService();
            DeliveryTemplateView deliveryTemplateView = deliveryService.GetDeliveryTemplate(id);
            // The template view is reshaped into fee rows by the mapping helper before it is
            // serialized for the client.
            List<DeliveryFeeTemplateModel> deliveryFeeTemplateModel = DeliveryFeeTemplate.ConvertToDeliveryFeeTemplateModel(deliveryTemplateView);
            string jsonData = JsonConvert.SerializeObject(deliveryFeeTemplateModel);

            return jsonData;
        }

        public string GetDeliveryCalculate(long deliveryID)
        {
            DeliveryService deliveryService = new DeliveryService();
            return deliveryService.GetDeliveryCalculate(deliveryID).ToString();
        }

        public string SetProductInStock(string multiIDStr, string multiCodeStr)
        {
            Logger.Debug("SetProductInStock executed");
            Logger.Debug("multiCode -> " + multiCodeStr);
            Logger.Debug("multiID -> " + multiIDStr);

            try
            {
                // Codes and IDs are deserialized into separate lists and passed to the service
                // together, so the client has to send them in matching order.
                List<string> multiCode = AppHelper.JsonDeserialize<List<string>>(multiCodeStr);
                List<int> multiID = AppHelper.JsonDeserialize<List<int>>(multiIDStr);
                productService.SetProductInStock(multiID, multiCode);
                return Error.Empty.ToJson();
            }
            catch (Exception ex)
            {
                Logger.Error(ex.ToString());
                // This overload takes the code as an int, unlike the string "-1" used by most
                // other actions.
                return new Error(-1, ex.Message).ToJson();
            }
        }

        public string SetProductOnSale(string setOnSaleRequestStr, string productLineID)
        {
            Logger.Debug("SetProductOnSale executed");
            Logger.Debug("setOnSaleMessageStr -> " + setOnSaleRequestStr);

            List<SyncError> syncErrors = new List<SyncError>();
            string returnMsg;
            try
            {
                SetOnSaleRequest setOnSaleRequest = AppHelper.JsonDeserialize<SetOnSaleRequest>(setOnSaleRequestStr);
                // "-1" means the product line stays unchanged; any other value must be numeric,
                // and each listed product is moved to that line before it goes on sale.
                if (productLineID != "-1")//若为-1则为不改变产品线
                {
                    int productLineIDInt = Convert.ToInt32(productLineID);
                    foreach (int productId in setOnSaleRequest.MultiProductID)
                    {
                        var product = productService.GetProductByID(productId);
                        product.ProductLineID = productLineIDInt;
                        // Each product is updated one at a time before SetProductOnSale runs, so a
                        // failure partway through leaves the earlier products already moved to the
                        // new line.
                        productService.UpdateProductInfo(product);
                    }
                }
                productService.SetProductOnSale(setOnSaleRequest, ref syncErrors);

                if (syncErrors.Count == 0)
                {
                    returnMsg = Error.Empty.ToJson();
                }
                else
                {
                    StringBuilder sbMessage = new StringBuilder();
                    foreach (SyncError syncError in syncErrors)
                    {
                        sbMessage.Append(syncError.Message);
                        foreach (SubSyncError subSyncError in syncError.SubSyncErrors)
                        {
                            sbMessage.Append(subSyncError.Message + ";");
                        }
                        sbMessage.Append("##");
                    }
                    returnMsg = new Error("-2", sbMessage.ToString()).ToJson();
                }
            }
            catch (Exception ex)
            {
                // On an exception the collected sync errors are dropped, and only the exception
                // message is reported.
                syncErrors = null;
                Logger.Error(ex.ToString());
                returnMsg = new Error(-1, ex.Message).ToJson();
            }
            return returnMsg;
        }
        public string GetDestributionSpec(string channelCode, int productID)
        {
            List<ProductSpecForDestributionModel> productSpecForDestributions = productService.ConvertToProductSpecForDestributionModel(channelCode, productID);
            string jsonData = AppHelper.JsonSerializer<List<ProductSpecForDestributionModel>>(productSpecForDestributions);

            return jsonData;
        }

        public string GetProductLineInfo()
        {
            List<ProductLine> productLines = productService.GetProductLineInfo();
            string jsonData = AppHelper.JsonSerializer<List<ProductLine>>(productLines);

            return jsonData;
        }

        public string GetProductInCategoryIDsByProductIDAndChannelCode(int productID, string channelCode)
        {
            List<int> productInCateogrysIDSet = productService.GetProductInCategoryIDsByProductID(productID, channelCode);
            string jsonData = AppHelper.JsonSerializer<List<int>>(productInCateogrysIDSet);

            return jsonData;
        }

        public string GetProductByID(int productID)
        {
            Product product = productService.GetProductByID(productID);
            string jsonData = AppHelper.JsonSerializer<Product>(product);

            return jsonData;
        }

        public string GetProductInCategoryInfo(string channelCode)
        {
            List<ProductCategory> productInCategorys = productService.GetProductInCategoryInfo(channelCode);
            string jsonData = AppHelper.JsonSerializer<List<ProductCategory>>(productInCategorys);

            return jsonData;
        }

        [HttpPost]
        public string RecommendToChannel(string recommendInfoStr)
        {
            RecommendInfo recommendInfo = AppHelper.JsonDeserialize<RecommendInfo>(recommendInfoStr);
            string result = productService.RecommendToChannel(recommendInfo);

            return result;
        }

        [HttpPost]
        public string UnRecommendToChannel(string recommendInfoStr)
        {
            RecommendInfo recommendInfo = AppHelper.JsonDeserialize<RecommendInfo>(recommendInfoStr);
            string result = productService.UnRecommendToChannel(recommendInfo);

            return result;
        }

        [HttpPost]
        public string ChanngeProductInCategory(string multiIDStr, string productInCategoryCategoryIDsStr, string channelCode)
        {
            List<int> multiID = AppHelper.JsonDeserialize<List<int>>(multiIDStr);
            List<int> productInCategoryCategoryIDs = AppHelper.JsonDeserialize<List<int>>(productInCategoryCategoryIDsStr);
            string result = productService.SetMultiProductInCategoryForMultiProduct(productInCategoryCategoryIDs, multiID, channelCode);

            return result;
        }

        [HttpPost]
        public string UpdatePrice(string updatePriceStr)
        {
            UpdatePrice updatePrice = AppHelper.JsonDeserialize<UpdatePrice>(updatePriceStr);
            List<SyncError> syncErrors = new List<SyncError>();
            int methodResult = productService.UpdatePrice(updatePrice, ref syncErrors);

            // A non-zero result is the ID of a product whose repriced values would fall below
            // zero; its name is looked up to build the message.
            if (methodResult != 0)
            {
                string name = productService.GetProductByID(methodResult).Name;
                return new Error("-2", "设置失败，名称为[" + name + "]的商品按此规则调价后有部分价格小于0").ToJson();
            }
            else
            {
                var sb = new StringBuilder();
                // Only the first sync error with a non-null message is reported; sub-errors and
                // any later errors are ignored.
                foreach (SyncError item in syncErrors)
                {
                    if (item.Message != null)
                    {
                        sb.Append(item.Message);
                        break;
                    }
                }
                if (sb.ToString() == "")
                {
                    return Error.Empty.ToJson();
                }
                return new Error("-2", sb.ToString()).ToJson();

            }
        }

        [HttpPost]
        public string UpdateTitle(string multiIDStr, string titleItem, string prefix, string suffix, string channelCode)
        {
            List<SyncError> syncErrors = new List<SyncError>();
            List<int> multiIDs = AppHelper.JsonDeserialize<List<int>>(multiIDStr);
            // The result is "0" on success; any other value is a product ID that blocked the
            // update.
            string resultStr = productService.UpdateTitle(multiIDs, titleItem, prefix, suffix, channelCode, ref syncErrors);//提供本地错误
            if (resultStr != "0")
            {
                Product product = productService.GetProductByID(Convert.ToInt32(resultStr));
                // If that ID still resolves to a product, the new title broke the length or
                // empty-title rule; if it no longer resolves, the product has been deleted.
                if (product != null)
                {
                    return "错误，所选商品或其渠道上的标题修改后将超过25个字符或为空";
                }
                else
                {
                    return "商品被删除";
                }
            }
            else
            {
                if (syncErrors.Count > 0)
                {
                    StringBuilder sbMessage = new StringBuilder();
                    foreach (SyncError syncError in syncErrors)
                    {
                        sbMessage.Append(syncError.Message);
                        foreach (SubSyncError subSyncError in syncError.SubSyncErrors)
                        {
                            sbMessage.Append(subSyncError.Message + ";");
                        }
                        sbMessage.Append("##");
                    }
                    // Unlike most actions, these replies are raw strings rather than Error JSON,
                    // so the caller checks for "0".
                    return sbMessage.ToString();
                }
                else
                {
                    return "0";
                }
            }
        }

        public string GetItemInChannelProductName(int productID, string channelCode)
        {
            return productService.GetItemInChannelProductName(productID, channelCode);
        }

        public string IsOutOfDate(string channelCode, string multiIDStr)
        {
            List<int> multiID = AppHelper.JsonDeserialize<List<int>>(multiIDStr);
            string outOfDateShopName = productService.IsOutOfDate(channelCode, multiID);

            // The service returns an empty string when no shop is out of date, and that case is
            // mapped to "0".
            if (outOfDateShopName == "")
            {
                return "0";
            }
            else
            {
                return outOfDateShopName;
            }
        }

        public string IsTimerEnabled()
        {
            // Reports whether the shared timer from SingleThread.GetInstance is running, as "1" or
            // "0".
            System.Timers.Timer singleThread = SingleThread.GetInstance();

            if (singleThread.Enabled)
            {
                return "1";
            }
            else
            {
                return "0";
            }
        }

        /// <summary>
        /// 发布产品成功
        /// </summary>
        /// <returns></returns>
        public ActionResult PublishOK()
        {
            return View();
        }

        /// <summary>
        /// 保存产品成功
        /// </summary>
        /// <returns></returns>
        public ActionResult SaveOK()
        {
            return View();
        }
        // 分享
        public ActionResult ProductShare()
        {
            return View();
        }
        /// <summary>
        /// 分享页面
        /// </summary>
        /// <param name="currentPageIndex"></param>
        /// <param name="where"></param>
        /// <returns></returns>
        public ActionResult GetProductShare(int currentPageIndex, string where)
        {

            ProductShareService productShareService = new ProductShareService();
            UserInfoService userInfoService = new UserInfoService();
            PagedList<ProductSharePlus> data = new PagedList<ProductSharePlus>();
            // A page index of 0 skips all loading and renders an empty list, which gives the
            // partial view an empty first render.
            if (currentPageIndex != 0)
            {
                // The posted page number is 1-based, so page 3 becomes index 2 and the query below
                // skips 30 rows and takes 15.
                currentPageIndex = Convert.ToInt32(Request.Form["CurrentPageIndex"]) - 1;
                where = Request.Form["Where"];
                // For this action Where carries the product ID, so a non-numeric value throws
                // here.
                int productId = Convert.ToInt32(where);
                string productName = Request.Form["name"];
                string url = Request.UrlReferrer.ToString();
                string type = Request.Form["Type"];
                string depth = Request.Form["Depth"];
                string firstLoginName = "";
                //产品分享：1层时,DataSource为产品一级分享的列表
                if (type == "1")
                {
                    // First-level shares (ParentID 0) are all loaded, counted for TotalRecords and
                    // then paged in memory.
                    var shares = productShareService.Filters(x => x.ProductID == productId && x.ParentID == 0).ToList();
                    data.TotalRecords = shares.Count;
                    shares = shares.Skip(currentPageIndex * 15).Take(15).ToList();
                    List<ProductSharePlus> lstProductShare = new List<ProductSharePlus>();
                    foreach (var item in shares)
                    {
                        string newname = item.LoginName;
                        // The first sharer on the current page names the breadcrumb entry, before
                        // that name is swapped for a nickname.
                        if (firstLoginName == "") firstLoginName = newname;
                        UserInfo userInfo = userInfoService.Find(x => x.WeiXinUserName == newname);
                        // Sharers with a user record and a non-empty nickname are shown by that
                        // nickname; all others get the "not followed" label with their raw login
                        // name.
                        if (userInfo != null && userInfo.NickName != null && !string.IsNullOrEmpty(userInfo.NickName))
                        {
                            newname = userInfo.NickName;
                        }
                        else
                        {
                            newname = "未关注用户(" + item.LoginName + ")";
                        }
                        item.LoginName = newname;
                        ProductSharePlus newitem = new ProductSharePlus();
                        newitem.productShare = item;
                        // isNext tells the view whether this share has child shares it can drill
                        // into.
                        if (productShareService.GetNextCount(item.ProductID, item.ID) == 0)
                        {
                            newitem.isNext = false;
                        }
                        else
                        {
                            newitem.isNext = true;
                        }
                        lstProductShare.Add(newitem);
                    }
                    data.DataSource = lstProductShare;
                    if (shares.Count == 0)
                    {
                        // A first-level request always resets the breadcrumb, either to the "not
                        // shared yet" text or to a single HTML link that points back to the
                        // referring page.
                        Session["ProductShareCrumb"] = "还未被任何人分享";
                    }
                    else
                    {
                        Session["ProductShareCrumb"] = "一级分享：" + "<a href='" + url + "'class='c07'>" + firstLoginName + "(等" + shares.Count + "人)</a>";
                    }
                }
                else // 其他层
                {
                    int totalRecords;
                    var shares = productShareService.GetProductShare(out totalRecords, where, depth);
                    data.TotalRecords = totalRecords;
                    shares = shares.Skip(currentPageIndex * 15).Take(15).ToList();
                    List<ProductSharePlus> lstProductShare = new List<ProductSharePlus>();
                    foreach (var item in shares)//对用户名为空的进行处理
                    {
                        string newname = item.LoginName;
                        if (firstLoginName == "") firstLoginName = newname;
                        UserInfo userInfo = userInfoService.Find(x => x.WeiXinUserName == newname);
                        if (userInfo != null && userInfo.NickName != null && !string.IsNullOrEmpty(userInfo.NickName))
                        {
                            newname = userInfo.NickName;
                        }
                        else
                        {
                            newname = "未关注用户(" + item.LoginName + ")";
                        }
                        item.LoginName = newname;
                        ProductSharePlus newitem = new ProductSharePlus();
                        newitem.productShare = item;
                        if (productShareService.GetNextCount(item.ProductID, item.ID) == 0)
                        {
                            newitem.isNext = false;
                        }
                        else
                        {
                            newitem.isNext = true;
                        }
                        lstProductShare.Add(newitem);
                    }
                    data.DataSource = lstProductShare;
                    // The breadcrumb is comma-separated and is expected to be in Session already,
                    // which a first-level request sets.
                    string str = Session["ProductShareCrumb"].ToString();
                    string[] strs = str.Split(',');
                    // An empty depth becomes -1, so the length check below never matches and the
                    // loop produces an empty breadcrumb.
                    if (depth == null || string.IsNullOrEmpty(depth)) depth = "-1";
                    //当深度与集合长度相等时说明其不是点击进入下一层
                    if (strs.Length == Convert.ToInt32(depth))
                    {
                        // An empty page appends nothing, so the breadcrumb stays as it was.
                        if (shares.Count != 0)
                        {
                            Session["ProductShareCrumb"] = Session["ProductShareCrumb"] + "," + firstLoginName + "(等" + shares.Count + "人)" + "|" + url;
                        }
                    }
                    else//点击进入下一层，删除后面的链接 
                    {
                        str = "";
                        for (int i = 0; i <= Convert.ToInt32(depth) && i < strs.Length; i++)
                        {
                            str += strs[i] + ",";
                        }
                        Session["ProductShareCrumb"] = str.Trim(',');
                    }

                }
            }
            return PartialView("ProductShareList", data);
        }

        /// <summary>
        /// 改变排序(置顶，上升，下降，置底)
        /// </summary>
        /// <param name="type"></param>
        /// <param name="productID"></param>
        /// <returns></returns>
        [HttpPost]
        public string ChangeSort(string type, int productID)
        {
            string result = "";
            // Each known keyword maps to one repositioning call on the service; any other type
            // returns an empty string and changes nothing.
            switch (type)
            {
                case "TOP":
                    result = productService.TopProduct(productID);
                    break;
                case "UP":
                    result = productService.UpProduct(productID);
                    break;
                case "DOWN":
                    result = productService.DownProduct(productID);
                    break;
                case "BOTTOM":
                    result = productService.BottomProduct(productID);
                    break;
                default: break;
            }
            return result;
        }
    }
}
