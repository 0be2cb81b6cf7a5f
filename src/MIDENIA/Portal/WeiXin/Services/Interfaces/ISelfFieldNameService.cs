using MIDENIA.Framework.Services;
using MIDENIA.MetaData.WeiXin.Model;

namespace MIDENIA.Portal.WeiXin.Services.Interfaces
{
    /// <summary>
    /// 自定义字段服务
    /// </summary>
    public interface ISelfFieldNameService : IService<SelfFieldName>
    {
    }
}
