using MIDENIA.Framework.Services;
using MIDENIA.MetaData.WeiXin.Model;
using MIDENIA.Portal.WeiXin.Services.Interfaces;

namespace MIDENIA.Portal.WeiXin.Services
{
    /// <summary>
    /// 公众号授权服务
    /// </summary>
    public class WarrantyService : Service<Warranty>, IWarrantyService
    {
    }
}
