using MIDENIA.Framework.Services;
using MIDENIA.MetaData.Customer.Report;
using MIDENIA.Service.Customer.Services.Interfaces;

namespace MIDENIA.Service.Customer.Services
{
    /// <summary>
    /// 促销商品报表服务
    /// </summary>
    public class PromotionItemReportService : Service<PromotionItemReport>, IPromotionItemReportService
    {
    }
}
