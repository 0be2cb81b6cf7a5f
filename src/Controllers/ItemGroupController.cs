/*
 * Edits item groups. It lists system groups of type "I", shows an edit page for one group with the
 * product categories of channel "C002", saves a posted mapping from product ID to value, and
 * searches channel "C002" products. The edit page receives the group ID through ViewData and posts
 * it back with the mapping. The search loads every active item of the channel and fetches each
 * non-deleted product. It then narrows them in memory by category and by exact name or outer code,
 * treating the input fields' placeholder texts as empty input.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Web;
using System.Web.Mvc;
using MIDENIA.MetaData.DRP.Model;
using MIDENIA.Service.DRP.Data;
using MIDENIA.Service.DRP.Services;
using MIDENIA.Service.DRP.Services.Interfaces;
using MIDENIA.MetaData.Product.Model;
using MIDENIA.Service.Product.Services;
using MIDENIA.Service.Product.Services.Interfaces;
using log4net;
using MIDENIA.App.BMC.UI.Infrastructure;
using MIDENIA.MetaData.Security.Model;
using MIDENIA.Service.Security.Services;
using MIDENIA.Framework.Web.Mvc;



namespace MIDENIA.App.BMC.UI.Controllers
{
    public class ItemGroupController : AuthorizedController
    {
        // GET: /ItemGroup/
        public ActionResult Index()
        {
            return View();
        }


        /// <summary>
        /// 显示单品分组列表
        /// </summary>
        /// <returns></returns>
        public ActionResult ItemGroupList()
        {
            //来源pos，类型是单品分组，默认是天猫淘宝
            //手机端的单品分组都在SysGroup表里，查询传统的单品分组
            ISysGroupService sysGroupService = new SysGroupService();
            // Every type "I" group is listed, whatever its channel.
            List<SysGroup> sysGroups = sysGroupService.Filter(s => s.Type == "I").ToList(); 
            ViewData["SysGroups"] = sysGroups;
            return View();
        }

        /// <summary>
        /// 编辑某个单品分组
        /// </summary>
        /// <returns></returns>
        public ActionResult ItemGroupEdit(string SysGroupID)
        {
            //检查是否选择系统分组
            if (string.IsNullOrEmpty(SysGroupID))
            {
                return Content("error");
            }
            // An empty SysGroupID was answered with "error" above; a non-numeric one makes
            // Convert.ToInt32 throw here.
            int sysGroupID=Convert.ToInt32(SysGroupID);

            ISysGroupService sysGroupService = new SysGroupService();
            SysGroup sysGroup = sysGroupService.Find(s => s.ID == sysGroupID);
            // If the group is not found, the page still opens, only without SysGroupName.
            if (sysGroup!=null)
            {
                //传输SysGroup的名称view
                ViewData["SysGroupName"] = sysGroup.Name;
            }
            //传输SysGroup的id给view
            ViewData["SysGroupID"] = SysGroupID;

            IProductCategoryService productCategoryService = new ProductCategoryService();
            //这里的产品分类，暂时写死
            var productCategorys =
                productCategoryService.Filter(x => x.ChannelCode == "C002").ToList();
            ViewData["productCategorys"] = productCategorys;
            return View();
        }

        [HttpPost]
        public ActionResult ItemGroupEdit(FormCollection collection)
        {
            //获取前端表单提交的数据，Key-Value格式
            //F53A_C1001	7481|-1,7482|-1,7484|1
            var sendDatas = Request["sendDatas"];
            //获取系统分组，默认有两个：主推和活动
            var sysGroupid = Convert.ToInt32(Request["SysGroupID"]);
            // For "7481|-1,7482|-1,7484|1" the loop builds {7481: -1, 7482: -1, 7484: 1}. A
            // repeated product ID makes Dictionary.Add throw, and an empty or malformed entry
            // makes Convert.ToInt32 throw, so in those cases nothing is saved.
            string[] sendDataArray = sendDatas.Split(',');//拆分数据组
            Dictionary<int,int> productIdValues=new Dictionary<int, int>();
            foreach (var sendData in sendDataArray)
            {
                productIdValues.Add(Convert.ToInt32(sendData.Split('|')[0]), Convert.ToInt32(sendData.Split('|')[1]));
            }

            IItemGroupService itemGroupService = new ItemGroupService();
            string updater = "";//更新人
            string currentUser = "";//新增人
            // Without a user in Session, both the creator and updater codes stay empty strings and
            // the save still goes ahead.
            if (Session["User"]!=null)
            {
                //当前操作用户
                var user = Session["User"] as User;
                updater = user.UserCode;
                currentUser = user.UserCode;
            }

            itemGroupService.AddItemGroup(sysGroupid, productIdValues, updater, currentUser);
            // The response is "ok" whenever AddItemGroup returns without throwing; nothing it
            // returns is inspected.
            return Content("ok");
        }

        /// <summary>
        /// 返回当前的系统分类——分组，下的的单品
        /// </summary>
        /// <returns></returns>
        [HttpPost]
        public ActionResult GetItemGroupView()
        {
            //自定义商品分类ID
            var categoryID = Request["categoryID"] != null ? Request["categoryID"].Trim() : "";
            //商品ID
            var productID = Request["txtSearch"] != null ? Request["txtSearch"].Trim() : "";

            IProductService productService = new ProductService();

            IItemInChannelService itemInChannelsService = new ItemInChannelService();

            IProductInCategoryService productInCategoryService = new ProductInCategoryService();


            List<int> productInCategory_productIDs = new List<int>();
            int categoryIDInt=0;
            // The text "商品分类" counts as no category; only a real value is parsed, and a
            // non-numeric one makes Convert.ToInt32 throw.
            if (categoryID != "商品分类" && !string.IsNullOrEmpty(categoryID))
            {
                //查询出分类下的产品
                categoryIDInt = Convert.ToInt32(categoryID);
                productInCategory_productIDs =
                    productInCategoryService.Filter(x => x.CategoryID == categoryIDInt)
                        .Select(x => x.ProductID)
                        .ToList();
            }


            List<MIDENIA.MetaData.Product.Model.Product> products = new List<MIDENIA.MetaData.Product.Model.Product>();
            MIDENIA.MetaData.Product.Model.Product product = new MIDENIA.MetaData.Product.Model.Product();
            //取出有效的dentity(除了已经下架的)
            List<ItemInChannel> itemInChannels =itemInChannelsService.Filter(x => x.ChannelCode == "C002"&&x.Status!=0);

            // Products are fetched with one Find call per active item, skipping IDs whose product
            // is deleted or missing; every branch below filters this list.
            var productIDs = itemInChannels.Select(x => x.ProductID).ToList();
            foreach (var itemProductID in productIDs)
            {
                product = productService.Find(x => x.ID == itemProductID&&x.IsDel==false);
                if (product != null)
                {
                    products.Add(product);
                }
            }


            PagedList<MIDENIA.MetaData.Product.Model.Product> productModel = new PagedList<MIDENIA.MetaData.Product.Model.Product>();
            // With both inputs empty, the result is an empty page rather than all products.
            if (string.IsNullOrEmpty(categoryID) && string.IsNullOrEmpty(productID))
            {
                //筛选商品，包含在商品分类里的商品，查询所有的产品数据
                productModel.DataSource = productService.Filter(p=>false).ToList();//参数false则返回空的DataSource对象
            }
            else if (categoryID == "商品分类" && productID == "请输入商品名称或商家编码")
            {
                // Both placeholder texts mean nothing was entered, so the caller gets the plain
                // text "no result" instead of the partial view.
                return Content("no result");
            }
            else if (categoryID == "商品分类" && productID != "请输入商品名称或商家编码")
            {
                // productID was already trimmed when read, so this catches an empty search with no
                // category chosen.
                if (productID.Trim().Length == 0)
                {
                    productModel.DataSource = productService.Filter(p=>false).ToList();;
                }
                else
                {
                    //productID不为空其他为null
                    var productIDResult = products.Where(p => p.Name == productID||p.OuterCode== productID);
                    // Matching is exact on Name or OuterCode; there is no partial or
                    // case-insensitive match.
                    productModel.DataSource = productIDResult.ToList();
                }
            }
            else if (categoryID != "商品分类" && productID == "请输入商品名称或商家编码")
            {
                //查询虚拟
                var productIDResult = products.Where(p => productInCategory_productIDs.Contains(p.ID));
                // Only products whose IDs appear in the category mapping are kept. If categoryID
                // was empty, that ID list is empty too, so the result is empty.
                productModel.DataSource = productIDResult.ToList();
            }
            else if (categoryID != "商品分类" && productID != "请输入商品名称或商家编码")
            {
                //查询
                var productIDResult = products.Where(p => (categoryID == "" || productInCategory_productIDs.Contains(p.ID)) && (productID == "" || p.Name == productID || p.OuterCode == productID));
                // An empty categoryID or productID turns off that half of the filter. For example,
                // category 12 with search "" keeps every product in category 12, and no category
                // with "A100" keeps products named or coded "A100".
                productModel.DataSource = productIDResult.ToList();
            }
            // Every branch that does not return text renders the "ItemGroupView" partial, with the
            // filtered list as its data source.
            return PartialView("ItemGroupView", productModel);
        }
    }
}
