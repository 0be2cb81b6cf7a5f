/*
 * Is one row of the order sheet in the Excel export. It flattens an OrderView into text and number
 * columns and carries the order's products for the detail sheet. Missing invoices or product lists
 * become blanks rather than errors.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using MIDENIA.Excel.Columns;
using MIDENIA.MetaData.Order.Model;
using MIDENIA.MetaData.Order.Status;
using MIDENIA.MetaData.Order.View;

namespace MIDENIA.Excel.SheetModel
{
    /// <summary>
    /// 导出的订单：订单、收件人和商品
    /// </summary>
    [ExcelColumn("订单")]
    public class ExportOrderView
    {
        public ExportOrderView(OrderView view)
        {
            // Without an invoice, the receiver name, phone and address columns come out empty.
            Invoice invoice = view.Invoice ?? new Invoice();
            OrderNumber = view.Order.OrderNumber;
            ShopName = view.ShopName;
            BuyerNick = view.Order.BuyerNick;
            ReceivingName = invoice.ReceivingName;
            ReceivingMobilePhone = invoice.ReceivingMobilePhone;
            ReceivingAddress = invoice.ReceivingAddress;
            Amount = view.Order.Amount;
            // Uses the OrderStatus member name; a value with no defined member appears as its
            // number.
            Status = ((OrderStatus)view.Order.StatusID).ToString();
            // Formatted as text, so the cell holds this exact string rather than an Excel date.
            DateCreated = view.Order.DateCreated.ToString("yyyy-MM-dd HH:mm:ss");
            // A null product list becomes empty, so the order gets no detail rows.
            Products = (view.OrderProducts ?? new List<OrderProduct>()).Select(p => new ExportOrderProduct(p)).ToList();
        }

        [ExcelColumn("订单编号")]
        public string OrderNumber { get; set; }

        [ExcelColumn("渠道")]
        public string ShopName { get; set; }

        [ExcelColumn("买家")]
        public string BuyerNick { get; set; }

        [ExcelColumn("收件人")]
        public string ReceivingName { get; set; }

        [ExcelColumn("手机")]
        public string ReceivingMobilePhone { get; set; }

        [ExcelColumn("收件地址")]
        public string ReceivingAddress { get; set; }

        [ExcelColumn("金额")]
        public decimal Amount { get; set; }

        [ExcelColumn("状态")]
        public string Status { get; set; }

        [ExcelColumn("下单时间")]
        public string DateCreated { get; set; }

        /// <summary>
        /// Has no ExcelColumn, so it is not a column; it is the List&lt;TDetail&gt; property that
        /// ExcelResult reads to fill the second sheet.
        /// </summary>
        public List<ExportOrderProduct> Products { get; set; }
    }
}
