/*
 * A detail bundle for a promotion page: Opened describes the channel, Grade the member level, and
 * PromotionItemList the per-product rows. Each part is null until it is filled.
 */
using System.Collections.Generic;
using MIDENIA.MetaData.Customer.Model;
using MIDENIA.MetaData.Customer.Report;
using MIDENIA.MetaData.Market.Model;

namespace MIDENIA.MetaData.Customer.View
{
    /// <summary>
    /// 促销活动详情：活动、渠道、会员等级和促销商品
    /// </summary>
    public class PromotionPageList
    {
        public Promotion Promotion { get; set; }

        public Opened Opened { get; set; }

        public Grade Grade { get; set; }

        public List<PromotionItemReport> PromotionItemList { get; set; }
    }
}
