/*
 * Reads and writes MaterialPlus rows, which link either to an autoresponder rule by
 * AutoresponderID or to a menu by MenuKey. The batch add and the delete by rule each finish with
 * one SaveChanges and return its count.
 */
using System.Collections.Generic;
using System.Linq;
using MIDENIA.Framework.Services;
using MIDENIA.MetaData.WeiXin.Model;

namespace MIDENIA.Portal.WeiXin.Services
{
    /// <summary>
    /// 规则的关键词和菜单的链接
    /// </summary>
    public class MaterialPlusService : Service<MaterialPlus>
    {
        public List<MaterialPlus> GetMaterialPlusByAutoresponderID(int autoresponderID)
        {
            return Filter(x => x.AutoresponderID == autoresponderID).ToList();
        }

        public List<MaterialPlus> GetMaterialPlusByMenukey(string menuKey)
        {
            return Filter(x => x.MenuKey == menuKey).ToList();
        }

        public int AddMaterialPluss(List<MaterialPlus> materialPluss)
        {
            // Each item is only queued here; a null list throws before anything is saved.
            materialPluss.ForEach(Repository.Add);
            return Repository.SaveChanges();
        }

        public int DeleteMaterialPlusByAutoresponderID(int autoresponderID)
        {
            Repository.Remove(x => x.AutoresponderID == autoresponderID);
            return Repository.SaveChanges();
        }
    }
}
