using MIDENIA.Framework.Services;
using MIDENIA.MetaData.Customer.Model;

namespace MIDENIA.Service.Customer.Services.Interfaces
{
    /// <summary>
    /// 会员现金账户服务
    /// </summary>
    public interface ICustomerCashAccountService : IService<CustomerCashAccount>
    {
    }
}
