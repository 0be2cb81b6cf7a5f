namespace MIDENIA.MetaData.Market.Model
{
    /// <summary>
    /// 渠道：PLATFORM为平台本身
    /// </summary>
    public class Opened
    {
        public int ID { get; set; }

        public string Code { get; set; }

        public string Title { get; set; }

        public int TypeID { get; set; }

        /// <summary>
        /// 站点地址，以"/"结尾
        /// </summary>
        public string Path { get; set; }
    }
}
