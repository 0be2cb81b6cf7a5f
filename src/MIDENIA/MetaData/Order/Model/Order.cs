/*
 * Central order record: Source, AppCode and DrpCustomerID tie it to channels and distributors, and
 * StatusID, PaymentStatusID and PrintStatusID are plain ints. IsDRP and DrpCustomerID are stored
 * separately, so nothing here keeps them consistent.
 */
using System;

namespace MIDENIA.MetaData.Order.Model
{
    /// <summary>
    /// 订单，Source为下单的渠道
    /// </summary>
    public class Order
    {
        public int ID { get; set; }

        public string OrderNumber { get; set; }

        public string Source { get; set; }

        /// <summary>
        /// 处理订单的渠道（分单后可与Source不同）；Code为外部单号（淘宝交易号、微信支付交易单号）；
        /// StatusID见OrderStatus，PaymentStatusID 1未付款 2已付款，PrintStatusID 1未打印 2已打印
        /// </summary>
        public string AppCode { get; set; }

        public string Code { get; set; }

        public int CustomerID { get; set; }

        /// <summary>
        /// 经其成交的分销商（客户ID），直销订单为0
        /// </summary>
        public int DrpCustomerID { get; set; }

        public string BuyerNick { get; set; }

        /// <summary>
        /// 分销订单（否则为直销）
        /// </summary>
        public bool IsDRP { get; set; }

        /// <summary>
        /// Decimal so money adds up exactly; 0.1 + 0.2 gives 0.3, not a binary approximation.
        /// </summary>
        public decimal Amount { get; set; }

        /// <summary>
        /// 支付方式，如WxPay、Alipay
        /// </summary>
        public string Payment { get; set; }

        public int PaymentStatusID { get; set; }

        /// <summary>
        /// An int rather than OrderStatus, so values outside 1 to 6 can be stored; cast with
        /// (OrderStatus)StatusID when reading.
        /// </summary>
        public int StatusID { get; set; }

        public int PrintStatusID { get; set; }

        /// <summary>
        /// 标记的自定义标签（OrderTag），0为未标记
        /// </summary>
        public int TagID { get; set; }

        public string ExpressName { get; set; }

        public string ExpressNumber { get; set; }

        /// <summary>
        /// 卖家备注
        /// </summary>
        public string Remark { get; set; }

        /// <summary>
        /// 运费备注
        /// </summary>
        public string Comment { get; set; }

        public DateTime DateCreated { get; set; }

        /// <summary>
        /// Nullable, so null means no send time is recorded, unlike DateCreated which cannot be
        /// null.
        /// </summary>
        public DateTime? DateSend { get; set; }

        /// <summary>
        /// 自动确认收货的时间
        /// </summary>
        public DateTime? DateReceiveEnd { get; set; }
    }
}
