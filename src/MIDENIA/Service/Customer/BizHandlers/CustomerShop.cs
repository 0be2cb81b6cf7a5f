/*
 * Registers a seller's shop once per account and type, using the account as the shop title.
 */
using System;
using MIDENIA.EAI.Taobao.Services;

namespace MIDENIA.Service.Customer.BizHandlers
{
    /// <summary>
    /// 登记卖家的店铺
    /// </summary>
    public class CustomerShop
    {
        /// <summary>
        /// 卖家的店铺尚未登记时以账号为店铺名登记
        /// </summary>
        public void AddCustomerShop(string account, int type)
        {
            var service = new CustomerShopService();
            // A shop already stored for the same account and type is left untouched, so repeated
            // calls after the first add nothing.
            if (service.Find(c => c.Account == account && c.Type == type) == null)
            {
                service.Add(new MetaData.Customer.Model.CustomerShop { Account = account, Type = type, Title = account, DateCreated = DateTime.Now });
            }
        }
    }
}
