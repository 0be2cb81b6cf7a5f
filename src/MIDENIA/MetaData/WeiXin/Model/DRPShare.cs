/*
 * Holds a share title and body text as a single configuration row.
 */
namespace MIDENIA.MetaData.WeiXin.Model
{
    /// <summary>
    /// 分销商分享店铺时的文案，只有ID为1的一条
    /// </summary>
    public class DRPShare
    {
        public int ID { get; set; }

        public string Title { get; set; }

        public string Content { get; set; }
    }
}
