/*
 * Carries a product's integer ID, header image path and name as three auto-properties with no
 * logic or validation.
 */
namespace MIDENIA.App.BMC.UI.ViewModels.WeiXin
{
    public class ProductInfo
    {
        public int ProductID //商品ID
        {
            get;
            set;
        }

        public string ImgUrl //头图路径
        {
            get;
            set;
        }

        public string ProductName //商品名字
        {
            get;
            set;
        }
    }
}
