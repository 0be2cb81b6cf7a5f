using MIDENIA.Framework.Services;
using MIDENIA.MetaData.Market.Model;

namespace MIDENIA.Service.Market.Services
{
    public class OpenedService : Service<Opened>, IOpenedService
    {
        public Opened GetOpenedByCode(string code)
        {
            return Find(o => o.Code == code);
        }
    }
}
