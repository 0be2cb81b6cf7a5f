using System;
using System.Collections.Generic;
using System.Linq;
using System.Linq.Expressions;
using MIDENIA.Framework.Data;
using MIDENIA.MetaData.Market.Model;

namespace MIDENIA.Service.Market.Services
{
    public class ShopService : IShopService
    {
        private readonly Repository<Opened> _openedRepository = new Repository<Opened>();

        public List<Opened> GetImpowerOpenedForProduct()
        {
            return _openedRepository.Filter(o => o.Code != "PLATFORM").OrderBy(o => o.ID).ToList();
        }

        public Opened GetShopByFind(Expression<Func<Opened, bool>> predicate)
        {
            return _openedRepository.Find(predicate);
        }
    }
}
