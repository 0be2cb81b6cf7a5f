/*
 * Single configuration row holding an integer approval switch rather than a bool.
 */
namespace MIDENIA.MetaData.WeiXin.Model
{
    /// <summary>
    /// 会员成为分销商是否需要审核：NeedExamine为1时需要
    /// </summary>
    public class DistributorsAudit
    {
        public int ID { get; set; }

        public int NeedExamine { get; set; }
    }
}
