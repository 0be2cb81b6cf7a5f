/*
 * A logistics company record: display data such as Name, Logo and Tel, plus Status and Type kept
 * as string codes, and audit fields recording who created and last changed it.
 */
using System;

namespace MIDENIA.MetaData.Delivery.Model
{
    /// <summary>
    /// 物流公司
    /// </summary>
    public class LogisticsCompany
    {
        public int ID { get; set; }

        public string Name { get; set; }

        /// <summary>
        /// 简称
        /// </summary>
        public string JaneSpell { get; set; }

        public string Status { get; set; }

        public string Tel { get; set; }

        public string Logo { get; set; }

        public string Type { get; set; }

        public string CreatedBy { get; set; }

        public DateTime DateCreated { get; set; }

        public string ModifiedBy { get; set; }

        public DateTime DateModified { get; set; }
    }
}
