/*
 * Manages logistics companies through the inherited repository, and sender addresses and areas
 * through two repositories of its own. Counts call the paged query with page size 0 and keep only
 * its total. Every area lookup returns the direct children of one area, and provinces are the
 * children of area 1.
 */
using System.Collections.Generic;
using System.Linq;
using MIDENIA.Framework.Data;
using MIDENIA.Framework.MetaData.Messaging;
using MIDENIA.Framework.Services;
using MIDENIA.MetaData.Area.Model;
using MIDENIA.MetaData.Delivery.Model;
using MIDENIA.Service.Delivery.Services.Interfaces;
using V5ESB.Utilities;

namespace MIDENIA.Service.Delivery.Services
{
    public class LogisticsCompanyService : Service<LogisticsCompany>, ILogisticsCompanyService
    {
        /// <summary>
        /// 全国（中国）的地区ID，省份的上级
        /// </summary>
        private const long Country = 1;

        private readonly Repository<LogisticsAddress> _addressRepository = new Repository<LogisticsAddress>();

        private readonly Repository<Area> _areaRepository = new Repository<Area>();

        public object GetLogisticsCount(string where, string group)
        {
            int total;
            // Page size 0 and page 1 are passed only so that total gets filled; the returned list
            // is discarded, and total is boxed into object.
            Repository.GetPaged(where, "ID", 0, 1, out total);
            return total;
        }

        public List<LogisticsCompany> GetLogisticsCompany(string where, int pageIndex, int pageSize, out int total)
        {
            return Repository.GetPaged(where, "ID", pageSize, pageIndex, out total);
        }

        public LogisticsCompany GetLogisticsCompany(int id)
        {
            return Repository.Get(id);
        }

        public bool IsNullJaneSpells(string janeSpell)
        {
            // Returns true when some company already has this JaneSpell, so true means the value
            // is taken.
            return Find(c => c.JaneSpell == janeSpell) != null;
        }

        public bool IsNullJaneSpells(string janeSpell, int id)
        {
            // Leaves out the company being edited, so keeping its own JaneSpell returns false.
            return Find(c => c.JaneSpell == janeSpell && c.ID != id) != null;
        }

        public void DeleteLogistics(int id)
        {
            AllDeleteLogistics(new List<string> { id.ToString() });
        }

        public void AllDeleteLogistics(List<string> ids)
        {
            // IDs are matched against the text of each company's ID, so entries must be plain
            // numbers like "12".
            Repository.Remove(c => ids.Contains(c.ID.ToString()));
            Repository.SaveChanges();
        }

        public object GetAddressLogisticsCount(string where, string group)
        {
            int total;
            _addressRepository.GetPaged(where, "ID", 0, 1, out total);
            return total;
        }

        public List<LogisticsAddress> GetlogisticsAddressList(string where, int pageIndex, int pageSize, out int total)
        {
            return _addressRepository.GetPaged(where, "ID", pageSize, pageIndex, out total);
        }

        public LogisticsAddress GetLogisticsAddress(int id)
        {
            return _addressRepository.Get(id);
        }

        public int AddAddress(LogisticsAddress address)
        {
            _addressRepository.Add(address);
            return _addressRepository.SaveChanges();
        }

        public int ModifyAddress(LogisticsAddress address)
        {
            _addressRepository.Modify(address);
            return _addressRepository.SaveChanges();
        }

        public string AllDeleteMailAddress(List<string> ids)
        {
            // Deletes addresses whose ID text is in ids and returns the empty error JSON whenever
            // the save does not throw.
            _addressRepository.Remove(a => ids.Contains(a.ID.ToString()));
            _addressRepository.SaveChanges();
            return Error.Empty.ToJson();
        }

        public string MailAddressDelete(int id)
        {
            return AllDeleteMailAddress(new List<string> { id.ToString() });
        }

        public object GetAreaList()
        {
            // This method returns the list itself, while the other area methods serialize it to
            // JSON.
            return Children(Country);
        }

        public string GetProvinceOrCity(int id)
        {
            // GetProvinceOrCity, GetCityArea, GetCity and Area all return the children of the
            // given ID, so the level depends only on the ID passed.
            return Children(id).ToJson();
        }

        public string GetCityArea(int id)
        {
            return Children(id).ToJson();
        }

        public string Province()
        {
            return Children(Country).ToJson();
        }

        public string GetCity(int id)
        {
            return Children(id).ToJson();
        }

        public string Area(int id)
        {
            return Children(id).ToJson();
        }

        private List<Area> Children(long parentId)
        {
            // Filters on ParentID alone, one level deep; an area without children gives an empty
            // list.
            return _areaRepository.Filter(a => a.ParentID == parentId).ToList();
        }
    }
}
