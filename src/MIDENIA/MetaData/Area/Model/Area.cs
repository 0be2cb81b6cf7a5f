/*
 * Area row whose ParentID links it to its parent, forming the country, province, city and district
 * tree.
 */
namespace MIDENIA.MetaData.Area.Model
{
    /// <summary>
    /// 地区：中国(ID 1)下为省，省下为市，市下为区县
    /// </summary>
    public class Area
    {
        public long ID { get; set; }

        public long ParentID { get; set; }

        public string Name { get; set; }
    }
}
