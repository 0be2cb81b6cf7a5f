/*
 * Contract for lottery activities: adding and updating an activity from an AwardReport with its
 * material and the acting user, loading an activity's report, listing types, paged listing, and
 * bulk deleting or stopping activities by string IDs.
 */
using System.Collections.Generic;
using MIDENIA.Framework.Services;
using MIDENIA.MetaData.WeiXin.Model;
using MIDENIA.MetaData.WeiXin.Report;
using MIDENIA.MetaData.Security.Model;

namespace MIDENIA.Portal.WeiXin.Services.Interfaces
{
    /// <summary>
    /// 抽奖活动服务
    /// </summary>
    public interface IActivityAwardsService : IService<ActivityAwards>
    {
        string AddActivity(AwardReport awardReport, MaterialManage materialManage, User user);

        string UpdateActivity(AwardReport awardReport, MaterialManage materialManage, User user);

        AwardReport GetActivityAwardsList(int id);

        string GetActivityType();

        List<ActivityAwards> GetActivityAwards(string where, string groups, int pageSize, int pageIndex, out int total);

        string SetDeteleActivity(IList<string> ids);

        string SetStopActivity(IList<string> ids);
    }
}
