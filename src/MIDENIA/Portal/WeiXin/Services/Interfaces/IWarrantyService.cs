using MIDENIA.Framework.Services;
using MIDENIA.MetaData.WeiXin.Model;

namespace MIDENIA.Portal.WeiXin.Services.Interfaces
{
    /// <summary>
    /// 公众号授权服务
    /// </summary>
    public interface IWarrantyService : IService<Warranty>
    {
    }
}
