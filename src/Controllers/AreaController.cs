/*
 * Serves area data as JSON strings. Each action reads an identifier, asks the area service for the
 * matching child areas or locations, and serializes the resulting list with Json.NET.
 */
using System.Collections.Generic;
using System.Web;
using System.Web.Mvc;
using MIDENIA.App.BMC.UI.Infrastructure;
using MIDENIA.Service.Security.Services;
using MIDENIA.MetaData.Security.Model;
using MIDENIA.Portal.Taobao.Services;
using Newtonsoft.Json;
using MIDENIA.MetaData.Taobao.Model;
using MIDENIA.MetaData.Area.Model;

namespace MIDENIA.App.BMC.UI.Controllers
{
    public class AreaController : AuthorizedController
    {
        /// <summary>
        /// Created along with the controller and used by both actions.
        /// </summary>
        private IAreaService areaService = new AreaService();

        /// <summary>
        /// 获取子区域列表
        /// </summary>
        /// <returns></returns>
        public string GetAreaList()
        {
            string ParentID = Request.QueryString["ID"];
            // parentCode stays 0 when the ID parameter is missing. TryParse also leaves it 0 on
            // invalid input, so "?ID=abc" queries the children of code 0.
            long parentCode = 0;
            if (!string.IsNullOrEmpty(ParentID))
            {
                long.TryParse(ParentID, out parentCode);
            }
            List<Area> result = this.areaService.GetAreaList(parentCode);
            return JsonConvert.SerializeObject(result);
        }
        public string GetLocationList(long ID)
        {
            List<Location> result = this.areaService.GetLocationList(ID);
            return JsonConvert.SerializeObject(result);
        }
    }
}
