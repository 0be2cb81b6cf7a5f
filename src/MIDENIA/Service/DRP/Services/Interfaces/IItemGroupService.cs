/*
 * Declares how a group's products are saved from a product-ID-to-value map, where the value -1
 * takes a product out of the group.
 */
using System.Collections.Generic;
using MIDENIA.Framework.Services;
using MIDENIA.MetaData.DRP.Model;

namespace MIDENIA.Service.DRP.Services.Interfaces
{
    public interface IItemGroupService : IService<ItemGroup>
    {
        /// <summary>
        /// 按商品ID和值保存单品分组中的商品，值为-1的商品移出分组；返回写入的行数
        /// </summary>
        int AddItemGroup(int sysGroupId, Dictionary<int, int> productIdValues, string updater, string creator);
    }
}
