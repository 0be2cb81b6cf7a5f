/*
 * Maps detail IDs to prices; the dictionary starts null, and a key cannot appear twice.
 */
using System.Collections.Generic;

namespace MIDENIA.MetaData.Product.Messaging
{
    /// <summary>
    /// 分销价格：商品明细ID对应的渠道售价
    /// </summary>
    public class DestributionPrice
    {
        public Dictionary<int, decimal> Prices { get; set; }
    }
}
