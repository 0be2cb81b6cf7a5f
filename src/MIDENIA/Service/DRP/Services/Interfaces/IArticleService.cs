/*
 * Declares how articles are added, modified and removed together with their article group, and
 * with an image group in the overloads that take one; each call returns an int.
 */
using System.Collections.Generic;
using MIDENIA.Framework.Services;
using MIDENIA.MetaData.DRP.Model;

namespace MIDENIA.Service.DRP.Services.Interfaces
{
    public interface IArticleService : IService<Article>
    {
        int AddArticle(Article article, ArticleGroup articleGroup, ImageGroup imageGroup);

        int AddArticle(Article article, ArticleGroup articleGroup);

        int ModifyArticle(Article article, ArticleGroup articleGroup, ImageGroup imageGroup);

        int ModifyArticle(Article article, ArticleGroup articleGroup);

        /// <summary>
        /// 删除品牌文章及其分组和logo
        /// </summary>
        int RemoveArticle(List<int> articleIDs);

        /// <summary>
        /// 删除帮助文章及其分组
        /// </summary>
        int RemoveArticleForHelperCenter(List<int> articleIDs);
    }
}
