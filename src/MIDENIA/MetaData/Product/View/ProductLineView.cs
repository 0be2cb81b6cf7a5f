/*
 * Wraps one ProductLine; the property name is lower-case as declared and starts null.
 */
using MIDENIA.MetaData.Product.Model;

namespace MIDENIA.MetaData.Product.View
{
    /// <summary>
    /// 品牌编辑页的数据
    /// </summary>
    public class ProductLineView
    {
        public ProductLine productLine { get; set; }
    }
}
