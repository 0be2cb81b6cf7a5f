/*
 * Drives a Taobao product import through session state across several requests. StartImport finds
 * the authorized shops for a shop code, starts a full download for each, and keeps the task key
 * together with the shop session and account in Session. StartExecuteImport then polls that key
 * for progress. ImportSucceed and ImportFail clear the task, and StartImportFail starts a partial
 * download for chosen item IDs, replacing the stored key so that later polls follow the new task.
 * Other actions list working shops, prepare a page with a product's sales price, and pass through
 * GetThisChannelTaobaoSid.
 */
using System;
using System.Collections.Generic;
using System.Web;
using System.Web.Mvc;
using MIDENIA.Framework.MetaData.Messaging;
using MIDENIA.Framework.Services;
using MIDENIA.MetaData.Market.Model;
using MIDENIA.MetaData.Product.Messaging;
using MIDENIA.MetaData.Product.Model;
using MIDENIA.App.BMC.UI.ViewModels.Product;
using MIDENIA.Service.Market.Services;
using MIDENIA.Service.Product.Services;
using System.Web.SessionState;
using V5ESB.Utilities;

namespace MIDENIA.App.BMC.UI.Controllers
{
    /// <summary>
    /// 导入商品Controller
    /// </summary>
    public class ImportGoodsController : MIDENIA.App.BMC.UI.Infrastructure.AuthorizedController, IRequiresSessionState
    {
        // 店铺 Service
        private IShopService shopService = new ShopService();

        /// <summary>
        /// Both services are created with each controller instance, and MVC builds a new controller
        /// per request, so only Session carries import state between requests.
        /// </summary>
        private IProductService productService = new ProductService();

        /// <summary>
        /// 首页
        /// </summary>
        /// <returns>店铺列表</returns>
        [HttpGet()]
        public ActionResult Index()
        {
            List<Shop> shopList = shopService.GetWorkingShop();
            ViewData["list"] = shopList;

            return View();
        }

        /// <summary>
        /// 导入商品首页
        /// </summary>
        /// <returns>导入商品首页</returns>
        public ActionResult Import()
        {
            Logger.Debug("Action->Import begin");
            // Stores the shop code from the id parameter; StartImport later overwrites it with its
            // own Code parameter.
            Session["Code"] = Request["id"];
            return View();
        }

        /// <summary>
        /// 开始导入[淘宝]
        /// </summary>
        /// <returns>jSon格式结果[成功时返回KeyId]</returns>
        public string StartImport()
        {
            Logger.Debug("Action->StartImport begin");
            try
            {
                // A missing Code becomes an empty string rather than null, so the ToString on the
                // next line cannot throw.
                Session["Code"]=Request["Code"] == null ? string.Empty : Request["Code"];
                string code = Session["Code"].ToString();
                Logger.Debug("code->"+code);
                // 拿到需要授权的店铺
                List<Shop> impowerShopList = shopService.GetImpowerShop(code);
                // Having no authorized shop for the code raises a BizException, which the catch
                // below turns into error JSON with code "-1".
                if (impowerShopList.Count == 0)
                {
                    throw new BizException(string.Format("店铺不存在，店铺代码[{0}]", code??string.Empty));
                }

                // 调用中台服务器的方法开始导入
                string keyId = "";
                // Each authorized shop gets its own full download, but keyId, session and nick are
                // overwritten on every pass. With two shops, Session ends up holding the second
                // shop's task key, session and account.
                for (int i = 0; i < impowerShopList.Count; i++)
                {
                    Logger.Debug(string.Format("Session:[{0}], Nick:[{1}]", impowerShopList[i].Session??string.Empty, impowerShopList[i].Account??string.Empty));
                    keyId = productService.StartTaobaoFullDownload(impowerShopList[i].Session, impowerShopList[i].Account, code);
                    Logger.Debug("KeyId:"+keyId);
                    Session["session"] = impowerShopList[i].Session;
                    Session["nick"] = impowerShopList[i].Account;
                }
                

                // 将取得的任务 Id 放置
                Session["KeyId"] = keyId;

                // Success returns Error.Empty as JSON; the task key stays on the server in Session
                // and is not part of the response.
                return Error.Empty.ToJson();
            }
            catch (Exception e)
            {
                Logger.Error(e.ToString());
                return new Error("-1", e.Message).ToJson();
            }
        }

        /// <summary>
        /// 执行导入[淘宝]
        /// </summary>
        /// <returns>执行导入模型结果json</returns>
        public string StartExecuteImport()
        {
            Logger.Debug("Action->StartExecuteImport begin");
            try
            {
                // 从 Session 中 拿到 Key Id
                string keyId = Session["KeyId"].ToString();
                Logger.Debug("StartExecuteImport key:"+keyId);
                // 取得淘宝导入商品进度
                ImportResult result = productService.GetTaobaoDownloadStatus(keyId);
                // The counts are kept in Session as well as returned. Without a KeyId from an
                // earlier start call, the read above throws inside the try, and the caller gets
                // error JSON.
                Session["SucceedCount"] = result.SuccessCount;
                Session["FailCount"] = result.FailCount;

                return result.ToJson();
            }
            catch (Exception e)
            {
                return new Error("-1", e.Message).ToJson();
            }
        }

        /// <summary>
        /// 执行导入页面
        /// </summary>
        /// <returns>执行导入页面</returns>
        public ActionResult ExecuteImport()
        {
            Logger.Debug("Action->ExecuteImport begin");
            return View();
        }
        
        /// <summary>
        /// 导入成功页面
        /// </summary>
        /// <returns>导入成功页面</returns>
        public ActionResult ImportSucceed()
        {
            Logger.Debug("Action->ImportSucceed begin");
            // Needs a KeyId in Session from StartImport or StartImportFail; no try block surrounds
            // this read.
            string keyId = Session["KeyId"].ToString();
            Logger.Debug("ImportSucceed key:"+keyId);
            productService.ClearTaobaoDownloadTask(keyId);
            return View();
        }
        
        /// <summary>
        /// 导入失败页面
        /// </summary>
        /// <returns>导入失败页面</returns>
        public ActionResult ImportFail()
        {
            Logger.Debug("Action->ImportFail begin");
            try
            {
                string keyId = Session["KeyId"].ToString();
                Logger.Debug("ImportFail keyId:"+keyId);
                
                // The result of clearing the task becomes the view's list. If anything throws, the
                // view still renders but without ViewData["list"].
                ViewData["list"] = productService.ClearTaobaoDownloadTask(keyId);

                return View();
            }
            catch (Exception e)
            {
                Logger.Error(e.ToString());
                return View();
            }
        }

        /// <summary>
        /// 导入失败执行导入处理
        /// </summary>
        /// <param name="multiNumID">商品集合</param>
        /// <returns>执行导入结果json</returns>
        public string StartImportFail(string multiNumID)
        {
            Logger.Debug("Action->StartImportFail begin");
            try
            {
                // 把Json转化成集合然后发送给中台进行处理
                var numIIDs = V5ESB.Utilities.AppHelper.JsonDeserialize<List<Int64>>(multiNumID);

                // multiNumID is a JSON array such as [101,102], read as a list of Int64 item IDs.
                // These three Session values are set by StartImport; if it has not run in this
                // session, ToString throws and the caller gets error JSON.
                string code = Session["Code"].ToString();
                string session = Session["session"].ToString();
                string nick = Session["nick"].ToString();
                

                // 执行淘宝导入干活 Taobao商品部分导入
                Session["KeyId"] = productService.StartTaobaoPartDownload(session, nick, numIIDs, code);

                // Replacing KeyId means later StartExecuteImport polls and the success or failure
                // pages act on this partial download, not on the earlier full one.
                return Error.Empty.ToJson();
            }
            catch (Exception e)
            {
                Logger.Error(e.ToString());

                return new Error("-1", e.Message).ToJson();
            }
        }
        
        /// <summary>
        /// 上架
        /// </summary>
        /// <param name="productId">产品ID</param>
        /// <returns>上架页面</returns>
        public ActionResult Grounding(int productId)
        {
            Logger.Debug("Action->Grounding begin");
            ProductPriceViewModel model = new ProductPriceViewModel();

            // 取得店铺情报
            model.shops = shopService.GetWorkingShop();

            // 取得产品明细
            ProductDetail productDetail = productService.GetProductDetail(productId);
            // A missing product detail throws BizException out of the action; unlike the JSON
            // actions, nothing here catches it.
            if (productDetail == null)
            {
                throw new BizException(string.Format("产品明细不存在，产品ID[{0}]", productId));
            }

            // Only the product's ID and sales price reach the model, together with every working
            // shop.
            model.SalesPrice = productDetail.SalesPrice;

            model.ProductID = productId;
            return View(model);
        }
        
        /// <summary>
        /// 获取本渠道淘宝店铺的Tid
        /// </summary>
        /// <param name="channelCode"></param>
        /// <returns></returns>
        public string GetThisChannelTaobaoSid(string channelCode)
        {
            // The service result is returned as a plain string, which MVC writes directly as the
            // response body.
            return shopService.GetThisChannelTaobaoSid(channelCode);
        }
    }
}
