using System.Collections.Generic;
using MIDENIA.Framework.Services;
using MIDENIA.MetaData.Customer.Model;

namespace MIDENIA.Service.Customer.Services.Interfaces
{
    /// <summary>
    /// 促销商品服务
    /// </summary>
    public interface IPromotionItemService : IService<PromotionItem>
    {
        /// <summary>
        /// 保存这些促销商品，返回写入的行数
        /// </summary>
        int AddPromotionItems(List<PromotionItem> items);
    }
}
