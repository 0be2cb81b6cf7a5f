/*
 * Looks up a seller's shop by account and type; when none is registered, it returns an unsaved
 * CustomerShop whose title is the account name.
 */
using MIDENIA.Framework.Services;
using MIDENIA.MetaData.Customer.Model;

namespace MIDENIA.EAI.Taobao.Services
{
    /// <summary>
    /// 卖家店铺：卖家已登记的店铺；尚未登记时店铺名为卖家账号（首次授权时店铺在授权后才登记）
    /// </summary>
    public class CustomerShopService : Service<CustomerShop>
    {
        public CustomerShop GetCustomerShop(string account, int type)
        {
            return Find(c => c.Account == account && c.Type == type) ?? new CustomerShop { Account = account, Type = type, Title = account };
        }
    }
}
