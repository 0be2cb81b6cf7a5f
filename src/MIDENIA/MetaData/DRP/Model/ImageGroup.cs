using System;

namespace MIDENIA.MetaData.DRP.Model
{
    /// <summary>
    /// 系统分组中的图片，如首页轮播图和品牌logo；Hyperlink为点击图片打开的地址
    /// </summary>
    public class ImageGroup
    {
        /// <summary>
        /// An image placed in a system group such as a carousel. SortOrder orders images within one
        /// group, and Alt supplies the image's alternate text.
        /// </summary>
        public int ID { get; set; }

        public int SysGroupID { get; set; }

        public string Title { get; set; }

        public string ImageUrl { get; set; }

        public string Hyperlink { get; set; }

        public string Alt { get; set; }

        public int SortOrder { get; set; }

        public string CreatedBy { get; set; }

        public DateTime DateCreated { get; set; }

        public string ModifiedBy { get; set; }

        public DateTime DateModified { get; set; }
    }
}
