/*
 * Approves (audit status 0) or rejects (2) distributor shops. Each customer ID is mapped to its
 * channel code through CustomerByProductLine, and every Opened shop with one of those codes gets
 * the new status.
 */
using System.Collections.Generic;
using System.Linq;
using MIDENIA.Framework.Data;
using MIDENIA.Framework.Services;
using MIDENIA.MetaData.Customer.Model;
using MIDENIA.MetaData.Market.Model;

namespace MIDENIA.Service.Customer.Services
{
    /// <summary>
    /// 会员的分销身份：审核会员经营的微店
    /// </summary>
    public class CustomerByProductLineService : Service<CustomerByProductLine>
    {
        /// <summary>
        /// 通过这些会员（ID）的微店审核
        /// </summary>
        public int SetExamine(List<string> customerIDs)
        {
            return SetAuditStatus(customerIDs, 0);
        }

        /// <summary>
        /// 拒绝这些会员（ID）的微店
        /// </summary>
        public int SetReject(List<string> customerIDs)
        {
            return SetAuditStatus(customerIDs, 2);
        }

        private int SetAuditStatus(List<string> customerIDs, int status)
        {
            // IDs are matched as text against each customer ID. Customers without a row add no
            // code, so they change nothing.
            var codes = Filter(l => customerIDs.Contains(l.CustomerID.ToString())).Select(l => l.ChannelCode).ToList();
            var openeds = new Repository<Opened>();
            openeds.Filter(o => codes.Contains(o.Code)).ToList().ForEach(o => o.AuditStatus = status);
            // Only the Opened repository is saved, and its SaveChanges count is returned.
            return openeds.SaveChanges();
        }
    }
}
