using MIDENIA.Framework.Services;
using MIDENIA.MetaData.WeiXin.Model;

namespace MIDENIA.Portal.WeiXin.Services.Interfaces
{
    /// <summary>
    /// 奖品中心的中奖记录服务
    /// </summary>
    public interface IAwardsManageViewService : IService<AwardsManageView>
    {
    }
}
