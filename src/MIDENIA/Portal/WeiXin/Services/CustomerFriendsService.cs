/*
 * Reads and bulk-deletes the posters that customers shared, looked up by FriendsID.
 */
using System.Collections.Generic;
using System.Linq;
using MIDENIA.Framework.Services;
using MIDENIA.MetaData.WeiXin.Model;

namespace MIDENIA.Portal.WeiXin.Services
{
    /// <summary>
    /// 客户分享的海报
    /// </summary>
    public class CustomerFriendsService : Service<CustomerFriends>
    {
        public List<CustomerFriends> GetCustomerFriendsListByFriendsID(int friendsID)
        {
            return Filter(x => x.FriendsID == friendsID).ToList();
        }

        public int RemoveCustomerFriendss(List<CustomerFriends> customerFriends)
        {
            // Removals are queued per item and saved once, so the result is the total number of
            // rows deleted.
            customerFriends.ForEach(Repository.Remove);
            return Repository.SaveChanges();
        }
    }
}
