/*
 * Batch price adjustment request.
 */
using System.Collections.Generic;

namespace MIDENIA.MetaData.Product.Messaging
{
    /// <summary>
    /// 批量调价：新价格 = 原价格 × Rate + Amount，ChannelCode为PLATFORM时调整商品本身的价格
    /// </summary>
    public class UpdatePrice
    {
        public UpdatePrice()
        {
            // Default 1 with Amount 0 leaves prices as they are; Rate 0.9 with Amount -5 turns 100
            // into 85.
            Rate = 1;
        }

        public List<int> MultiProductID { get; set; }

        public string ChannelCode { get; set; }

        public decimal Rate { get; set; }

        public decimal Amount { get; set; }
    }
}
