/*
 * Lets a page list shops with their plugin contact details and save those details for one shop.
 * Index loads the category list into ViewData. ChangeInfo merges query-string values into a
 * V5Plugin_Info record and hands it to the service. GetTaobaoShop pages shop rows into the
 * DrpInfoList partial view and can narrow them by plugin state, using a shop-id clause built from
 * the service's info list. Each action creates its own V5Plugin_InfoService, so nothing is shared
 * between requests.
 */
using System;
using System.Collections.Generic;
using System.Web;
using System.Web.Mvc;
using MIDENIA.Service.DRP.Services;
using MIDENIA.MetaData.DRP.Model;
using MIDENIA.Framework.Web.Mvc;

namespace MIDENIA.App.BMC.UI.Controllers
{
    public class DrpPluginController : Controller
    {
        //
        // GET: /DrpPlugin/

        public ActionResult Index()
        {
            V5Plugin_InfoService service = new V5Plugin_InfoService();
            this.ViewData["InitView"] = service.GetCategory();
            return View();
        }

        /// <summary>
        /// 更改信息
        /// </summary>
        /// <returns></returns>
        public string ChangeInfo()
        {
            V5Plugin_Info model = new V5Plugin_Info();
            V5Plugin_InfoService service = new V5Plugin_InfoService();
            object shopId = this.Request.QueryString["ShopId"];
            object qq = this.Request.QueryString["QQ"];
            object tel = this.Request.QueryString["Tel"];
            object email = this.Request.QueryString["Email"];
            object weibo = this.Request.QueryString["Weibo"];
            object remark = this.Request.QueryString["Remark"];

            object state = this.Request.QueryString["State"];


            // When ShopId is absent, the model's ShopId stays at its default value, and that value
            // is still used for the lookup below.
            if (shopId != null)
                model.ShopId = Convert.ToInt32(shopId);
            V5Plugin_Info info = service.GetInfo(model.ShopId);
            // With a stored record, any field missing from the query string keeps its stored
            // value, so a request carrying only QQ changes QQ alone. Without a stored record,
            // missing fields stay unset.
            if (info != null)
            {
                if (qq != null)
                    model.QQ = qq.ToString();
                else
                    model.QQ = info.QQ;
                if (tel != null)
                    model.Tel = tel.ToString();
                else
                    model.Tel = info.Tel;
                if (email != null)
                    model.Email = email.ToString();
                else
                    model.Email = info.Email;
                if (weibo != null)
                    model.WeiBo = weibo.ToString();
                else
                    model.WeiBo = info.WeiBo;
                if (remark != null)
                    model.Remark = remark.ToString();
                else
                    model.Remark = info.Remark;
                if (state != null)
                    model.State = Convert.ToInt32(state.ToString());
                else
                    model.State = info.State;

                // The timestamp is stored as text in the server's current culture format.
                model.Date = DateTime.Now.ToString();
            }
            else
            {
                if (qq != null)
                    model.QQ = qq.ToString();
                if (tel != null)
                    model.Tel = tel.ToString();
                if (email != null)
                    model.Email = email.ToString();
                if (weibo != null)
                    model.WeiBo = weibo.ToString();
                if (remark != null)
                    model.Remark = remark.ToString();
                if (state != null)
                    model.State = Convert.ToInt32(state.ToString());
                model.Date = DateTime.Now.ToString();
            }

            service.ChangeInfo(model);

            // Returns "true" whenever ChangeInfo returns without throwing; a non-numeric ShopId or
            // State throws in Convert.ToInt32 before this point.
            return "true";
        }


        public ActionResult GetTaobaoShop(int CurrentPageIndex, string Where)
        {
            int total;
            PagedList<Shop_TaoBao> list = new PagedList<Shop_TaoBao>();
            V5Plugin_InfoService service = new V5Plugin_InfoService();
            // A zero page index from model binding returns the empty list. Otherwise the real page
            // number and filters are read again from the posted form.
            if (CurrentPageIndex != 0)
            {
                // Form page numbers start at 1, and subtracting 1 makes them zero-based. For
                // example, page 3 becomes 2, and rows 30 to 45 are then requested below.
                CurrentPageIndex = Convert.ToInt32(this.Request.Form["CurrentPageIndex"]) - 1;
                Where = this.Request.Form["Where"];
                string state = this.Request.Form["State"];
                if (state.Trim() != "All")
                {
                    List<V5Plugin_Info> infoList = service.GetInfoList(Convert.ToInt32(state));
                    string shopInfo = "";
                    foreach (V5Plugin_Info info in infoList)
                    {
                        shopInfo += info.ShopId + ",";
                    }
                    // "0" keeps the in-list non-empty when no shop has the chosen state, so the
                    // clause still parses and can only match shop id 0.
                    if (shopInfo == "")
                        shopInfo = "0";

                    shopInfo = " shopid in(" + shopInfo.Trim(',') + ") ";
                    if (Where != "")
                        Where = Where + " and " + shopInfo;
                    else
                        Where = shopInfo;
                }
                // The window is 15 rows per page, and total receives the full matching count for
                // the pager.
                List<Shop_TaoBao> shops = service.GetShop_TaoBao(out total, CurrentPageIndex * 15, ((CurrentPageIndex + 1) * 15), Where);

                list.DataSource = shops;
                list.TotalRecords = total;

                return PartialView("DrpInfoList", list);
            }
            else
            {
                return PartialView("DrpInfoList", list);
            }


        }

    }
}
