/*
 * Area record with its ID as a long and each level as a name string; no logic.
 */
namespace MIDENIA.MetaData.Taobao.Model
{
    /// <summary>
    /// 淘宝的地址位置：国家、省、市、区县的名称
    /// </summary>
    public class Location
    {
        public long AreaID { get; set; }

        public string Country { get; set; }

        public string State { get; set; }

        public string City { get; set; }

        public string District { get; set; }
    }
}
