/*
 * Single banner row holding an image reference and a flag that turns it on or off.
 */
namespace MIDENIA.MetaData.WeiXin.Model
{
    /// <summary>
    /// 分销商招募横幅，只有一条
    /// </summary>
    public class Recruit
    {
        public int ID { get; set; }

        public string ImgUrl { get; set; }

        public bool IsEnable { get; set; }
    }
}
