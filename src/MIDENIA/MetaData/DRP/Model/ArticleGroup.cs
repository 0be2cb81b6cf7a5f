/*
 * The placement of an article in a system group. Title, SubTitle, Author and DatePublished are
 * stored again here, so a group entry can differ from the article itself, and SortOrder sets its
 * position within the group.
 */
using System;

namespace MIDENIA.MetaData.DRP.Model
{
    /// <summary>
    /// 文章所在的系统分组
    /// </summary>
    public class ArticleGroup
    {
        public int ID { get; set; }

        public int ArticleID { get; set; }

        public int SysGroupID { get; set; }

        public string Title { get; set; }

        public string SubTitle { get; set; }

        public string Author { get; set; }

        public int SortOrder { get; set; }

        public DateTime DatePublished { get; set; }

        public string CreatedBy { get; set; }

        public DateTime DateCreated { get; set; }

        public string ModifiedBy { get; set; }

        public DateTime DateModified { get; set; }
    }
}
