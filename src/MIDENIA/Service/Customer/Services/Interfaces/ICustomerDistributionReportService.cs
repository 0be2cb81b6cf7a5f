/*
 * Contract for distributor lookups. A search takes a filter object and returns a response object,
 * and a single report can be fetched by its integer ID.
 */
using MIDENIA.Framework.Services;
using MIDENIA.MetaData.Custom;
using MIDENIA.MetaData.Custom.Filter;
using MIDENIA.MetaData.Customer.View;

namespace MIDENIA.Service.Customer.Services.Interfaces
{
    /// <summary>
    /// 分销商查询服务
    /// </summary>
    public interface ICustomerDistributionReportService : IService<CustomerDistributionReport>
    {
        CustomerDistributionReportResponse SearchCustomerDistribution(CustomerDistributionFilter filter);

        CustomerDistributionReport GetCustomerDistributionReportById(int id);
    }
}
