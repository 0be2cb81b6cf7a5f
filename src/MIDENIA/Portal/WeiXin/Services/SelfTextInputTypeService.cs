using MIDENIA.Framework.Services;
using MIDENIA.MetaData.WeiXin.Model;
using MIDENIA.Portal.WeiXin.Services.Interfaces;

namespace MIDENIA.Portal.WeiXin.Services
{
    /// <summary>
    /// 自定义字段输入框类型服务
    /// </summary>
    public class SelfTextInputTypeService : Service<SelfTextInputType>, ISelfTextInputTypeService
    {
    }
}
