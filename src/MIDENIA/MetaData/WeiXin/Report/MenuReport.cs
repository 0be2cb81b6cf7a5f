/*
 * Pairs one Menu with the list of MaterialManage rows it replies with.
 */
using System.Collections.Generic;
using MIDENIA.MetaData.WeiXin.Model;

namespace MIDENIA.MetaData.WeiXin.Report
{
    /// <summary>
    /// 自定义菜单及其回复的素材
    /// </summary>
    public class MenuReport
    {
        public Menu menu { get; set; }

        public List<MaterialManage> materialManage { get; set; }
    }
}
