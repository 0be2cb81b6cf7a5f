/*
 * A spec value record; CategoryBySpecValue reaches it through SpecValueID.
 */
namespace MIDENIA.MetaData.Category.Model
{
    /// <summary>
    /// 销售规格值
    /// </summary>
    public class SpecValue
    {
        public long ID { get; set; }

        public string Value { get; set; }
    }
}
