/*
 * Finds areas by ID or by parent, and expands an area into Location rows. It recurses down to the
 * leaf areas, then walks each leaf's parent chain to collect the names.
 */
using System.Collections.Generic;
using System.Linq;
using MIDENIA.Framework.Services;
using MIDENIA.MetaData.Area.Model;
using MIDENIA.MetaData.Taobao.Model;

namespace MIDENIA.Portal.Taobao.Services
{
    public class AreaService : Service<Area>, IAreaService
    {
        public Area GetArea(long id)
        {
            return Find(a => a.ID == id);
        }

        public List<Area> GetAreaList(long parentCode)
        {
            return Filter(a => a.ParentID == parentCode).OrderBy(a => a.ID).ToList();
        }

        public List<Location> GetLocationList(long areaID)
        {
            Area area = GetArea(areaID);
            if (area == null)
            {
                // An unknown ID yields an empty list, not null.
                return new List<Location>();
            }
            List<Area> children = GetAreaList(areaID);
            if (children.Count > 0)
            {
                // Each child recurses, so an area with children resolves to all its leaf
                // descendants and never to a Location of its own.
                return children.SelectMany(c => GetLocationList(c.ID)).ToList();
            }
            var names = new List<string>();
            for (Area a = area; a != null; a = GetArea(a.ParentID))
            {
                // Inserting at the front puts the root name first, e.g. country, then province,
                // then city.
                names.Insert(0, a.Name);
            }
            // Four nulls pad the list so that indexes 0 to 3 always exist; with two levels, City
            // and District stay null.
            names.AddRange(new string[4]);
            return new List<Location> { new Location { AreaID = area.ID, Country = names[0], State = names[1], City = names[2], District = names[3] } };
        }
    }
}
