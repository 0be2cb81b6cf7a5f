/*
 * Manages shop categories per channel, together with their commission rates. Tree and AddLevel
 * flatten the categories into parent-then-children order and add one "--" prefix per level.
 * ChannelOf pulls a channel code from an "AppCode-" group so that lists and pages show one
 * channel. Lists are built fully in memory and then paged with Skip and Take. Remove follows child
 * links until nothing new is found, then deletes those categories and their product links.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using MIDENIA.Framework.Data;
using MIDENIA.Framework.Services;
using MIDENIA.MetaData.Market.Model;
using MIDENIA.MetaData.Product.Messaging;
using MIDENIA.MetaData.Product.Model;
using MIDENIA.Service.Product.Services.Interfaces;

namespace MIDENIA.Service.Product.Services
{
    /// <summary>
    /// 店铺分类及其返点率。分类列表按树排列（子分类紧跟父分类，名称前每层加"--"）；
    /// 页签分组"AppCode-C001"只取该渠道的分类；删除分类时连同子分类和商品的分类关系一起删除
    /// </summary>
    public class ProductCategoryService : Service<ProductCategory>, IProductCategoryService
    {
        /// <summary>
        /// Holds product-to-category links, which are cleared when their category is deleted.
        /// </summary>
        private readonly Repository<ProductInCategory> _inCategoryRepository = new Repository<ProductInCategory>();
        /// <summary>
        /// Holds the channel list, which only GetClassifies reads.
        /// </summary>
        private readonly Repository<Opened> _openedRepository = new Repository<Opened>();

        public ProductCategory GetProductCategory(int id)
        {
            return Find(c => c.ID == id);
        }

        public bool IsNameUnused(string name)
        {
            return Find(c => c.Name == name) == null;
        }

        public bool IsNameUnused(string name, int id)
        {
            return Find(c => c.Name == name && c.ID != id) == null;
        }

        public new bool Add(ProductCategory category)
        {
            return base.Add(category) > 0;
        }

        public new bool Modify(ProductCategory category)
        {
            // The modification time is stamped here, so callers do not set it.
            category.rowModifiedDate = DateTime.Now;
            return base.Modify(category) > 0;
        }

        /// <summary>
        /// 全部店铺分类，按树排列
        /// </summary>
        public List<ProductNameTemporary> GetCategoryTree()
        {
            return Tree(null);
        }

        /// <summary>
        /// 一页店铺分类，按树排列
        /// </summary>
        public List<ProductNameTemporary> GetCategoryTreePage(string groups, int pageIndex, int pageSize, out int total)
        {
            List<ProductNameTemporary> tree = Tree(ChannelOf(groups));
            total = tree.Count;
            // Pages are 1-based, and a page of 0 or below is treated as page 1. For example, page
            // 3 of size 10 skips 20 entries.
            return tree.Skip(Math.Max(pageIndex - 1, 0) * pageSize).Take(pageSize).ToList();
        }

        /// <summary>
        /// 合作渠道及其店铺分类数，appCode的渠道在最前
        /// </summary>
        public List<Classify> GetClassifies(string appCode)
        {
            var categories = GetAll().ToList();
            // Lists every channel except the platform. The appCode channel comes first because
            // false sorts before true, then the rest by ID. Counts come from the category list
            // loaded above.
            return _openedRepository.Filter(o => o.Code != "PLATFORM").OrderBy(o => o.Code != appCode).ThenBy(o => o.ID)
                .Select(o => new Classify { ChannelCode = o.Code, Title = o.Title, Count = categories.Count(c => c.ChannelCode == o.Code) })
                .ToList();
        }

        public int DeleteCategory(int id)
        {
            return Remove(new List<int> { id });
        }

        public string DeleteCategories(List<string> ids)
        {
            return Remove(ids.Select(int.Parse).ToList()) > 0 ? "ok" : "no";
        }

        /// <summary>
        /// 满足条件的分类数；key为"q1"时数全部渠道，否则只数渠道key
        /// </summary>
        public int GetCommissionRatioCount(string where, string key)
        {
            // Both paths load all matching rows just to count them.
            return Rows(where, key == "q1" ? null : key).Count;
        }

        public List<ProductCategory> GetCommissionRatioList(string where, string groups, int pageSize, int pageIndex, out int total)
        {
            List<ProductCategory> rows = Rows(where, ChannelOf(groups));
            total = rows.Count;
            // Uses the same 1-based paging as GetCategoryTreePage, applied after the channel
            // filter.
            return rows.Skip(Math.Max(pageIndex - 1, 0) * pageSize).Take(pageSize).ToList();
        }

        /// <summary>
        /// 改写分类的返点率和下级返点率，全部改写时为"ok"，否则为"no"
        /// </summary>
        public string ModifyCommissionRate(List<string> ids, decimal rate, decimal nextRate)
        {
            List<int> categoryIDs = ids.Select(int.Parse).Distinct().ToList();
            // Ids with no matching category are skipped here, and the final count comparison then
            // reports "no".
            foreach (ProductCategory category in Filter(c => categoryIDs.Contains(c.ID)).ToList())
            {
                category.CommissionRate = rate;
                category.NextCommissionRate = nextRate;
                category.rowModifiedDate = DateTime.Now;
                Repository.Modify(category);
            }
            // The result is "ok" only when the saved count equals the number of distinct ids. An
            // unknown id gives "no" even though the other categories are still written.
            return Repository.SaveChanges() == categoryIDs.Count ? "ok" : "no";
        }

        /// <summary>
        /// 满足SQL条件的分类，channelCode不为null时只取该渠道的
        /// </summary>
        private List<ProductCategory> Rows(string where, string channelCode)
        {
            // where is inserted as raw SQL text. Rows come back in ID order before the channel
            // filter is applied in memory.
            string sql = "SELECT * FROM " + Repository<ProductCategory>.TableName + (string.IsNullOrWhiteSpace(where) ? "" : " WHERE " + where) + " ORDER BY ID";
            return Repository.Query(sql).Where(c => channelCode == null || c.ChannelCode == channelCode).ToList();
        }

        private string ChannelOf(string groups)
        {
            // Takes the first comma part that starts with "AppCode-". For example,
            // "Tab-q1,AppCode-C001" yields "C001". A null or missing group yields null, which
            // means all channels.
            string group = (groups ?? string.Empty).Split(',').FirstOrDefault(g => g.StartsWith("AppCode-"));
            return group == null ? null : group.Substring("AppCode-".Length);
        }

        private List<ProductNameTemporary> Tree(string channelCode)
        {
            // Ordering by Odr and then ID here fixes the sibling order at every level, because
            // AddLevel keeps the order of all.
            var all = Filter(c => channelCode == null || c.ChannelCode == channelCode).OrderBy(c => c.Odr).ThenBy(c => c.ID).ToList();
            var result = new List<ProductNameTemporary>();
            // Roots are categories whose ParentID matches no loaded category. When only one
            // channel is loaded, a category whose parent lies outside that channel also starts its
            // own tree.
            AddLevel(all, all.Where(c => !all.Any(p => p.ID == c.ParentID)), string.Empty, result);
            return result;
        }

        private static void AddLevel(List<ProductCategory> all, IEnumerable<ProductCategory> level, string prefix, List<ProductNameTemporary> result)
        {
            foreach (ProductCategory category in level)
            {
                result.Add(new ProductNameTemporary { Id = category.ID, Name = prefix + category.Name, ChannelCode = category.ChannelCode });
                // Each child lands directly after its parent with one more "--". For example, A >
                // B > C gives A, --B, ----C. Categories in a ParentID cycle always have a loaded
                // parent, so none of them is a root and they are left out.
                AddLevel(all, all.Where(c => c.ParentID == category.ID), prefix + "--", result);
            }
        }

        /// <summary>
        /// 删除分类及其子分类和商品的分类关系，返回删除的分类数
        /// </summary>
        private int Remove(List<int> ids)
        {
            var all = GetAll().ToList();
            // Ids that match no category are dropped, so the returned count covers only existing
            // categories.
            var removed = new HashSet<int>(ids.Where(id => all.Any(c => c.ID == id)));
            int count;
            // Each pass adds the children of everything already marked and stops once a pass adds
            // nothing. For example, deleting 1 with 2 under 1 and 3 under 2 goes {1} to {1,2} to
            // {1,2,3}, and the next pass stops.
            do
            {
                count = removed.Count;
                removed.UnionWith(all.Where(c => removed.Contains(c.ParentID)).Select(c => c.ID));
            }
            while (removed.Count > count);
            foreach (ProductCategory category in all.Where(c => removed.Contains(c.ID)))
            {
                Repository.Remove(category);
            }
            // Links are removed and saved through their own repository before the categories are
            // saved.
            _inCategoryRepository.Remove(c => removed.Contains(c.CategoryID));
            _inCategoryRepository.SaveChanges();
            Repository.SaveChanges();
            return removed.Count;
        }
    }
}
