/*
 * Wraps the repository for auto-reply rules. It offers paged listing and counting by a raw where
 * clause, lookup of the rule of a given condition type, and bulk deletion that also clears each
 * rule's keyword entries through MaterialPlusService. The groups argument of both paged methods is
 * accepted but not read.
 */
using System.Collections.Generic;
using System.Linq;
using MIDENIA.Framework.Services;
using MIDENIA.MetaData.WeiXin.Model;
using MIDENIA.Portal.WeiXin.Services.Interfaces;

namespace MIDENIA.Portal.WeiXin.Services
{
    /// <summary>
    /// 自动回复规则服务：被添加自动回复(1)和消息自动回复(3)各只有一条
    /// </summary>
    public class AutoresponderSettingsService : Service<AutoresponderSettings>, IAutoresponderSettings
    {
        public MaterialManage GetImageText(int id)
        {
            return new MaterialManageService().GetMaterialManageById(id);
        }

        public int GetAutoresponderSettingsCount(string where, string groups)
        {
            int total;
            // Only the total is wanted, so a one-row page keeps the query small while the out
            // parameter receives the full match count.
            Repository.GetPaged(where, "ID", 1, 1, out total);
            return total;
        }

        public List<AutoresponderSettings> GetAutoresponderSettings(string where, string groups, int pageSize, int pageIndex, out int total)
        {
            return Repository.GetPaged(where, "ID DESC", pageSize, pageIndex, out total);
        }

        /// <summary>
        /// 删除规则及其关键词
        /// </summary>
        public void AllChangeAutoReply(IList<string> ids)
        {
            // Rules are matched by their ID as a string, so each entry in ids must be the plain
            // decimal form of an ID; rule rows are removed and saved before any keywords are
            // touched.
            Repository.Remove(x => ids.Contains(x.ID.ToString()));
            Repository.SaveChanges();
            var keywords = new MaterialPlusService();
            foreach (string id in ids)
            {
                // int.Parse throws on an id that is not an integer; the rules are already saved as
                // deleted by then, so keyword deletions for earlier ids stay done and later ones
                // are skipped.
                keywords.DeleteMaterialPlusByAutoresponderID(int.Parse(id));
            }
        }

        /// <summary>
        /// 该类型规则的ID，没有时为"false"
        /// </summary>
        public string GetConditionsID(int conditions)
        {
            // Gives the ID of the first matching rule, for example "5", or the string "false" when
            // no rule of that type exists yet.
            AutoresponderSettings rule = Find(x => x.Conditions == conditions);
            return rule == null ? "false" : rule.ID.ToString();
        }

        /// <summary>
        /// 规则类型的名称
        /// </summary>
        public string GetConditions(int conditions)
        {
            // Indexing the dictionary throws KeyNotFoundException for any value other than 1, 2 or
            // 3.
            return ConditionsService.Conditions[conditions];
        }

        public AutoresponderSettings EditText(int id)
        {
            return Get(id);
        }

        public AutoresponderSettings Get(int id)
        {
            return Find(x => x.ID == id);
        }

        public int EditAutoresponderSettings(AutoresponderSettings autoresponderSettings)
        {
            return Modify(autoresponderSettings);
        }
    }
}
