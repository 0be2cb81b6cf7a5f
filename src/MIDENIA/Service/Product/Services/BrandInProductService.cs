/*
 * Lists product lines a page at a time, newest first, and deletes only those lines that no
 * undeleted product references.
 */
using System.Collections.Generic;
using System.Linq;
using MIDENIA.Framework.Data;
using MIDENIA.Framework.Services;
using MIDENIA.MetaData.Product.Model;
using ProductEntity = MIDENIA.MetaData.Product.Model.Product;

namespace MIDENIA.Service.Product.Services
{
    /// <summary>
    /// 品牌列表和删除：商品在用的品牌不删除
    /// </summary>
    public class BrandInProductService : Service<ProductLine>
    {
        private readonly Repository<ProductEntity> _productRepository = new Repository<ProductEntity>();

        public List<ProductLine> GetBrandPageList(int pageIndex, int pageSize, out int count)
        {
            return Repository.GetPaged(string.Empty, "ID DESC", pageSize, pageIndex, out count);
        }

        /// <summary>
        /// 删除没有商品在用的品牌，全部删除时为"ok"，否则为"no"
        /// </summary>
        public string DeleteProduction(List<string> ids)
        {
            // Duplicate ids are collapsed here, so the final comparison counts distinct lines. A
            // non-numeric id makes int.Parse throw before anything is removed.
            List<int> lineIDs = ids.Select(int.Parse).Distinct().ToList();
            var used = _productRepository.Filter(p => !p.IsDel && lineIDs.Contains(p.ProductLineID)).Select(p => p.ProductLineID).ToList();
            foreach (ProductLine line in Filter(l => lineIDs.Contains(l.ID) && !used.Contains(l.ID)).ToList())
            {
                Repository.Remove(line);
            }
            return Repository.SaveChanges() == lineIDs.Count ? "ok" : "no";
        }
    }
}
