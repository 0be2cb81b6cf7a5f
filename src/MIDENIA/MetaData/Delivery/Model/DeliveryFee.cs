/*
 * A fee rule for one group of destinations within a delivery template, joined to it by
 * DeliveryTemplateID. The four fee fields are strings, so any arithmetic needs parsing first.
 */
using System;

namespace MIDENIA.MetaData.Delivery.Model
{
    /// <summary>
    /// 运费模版中一组目的地的运费：Destination为逗号分隔的地区ID，"1"为全国
    /// </summary>
    public class DeliveryFee
    {
        public int ID { get; set; }

        public int DeliveryTemplateID { get; set; }

        public string ServiceType { get; set; }

        /// <summary>
        /// Split on commas to get the region IDs; a row covering regions 3, 5 and 7 stores "3,5,7".
        /// </summary>
        public string Destination { get; set; }

        /// <summary>
        /// 目的地名称
        /// </summary>
        public string Area { get; set; }

        public string StartStandard { get; set; }

        public string StartFee { get; set; }

        public string AddStandard { get; set; }

        public string AddFee { get; set; }

        public string CreatedBy { get; set; }

        public DateTime DateCreated { get; set; }

        public string ModifiedBy { get; set; }

        public DateTime DateModified { get; set; }
    }
}
