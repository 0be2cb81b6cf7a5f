/*
 * Declares the article-group service contract: a Filter that hides the inherited one, and a paged,
 * grouped query that returns HelpDoc rows and reports the total count.
 */
using System;
using System.Collections.Generic;
using System.Linq.Expressions;
using MIDENIA.Framework.Services;
using MIDENIA.MetaData.DRP.Model;
using MIDENIA.MetaData.DRP.Report;

namespace MIDENIA.Service.DRP.Services.Interfaces
{
    public interface IArticleGroupService : IService<ArticleGroup>
    {
        new List<ArticleGroup> Filter(Expression<Func<ArticleGroup, bool>> predicate);

        List<HelpDoc> GetArticleGroupList(string where, string groups, int pageSize, int pageIndex, out int total);
    }
}
