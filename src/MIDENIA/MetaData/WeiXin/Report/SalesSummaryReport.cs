/*
 * Totals for one period: new and total distributors, orders, sales amount, units sold and
 * commission, with no logic.
 */
namespace MIDENIA.MetaData.WeiXin.Report
{
    /// <summary>
    /// 一段时间的分销销售概况
    /// </summary>
    public class SalesSummaryReport
    {
        public int NewDistributors { get; set; }

        public int DistributorsCount { get; set; }

        public int OrderCount { get; set; }

        public decimal AmountCount { get; set; }

        public int SaleCount { get; set; }

        public decimal BrokeragCount { get; set; }
    }
}
