using MIDENIA.Framework.Services;
using MIDENIA.MetaData.Customer.Model;

namespace MIDENIA.Service.Customer.Services.Interfaces
{
    /// <summary>
    /// 促销短信模板服务
    /// </summary>
    public interface IMessageService : IService<Message>
    {
        /// <summary>
        /// 保存短信模板，并作为促销活动id的短信模板；返回写入短信模板的行数
        /// </summary>
        int AddAndMofifyPromotion(Message message, int id);
    }
}
