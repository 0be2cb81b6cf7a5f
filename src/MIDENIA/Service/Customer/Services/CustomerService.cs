using MIDENIA.Framework.Data;
using MIDENIA.Framework.Services;
using MIDENIA.MetaData.Customer.Report;
using MIDENIA.MetaData.WeiXin.Model;
using MIDENIA.Portal.WeiXin.Repositories;
using MIDENIA.Service.Customer.Services.Interfaces;

namespace MIDENIA.Service.Customer.Services
{
    /// <summary>
    /// 客户服务
    /// </summary>
    public class CustomerService : Service<MetaData.Customer.Model.Customer>, ICustomerService
    {
        /// <summary>
        /// 关注公众号的微信用户对应的、有该角色的客户，没有时为null
        /// </summary>
        public MetaData.Customer.Model.Customer GetCustomerByOpendID(string openID, int roleID)
        {
            UserInfo user = new UserInfoRepository().Find(x => x.WeiXinOpenID == openID);
            return user == null ? null : Find(x => x.ID == user.CustomerID && x.RoleID == roleID);
        }

        /// <summary>
        /// 客户及其消费，没有该客户时为null
        /// </summary>
        public CustomerReport GetCustomerReportID(int id)
        {
            return new Repository<CustomerReport>().Find(x => x.ID == id);
        }
    }
}
