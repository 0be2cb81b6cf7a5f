/*
 * Two-field settings record with no logic; IsAutoCancel is false when unset.
 */
namespace MIDENIA.MetaData.Order.Model
{
    /// <summary>
    /// 疑似订单设置：IsAutoCancel为自动取消疑似订单
    /// </summary>
    public class Suspicious
    {
        public int ID { get; set; }

        public bool IsAutoCancel { get; set; }
    }
}
