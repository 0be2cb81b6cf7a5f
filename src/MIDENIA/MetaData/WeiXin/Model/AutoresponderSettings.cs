/*
 * Plain row for one auto-reply rule that links a numeric condition code to a MaterialManage row by
 * ID. It also records who created or last changed the rule and when, and it holds no logic.
 */
using System;

namespace MIDENIA.MetaData.WeiXin.Model
{
    /// <summary>
    /// 自动回复规则：Conditions 1被添加自动回复、2关键词自动回复（关键词为其MaterialPlus）、3消息自动回复；回复MaterialManageID的素材
    /// </summary>
    public class AutoresponderSettings
    {
        public int ID { get; set; }

        public string Name { get; set; }

        public int Conditions { get; set; }

        public int MaterialManageID { get; set; }

        public string CreatedBy { get; set; }

        public string ModifiedBy { get; set; }

        public DateTime rowCreatedDate { get; set; }

        public DateTime rowModifiedDate { get; set; }
    }
}
