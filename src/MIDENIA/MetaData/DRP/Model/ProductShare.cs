/*
 * An entry in a share chain; following ParentID upward leads back to the first-level share.
 */
namespace MIDENIA.MetaData.DRP.Model
{
    /// <summary>
    /// 商品分享：LoginName为分享人的微信用户名，ParentID为上一级分享（0为一级分享）
    /// </summary>
    public class ProductShare
    {
        public int ID { get; set; }

        public int ProductID { get; set; }

        public int ParentID { get; set; }

        public string LoginName { get; set; }
    }
}
