/*
 * Counts and lists product shares along a share chain, in which each forwarded share points
 * through ParentID to the share it forwarded.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using MIDENIA.Framework.Services;
using MIDENIA.MetaData.DRP.Model;

namespace MIDENIA.Service.DRP.Services
{
    /// <summary>
    /// 商品分享：一级分享的ParentID为0，其后每一级指向被转发的分享
    /// </summary>
    public class ProductShareService : Service<ProductShare>
    {
        /// <summary>
        /// 转发了某个分享的下一级分享数
        /// </summary>
        public int GetNextCount(int productID, int shareID)
        {
            // Counts only the direct children of shareID for that product, not deeper levels.
            return Filter(s => s.ProductID == productID && s.ParentID == shareID).Count();
        }

        /// <summary>
        /// where为分享ID：转发了这个分享的下一级分享
        /// </summary>
        public List<ProductShare> GetProductShare(out int total, string where, string depth)
        {
            // where must hold an integer share ID; Convert.ToInt32 gives 0 for null, which selects
            // first-level shares, and throws on non-numeric text.
            int parentID = Convert.ToInt32(where);
            List<ProductShare> shares = Filter(s => s.ParentID == parentID).OrderBy(s => s.ID).ToList();
            // total is the length of the whole list, because no paging is applied.
            total = shares.Count;
            return shares;
        }

        public int GetCountByProductID(int productID)
        {
            return Filter(s => s.ProductID == productID).Count();
        }
    }
}
