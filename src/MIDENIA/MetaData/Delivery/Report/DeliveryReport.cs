/*
 * Flat row of settable properties with no logic; Status is a free string, so any check of its
 * values is left to the code that reads or writes rows.
 */
using System;

namespace MIDENIA.MetaData.Delivery.Report
{
    /// <summary>
    /// 运送方式列表：运费模版及其快递公司
    /// </summary>
    public class DeliveryReport
    {
        public int ID { get; set; }

        public string Name { get; set; }

        public string Status { get; set; }

        public string ExpressName { get; set; }

        public int Valuation { get; set; }

        public bool EnableInsurance { get; set; }

        public DateTime rowModifiedDate { get; set; }
    }
}
