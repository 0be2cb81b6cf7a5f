using MIDENIA.Framework.Services;
using MIDENIA.MetaData.Customer.Report;

namespace MIDENIA.Service.Customer.Services.Interfaces
{
    /// <summary>
    /// 客户服务
    /// </summary>
    public interface ICustomerService : IService<MetaData.Customer.Model.Customer>
    {
        MetaData.Customer.Model.Customer GetCustomerByOpendID(string openID, int roleID);

        CustomerReport GetCustomerReportID(int id);
    }
}
