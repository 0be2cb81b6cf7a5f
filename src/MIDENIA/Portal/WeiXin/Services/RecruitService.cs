/*
 * Adds and modifies recruit banner rows; both methods return the base Add or Modify result
 * unchanged.
 */
using MIDENIA.Framework.Services;
using MIDENIA.MetaData.WeiXin.Model;

namespace MIDENIA.Portal.WeiXin.Services
{
    /// <summary>
    /// 招募横幅服务
    /// </summary>
    public class RecruitService : Service<Recruit>
    {
        public int AddRecruit(Recruit recruit)
        {
            return Add(recruit);
        }

        public int ModifyRecruit(Recruit recruit)
        {
            return Modify(recruit);
        }
    }
}
