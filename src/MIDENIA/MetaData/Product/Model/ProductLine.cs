/*
 * Brand record with price ratios and audit fields.
 */
using System;

namespace MIDENIA.MetaData.Product.Model
{
    /// <summary>
    /// 产品线（品牌）：售价比例在SalesPriceRateMin到SalesPriceRateMax之间，另有批发价和分销价比例
    /// </summary>
    public class ProductLine
    {
        public int ID { get; set; }

        public string Name { get; set; }

        public decimal SalesPriceRateMin { get; set; }

        /// <summary>
        /// Min and Max are stored separately, so nothing here keeps Min below Max; with base 100,
        /// ratios 1.1 and 1.5 give a range of 110 to 150.
        /// </summary>
        public decimal SalesPriceRateMax { get; set; }

        public decimal WholeSalePriceRate { get; set; }

        public decimal DistributionPriceRate { get; set; }

        public string CreatedBy { get; set; }

        public DateTime DateCreated { get; set; }

        public string ModifiedBy { get; set; }

        public DateTime DateModified { get; set; }
    }
}
