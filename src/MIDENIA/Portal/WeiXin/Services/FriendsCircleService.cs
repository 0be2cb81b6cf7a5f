/*
 * Queries and edits friend-circle posters. Most methods are thin wrappers over the base Find, Add,
 * Modify and Remove, and the batch delete saves once for the whole list.
 */
using System.Collections.Generic;
using System.Linq;
using MIDENIA.Framework.Services;
using MIDENIA.MetaData.WeiXin.Model;

namespace MIDENIA.Portal.WeiXin.Services
{
    /// <summary>
    /// 朋友圈海报服务
    /// </summary>
    public class FriendsCircleService : Service<FriendsCircle>
    {
        public List<FriendsCircle> GetFriendsCircleByDescription(string description)
        {
            // A null description and a null search both become "", so a null search matches every
            // poster.
            return Filter(x => (x.Description ?? "").Contains(description ?? "")).ToList();
        }

        /// <summary>
        /// Hides the base GetAll and returns a materialised list; a call made through the base type
        /// still gets the base result.
        /// </summary>
        public new List<FriendsCircle> GetAll()
        {
            return base.GetAll().ToList();
        }

        public int AddFriendsCircle(FriendsCircle friendsCircle)
        {
            return Add(friendsCircle);
        }

        public FriendsCircle GetFriendsCircle(int id)
        {
            return Find(x => x.ID == id);
        }

        public FriendsCircle GetFriendsCircleById(int id)
        {
            return GetFriendsCircle(id);
        }

        /// <summary>
        /// 修改海报，没有海报时不写入
        /// </summary>
        public int ModifyFriendsCircle(FriendsCircle friendsCircle)
        {
            // A null poster writes nothing and returns 0.
            return friendsCircle == null ? 0 : Modify(friendsCircle);
        }

        public int RemoveFriendsCircle(FriendsCircle friendsCircle)
        {
            return Remove(friendsCircle);
        }

        public List<FriendsCircle> GetFriendsCircleByIDs(List<int> ids)
        {
            return Filter(x => ids.Contains(x.ID)).ToList();
        }

        public int RemoveFriendsCircles(List<FriendsCircle> friendsCircles)
        {
            // Queued removals are saved together, and the result is the total number of rows
            // deleted.
            friendsCircles.ForEach(Repository.Remove);
            return Repository.SaveChanges();
        }
    }
}
