using System;
using System.Linq;
using System.Linq.Expressions;
using MIDENIA.Framework.Services;
using MIDENIA.MetaData.WeiXin.Model;

namespace MIDENIA.Portal.WeiXin.Services.Interfaces
{
    /// <summary>
    /// 自定义字段表单类型服务
    /// </summary>
    public interface ISelfFieldTypeService : IService<SelfFieldType>
    {
        IQueryable<SelfFieldType> Filters(Expression<Func<SelfFieldType, bool>> predicate);
    }
}
