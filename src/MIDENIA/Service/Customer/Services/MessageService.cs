/*
 * Saves an SMS template and links it to a promotion. The promotion is loaded through a new
 * PromotionService and gets the template's ID only when the save reports rows and the promotion
 * exists.
 */
using MIDENIA.Framework.Services;
using MIDENIA.MetaData.Customer.Model;
using MIDENIA.Service.Customer.Services.Interfaces;

namespace MIDENIA.Service.Customer.Services
{
    /// <summary>
    /// 促销短信模板服务
    /// </summary>
    public class MessageService : Service<Message>, IMessageService
    {
        public int AddAndMofifyPromotion(Message message, int id)
        {
            int count = Add(message);
            IPromotionService promotionService = new PromotionService();
            Promotion promotion = promotionService.GetPromotion(id);
            // The returned count covers only the template save; the promotion update's result is
            // not added to it.
            if (count > 0 && promotion != null)
            {
                promotion.MessageID = message.ID;
                promotionService.Modify(promotion);
            }
            return count;
        }
    }
}
