/*
 * Reads and saves the plugin record of each Taobao shop and summarizes shops by State, reading the
 * shop table through repositories that are created per call.
 */
using System.Collections.Generic;
using System.Linq;
using MIDENIA.Framework.Data;
using MIDENIA.Framework.Services;
using MIDENIA.MetaData.DRP.Model;

namespace MIDENIA.Service.DRP.Services
{
    /// <summary>
    /// 淘宝店铺的分销插件信息
    /// </summary>
    public class V5Plugin_InfoService : Service<V5Plugin_Info>
    {
        /// <summary>
        /// 各插件状态的店铺数，键为状态
        /// </summary>
        public Dictionary<int, int> GetCategory()
        {
            // Groups every shop by State: states 0, 0, 2 give {0: 2, 2: 1}. Groups are ordered by
            // key first, but a Dictionary does not promise to keep that order.
            return new Repository<Shop_TaoBao>().GetAll().GroupBy(s => s.State).OrderBy(g => g.Key).ToDictionary(g => g.Key, g => g.Count());
        }

        public V5Plugin_Info GetInfo(int shopId)
        {
            return Find(i => i.ShopId == shopId);
        }

        /// <summary>
        /// 保存店铺的插件信息（没有时新建）
        /// </summary>
        public int ChangeInfo(V5Plugin_Info info)
        {
            // The lookup is by ShopId, so an existing record is updated field by field rather than
            // replaced, and its ShopId stays unchanged.
            V5Plugin_Info saved = GetInfo(info.ShopId);
            if (saved == null)
            {
                return Add(info);
            }
            saved.QQ = info.QQ;
            saved.Tel = info.Tel;
            saved.Email = info.Email;
            saved.WeiBo = info.WeiBo;
            saved.Remark = info.Remark;
            saved.State = info.State;
            saved.Date = info.Date;
            return Repository.SaveChanges();
        }

        /// <summary>
        /// 该状态的店铺的插件信息，按店铺列表计（没有信息的店铺为状态0）
        /// </summary>
        public List<V5Plugin_Info> GetInfoList(int state)
        {
            return new Repository<Shop_TaoBao>().Filter(s => s.State == state).ToList<V5Plugin_Info>();
        }

        /// <summary>
        /// 满足条件where（店铺列表的列上的SQL条件）的第startRow到endRow行（不含），从0起
        /// </summary>
        public List<Shop_TaoBao> GetShop_TaoBao(out int total, int startRow, int endRow, string where)
        {
            int pageSize = endRow - startRow;
            // Turns a row range into a page: startRow 20 and endRow 30 give pageSize 10 and page
            // 3. An endRow equal to startRow divides by zero.
            return new Repository<Shop_TaoBao>().GetPaged(where, "ShopId", pageSize, startRow / pageSize + 1, out total);
        }
    }
}
