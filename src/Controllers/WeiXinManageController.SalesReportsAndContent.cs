/*
 * This part of the WeiXin management controller covers distribution sales statistics, a paged
 * sales ranking, a product page and content settings: share text, the public account image,
 * posters, recruitment, and whether distributors need review. Most settings live in one record. It
 * is read with Find(x => true) and then added or modified. Actions answer with short text that the
 * page checks, such as "ok", "no", an empty string or a Chinese message, or with JSON. The sales
 * summary works on lists the caller has already loaded and only queries order products itself.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Web;
using System.Web.Mvc;
using MIDENIA.Framework.Web.Mvc;
using MIDENIA.MetaData.WeiXin.Model;
using MIDENIA.MetaData.WeiXin.Report;
using MIDENIA.Service.Customer.Repositories;
using MIDENIA.Service.Customer.Services.Interfaces;
using MIDENIA.Service.Order.Repositories;
using MIDENIA.Portal.WeiXin.Services;
using MIDENIA.Service.Product.Repositories;
using MIDENIA.Framework.Web.Mvc;
using System.Data;
using MIDENIA.Service.Market.Services;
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
using MIDENIA.MetaData.Order.Model;
using MIDENIA.Portal.WeiXin.Services.Interfaces;
using System.Web.Configuration;
using MIDENIA.Service.Customer.Services;
using MIDENIA.Service.Order.Services;
using MIDENIA.MetaData.Product.Model;
using MIDENIA.MetaData.Market.Model;
using MIDENIA.Portal.WeiXin;
using MIDENIA.Service.WS;
using MIDENIA.Service.Delivery.Repositories;
using MIDENIA.MetaData.Customer.Model;
using MIDENIA.Service.Delivery.Services.Interfaces;
using MIDENIA.Service.Delivery.Services;
using MIDENIA.Service.Security.Repositories;
using MIDENIA.App.BMC.UI.Infrastructure;
using MIDENIA.App.BMC.UI.Mapping;
using MIDENIA.App.BMC.UI.ViewModels;
using MIDENIA.App.BMC.UI.ViewModels.WeiXin;
using V5ESB.Utilities;
using System.Linq.Expressions;

namespace MIDENIA.App.BMC.UI.Controllers
{
	/// <summary>
	/// 微信管理Controller
	/// </summary>
	public partial class WeiXinManageController : BMC.UI.Infrastructure.AuthorizedController
	{
		#region variables
		private IActivityTypeService _activityTypeService = new ActivityTypeService();
		private IActivityAwardsService _activityAwardsService = new ActivityAwardsService();
		private IAwardService _awardService = new AwardService();
		private IActivityRuleService _activityRuleService = new ActivityRuleService();
		private readonly ICustomerService _CustomerService = new CustomerService();
		#endregion
		#region 分销销售额统计
		/// <summary>
		/// Counts use inclusive ranges over the lists passed in. NewDistributors counts records
		/// created between fromDate and toDate. DistributorsCount counts every record created up to
		/// toDate. For example, records created on days 1, 5 and 12 with a range of days 3 to 10
		/// give NewDistributors 1 and DistributorsCount 2.
		/// </summary>
		public SalesSummaryReport GetSalesSummaryReport(DateTime fromDate, DateTime toDate, List<Opened> tempOpenList, List<Order> tempList)
		{
			OrderProductRepository productsRepository = new OrderProductRepository();
			SalesSummaryReport salessummaryreport = new SalesSummaryReport();
			salessummaryreport.NewDistributors = tempOpenList.FindAll(x => (x.rowCreatedDate >= fromDate) && (x.rowCreatedDate <= toDate)).Count;
			salessummaryreport.DistributorsCount = tempOpenList.FindAll(x => (x.rowCreatedDate <= toDate)).Count;
			var salelist = tempList.FindAll(x => (x.DateCreated >= fromDate) && (x.DateCreated <= toDate));
			if (salelist.Count > 0)
			{
				salessummaryreport.OrderCount = salelist.Count;
				salessummaryreport.AmountCount = salelist.Sum(x => x.Amount);
				// Product lines are matched by order number, so SaleCount is the total quantity
				// over every line of every order in the range.
				var orderNumberList = salelist.Select(x => x.OrderNumber).ToList();
				salessummaryreport.SaleCount = productsRepository.Filter(x => orderNumberList.Contains(x.OrderNumber)).Sum(x => x.Quantity);
				// Commission counts only orders whose StatusID is 8, so it can be lower than
				// the sales figures for the same range.
				var commissionOrderNumbers = salelist.FindAll(x => x.StatusID == 8).Select(x => x.OrderNumber).ToList();
				var commissionProducts = productsRepository.Filter(x => commissionOrderNumbers.Contains(x.OrderNumber));
				// When no status-8 order has product lines, the commission is set to 0 directly
				// instead of summing an empty set.
				if (commissionProducts.Count() > 0)
				{
					salessummaryreport.BrokeragCount = commissionProducts.Sum(x => x.CommissionAmount);
				}
				else
				{
					salessummaryreport.BrokeragCount = 0;
				}
			}
			else
			{
				// With no orders in the range, all four sales figures are zero, but the
				// distributor counts set above are kept.
				salessummaryreport.OrderCount = 0;
				salessummaryreport.AmountCount = 0;
				salessummaryreport.SaleCount = 0;
				salessummaryreport.BrokeragCount = 0;
			}
			return salessummaryreport;
		}
		#endregion
		#region 销售排行榜
		public ActionResult GetOrderReportList(int PageIndex,int PageCount,string query,string SortColumn,string Direction)
		{
			PagedList<OrderReportProduct> plist = new PagedList<OrderReportProduct>();
			OrderService orderService = new OrderService();
			Dictionary<string, string> dict = new Dictionary<string, string>();
			// Sorting is passed on only when both the column and the direction are given. If only
			// one is supplied, the dictionary stays empty and the service gets no sort.
			if(!string.IsNullOrEmpty(SortColumn)&&!string.IsNullOrEmpty(Direction))
			{
				dict.Add(SortColumn, Direction);
			}
			int totalCount;
			List<OrderReportProduct> productList = orderService.GetOrderSales(query, dict, PageCount, PageIndex, out totalCount);
			// TotalRecords comes from the service's out count, not from productList.Count, so the
			// pager can show pages beyond the current one.
			plist.TotalRecords = totalCount;
			plist.CurrentPageIndex = PageIndex;
			plist.PagesNumber = PageCount;
			plist.DataSource = productList;
			return PartialView("SalesRankView", plist);
		}
		#endregion
		#region 微名片

		public ActionResult GetProduct(int ProductId)
		{
			ProductRepository repositories = new ProductRepository();
			MetaData.Product.Model.Product product = repositories.Find(p=>p.ID==ProductId);
			ViewData["Product"] = product;
			return View();
		}

		#region 内容管理

		public ActionResult Share()
		{
			DRPShareService drpShareService = new DRPShareService();
			// Share settings are always read from the record with ID 1.
			ViewData["DrpShare"] = drpShareService.Find(s=>s.ID==1);
			OpenedService openService = new OpenedService();
			// The shop name is the title of the C001 opened record, the same record the footer
			// logo path comes from.
			ViewData["ShopName"] = openService.GetOpenedByCode("C001").Title;
			return View();
		}
		public ContentResult EditShare(string shareView)
		{
			// shareView is a JSON DRPShare. Both a failed parse that gives null and a save count
			// of 0 return the failure message.
			DRPShare drpShare = AppHelper.JsonDeserialize<DRPShare>(shareView);
			if (drpShare!=null)
			{
				DRPShareService service = new DRPShareService();
				int count = service.SaveDrpShare(drpShare);
				if (count > 0)
				{
					return Content("保存成功");
				}
			}
			return Content("保存失败");
		}

		#endregion

		#region 公众号设置
		public ActionResult OneKey()
		{
			WarrantyService warrantyService = new WarrantyService();
			Warranty warranty = warrantyService.Find(w=>true);
			// With no warranty record, the view gets an empty string in place of an image URL.
			ViewData["publicImgUrl"] = warranty == null ? "" : warranty.PublicImgUrl;
			return View();
		}
		public ContentResult setOneKey(string PublicImgUrl)
		{
			Warranty warranty = new Warranty();
			WarrantyService warrantyService = new WarrantyService();
			warranty = warrantyService.Find(w => true);
			string answer = "";
			// If no record exists, nothing is saved and the reply is an empty string, neither "ok"
			// nor "no".
			if (warranty!=null)
			{
				warranty.PublicImgUrl = PublicImgUrl;
				answer = warrantyService.Modify(warranty) > 0 ? "ok" : "no";
			}
			return Content(answer);
		}
		#endregion


		#region 海报
		public ActionResult Spread()
		{
			var Where = Request.QueryString["query"];
			// A missing query parameter reaches the view as an empty string.
			ViewData["Where"] = Where ==null?"":Where;
			return View();
		}
		/// <summary>
		/// 获得朋友圈_海报
		/// </summary>
		public ActionResult GetFriendView(string desc)
		{
			FriendsCircleService friendsCircleService = new FriendsCircleService();
			List<FriendsCircle> flist = new List<FriendsCircle>();
			// An empty description returns every poster. A null desc is not equal to "", so it
			// goes to the description search instead.
			if (desc != "")
			{
				flist = friendsCircleService.GetFriendsCircleByDescription(desc);
			}
			else
			{
				flist = friendsCircleService.GetAll();
			}
			return Content(AppHelper.JsonSerializer(flist));
		}
		/// <summary>
		/// 保存海报
		/// </summary>
		[HttpPost]
		public ActionResult SaveSpread(string Desciption, string ImgUrl, int ID)
		{
			FriendsCircleService friendsCircleService = new FriendsCircleService();
			// ID 0 means a new poster. Any other ID edits the stored poster with that ID.
			if (ID == 0)//添加
			{
				FriendsCircle friend = new FriendsCircle();
				friend.Description = Desciption;
				friend.CircleImg = ImgUrl;
				friend.CreateDate = DateTime.Now;
				friend.ModifyDate = DateTime.Now;
				friend.CreateUser = "";
				friend.ModifyUser = "";
				string answer = friendsCircleService.AddFriendsCircle(friend) > 0 ? "ok" : "no";
				return Content(answer);
			}
			else//修改
			{
				FriendsCircle friend = friendsCircleService.GetFriendsCircle(ID);
				// If no poster has this ID, friend stays null and is still passed to
				// ModifyFriendsCircle, so the reply then depends on that call.
				if (friend != null)
				{
					friend.ModifyDate = DateTime.Now;
					friend.Description = Desciption;
					friend.CircleImg = ImgUrl;
				}
				string answer = friendsCircleService.ModifyFriendsCircle(friend) > 0 ? "ok" : "no";
				return Content(answer);
			}
		}

		//摁单条键修改时获取数据
		public ContentResult GetFriendsCircle(int ID)
		{
			FriendsCircleService friendsCircleService = new FriendsCircleService();
			FriendsCircle friendsCircle = friendsCircleService.GetFriendsCircleById(ID);
			if (friendsCircle != null)
			{
				return Content(AppHelper.JsonSerializer(friendsCircle));
			}
			return Content("");
		}
		//删除单条FriendsCircle
		public ActionResult DeleteFriendsCircle(int ID)
		{
			FriendsCircleService friendsCircleService = new FriendsCircleService();
			FriendsCircle friendsCircle = friendsCircleService.GetFriendsCircleById(ID);
			if (friendsCircle != null)
			{
				string answer = friendsCircleService.RemoveFriendsCircle(friendsCircle) > 0 ? "ok" : "no";
				// Customer links to the poster are removed only after the poster removal reports
				// at least one affected row.
				if (answer == "ok")
				{
					CustomerFriendsService customerFriendsService = new CustomerFriendsService();
					List<CustomerFriends> customerFriendsList = customerFriendsService.GetCustomerFriendsListByFriendsID(ID);
					customerFriendsService.RemoveCustomerFriendss(customerFriendsList);
				}
				return Content(answer);
			}
			return Content("no");
		}

		//批量删除FriendsCircle
		public ActionResult BatchDelRow(string IDs)
		{
			// IDs is a JSON array of ints such as [3,7]. An empty array returns an empty string,
			// not "ok" or "no". Unlike DeleteFriendsCircle, this path does not remove customer
			// links.
			List<int> idList = AppHelper.JsonDeserialize<List<int>>(IDs);
			FriendsCircleService friendsCircleService = new FriendsCircleService();
			if (idList.Count > 0)
			{
				List<FriendsCircle> friendsCircleList = friendsCircleService.GetFriendsCircleByIDs(idList);
				string answer = friendsCircleService.RemoveFriendsCircles(friendsCircleList) > 0 ? "ok" : "no";
				return Content(answer);
			}
			return Content("");
		}
		#endregion

		#region 招聘
		/// <summary>
		/// 招聘
		/// </summary>
		public ActionResult Recruit()
		{
			RecruitService recruitService = new RecruitService();
			Recruit recruit = recruitService.Find(r => true);
			// When no recruitment record exists, the view gets a new empty Recruit, so it always
			// has an object to bind.
			ViewData["recruit"] = recruit == null ? new Recruit() : recruit;
			return View();
		}
		/// <summary>
		/// 保存招聘
		/// </summary>
		public ActionResult SaveRecruit(string strRecruit)
		{
			Recruit recruit = AppHelper.JsonDeserialize<Recruit>(strRecruit);
			if (recruit != null)
			{
				RecruitService recruitService = new RecruitService();
				Recruit savedRecruit = recruitService.Find(r => true);
				// The first save creates the single recruitment record. Later saves update that
				// record.
				if (savedRecruit == null)
				{
					savedRecruit = new Recruit();
					savedRecruit.ImgUrl = recruit.ImgUrl;
					savedRecruit.IsEnable = recruit.IsEnable;
					recruitService.AddRecruit(savedRecruit);
				}
				else {
					// An empty ImgUrl keeps the stored image, so IsEnable can be changed without
					// uploading again. A null ImgUrl still passes this test and is copied over.
					if(recruit.ImgUrl!="")
					{
						savedRecruit.ImgUrl = recruit.ImgUrl;
					}
					savedRecruit.IsEnable = recruit.IsEnable;
					recruitService.ModifyRecruit(savedRecruit);
				}
				return Content("ok");
			}
			return Content("数据加载失败");
		}
		#endregion

		#region 是否需要审核用户成为经销商
		public ActionResult Audit()
		{
			DistributorsAuditService auditService = new DistributorsAuditService();
			DistributorsAudit audit = auditService.Find(da => true);
			ViewData["audit"] = audit == null ? new DistributorsAudit() : audit;
			return View();
		}
		public ActionResult SaveAudit(string NeedExamine)
		{
			DistributorsAuditService auditService = new DistributorsAuditService();
			DistributorsAudit audit = auditService.Find(da => true);
			if (audit == null)
			{
				audit = new DistributorsAudit();
				// int.Parse throws on a missing or non-numeric NeedExamine before anything is
				// saved, and the same holds in the modify branch.
				audit.NeedExamine = int.Parse(NeedExamine);
				auditService.AddDistributorsAudit(audit);
			}
			else
			{
				audit.NeedExamine = int.Parse(NeedExamine);
				auditService.ModifyDistributorsAudit(audit);
			}
			//如果不需要审核，那么原来的待审核会员变成通过状态
			if (int.Parse(NeedExamine)==0)
			{
				// Only the value 0 triggers this bulk change. Any other value just stores the
				// setting.
				OpenedService service = new OpenedService();
				service.ModifyOpenedByAuditStatusPass();
			}
			return Content("ok");
		}
		#endregion
		#endregion
	}
}
