/*
 * A detail bundle for one distributor. customerCashAccount is a list although its name is
 * singular, and each part stays null until it is assigned.
 */
using System.Collections.Generic;
using MIDENIA.MetaData.Customer.Model;

namespace MIDENIA.MetaData.Customer.View
{
    /// <summary>
    /// 分销商详情：分销商、现金账户和默认收货地址
    /// </summary>
    public class CustomerDistributionView
    {
        public CustomerDistributionReport customerDistributionReport { get; set; }

        public List<CustomerCashAccount> customerCashAccount { get; set; }

        public Address address { get; set; }
    }
}
