/*
 * Contract for account-entry services. It adds one int-returning query that takes a customer ID, a
 * start date, a consume condition and an amount.
 */
using System;
using MIDENIA.Framework.Services;
using MIDENIA.Framework.Web.Enum;
using MIDENIA.MetaData.Customer.Model;

namespace MIDENIA.Service.Customer.Services.Interfaces
{
    /// <summary>
    /// 账户流水服务
    /// </summary>
    public interface IAccountEntryService : IService<AccountEntry>
    {
        int GetConsumeAccount(int customerID, DateTime startDate, ConsumeConditionEnum condition, decimal amount);
    }
}
