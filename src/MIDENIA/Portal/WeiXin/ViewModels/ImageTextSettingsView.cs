/*
 * Carries one autoresponder rule together with the material rows it replies with, for the edit
 * view.
 */
using System.Collections.Generic;
using MIDENIA.MetaData.WeiXin.Model;

namespace MIDENIA.Portal.WeiXin.ViewModels
{
    /// <summary>
    /// 编辑自动回复：规则及其回复的素材
    /// </summary>
    public class ImageTextSettingsView
    {
        public AutoresponderSettings autoresponderSettings { get; set; }

        public List<MaterialManage> imageTexts { get; set; }
    }
}
