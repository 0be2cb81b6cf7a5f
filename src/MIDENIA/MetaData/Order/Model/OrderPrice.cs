/*
 * One price change on an order, with audit dates and no logic.
 */
using System;

namespace MIDENIA.MetaData.Order.Model
{
    /// <summary>
    /// 订单改价记录：Type为0时加价，为1时减价，Price为改动的金额
    /// </summary>
    public class OrderPrice
    {
        public int ID { get; set; }

        public string OrderNumber { get; set; }

        public int Type { get; set; }

        /// <summary>
        /// Read with Type for direction: on a 100 order, Price 5 with Type 1 gives 95 and with Type
        /// 0 gives 105.
        /// </summary>
        public decimal Price { get; set; }

        public int PaymentType { get; set; }

        public string Remark { get; set; }

        public string CreatedBy { get; set; }

        public DateTime rowCreatedDate { get; set; }

        public DateTime rowModifiedDate { get; set; }
    }
}
