using System;
using System.Collections.Generic;
using System.Linq;
using MIDENIA.Framework.Data;
using MIDENIA.Framework.Services;
using MIDENIA.MetaData.Order.View;
using MIDENIA.Service.Order.Services.Interfaces;

namespace MIDENIA.Service.Order.Services
{
    /// <summary>
    /// 订单服务
    /// </summary>
    public class OrderService : Service<MetaData.Order.Model.Order>, IOrderService
    {
        /// <summary>
        /// 全部订单号和会员账号
        /// </summary>
        public List<string> GetOrderNumberAndCustomerAccount()
        {
            return GetAll().Select(o => o.OrderNumber).Concat(new Repository<MetaData.Customer.Model.Customer>().GetAll().Select(c => c.Account))
                .Where(n => !string.IsNullOrEmpty(n)).Distinct().ToList();
        }

        /// <summary>
        /// 账号或微店名称含search的一页分销商销售；sort为列名和方向(asc/desc)，未知的列不排序，pageIndex从1起
        /// </summary>
        public List<DistributionSalesReport> GetDistributionSalesList(string search, Dictionary<string, string> sort, int pageIndex, int pageSize, out int count)
        {
            search = search ?? string.Empty;
            IEnumerable<DistributionSalesReport> sales = new Repository<DistributionSalesReport>()
                .Filter(s => (s.Account ?? "").Contains(search) || (s.ShopName ?? "").Contains(search)).OrderByDescending(s => s.ID).ToList();
            foreach (var pair in sort)
            {
                var column = typeof(DistributionSalesReport).GetProperty(pair.Key);
                if (column != null)
                {
                    Func<DistributionSalesReport, object> key = s => column.GetValue(s, null);
                    sales = string.Equals(pair.Value, "desc", StringComparison.OrdinalIgnoreCase) ? sales.OrderByDescending(key) : sales.OrderBy(key);
                }
            }
            count = sales.Count();
            return sales.Skip((pageIndex - 1) * pageSize).Take(pageSize).ToList();
        }
    }
}
