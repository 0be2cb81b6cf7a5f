/*
 * Row pairing a numeric ID with a type name; GetActivityType serializes every row of it.
 */
namespace MIDENIA.MetaData.WeiXin.Model
{
    /// <summary>
    /// 抽奖活动类型
    /// </summary>
    public class ActivityType
    {
        public int ID { get; set; }

        public string TypeName { get; set; }
    }
}
