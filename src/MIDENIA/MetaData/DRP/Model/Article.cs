/*
 * The record for an article's body. Placing it in groups happens separately, through ArticleGroup
 * rows that reference ArticleID, so one article can sit in several groups.
 */
using System;

namespace MIDENIA.MetaData.DRP.Model
{
    /// <summary>
    /// 文章：品牌介绍、专栏和帮助文章
    /// </summary>
    public class Article
    {
        public int ID { get; set; }

        public string Title { get; set; }

        public string Summary { get; set; }

        public string Content { get; set; }

        public string Author { get; set; }

        public DateTime DatePublished { get; set; }

        public string CreatedBy { get; set; }

        public DateTime DateCreated { get; set; }

        public string ModifiedBy { get; set; }

        public DateTime DateModified { get; set; }
    }
}
