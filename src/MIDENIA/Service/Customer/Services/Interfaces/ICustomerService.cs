/*
 * Contract for the back-office customer service. It covers lookup by WeiXin OpenID and role,
 * counts and paged report lists built from a SQL condition plus tab keys, freezing, withdrawal
 * lists, name lists and order comment edits. Several methods return status strings rather than
 * counts.
 */
using System.Collections.Generic;
using MIDENIA.Framework.Services;
using MIDENIA.MetaData.Customer.Model;
using MIDENIA.MetaData.Customer.View;

namespace MIDENIA.Service.Customer.Services.Interfaces
{
    /// <summary>
    /// 客户服务
    /// </summary>
    public interface ICustomerService : IService<MetaData.Customer.Model.Customer>
    {
        MetaData.Customer.Model.Customer GetCustomerByOpendID(string openID, int roleID);

        int GetCustomerCount(string where, string groups);

        List<CustomerReport> GetCustomerPageList(string where, string groups, int pageSize, int pageIndex, out int total);

        List<CustomerReport> GetCustomerStraightPageIndexPageList(string where, string groups, int pageSize, int pageIndex, out int total);

        List<CustomerReport> GetCustomerSubunderwritingPageList(string where, string groups, int pageSize, int pageIndex, out int total);

        CustomerReport GetCustomerReportID(int id);

        /// <summary>
        /// The int is written to each selected customer's Status, and the result is a status string
        /// rather than a count.
        /// </summary>
        string IsFrozenOrNormal(List<string> ids, int status);

        List<CustomerCashFlow> GetCustomerWithdrawalList(string where, string groups, int pageSize, int pageIndex, out int total);

        List<string> GetAllCustomerAndShopName();

        string ModifyComment(int id, string comment);
    }
}
