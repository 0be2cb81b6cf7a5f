/*
 * A shop owned by a seller account. It is keyed by the account string, not by a numeric customer
 * ID.
 */
using System;

namespace MIDENIA.MetaData.Customer.Model
{
    /// <summary>
    /// 客户（卖家）的店铺：Account为卖家账号，Type为店铺类型（0为淘宝店铺）
    /// </summary>
    public class CustomerShop
    {
        public string Account { get; set; }

        public int Type { get; set; }

        public string Title { get; set; }

        public DateTime DateCreated { get; set; }
    }
}
