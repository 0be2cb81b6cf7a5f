using System;
using System.Linq;
using System.Linq.Expressions;
using MIDENIA.Framework.Services;
using MIDENIA.MetaData.WeiXin.Model;

namespace MIDENIA.Portal.WeiXin.Services.Interfaces
{
    /// <summary>
    /// 自定义字段服务
    /// </summary>
    public interface ISelfFieldNameService : IService<SelfFieldName>
    {
        IQueryable<SelfFieldName> Filters(Expression<Func<SelfFieldName, bool>> predicate);
    }
}
