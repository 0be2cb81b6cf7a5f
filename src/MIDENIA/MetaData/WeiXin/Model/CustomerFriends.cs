/*
 * Link row pairing a customer ID with the ID of a shared poster, one pair per row.
 */
namespace MIDENIA.MetaData.WeiXin.Model
{
    /// <summary>
    /// 客户分享的海报(FriendsID)
    /// </summary>
    public class CustomerFriends
    {
        public int ID { get; set; }

        public int CustomerID { get; set; }

        public int FriendsID { get; set; }
    }
}
