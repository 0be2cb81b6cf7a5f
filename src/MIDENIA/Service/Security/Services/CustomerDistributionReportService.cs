/*
 * Pages distribution members of one type and audit status whose account or shop name contains a
 * search text, and fetches one such member by ID. Each search answers with a Success code, the
 * total match count and the requested page, newest first.
 */
using System.Linq;
using MIDENIA.Framework.MetaData.Messaging;
using MIDENIA.Framework.Services;
using MIDENIA.MetaData.Custom;
using MIDENIA.MetaData.Custom.Filter;
using MIDENIA.MetaData.Customer.View;
using MIDENIA.Service.Customer.Services.Interfaces;

namespace MIDENIA.Service.Security.Services
{
    /// <summary>
    /// 分销商查询服务
    /// </summary>
    public class CustomerDistributionReportService : Service<CustomerDistributionReport>, ICustomerDistributionReportService
    {
        /// <summary>
        /// 该类型、该审核状态，账号或微店名称含SearchName的一页分销商，新的在前
        /// </summary>
        public CustomerDistributionReportResponse SearchCustomerDistribution(CustomerDistributionFilter filter)
        {
            // A null SearchName becomes empty, and containing the empty string matches every row,
            // so no name filter applies.
            string search = filter.SearchName ?? string.Empty;
            // A null Account or ShopName is treated as empty, so the row can still match on the
            // other name.
            var found = Filter(d => d.Type == filter.Type && d.AuditStatus == filter.AuditStatus
                && ((d.Account ?? "").Contains(search) || (d.ShopName ?? "").Contains(search)));
            // RowsCount counts every match before paging; PageNum starts at 1, e.g. PageNum 3 with
            // PageSize 20 skips 40 rows and returns rows 41 to 60 by descending ID.
            return new CustomerDistributionReportResponse
            {
                ErrorCode = (int)Status.Success,
                RowsCount = found.Count(),
                Entities = found.OrderByDescending(d => d.ID).Skip((filter.PageNum - 1) * filter.PageSize).Take(filter.PageSize).ToList()
            };
        }

        public CustomerDistributionReport GetCustomerDistributionReportById(int id)
        {
            return Find(d => d.ID == id);
        }
    }
}
