/*
 * Edits the children of one system group in a single save. It deletes the listed IDs, renames and
 * renumbers the listed existing children in order, then appends new children. Earlier entries get
 * higher SortOrder values, and Items parses both "name_ID" lists.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using MIDENIA.Framework.Services;
using MIDENIA.MetaData.DRP.Model;
using MIDENIA.Service.DRP.Services.Interfaces;

namespace MIDENIA.Service.DRP.Services
{
    /// <summary>
    /// 系统分组；编辑子分组时，排在前面的SortOrder大
    /// </summary>
    public class SysGroupService : Service<SysGroup>, ISysGroupService
    {
        public int GroupEdit(List<int> delIds, string sortOrderItems, string newItems, int parentSysGroupId, string modifiedBy)
        {
            SysGroup parent = Find(g => g.ID == parentSysGroupId);
            var items = Items(sortOrderItems);
            var added = Items(newItems);
            // Numbering starts at the total entry count and counts down, so 2 existing items and 1
            // new item get 3, 2 and 1, and new groups sort last.
            int sortOrder = items.Count + added.Count;
            foreach (SysGroup group in Filter(g => g.ParentID == parentSysGroupId && delIds.Contains(g.ID)).ToList())
            {
                Repository.Remove(group);
            }
            foreach (var item in items)
            {
                // int.Parse throws if the text after the last underscore is not a number; an ID
                // not found under this parent is skipped and uses up no SortOrder value.
                int id = int.Parse(item.Value);
                SysGroup group = Find(g => g.ID == id && g.ParentID == parentSysGroupId);
                if (group != null)
                {
                    group.Name = item.Key;
                    group.SortOrder = sortOrder--;
                    group.ModifiedBy = modifiedBy;
                    Repository.Modify(group);
                }
            }
            foreach (var item in added)
            {
                // The parent must exist whenever newItems is not empty, because its Type,
                // ChannelCode and ID are copied.
                Repository.Add(new SysGroup { Type = parent.Type, ChannelCode = parent.ChannelCode, ParentID = parent.ID, Name = item.Key, SortOrder = sortOrder--, ModifiedBy = modifiedBy });
            }
            return Repository.SaveChanges();
        }

        /// <summary>
        /// "名称_ID,..."拆为名称和ID
        /// </summary>
        private static List<KeyValuePair<string, string>> Items(string items)
        {
            // The split is at the last underscore, so names may contain underscores: "A_B_7" gives
            // "A_B" and "7". An entry without any underscore makes Substring throw.
            return (items ?? string.Empty).Split(new[] { ',' }, StringSplitOptions.RemoveEmptyEntries)
                .Select(i => new KeyValuePair<string, string>(i.Substring(0, i.LastIndexOf('_')), i.Substring(i.LastIndexOf('_') + 1)))
                .ToList();
        }
    }
}
