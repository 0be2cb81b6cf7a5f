using MIDENIA.Framework.Services;
using MIDENIA.MetaData.WeiXin.Model;
using MIDENIA.Portal.WeiXin.Services.Interfaces;

namespace MIDENIA.Portal.WeiXin.Services
{
    /// <summary>
    /// 自定义字段表单类型服务
    /// </summary>
    public class SelfFieldTypeService : Service<SelfFieldType>, ISelfFieldTypeService
    {
    }
}
