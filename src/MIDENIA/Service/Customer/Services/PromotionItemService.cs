/*
 * Saves many promotion items at once. Each item is added to the shared repository, one SaveChanges
 * writes them all and its count is returned; an empty list adds nothing.
 */
using System.Collections.Generic;
using MIDENIA.Framework.Services;
using MIDENIA.MetaData.Customer.Model;
using MIDENIA.Service.Customer.Services.Interfaces;

namespace MIDENIA.Service.Customer.Services
{
    /// <summary>
    /// 促销商品服务
    /// </summary>
    public class PromotionItemService : Service<PromotionItem>, IPromotionItemService
    {
        public int AddPromotionItems(List<PromotionItem> items)
        {
            items.ForEach(Repository.Add);
            return Repository.SaveChanges();
        }
    }
}
