namespace MIDENIA.MetaData.Customer.Model
{
    /// <summary>
    /// 客户：Source为注册的渠道，RoleID见CustomerRole
    /// </summary>
    public class Customer
    {
        public int ID { get; set; }

        public string Source { get; set; }

        public int RoleID { get; set; }

        public string Account { get; set; }

        /// <summary>
        /// 登录密码的MD5
        /// </summary>
        public string Password { get; set; }

        /// <summary>
        /// 0正常，1冻结
        /// </summary>
        public int Status { get; set; }

        /// <summary>
        /// 等级(Grade)的ID
        /// </summary>
        public int LevelID { get; set; }

        /// <summary>
        /// 1直销会员，7分销会员
        /// </summary>
        public int Type { get; set; }

        public System.DateTime RegDate { get; set; }
    }
}
