using System;
using System.Linq;
using System.Linq.Expressions;
using MIDENIA.Framework.Services;
using MIDENIA.MetaData.WeiXin.Model;
using MIDENIA.Portal.WeiXin.Services.Interfaces;

namespace MIDENIA.Portal.WeiXin.Services
{
    /// <summary>
    /// 活动奖项服务
    /// </summary>
    public class AwardService : Service<Award>, IAwardService
    {
        public IQueryable<Award> Filters(Expression<Func<Award, bool>> predicate)
        {
            return Filter(predicate);
        }

        public int ModifyAward(Award award)
        {
            return Modify(award);
        }
    }
}
