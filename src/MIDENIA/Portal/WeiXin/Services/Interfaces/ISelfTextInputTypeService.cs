using MIDENIA.Framework.Services;
using MIDENIA.MetaData.WeiXin.Model;

namespace MIDENIA.Portal.WeiXin.Services.Interfaces
{
    /// <summary>
    /// 自定义字段输入框类型服务
    /// </summary>
    public interface ISelfTextInputTypeService : IService<SelfTextInputType>
    {
    }
}
