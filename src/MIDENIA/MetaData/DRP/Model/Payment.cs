/*
 * Payment method settings. QueryArray is a single comma-separated string, so splitting it on
 * commas gives the interface parameters in a fixed order: three fields for each listed interface.
 * IsAct is an int flag, while IsCharge is a bool.
 */
namespace MIDENIA.MetaData.DRP.Model
{
    /// <summary>
    /// 店铺的支付方式：DllName为支付接口（Alipay_Standard、Alipay_Instant、Alipay_Wap、WxPay），
    /// QueryArray为逗号分隔的接口参数（支付宝：账号,PID,Key；微信支付：PartnerID,PartnerKey,paySignKey），IsAct为1时启用
    /// </summary>
    public class Payment
    {
        public int ID { get; set; }

        public string Name { get; set; }

        public string DllName { get; set; }

        public string QueryArray { get; set; }

        public string Author { get; set; }

        public string DefaultDescription { get; set; }

        public string Description { get; set; }

        public int IsAct { get; set; }

        public bool IsCharge { get; set; }

        public int OrderID { get; set; }

        public string Src { get; set; }

        public string Version { get; set; }
    }
}
