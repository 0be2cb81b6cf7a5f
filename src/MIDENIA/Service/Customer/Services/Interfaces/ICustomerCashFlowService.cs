/*
 * Contract for withdrawal services over CustomerCashFlow. It adds one call that returns a list of
 * customer cash accounts.
 */
using System.Collections.Generic;
using MIDENIA.Framework.Services;
using MIDENIA.MetaData.Customer.Model;

namespace MIDENIA.Service.Customer.Services.Interfaces
{
    /// <summary>
    /// 会员提现服务
    /// </summary>
    public interface ICustomerCashFlowService : IService<CustomerCashFlow>
    {
        List<CustomerCashAccount> GetCustomerCashAccount();
    }
}
