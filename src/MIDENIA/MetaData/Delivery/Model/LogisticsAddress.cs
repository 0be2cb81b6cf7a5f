/*
 * The sender address for shipments. The region is stored twice, as ProvinceID, CityID and
 * DistrictID and as their names, so an ID and its name need updating together to stay consistent.
 * Type and IsDefault are independent bools, and the audit fields record who created and last
 * changed the row.
 */
using System;

namespace MIDENIA.MetaData.Delivery.Model
{
    /// <summary>
    /// 发货（邮寄）地址
    /// </summary>
    public class LogisticsAddress
    {
        public int ID { get; set; }

        public string Contacts { get; set; }

        public string CompanyName { get; set; }

        /// <summary>
        /// A numeric region ID; ProvinceName holds the matching display text.
        /// </summary>
        public int ProvinceID { get; set; }

        public string ProvinceName { get; set; }

        public int CityID { get; set; }

        public string CityName { get; set; }

        public int DistrictID { get; set; }

        public string DistrictName { get; set; }

        public string Address { get; set; }

        /// <summary>
        /// A string, so postal codes with leading zeros such as 010000 are kept.
        /// </summary>
        public string Zip { get; set; }

        public string Tel { get; set; }

        public string Mobile { get; set; }

        public string Remark { get; set; }

        /// <summary>
        /// 是否大件商品发货地址
        /// </summary>
        public bool Type { get; set; }

        /// <summary>
        /// 是否默认发货地址
        /// </summary>
        public bool IsDefault { get; set; }

        public string CreatedBy { get; set; }

        public DateTime DateCreated { get; set; }

        public string ModifiedBy { get; set; }

        public DateTime DateModified { get; set; }
    }
}
