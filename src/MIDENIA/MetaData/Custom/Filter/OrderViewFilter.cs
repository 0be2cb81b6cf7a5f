namespace MIDENIA.MetaData.Custom.Filter
{
    /// <summary>
    /// 订单查询条件：SearchName为订单号中的文字，IsDRP只查分销订单，IsLoad*为加载分销商名称、店铺名称，PageNum从1起
    /// </summary>
    public class OrderViewFilter
    {
        public string SearchName { get; set; }

        public bool IsDRP { get; set; }

        public bool IsLoadDrpCustomerName { get; set; }

        public bool IsLoadShopName { get; set; }

        public int PageSize { get; set; }

        public int PageNum { get; set; }

        public int Type { get; set; }
    }
}
