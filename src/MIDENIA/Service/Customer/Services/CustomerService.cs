/*
 * Back-office queries and bulk changes for customers. The count and list methods share Condition,
 * which turns the caller's where plus comma-separated tab keys into one SQL condition for paged
 * CustomerReport queries. The straight and distribution variants just append the q2 or q3 key.
 * Password and status changes go through Change, which loads customers by string ID, applies a
 * setter to each and saves once. Other methods use the WeiXin user, cash-flow, shop and order
 * repositories.
 */
using System.Collections.Generic;
using System.Linq;
using System.Web.Security;
using MIDENIA.Framework.Data;
using MIDENIA.Framework.Services;
using MIDENIA.MetaData.Customer.Model;
using MIDENIA.MetaData.Customer.View;
using MIDENIA.MetaData.Market.Model;
using MIDENIA.MetaData.WeiXin.Model;
using MIDENIA.Portal.WeiXin.Repositories;
using MIDENIA.Service.Customer.Services.Interfaces;
using MIDENIA.Service.Order.Const;
using MIDENIA.Service.Order.Repositories;

namespace MIDENIA.Service.Customer.Services
{
    /// <summary>
    /// 客户服务
    /// </summary>
    public class CustomerService : Service<MetaData.Customer.Model.Customer>, ICustomerService
    {
        /// <summary>
        /// 重置密码后的密码
        /// </summary>
        public const string DefaultPassword = "123456";

        /// <summary>
        /// 会员列表的页签：q1全部、q2直销、q3分销会员，d1有等级的、d3只注册未消费的会员；
        /// "AppCode-渠道代码"只取在该渠道注册的会员，平台(PLATFORM)取全部
        /// </summary>
        private static readonly Dictionary<string, string> GroupConditions = new Dictionary<string, string>
        {
            { "q1", "1 = 1" }, { "q2", "Type = 1" }, { "q3", "Type = 7" }, { "d1", "LevelID > 0" }, { "d3", "ConsumeTimes = 0" }
        };

        /// <summary>
        /// A single report repository per service instance, shared by the count, page and
        /// single-report lookups.
        /// </summary>
        private readonly Repository<CustomerReport> _reportRepository = new Repository<CustomerReport>();

        /// <summary>
        /// 关注公众号的微信用户对应的、有该角色的客户，没有时为null
        /// </summary>
        public MetaData.Customer.Model.Customer GetCustomerByOpendID(string openID, int roleID)
        {
            // The WeiXin user links the OpenID to a customer ID. The customer must also have the
            // requested role, otherwise the result is null even though the user exists.
            UserInfo user = new UserInfoRepository().Find(x => x.WeiXinOpenID == openID);
            return user == null ? null : Find(x => x.ID == user.CustomerID && x.RoleID == roleID);
        }

        private static string Condition(string where, string groups)
        {
            string condition = string.IsNullOrWhiteSpace(where) ? "1 = 1" : "(" + where + ")";
            foreach (string group in (groups ?? string.Empty).Split(','))
            {
                if (group.StartsWith("AppCode-"))
                {
                    string code = group.Substring(8);
                    // An empty code or the platform code adds no filter, so the platform sees
                    // every source. Otherwise single quotes are doubled before the code goes
                    // inside the literal, so A'B becomes 'A''B'. Unknown keys are ignored.
                    if (code != SysConst.PLATFORM && code != string.Empty)
                    {
                        condition += " AND Source = '" + code.Replace("'", "''") + "'";
                    }
                }
                else if (GroupConditions.ContainsKey(group))
                {
                    condition += " AND " + GroupConditions[group];
                }
            }
            return condition;
        }

        public int GetCustomerCount(string where, string groups)
        {
            int total;
            // Requests one row of page 1 only to read the total from the out parameter; the
            // returned row is discarded.
            _reportRepository.GetPaged(Condition(where, groups), "ID", 1, 1, out total);
            return total;
        }

        /// <summary>
        /// 一页会员，新注册的在前
        /// </summary>
        public List<CustomerReport> GetCustomerPageList(string where, string groups, int pageSize, int pageIndex, out int total)
        {
            return _reportRepository.GetPaged(Condition(where, groups), "ID DESC", pageSize, pageIndex, out total);
        }

        public List<CustomerReport> GetCustomerStraightPageIndexPageList(string where, string groups, int pageSize, int pageIndex, out int total)
        {
            // Appending ,q2 adds Type = 1 to the caller's tabs. A null groups becomes ",q2", and
            // its empty first entry matches no key.
            return GetCustomerPageList(where, groups + ",q2", pageSize, pageIndex, out total);
        }

        public List<CustomerReport> GetCustomerSubunderwritingPageList(string where, string groups, int pageSize, int pageIndex, out int total)
        {
            // Same as the straight list, but q3 adds Type = 7.
            return GetCustomerPageList(where, groups + ",q3", pageSize, pageIndex, out total);
        }

        public CustomerReport GetCustomerReportID(int id)
        {
            return _reportRepository.Find(c => c.ID == id);
        }

        private int Change(List<string> ids, System.Action<MetaData.Customer.Model.Customer> change)
        {
            // IDs are matched as text against each customer ID. All setter changes go into one
            // SaveChanges, whose count is returned.
            Filter(c => ids.Contains(c.ID.ToString())).ToList().ForEach(change);
            return Repository.SaveChanges();
        }

        /// <summary>
        /// 把会员的密码重置为DefaultPassword
        /// </summary>
        public int ReSetPassword(List<string> ids)
        {
            return SetCustomerPassWord(ids, DefaultPassword);
        }

        public int SetCustomerPassWord(List<string> ids, string password)
        {
            // Hashed once with MD5 through FormsAuthentication, and the same hash is assigned to
            // every selected customer.
            string hash = FormsAuthentication.HashPasswordForStoringInConfigFile(password, "MD5");
            return Change(ids, c => c.Password = hash);
        }

        /// <summary>
        /// 冻结(status为1)或解冻(0)会员，返回状态改变了的会员数
        /// </summary>
        public string GetFreezeNumberOrSolveFreeze(List<string> ids, int status)
        {
            // The count from SaveChanges is returned as text; IDs that match no customer add
            // nothing to it.
            return Change(ids, c => c.Status = status).ToString();
        }

        /// <summary>
        /// 冻结(isFrozenOrNormal为1)或解冻(0)会员：有会员状态改变时为"ok"，否则为"no"
        /// </summary>
        public string IsFrozenOrNormal(List<string> ids, int isFrozenOrNormal)
        {
            return Change(ids, c => c.Status = isFrozenOrNormal) > 0 ? "ok" : "no";
        }

        /// <summary>
        /// 一页提现申请，新的在前；where为提现申请上的查询条件
        /// </summary>
        public List<CustomerCashFlow> GetCustomerWithdrawalList(string where, string groups, int pageSize, int pageIndex, out int total)
        {
            return new Repository<CustomerCashFlow>().GetPaged(where, "ID DESC", pageSize, pageIndex, out total);
        }

        /// <summary>
        /// 全部会员账号和分销商微店名称
        /// </summary>
        public List<string> GetAllCustomerAndShopName()
        {
            // Merges customer accounts with the titles of shops whose TypeID is 2. Null or empty
            // names are dropped, and a name found in both sources appears once.
            return GetAll().Select(c => c.Account).Concat(new Repository<Opened>().Filter(o => o.TypeID == 2).Select(o => o.Title))
                .Where(n => !string.IsNullOrEmpty(n)).Distinct().ToList();
        }

        /// <summary>
        /// 修改订单的运费备注：成功时为"ok"，订单不存在时为"no"
        /// </summary>
        public string ModifyComment(int id, string comment)
        {
            var orders = new OrderRepository();
            // The order is loaded and saved through the same OrderRepository instance, so that
            // SaveChanges writes the new Comment.
            var order = orders.Find(o => o.ID == id);
            if (order == null)
            {
                return "no";
            }
            order.Comment = comment;
            orders.SaveChanges();
            return "ok";
        }
    }
}
