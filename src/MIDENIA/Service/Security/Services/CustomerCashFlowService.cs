/*
 * Looks up a member's withdrawal application by ID and lists every member cash account. The
 * accounts come from a repository created on each call, not from this service's own repository.
 */
using System.Collections.Generic;
using System.Linq;
using MIDENIA.Framework.Data;
using MIDENIA.Framework.Services;
using MIDENIA.MetaData.Customer.Model;
using MIDENIA.Service.Customer.Services.Interfaces;

namespace MIDENIA.Service.Security.Services
{
    /// <summary>
    /// 会员提现服务
    /// </summary>
    public class CustomerCashFlowService : Service<CustomerCashFlow>, ICustomerCashFlowService
    {
        /// <summary>
        /// 提现申请，不存在时为null
        /// </summary>
        public CustomerCashFlow GetCustomerCashFlowById(int id)
        {
            return Find(f => f.ID == id);
        }

        /// <summary>
        /// 全部会员现金账户
        /// </summary>
        public List<CustomerCashAccount> GetCustomerCashAccount()
        {
            // Ordering by CustomerID gives the list a stable member order; an empty table gives an
            // empty list.
            return new Repository<CustomerCashAccount>().GetAll().OrderBy(a => a.CustomerID).ToList();
        }
    }
}
