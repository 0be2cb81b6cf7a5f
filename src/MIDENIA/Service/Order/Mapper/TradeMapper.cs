/*
 * Maps one Taobao trade JSON object to an OrderView that holds an order, its invoice and one
 * product line per entry of trade["orders"]. The trade id tid is copied into every linking field,
 * so the three parts join on OrderNumber. ToStatus supplies both StatusID and, through it, the
 * payment status.
 */
using System;
using System.Linq;
using MIDENIA.MetaData.Order.Model;
using MIDENIA.MetaData.Order.Status;
using MIDENIA.MetaData.Order.View;
using Newtonsoft.Json.Linq;

namespace MIDENIA.Service.Order.Mapper
{
    /// <summary>
    /// 把中台下载的淘宝交易（trade）转为渠道中的订单、发货单和订单商品；订单号为淘宝交易号tid
    /// </summary>
    public static class TradeMapper
    {
        public static OrderView ToOrderView(string channelCode, JToken trade)
        {
            // String fields absent from the JSON become null; the decimal, int and DateTime casts
            // throw when their field is absent, and so does a missing orders array.
            string tid = (string)trade["tid"];
            OrderStatus status = ToStatus((string)trade["status"]);
            // PaymentStatusID is 1 only while the trade waits for payment and 2 otherwise; Payment
            // is fixed to Alipay and PrintStatusID to 1.
            var order = new MetaData.Order.Model.Order
            {
                OrderNumber = tid,
                Code = tid,
                Source = channelCode,
                AppCode = channelCode,
                BuyerNick = (string)trade["buyer_nick"],
                Amount = (decimal)trade["payment"],
                Payment = "Alipay",
                PaymentStatusID = status == OrderStatus.WaitPay ? 1 : 2,
                StatusID = (int)status,
                PrintStatusID = 1,
                DateCreated = (DateTime)trade["created"]
            };
            // buyer_message may be absent, in which case Remark becomes an empty string rather
            // than null.
            var invoice = new Invoice
            {
                OrderNumber = tid,
                OrderCode = tid,
                Code = "",
                ReceivingName = (string)trade["receiver_name"],
                ReceivingMobilePhone = (string)trade["receiver_mobile"],
                ReceivingPostCode = (string)trade["receiver_zip"],
                ReceivingAddress = (string)trade["receiver_address"],
                Remark = (string)trade["buyer_message"] ?? ""
            };
            var products = trade["orders"].Select(o => new OrderProduct
            {
                OrderNumber = tid,
                ProductName = (string)o["title"],
                OuterCode = (string)o["outer_iid"],
                Price = (decimal)o["price"],
                Quantity = (int)o["num"]
            }).ToList();
            return new OrderView { Order = order, Invoice = invoice, OrderProducts = products };
        }

        /// <summary>
        /// 淘宝交易状态对应的订单状态
        /// </summary>
        public static OrderStatus ToStatus(string tradeStatus)
        {
            switch (tradeStatus)
            {
                case "WAIT_BUYER_PAY":
                    return OrderStatus.WaitPay;
                case "WAIT_SELLER_SEND_GOODS":
                    return OrderStatus.WaitSend;
                case "WAIT_BUYER_CONFIRM_GOODS":
                    return OrderStatus.Sent;
                case "TRADE_FINISHED":
                    return OrderStatus.Success;
                // Any other value, null included, maps to Closed; for example TRADE_CLOSED becomes
                // Closed.
                default:
                    return OrderStatus.Closed;
            }
        }
    }
}
