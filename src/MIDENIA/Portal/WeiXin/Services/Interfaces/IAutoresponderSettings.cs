/*
 * Contract for auto-reply rules: material lookup, paged listing and counting by a raw where
 * clause, and bulk deletion of rules by ID strings together with their keywords.
 */
using System.Collections.Generic;
using MIDENIA.Framework.Services;
using MIDENIA.MetaData.WeiXin.Model;

namespace MIDENIA.Portal.WeiXin.Services.Interfaces
{
    /// <summary>
    /// 自动回复规则服务
    /// </summary>
    public interface IAutoresponderSettings : IService<AutoresponderSettings>
    {
        MaterialManage GetImageText(int id);

        int GetAutoresponderSettingsCount(string where, string groups);

        List<AutoresponderSettings> GetAutoresponderSettings(string where, string groups, int pageSize, int pageIndex, out int total);

        void AllChangeAutoReply(IList<string> ids);
    }
}
