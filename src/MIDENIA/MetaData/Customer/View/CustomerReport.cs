/*
 * A member report row. ConsumptionFrequency is computed for display; for example, 12 repeat
 * purchases over 6 months gives 2. ConsumeAmount is a decimal, so totals stay exact.
 */
using System;

namespace MIDENIA.MetaData.Customer.View
{
    /// <summary>
    /// 会员报表：会员及其等级、消费次数和金额；ConsumptionFrequency为每月回购次数，查看时算出
    /// </summary>
    public class CustomerReport
    {
        public int ID { get; set; }

        public string Account { get; set; }

        public string Source { get; set; }

        public int Type { get; set; }

        public int Status { get; set; }

        public int LevelID { get; set; }

        public string GradeName { get; set; }

        public DateTime RegDate { get; set; }

        public int ConsumeTimes { get; set; }

        public decimal ConsumeAmount { get; set; }

        public int ConsumptionFrequency { get; set; }
    }
}
