/*
 * Holds one row of a product listing: ID, outer code and name, a selling shop and a map of shops
 * to products on sale, price, stock, last update time, a tag byte, and DRP figures for channel
 * count, price state and shared-postage product count. Every member is a get/set wrapper over a
 * private field, with no validation and no derived values.
 */
using System;
using System.Collections.Generic;

namespace MIDENIA.App.BMC.UI.ViewModels.Product
{
    public class ProductList
    {
        private int iD;

        /// <summary>
        /// 商品列表ID
        /// </summary>
        public int ID
        {
            get { return iD; }
            set { iD = value; }
        }

        private string outerCode;

        /// <summary>
        /// 外部编码
        /// </summary>
        public string OuterCode
        {
            get { return outerCode; }
            set { outerCode = value; }
        }

        private string name;

        /// <summary>
        /// 商品名称
        /// </summary>
        public string Name
        {
            get { return name; }
            set { name = value; }
        }

        private string selllingShop;

        /// <summary>
        /// 销售平台
        /// </summary>
        public string SelllingShop
        {
            get { return selllingShop; }
            set { selllingShop = value; }
        }

        /// <summary>
        /// Null until assigned. Keys are unique, so adding a second entry for the same shop key
        /// replaces the old one through the indexer, or throws ArgumentException through Add.
        /// </summary>
        private Dictionary<string, string> sellingProductInShop;

        /// <summary>
        /// 销售平台和在销产品
        /// </summary>
        public Dictionary<string, string> SellingProductInShop
        {
            get { return sellingProductInShop; }
            set { sellingProductInShop = value; }
        }

        /// <summary>
        /// The price is text and not constrained to a number. Sorting it as text puts "10" before
        /// "9".
        /// </summary>
        private string salesPrice;

        /// <summary>
        /// 销售价格
        /// </summary>
        public string SalesPrice
        {
            get { return salesPrice; }
            set { salesPrice = value; }
        }

        /// <summary>
        /// Integer total. Unlike the string fields, it reads 0 when unset.
        /// </summary>
        private int totalStock;

        public int TotalStock
        {
            get { return totalStock; }
            set { totalStock = value; }
        }

        /// <summary>
        /// DateTime is a value type, so an unset UpdateDate reads DateTime.MinValue rather than
        /// null.
        /// </summary>
        private DateTime updateDate;

        /// <summary>
        /// 更新时间
        /// </summary>
        public DateTime UpdateDate
        {
            get { return updateDate; }
            set { updateDate = value; }
        }

        /// <summary>
        /// A byte limits the tag to 0 through 255. Assigning a larger int needs an explicit cast,
        /// which wraps in an unchecked context, so 256 becomes 0.
        /// </summary>
        private byte tagID;

        /// <summary>
        /// 标签
        /// </summary>
        public byte TagID
        {
            get { return tagID; }
            set { tagID = value; }
        }

        private int drpChannelCount;

        /// <summary>
        /// DRP发布渠道数量
        /// </summary>
        public int DrpChannelCount
        {
            get { return drpChannelCount; }
            set { drpChannelCount = value; }
        }

        /// <summary>
        /// Held as a string, so the type does not restrict which states can be stored.
        /// </summary>
        private string drpPriceState;

        /// <summary>
        /// DRP淘宝价格状态
        /// </summary>
        public string DrpPriceState
        {
            get { return drpPriceState; }
            set { drpPriceState = value; }
        }

        private int productShareCount;

        /// <summary>
        /// 均摊邮费商品数量
        /// </summary>
        public int ProductShareCount
        {
            get { return productShareCount; }
            set { productShareCount = value; }
        } 
    }
}
