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

        private readonly Repository<Shop> _shopRepository = new Repository<Shop>();

        public List<Opened> GetImpowerOpenedForProduct()
        {
            return _openedRepository.Filter(o => o.Code != "PLATFORM").OrderBy(o => o.ID).ToList();
        }

        public Opened GetShopByFind(Expression<Func<Opened, bool>> predicate)
        {
            return _openedRepository.Find(predicate);
        }

        public List<Shop> GetWorkingShop()
        {
            return _shopRepository.Filter(s => s.CreateData.HasValue && s.CreateData.Value.AddSeconds(s.ExpiresIn) > DateTime.Now).ToList();
        }

        public string GetShopNameByChannelCode(string channelCode)
        {
            Opened opened = _openedRepository.Find(o => o.Code == channelCode);
            return opened == null ? string.Empty : opened.Title;
        }
    }
}
