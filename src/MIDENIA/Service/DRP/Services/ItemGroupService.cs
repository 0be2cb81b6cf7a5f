/*
 * Saves which products belong to one system group. Each map entry is looked up by group and
 * product, then removed, created or updated. All changes are written by one SaveChanges call, and
 * its result is returned.
 */
using System.Collections.Generic;
using MIDENIA.Framework.Services;
using MIDENIA.MetaData.DRP.Model;
using MIDENIA.Service.DRP.Services.Interfaces;

namespace MIDENIA.Service.DRP.Services
{
    public class ItemGroupService : Service<ItemGroup>, IItemGroupService
    {
        public int AddItemGroup(int sysGroupId, Dictionary<int, int> productIdValues, string updater, string creator)
        {
            foreach (KeyValuePair<int, int> pair in productIdValues)
            {
                int productID = pair.Key;
                ItemGroup item = Find(i => i.SysGroupID == sysGroupId && i.ProductID == productID);
                // The value -1 marks a removal; if no row exists, the entry is skipped, so
                // removing a product that is not in the group does nothing.
                if (pair.Value == -1)
                {
                    if (item != null)
                    {
                        Repository.Remove(item);
                    }
                    continue;
                }
                // CreatedBy is set only on new rows, while Value and ModifiedBy are overwritten on
                // every row that is kept.
                if (item == null)
                {
                    item = new ItemGroup { SysGroupID = sysGroupId, ProductID = productID, CreatedBy = creator };
                    Repository.Add(item);
                }
                item.Value = pair.Value;
                item.ModifiedBy = updater;
            }
            return Repository.SaveChanges();
        }
    }
}
