/*
 * Plain row for a linkable page, holding a name, a URL, a numeric type code and a disabled flag,
 * with no logic.
 */
namespace MIDENIA.MetaData.WeiXin.Model
{
    /// <summary>
    /// 公众号功能（菜单和回复可链接的页面），FunctionType 1为菜单功能，IsDisabled为已关闭
    /// </summary>
    public class Function
    {
        public int ID { get; set; }

        public string Name { get; set; }

        public string Url { get; set; }

        public int FunctionType { get; set; }

        public bool IsDisabled { get; set; }
    }
}
