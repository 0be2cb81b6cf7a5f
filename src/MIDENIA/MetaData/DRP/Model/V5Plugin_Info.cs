/*
 * Plugin contact details for each shop. Date is kept as a string rather than a DateTime, so its
 * format depends on whatever code writes it.
 */
namespace MIDENIA.MetaData.DRP.Model
{
    /// <summary>
    /// 淘宝店铺（ShopId为店铺的ID）的分销插件联系信息和状态，Date为最后修改时间
    /// </summary>
    public class V5Plugin_Info
    {
        public int ShopId { get; set; }

        public string QQ { get; set; }

        public string Tel { get; set; }

        public string Email { get; set; }

        public string WeiBo { get; set; }

        public string Remark { get; set; }

        public int State { get; set; }

        public string Date { get; set; }
    }
}
