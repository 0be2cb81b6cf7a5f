using MIDENIA.Framework.Services;
using MIDENIA.MetaData.Market.Model;

namespace MIDENIA.Service.Market.Services
{
    /// <summary>
    /// 渠道服务
    /// </summary>
    public interface IOpenedService : IService<Opened>
    {
    }
}
