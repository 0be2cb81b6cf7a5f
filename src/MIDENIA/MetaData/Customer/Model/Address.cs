/*
 * A customer's shipping address. IsDefault lets one of a customer's addresses be picked as the
 * default.
 */
namespace MIDENIA.MetaData.Customer.Model
{
    /// <summary>
    /// 客户的收货地址
    /// </summary>
    public class Address
    {
        public int ID { get; set; }

        public int CustomerID { get; set; }

        public string Name { get; set; }

        /// <summary>
        /// Moblie and Tel are separate strings, so leading zeros and symbols in the numbers are
        /// kept.
        /// </summary>
        public string Moblie { get; set; }

        public string Tel { get; set; }

        public string Email { get; set; }

        public string PostCode { get; set; }

        public string AreaCode { get; set; }

        public string AddressInfo { get; set; }

        public string Remark { get; set; }

        public bool IsDefault { get; set; }
    }
}
