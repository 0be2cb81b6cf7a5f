/*
 * A flattened promotion row for listings. It carries the promotion fields needed for display plus
 * ChannelName, which the Promotion model itself lacks.
 */
using System;

namespace MIDENIA.MetaData.Customer.Model
{
    /// <summary>
    /// 促销活动报表：促销活动及其渠道名称
    /// </summary>
    public class PromotionReport
    {
        public int ID { get; set; }

        public string Name { get; set; }

        public string Type { get; set; }

        public string ItemScope { get; set; }

        public string ChannelCode { get; set; }

        public string ChannelName { get; set; }

        public int SaleType { get; set; }

        public string Status { get; set; }

        public DateTime DateStart { get; set; }

        public DateTime DateEnd { get; set; }
    }
}
