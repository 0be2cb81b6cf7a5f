/*
 * Serves the mobile customer card pages: a plain card page, and an entry form whose fields are the
 * custom field names set up for the customer card table type. Both pages get a footer logo URL
 * built from the path of the "C001" opened record. The form looks up the table type ID first and
 * then filters field names by it. If the table type row is missing, an exception ends the request
 * and the form never renders.
 */
using System;
using System.Linq;
using System.Web;
using System.Web.Mvc;
using MIDENIA.Service.Market.Services;
using MIDENIA.Service.Market.IServices.Interfaces;
using MIDENIA.Framework.Web.Mvc;
using MIDENIA.Service.Customer.Repositories;
using MIDENIA.Service.WS;


using MIDENIA.Portal.WeiXin.Services;
using MIDENIA.Portal.WeiXin.Services.Interfaces;
using MIDENIA.MetaData.WeiXin.Model;
using System.Linq.Expressions;
using MIDENIA.Service.Customer.Services;
using MIDENIA.Framework.Web.Enum;
using MIDENIA.MetaData.Market.Model;
using MIDENIA.Service.Customer.Services.Interfaces;


namespace MIDENIA.App.BMC.UI.Controllers
{
    public class WXCustomerCardMobileController : BaseController
    {
		public ActionResult CustomerCardPage()
		{
			ViewData["logoUrl"] = GetFooterLogo();
			return View();
		}

		/// <summary>
		/// 会员自定义的信息录入
		/// </summary>
		public ActionResult CustomerInfoForm()
		{
			ISelfFieldNameService selfFieldNameBiz = new SelfFieldNameService();
			// This throws when no SelfTableType row exists for the customer card type, so this
			// base data has to be seeded before the form can open.
			var selfTableTypeID = GetTableTypeID();//客户资料卡类型
			var selfFieldNames = selfFieldNameBiz.Filters(x => x.SelfTableTypeID == selfTableTypeID);
			// The filtered field names are turned into a list here, so the view gets loaded rows
			// rather than a query still to run.
			ViewData["selfFieldNames"] = selfFieldNames.ToList();
			ViewData["logoUrl"] = GetFooterLogo();
			return View();
		}

		/// <summary>
		/// 客户资料卡类型
		/// </summary>
		private int GetTableTypeID()
		{
			// The TableType column holds the enum's integer value as text, so the enum is cast to
			// int and then turned into a string before the comparison.
			var tableType = ((int)TableType.CustomerCard).ToString();
			ISelfTableTypeService customerCardTypeBiz = new SelfTableTypeService();
			var entity = customerCardTypeBiz.Find(x => x.TableType == tableType);
			if (entity == null)
			{
				throw new Exception("--------------->/WeiXinCustomerCardType/GetTableType SelfTableType表没有基础数据");
			}
			return entity.ID;
		}

		/// <summary>
		/// 查询页头LOGO处理
		/// </summary>
		public string GetFooterLogo()
		{
			OpenedService ser = new OpenedService();
			Opened open = ser.GetOpenedByCode("C001");
			// The file name is added straight after Path with no separator, so the stored Path
			// needs its own trailing slash for this to form a valid URL.
			string url = open.Path + "images/logo-cop.png";
			return url;
		}
	}
}
