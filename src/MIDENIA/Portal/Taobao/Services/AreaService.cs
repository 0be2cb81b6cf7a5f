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
    }
}
