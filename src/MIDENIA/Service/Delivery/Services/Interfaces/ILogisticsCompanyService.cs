/*
 * Declares counting, paging, lookup and deletion of logistics companies and sender addresses,
 * checks on whether a short name is unique, and area lookups that walk the region tree one level
 * at a time.
 */
using System.Collections.Generic;
using MIDENIA.Framework.Services;
using MIDENIA.MetaData.Delivery.Model;

namespace MIDENIA.Service.Delivery.Services.Interfaces
{
    /// <summary>
    /// 物流公司、发货地址和地区选择
    /// </summary>
    public interface ILogisticsCompanyService : IService<LogisticsCompany>
    {
        /// <summary>
        /// 满足条件的物流公司数；group为"q1"（全部）
        /// </summary>
        object GetLogisticsCount(string where, string group);

        List<LogisticsCompany> GetLogisticsCompany(string where, int pageIndex, int pageSize, out int total);

        LogisticsCompany GetLogisticsCompany(int id);

        /// <summary>
        /// 简称是否已被（其他）物流公司使用
        /// </summary>
        bool IsNullJaneSpells(string janeSpell);

        /// <summary>
        /// Same check, but ignoring the company with this ID, so it can be used while editing that
        /// company.
        /// </summary>
        bool IsNullJaneSpells(string janeSpell, int id);

        void DeleteLogistics(int id);

        /// <summary>
        /// IDs arrive as strings.
        /// </summary>
        void AllDeleteLogistics(List<string> ids);

        /// <summary>
        /// Counts the sender addresses matching where.
        /// </summary>
        object GetAddressLogisticsCount(string where, string group);

        List<LogisticsAddress> GetlogisticsAddressList(string where, int pageIndex, int pageSize, out int total);

        LogisticsAddress GetLogisticsAddress(int id);

        int AddAddress(LogisticsAddress address);

        int ModifyAddress(LogisticsAddress address);

        /// <summary>
        /// 所有省份
        /// </summary>
        object GetAreaList();

        /// <summary>
        /// 下级地区的json
        /// </summary>
        string GetProvinceOrCity(int id);

        /// <summary>
        /// Returns the children of the given area as JSON, like GetProvinceOrCity.
        /// </summary>
        string GetCityArea(int id);
    }
}
