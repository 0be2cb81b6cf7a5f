namespace MIDENIA.MetaData.Order.View
{
    /// <summary>
    /// 订单及其分销商名称和店铺（渠道）名称
    /// </summary>
    public class OrderView
    {
        public MIDENIA.MetaData.Order.Model.Order Order { get; set; }

        public string DrpCustomerName { get; set; }

        public string ShopName { get; set; }
    }
}
