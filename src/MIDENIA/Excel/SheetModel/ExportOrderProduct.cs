/*
 * Is one row of the detail sheet in the order export. The constructor copies five fields from an
 * OrderProduct. Price and Quantity stay numeric, so ExcelResult writes them as number cells rather
 * than text.
 */
using MIDENIA.Excel.Columns;
using MIDENIA.MetaData.Order.Model;

namespace MIDENIA.Excel.SheetModel
{
    /// <summary>
    /// 导出的订单商品
    /// </summary>
    [ExcelColumn("订单商品")]
    public class ExportOrderProduct
    {
        public ExportOrderProduct(OrderProduct product)
        {
            OrderNumber = product.OrderNumber;
            ProductName = product.ProductName;
            OuterCode = product.OuterCode;
            Price = product.Price;
            Quantity = product.Quantity;
        }

        [ExcelColumn("订单编号")]
        public string OrderNumber { get; set; }

        [ExcelColumn("商品名称")]
        public string ProductName { get; set; }

        [ExcelColumn("商家编码")]
        public string OuterCode { get; set; }

        [ExcelColumn("单价")]
        public decimal Price { get; set; }

        [ExcelColumn("数量")]
        public int Quantity { get; set; }
    }
}
