/*
 * Renders the 微生活 page for one category. Index takes the category ID and asks the WeiXin life
 * service for all properties of that category. A WXLife mapper then turns the result into view
 * models, which go to the view through ViewData. The controller derives from AuthorizedController.
 * Each call builds its own service and mapper, so no state is kept between requests.
 */
using System;
using System.Web;
using System.Web.Mvc;
using MIDENIA.Service.Market.Services;
using MIDENIA.Service.Market.IServices.Interfaces;
using MIDENIA.MetaData.Market.Model;
using MIDENIA.MetaData.WeiXin.Model;
using MIDENIA.MetaData.WeiXin.Report;
using MIDENIA.Service.Customer.Repositories;
using MIDENIA.Service.Customer.Services.Interfaces;
using MIDENIA.Portal.WeiXin.Services;
using MIDENIA.Service.Product.Repositories;
using MIDENIA.Framework.Web.Mvc;
using System.Data.SqlClient;
using System.Data.Common;
using ThoughtWorks.QRCode.Codec;
using System.Drawing.Imaging;
using System.Net.Sockets;
using System.Xml.Serialization;
using LitJson;
using MIDENIA.Service.Product.Services;
using Newtonsoft.Json;
using MIDENIA.Framework;
using MIDENIA.Service.Order.Data;
using MIDENIA.Service.Order.Repositories;
using MIDENIA.MetaData.Order.Model;
using MIDENIA.Portal.WeiXin.Services.Interfaces;
using System.Web.Configuration;
using MIDENIA.Service.Customer.Services;
using MIDENIA.Service.Order.Services;
using MIDENIA.MetaData.Product.Model;
using MIDENIA.Portal.WeiXin;
using MIDENIA.Service.WS;
using MIDENIA.Service.Delivery.Repositories;
using MIDENIA.MetaData.Customer.Model;
using MIDENIA.Service.Delivery.Services.Interfaces;
using MIDENIA.Service.Delivery.Services;
using MIDENIA.Service.Security.Repositories;
using MIDENIA.Portal.WeiXin.Services.Interfaces;
using System.Web;
using MIDENIA.App.BMC.UI.ViewModels.WeiXin;
using MIDENIA.App.BMC.UI.Mapping.WeiXin;
using V5ESB.Utilities;
using MIDENIA.App.BMC.UI.Infrastructure;
using System.Linq.Expressions;

namespace MIDENIA.App.BMC.UI.Controllers
{
	/// <summary>
	/// 微生活
	/// </summary>
    public class WXLifeController : AuthorizedController
    {
		/// <param name="categoryID">分类id</param>
		public ActionResult Index(int categoryID)
		{
			IWXLifeService wxLifeBiz = new WXLifeService();
			// categoryID is a non-nullable int, so MVC cannot run this action for a request that
			// does not supply it.
			var wxCategoryView = wxLifeBiz.GetAllPropertyByCategoryID(categoryID);
			// Here WXLife is used only as a converter from the service result to the view's data.
			var mapper = new WXLife();
			var datas = mapper.ConvertToWXLifeModel(wxCategoryView);
			// The view reads the list under the key wxLifePropList, so a new key here needs the
			// same change in the view.
			ViewData["wxLifePropList"] = datas;
			return View();
		}
    }
}
