/*
 * Wraps a single Shop; the property starts null until assigned.
 */
using MIDENIA.MetaData.Market.Model;

namespace MIDENIA.MetaData.Market.View
{
    /// <summary>
    /// 新授权店铺的保存内容
    /// </summary>
    public class ShopView
    {
        public Shop Shop { get; set; }
    }
}
