/*
 * Manages Taobao-linked shops for signed-in users. Index lists shops with a per-channel expiry
 * status, and DeleteShop removes a shop and then the products tied to its channel code.
 * Attestation and ShopAuthorize read token and expiry values from the query string and pass them
 * to the shop service. ShopAuthorize goes through CreateShop, which either refreshes expiry values
 * for a Taobao user already authorized or builds and saves a new shop. Every action shares the
 * single shopService created with the controller.
 */
using System;
using System.Collections.Generic;
using System.Web;
using System.Web.Mvc;
using MIDENIA.MetaData.Market.Model;
using MIDENIA.MetaData.Market.View;
using MIDENIA.Service.Market.Services;
using MIDENIA.Service.Product.Services;
using MIDENIA.EAI.Taobao.Services;
using MIDENIA.MetaData.Customer.Model;
namespace MIDENIA.App.BMC.UI.Controllers
{
	public class ShopController : MIDENIA.App.BMC.UI.Infrastructure.AuthorizedController
	{
		private IShopService shopService = new ShopService();
		public ActionResult Index()
		{
			List<Shop> list = this.shopService.GetTaoBaoShop();
			base.ViewData["list"] = list;
			base.ViewData["host"] = base.HttpContext.Request.Headers["Host"];
			// Keyed by ChannelCode, so if two listed shops share a code, Add throws an
			// ArgumentException and Index fails.
			Dictionary<string, string> dictionary = new Dictionary<string, string>();
			foreach (Shop current in list)
			{
				// The view looks up the string that IsOutOfDate returns by the shop's ChannelCode.
				string value2 = this.shopService.IsOutOfDate(current);
				dictionary.Add(current.ChannelCode, value2);
			}
			base.ViewData["outOfDate"] = dictionary;
			return base.View();
		}
		public string GenerateChannelCode()
		{
			base.Logger.Debug("GenerateChannelCode executed");
			string channelCode = this.shopService.GenerateChannelCode();
			base.Logger.Debug(channelCode);
			return channelCode;
		}
		/// <summary>
		/// Always returns a JSON Error: Error.Empty on success, or code -1 with the exception
		/// message after the full exception is logged.
		/// </summary>
		public string DeleteShop(int shopID)
		{
			string result;
			try
			{
				this.shopService.DeleteShop(new int[]
				{
					shopID
				});
				// The channel code is read through GetShopByID after DeleteShop has run. If that
				// lookup yields null, the exception lands in the catch and the caller gets the -1
				// error.
				string channelCode = this.shopService.GetShopByID(shopID).ChannelCode;
				IProductService productService = new ProductService();
				List<int> thisChannelProduct = productService.GetThisChannelProduct(channelCode);
				// Products are removed one call per product ID, all under the same channel code.
				foreach (int productID in thisChannelProduct)
				{
					productService.DeleteProductByChannel(channelCode, productID);
				}
				result = MIDENIA.Framework.MetaData.Messaging.Error.Empty.ToJson();
			}
			catch (Exception ex)
			{
				base.Logger.Error(ex.ToString());
				result = new MIDENIA.Framework.MetaData.Messaging.Error(-1, ex.Message).ToJson();
			}
			return result;
		}
		public ActionResult Attestation()
		{
			try
			{
				string accessToken = base.Request.QueryString["access_token"];
				string channelCode = base.Request.QueryString["code"];
				// Without access_token nothing is saved, but the redirect below still happens.
				if (accessToken != null)
				{
					Shop shop = new Shop();
					shop.Session = accessToken;
					shop.Account = base.Request.QueryString["taobao_user_nick"];
					// long.Parse throws on a missing or non-numeric value. The catch only logs it,
					// so no update is made and the user is still redirected.
					shop.R1_Expires_in = new long?(long.Parse(base.Request.QueryString["r1_expires_in"]));
					shop.R2_Expires_in = new long?(long.Parse(base.Request.QueryString["r2_expires_in"]));
					shop.Re_Expires_in = new long?(long.Parse(base.Request.QueryString["re_expires_in"]));
					shop.W1_Expires_in = new long?(long.Parse(base.Request.QueryString["w1_expires_in"]));
					shop.W2_Expires_in = new long?(long.Parse(base.Request.QueryString["w2_expires_in"]));
					shop.Refresh_Token = base.Request.QueryString["refresh_token"];
					shop.CreateData = new DateTime?(DateTime.Now);
					shop.ChannelCode = channelCode;
					this.shopService.UpdateShop(shop);
				}
			}
			catch (Exception ex)
			{
				base.Logger.Error(ex.ToString());
			}
			return this.Redirect("/Shop/Index");
		}
		public ActionResult ShopAuthorize()
		{
			try
			{
				this.CreateShop();
			}
			catch (Exception ex)
			{
				base.Logger.Error(ex.ToString());
				// Renders the shared Error view with the exception and this controller and action
				// names, instead of the normal view.
				return base.View("Error", new HandleErrorInfo(ex, "Shop", "ShopAuthorize"));
			}
			return base.View();
		}
		private void CreateShop()
		{
			string taobaoUserID = base.Request.QueryString["taobao_user_id"];
			// Already authorized: only the five expiry values are parsed and handed to
			// RecoveryShop with the user ID. Token, code and client parameters are ignored on this
			// path.
			if (this.shopService.HadImpowered(taobaoUserID))
			{
				Shop shop = new Shop();
				shop.R1_Expires_in = new long?(long.Parse(base.Request.QueryString["r1_expires_in"]));
				shop.R2_Expires_in = new long?(long.Parse(base.Request.QueryString["r2_expires_in"]));
				shop.Re_Expires_in = new long?(long.Parse(base.Request.QueryString["re_expires_in"]));
				shop.W1_Expires_in = new long?(long.Parse(base.Request.QueryString["w1_expires_in"]));
				shop.W2_Expires_in = new long?(long.Parse(base.Request.QueryString["w2_expires_in"]));
				this.shopService.RecoveryShop(taobaoUserID, shop);
				return;
			}
			string channelCode = base.Request.QueryString["code"];
			// A "C002" code is stored as "C003". Any other code is kept as given.
			if (channelCode == "C002")
			{
				channelCode = "C003";
			}
			ShopView shopView = new ShopView();
			shopView.Shop = new Shop();
			CustomerShopService customerShopService = new CustomerShopService();
			// Only Title is taken from this record. If the lookup returns null, the
			// NullReferenceException reaches ShopAuthorize's catch.
			CustomerShop customerShop = customerShopService.GetCustomerShop(base.Request.QueryString["taobao_user_nick"], 0);
			shopView.Shop.ChannelCode = channelCode;
			shopView.Shop.Account = base.Request.QueryString["taobao_user_nick"];
			shopView.Shop.Title = customerShop.Title;
			// Contact and address fields are set to empty strings instead of being left null.
			shopView.Shop.AreaInfo = string.Empty;
			shopView.Shop.Address = string.Empty;
			shopView.Shop.ZipCode = string.Empty;
			shopView.Shop.Sender = string.Empty;
			shopView.Shop.MobilePhone = string.Empty;
			shopView.Shop.TelPhone = string.Empty;
			shopView.Shop.ShopUrl = string.Empty;
			shopView.Shop.AppKey = long.Parse(base.Request.QueryString["client_id"]);
			shopView.Shop.ShopID = base.Request.QueryString["taobao_user_id"];
			shopView.Shop.AppSecret = base.Request.QueryString["client_secret"];
			shopView.Shop.Session = base.Request.QueryString["access_token"];
			// expires_in must be present and numeric, because ExpiresIn is a plain long, unlike
			// the five nullable expiry fields.
			shopView.Shop.ExpiresIn = long.Parse(base.Request.QueryString["expires_in"]);
			shopView.Shop.R1_Expires_in = new long?(long.Parse(base.Request.QueryString["r1_expires_in"]));
			shopView.Shop.R2_Expires_in = new long?(long.Parse(base.Request.QueryString["r2_expires_in"]));
			shopView.Shop.Re_Expires_in = new long?(long.Parse(base.Request.QueryString["re_expires_in"]));
			shopView.Shop.W1_Expires_in = new long?(long.Parse(base.Request.QueryString["w1_expires_in"]));
			shopView.Shop.W2_Expires_in = new long?(long.Parse(base.Request.QueryString["w2_expires_in"]));
			shopView.Shop.Refresh_Token = base.Request.QueryString["refresh_token"];
			shopView.Shop.CreateData = new DateTime?(DateTime.Now);
			this.shopService.SaveShop(shopView);
			// Runs only after SaveShop returns. If SaveShop throws, no customer shop is added.
			new MIDENIA.Service.Customer.BizHandlers.CustomerShop().AddCustomerShop(shopView.Shop.Account, 0);
		}
	}
}
