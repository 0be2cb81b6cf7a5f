/*
 * A customer grade definition; Customer.LevelID refers to its ID. Grades are scoped by ChannelCode
 * and SaleType, and each grade stores its own thresholds for spending and order count.
 */
using System;

namespace MIDENIA.MetaData.Customer.Model
{
    /// <summary>
    /// 客户等级：每个渠道(ChannelCode)和销售类型(SaleType，1直销、7分销)各有一个默认等级(IsDefault)，消费达到金额和次数的客户升入该等级
    /// </summary>
    public class Grade
    {
        public int ID { get; set; }

        public int SaleType { get; set; }

        public string ChannelCode { get; set; }

        public string Name { get; set; }

        public bool IsDefault { get; set; }

        /// <summary>
        /// A decimal, so the threshold compares exactly against summed order amounts.
        /// </summary>
        public decimal ConsumeAmount { get; set; }

        public int ConsumeTimes { get; set; }

        public int DiscountRate { get; set; }

        public int RoleID { get; set; }

        public string CreatedBy { get; set; }

        public DateTime DateCreated { get; set; }

        public string ModifiedBy { get; set; }

        public DateTime DateModified { get; set; }
    }
}
