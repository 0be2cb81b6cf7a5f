using MIDENIA.Framework.Services;
using MIDENIA.MetaData.Customer.Model;
using MIDENIA.Service.Customer.Services.Interfaces;

namespace MIDENIA.Service.Customer.Services
{
    /// <summary>
    /// 会员现金账户服务
    /// </summary>
    public class CustomerCashAccountService : Service<CustomerCashAccount>, ICustomerCashAccountService
    {
    }
}
