/*
 * Declares editing, adding and deleting print templates, both system and custom, together with
 * their positioned elements. In both custom-template calls the two size parameters are stored
 * crosswise into Length and Width.
 */
using System.Collections.Generic;
using MIDENIA.Framework.Services;
using MIDENIA.MetaData.Delivery.Model;

namespace MIDENIA.Service.Delivery.Services.Interfaces
{
    /// <summary>
    /// 打印模板及其元素。elements为元素ID到位置"x:y"（像素）的字典，保存时替换模板原有的元素。
    /// </summary>
    public interface ITemplateElementService : IService<TemplateElement>
    {
        /// <summary>
        /// Updates only the modifier and the element layout; name, size and image stay as stored.
        /// </summary>
        void EditSysTemplate(int templateID, Dictionary<int, string> elements, string userCode);

        /// <summary>
        /// 修改自定义模板：width为面单宽（图片的长），length为面单长（图片的宽）
        /// </summary>
        void EditSelefTemplate(string name, int expressID, decimal width, decimal length, string expressName, int templateID, string picUrl, Dictionary<int, string> elements, string userCode);

        /// <summary>
        /// 添加自定义模板，返回写入的行数
        /// </summary>
        int AddSelefTemplate(string name, int expressID, decimal height, decimal width, string expressName, string imgUrl, Dictionary<int, string> elements, string userCode);

        /// <summary>
        /// 删除模板及其元素，返回写入的行数
        /// </summary>
        int RemoveTemplateElements(List<int> templateIDs);
    }
}
