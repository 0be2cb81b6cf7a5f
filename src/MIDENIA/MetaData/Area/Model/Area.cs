namespace MIDENIA.MetaData.Area.Model
{
    /// <summary>
    /// 地区
    /// </summary>
    public class Area
    {
        public long ID { get; set; }

        public string Name { get; set; }
    }
}
