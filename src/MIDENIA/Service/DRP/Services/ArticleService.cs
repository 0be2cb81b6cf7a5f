/*
 * Writes an article together with its group link and, in the three-argument overloads, an image
 * row. Each repository saves separately and the counts are added together. Removal deletes the
 * matching images first, by title and group, then the articles and their group links.
 */
using System.Collections.Generic;
using System.Linq;
using MIDENIA.Framework.Services;
using MIDENIA.MetaData.DRP.Model;
using MIDENIA.Service.DRP.Data;
using MIDENIA.Service.DRP.Services.Interfaces;

namespace MIDENIA.Service.DRP.Services
{
    /// <summary>
    /// 文章和它的分组、图片一起写入；品牌的logo与品牌文章同标题
    /// </summary>
    public class ArticleService : Service<Article>, IArticleService
    {
        private readonly ArticleGroupRepository _groupRepository = new ArticleGroupRepository();
        private readonly ImageGroupRepository _imageRepository = new ImageGroupRepository();

        public int AddArticle(Article article, ArticleGroup articleGroup, ImageGroup imageGroup)
        {
            int count = AddArticle(article, articleGroup);
            _imageRepository.Add(imageGroup);
            return count + _imageRepository.SaveChanges();
        }

        public int AddArticle(Article article, ArticleGroup articleGroup)
        {
            int count = Add(article);
            // The group link copies article.ID after Add, so the article is added before the link.
            articleGroup.ArticleID = article.ID;
            _groupRepository.Add(articleGroup);
            return count + _groupRepository.SaveChanges();
        }

        public int ModifyArticle(Article article, ArticleGroup articleGroup, ImageGroup imageGroup)
        {
            // The image change is staged first but saved last, after the article and group saves.
            _imageRepository.Modify(imageGroup);
            return ModifyArticle(article, articleGroup) + _imageRepository.SaveChanges();
        }

        public int ModifyArticle(Article article, ArticleGroup articleGroup)
        {
            _groupRepository.Modify(articleGroup);
            return Modify(article) + _groupRepository.SaveChanges();
        }

        public int RemoveArticle(List<int> articleIDs)
        {
            // Titles and group IDs are read before the articles and links are deleted. Images are
            // then matched on title and group ID separately, not as pairs.
            var titles = Filter(a => articleIDs.Contains(a.ID)).Select(a => a.Title).ToList();
            var sysGroupIDs = _groupRepository.Filter(g => articleIDs.Contains(g.ArticleID)).Select(g => g.SysGroupID).ToList();
            _imageRepository.Remove(i => titles.Contains(i.Title) && sysGroupIDs.Contains(i.SysGroupID));
            return RemoveArticleForHelperCenter(articleIDs) + _imageRepository.SaveChanges();
        }

        public int RemoveArticleForHelperCenter(List<int> articleIDs)
        {
            // Removes only articles and their group links; no image rows are touched.
            Repository.Remove(a => articleIDs.Contains(a.ID));
            _groupRepository.Remove(g => articleIDs.Contains(g.ArticleID));
            return Repository.SaveChanges() + _groupRepository.SaveChanges();
        }
    }
}
