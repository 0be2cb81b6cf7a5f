/*
 * Counts how many times a customer's account entries since a date meet a draw condition.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using MIDENIA.Framework.Services;
using MIDENIA.Framework.Web.Enum;
using MIDENIA.MetaData.Customer.Model;
using MIDENIA.Service.Customer.Services.Interfaces;

namespace MIDENIA.Service.Customer.Services
{
    /// <summary>
    /// 账户流水服务
    /// </summary>
    public class AccountEntryService : Service<AccountEntry>, IAccountEntryService
    {
        /// <summary>
        /// 客户自startDate以后的交易满足抽奖条件的次数：单笔达amount的笔数、累计金额中amount的倍数、交易笔数中amount笔的倍数
        /// </summary>
        public int GetConsumeAccount(int customerID, DateTime startDate, ConsumeConditionEnum condition, decimal amount)
        {
            // Only entries strictly after startDate count.
            List<AccountEntry> entries = Filter(x => x.CustomerID == customerID && x.TradeDate > startDate).ToList();
            if (condition == ConsumeConditionEnum.ComsumeForSingle)
            {
                // Single mode counts entries with Amount at or above amount; amounts 50, 120 and
                // 200 with amount 100 give 2.
                return entries.Count(x => x.Amount >= amount);
            }
            // A zero or negative amount returns 0 here, before any division.
            if (amount <= 0)
            {
                return 0;
            }
            // Sum mode gives 370 / 100 = 3.7, cut down to 3. Any other condition divides the entry
            // count instead, so 3 entries with amount 2 give 1.
            return (int)((condition == ConsumeConditionEnum.ComsumeForSum ? entries.Sum(x => x.Amount) : entries.Count) / amount);
        }
    }
}
