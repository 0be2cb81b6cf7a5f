/*
 * Platform contact details with audit fields.
 */
using System;

namespace MIDENIA.MetaData.Security.Model
{
    /// <summary>
    /// 平台联系方式
    /// </summary>
    public class Contact
    {
        public int ID { get; set; }

        public string CompanyName { get; set; }

        public string Contacts { get; set; }

        public string Tel { get; set; }

        public string Mobile { get; set; }

        public string Address { get; set; }

        /// <summary>
        /// Each region level is stored twice, as an ID and a name, so both must be updated together
        /// when the address changes; nothing here checks that a name matches its ID.
        /// </summary>
        public int ProvinceID { get; set; }

        public string ProvinceName { get; set; }

        public int CityID { get; set; }

        public string CityName { get; set; }

        public int DistrictID { get; set; }

        public string DistrictName { get; set; }

        public string CreatedBy { get; set; }

        public DateTime DateCreated { get; set; }

        public string ModifiedBy { get; set; }

        public DateTime DateModified { get; set; }
    }
}
