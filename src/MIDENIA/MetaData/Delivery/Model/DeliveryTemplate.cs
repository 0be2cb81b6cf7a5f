/*
 * A delivery template describing one shipping method: the courier (ExpressID), where goods ship
 * from (LogisticsAddressID, ConsignAreaID, Address), who pays (Assumer) and how cost is measured
 * (Valuation). Its per-destination fees live in DeliveryFee rows that refer to its ID as
 * DeliveryTemplateID.
 */
using System;
using MIDENIA.MetaData.Base.Enums;

namespace MIDENIA.MetaData.Delivery.Model
{
    /// <summary>
    /// 运费模版（运送方式）：Status为"N"可用，"D"停用
    /// </summary>
    public class DeliveryTemplate
    {
        public int ID { get; set; }

        public string Name { get; set; }

        public string Status { get; set; }

        /// <summary>
        /// 快递公司ID
        /// </summary>
        public int ExpressID { get; set; }

        public int LogisticsAddressID { get; set; }

        public long ConsignAreaID { get; set; }

        public string Address { get; set; }

        /// <summary>
        /// The enum's default is 0, so an unset value matches none of Sender, Receiver or Both.
        /// </summary>
        public Assumer Assumer { get; set; }

        /// <summary>
        /// 计价方式：0按件数，1按重量，3按体积
        /// </summary>
        public int Valuation { get; set; }

        public string ChargeType { get; set; }

        public string Supports { get; set; }

        public bool EnableInsurance { get; set; }

        public decimal InsuranceRate { get; set; }

        public decimal InsuranceFee { get; set; }

        public string OuterNo { get; set; }

        public string CreatedBy { get; set; }

        public DateTime rowCreatedDate { get; set; }

        public string ModifiedBy { get; set; }

        public DateTime rowModifiedDate { get; set; }
    }
}
