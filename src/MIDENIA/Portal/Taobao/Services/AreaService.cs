using System.Collections.Generic;
using System.Linq;
using MIDENIA.Framework.Services;
using MIDENIA.MetaData.Area.Model;

namespace MIDENIA.Portal.Taobao.Services
{
    public class AreaService : Service<Area>
    {
        public Area GetArea(long id)
        {
            return Find(a => a.ID == id);
        }

        /// <summary>
        /// 下级地区
        /// </summary>
        public List<Area> GetAreaList(long parentID)
        {
            return Filter(a => a.ParentID == parentID).ToList();
        }
    }
}
