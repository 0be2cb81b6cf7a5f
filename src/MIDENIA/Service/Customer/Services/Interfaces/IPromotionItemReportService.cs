using MIDENIA.Framework.Services;
using MIDENIA.MetaData.Customer.Report;

namespace MIDENIA.Service.Customer.Services.Interfaces
{
    /// <summary>
    /// 促销商品报表服务
    /// </summary>
    public interface IPromotionItemReportService : IService<PromotionItemReport>
    {
    }
}
