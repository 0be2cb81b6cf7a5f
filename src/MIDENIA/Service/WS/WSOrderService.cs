/*
 * Pages orders whose number contains a search text, newest first, optionally only distribution
 * orders. Each order is wrapped in an OrderView that can carry the distributor's account and the
 * shop title. A single order view is taken from OrderService.
 */
using System.Linq;
using MIDENIA.Framework.Data;
using MIDENIA.MetaData.Custom;
using MIDENIA.MetaData.Custom.Filter;
using MIDENIA.MetaData.Market.Model;
using MIDENIA.MetaData.Order.View;
using MIDENIA.Service.Order.Services;

namespace MIDENIA.Service.WS
{
    /// <summary>
    /// 订单业务服务
    /// </summary>
    public class WSOrderService
    {
        /// <summary>
        /// 订单号含SearchName的一页订单，新的在前；IsDRP只查分销订单
        /// </summary>
        public OrderViewListResponse SearchOrder(OrderViewFilter filter)
        {
            // A null SearchName becomes empty, which every order number, or a null one treated as
            // empty, contains.
            string search = filter.SearchName ?? string.Empty;
            // With IsDRP false the first test passes for every order; with it true only orders
            // whose DrpCustomerID is above 0 remain.
            var found = new Repository<MetaData.Order.Model.Order>()
                .Filter(o => (!filter.IsDRP || o.DrpCustomerID > 0) && (o.OrderNumber ?? "").Contains(search));
            // All customers and all shops are loaded in full for the name lookups below, even when
            // neither flag is set.
            var customers = new Repository<MetaData.Customer.Model.Customer>().GetAll().ToList();
            var openeds = new Repository<Opened>().GetAll().ToList();
            var page = found.OrderByDescending(o => o.ID).Skip((filter.PageNum - 1) * filter.PageSize).Take(filter.PageSize)
                .Select(o => new OrderView
                {
                    Order = o,
                    DrpCustomerName = filter.IsLoadDrpCustomerName ? customers.Where(c => c.ID == o.DrpCustomerID).Select(c => c.Account).FirstOrDefault() : null,
                    ShopName = filter.IsLoadShopName ? openeds.Where(s => s.Code == o.Source).Select(s => s.Title).FirstOrDefault() : null
                });
            // RowsCount counts all matching orders before paging; Entities holds only the
            // requested page.
            return new OrderViewListResponse { RowsCount = found.Count(), Entities = page.ToList() };
        }

        public OrderView GetOrderView(int id)
        {
            return new OrderService().GetOrderView(id);
        }
    }
}
