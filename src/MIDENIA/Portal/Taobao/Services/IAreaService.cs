/*
 * Contract over the generic Area service that adds child listing and leaf location expansion;
 * AreaService implements it and keeps GetArea public on the class only.
 */
using System.Collections.Generic;
using MIDENIA.Framework.Services;
using MIDENIA.MetaData.Area.Model;
using MIDENIA.MetaData.Taobao.Model;

namespace MIDENIA.Portal.Taobao.Services
{
    public interface IAreaService : IService<Area>
    {
        /// <summary>
        /// 地区的下级地区
        /// </summary>
        List<Area> GetAreaList(long parentCode);

        /// <summary>
        /// 地区中的各个位置：地区本身或其下每个最末级地区，带各级名称
        /// </summary>
        List<Location> GetLocationList(long areaID);
    }
}
