/*
 * Wraps a list of MaterialManage rows, so a material made of one row or several travels as one
 * object.
 */
using System.Collections.Generic;
using MIDENIA.MetaData.WeiXin.Model;

namespace MIDENIA.MetaData.WeiXin.Report
{
    /// <summary>
    /// 一个素材：单条素材，或多图文的首图文及其子图文
    /// </summary>
    public class MaterialManageReport
    {
        public List<MaterialManage> materialManageList { get; set; }
    }
}
