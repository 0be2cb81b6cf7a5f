/*
 * Aggregates an order with its invoice and product lines; Order is typed as Model.Order because
 * inside MIDENIA.MetaData.Order.View the plain name Order resolves to the namespace, not the
 * class.
 */
using System.Collections.Generic;
using MIDENIA.MetaData.Order.Model;

namespace MIDENIA.MetaData.Order.View
{
    /// <summary>
    /// 订单及其发货单和商品，DrpCustomerName为分销商名称，ShopName为处理订单的渠道名称
    /// </summary>
    public class OrderView
    {
        public Model.Order Order { get; set; }

        public Invoice Invoice { get; set; }

        public List<OrderProduct> OrderProducts { get; set; }

        public string DrpCustomerName { get; set; }

        public string ShopName { get; set; }
    }
}
