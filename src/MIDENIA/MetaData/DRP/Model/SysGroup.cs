/*
 * Groups form a tree within each channel through ParentID. ImageGroup, ArticleGroup and ItemGroup
 * rows point here through SysGroupID.
 */
namespace MIDENIA.MetaData.DRP.Model
{
    /// <summary>
    /// 系统分组：Type为I单品分组，P图片组（首页轮播），B品牌，L帮助中心；ParentID为0的是渠道的根分组
    /// </summary>
    public class SysGroup
    {
        public int ID { get; set; }

        public string Type { get; set; }

        public string ChannelCode { get; set; }

        public int ParentID { get; set; }

        public string Name { get; set; }

        /// <summary>
        /// 越大越靠前
        /// </summary>
        public int SortOrder { get; set; }

        public string ModifiedBy { get; set; }
    }
}
