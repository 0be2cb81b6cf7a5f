/*
 * Plain row for one image library entry, holding a name, a stored file name, a link target, a
 * description, and audit names and dates.
 */
using System;

namespace MIDENIA.MetaData.WeiXin.Model
{
    /// <summary>
    /// 图片库中的图片：ImgesUrl为~/UploadFile/WeiXin/下的文件名
    /// </summary>
    public class ImageText
    {
        public int ID { get; set; }

        public string Name { get; set; }

        public string ImgesUrl { get; set; }

        public string ChainedUrl { get; set; }

        public string Describe { get; set; }

        /// <summary>
        /// A non-nullable int, so a row with no parent must still store some number here.
        /// </summary>
        public int SonID { get; set; }

        public string CreatedBy { get; set; }

        public string ModifiedBy { get; set; }

        public DateTime DateCreated { get; set; }

        public DateTime DateModified { get; set; }
    }
}
