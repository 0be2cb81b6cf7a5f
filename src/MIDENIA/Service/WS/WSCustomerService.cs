/*
 * Records the outcome of a member's withdrawal application. When the status is WithdrawSuccess, it
 * first debits the member's cash account, then saves the application, and refuses both if the
 * balance falls short.
 */
using MIDENIA.Framework.Data;
using MIDENIA.MetaData.Custom;
using MIDENIA.MetaData.Customer.Enum;
using MIDENIA.MetaData.Customer.Model;

namespace MIDENIA.Service.WS
{
    /// <summary>
    /// 会员业务服务
    /// </summary>
    public class WSCustomerService
    {
        /// <summary>
        /// 保存提现申请的处理结果；提现成功时从会员的现金账户扣除提现金额，余额不足时不保存，返回ErrorCode 1
        /// </summary>
        public CustomerCashFlowResponse ChangeCashFlows(CustomerCashFlow cashFlow)
        {
            var response = new CustomerCashFlowResponse();
            // Any other status saves the cash flow as given, without touching the account.
            if (cashFlow.Status == (int)CustomerCashFlowOperateStatus.WithdrawSuccess)
            {
                var accounts = new Repository<CustomerCashAccount>();
                CustomerCashAccount account = accounts.Find(a => a.CustomerID == cashFlow.CustomerID);
                // A member with no account counts as short of funds, e.g. balance 100 with amount
                // 120 is refused, and on refusal nothing is saved.
                if (account == null || account.Amount < cashFlow.Amount)
                {
                    response.ErrorCode = 1;
                    response.ErrorMessage = "提现金额超过账户余额";
                    return response;
                }
                // E.g. balance 100 and amount 30 leave 70; the account is saved through its own
                // repository before the cash flow is written.
                account.Amount -= cashFlow.Amount;
                accounts.SaveChanges();
            }
            var cashFlows = new Repository<CustomerCashFlow>();
            cashFlows.Modify(cashFlow);
            cashFlows.SaveChanges();
            return response;
        }
    }
}
