/*
 * Saves edits to withdrawal rules by passing the SetCommission straight to the base Modify and
 * returning its count.
 */
using MIDENIA.Framework.Services;
using MIDENIA.MetaData.Customer.Model;

namespace MIDENIA.Service.Customer.Services
{
    /// <summary>
    /// 提现规则服务
    /// </summary>
    public class SetCommissionService : Service<SetCommission>
    {
        public int ModifySetCommission(SetCommission setCommission)
        {
            return Modify(setCommission);
        }
    }
}
