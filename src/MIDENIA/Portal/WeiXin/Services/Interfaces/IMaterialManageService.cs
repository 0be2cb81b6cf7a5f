/*
 * Contract for materials: lookups by ID as an entity, a report or a string, paged and unfiltered
 * listings, adding and editing from a single material or a report together with a type string, and
 * bulk or single deletion.
 */
using System.Collections.Generic;
using MIDENIA.Framework.Services;
using MIDENIA.MetaData.WeiXin.Model;
using MIDENIA.MetaData.WeiXin.Report;

namespace MIDENIA.Portal.WeiXin.Services.Interfaces
{
    /// <summary>
    /// 素材服务。groups中的页签d1文字、d2单图文、d3多图文，d0或无为全部
    /// </summary>
    public interface IMaterialManageService : IService<MaterialManage>
    {
        MaterialManage GetMaterialManageById(int id);

        MaterialManageReport GetMaterialList(int id);

        List<MaterialManage> GetImaTextVews();

        string GetMaterialManageByIdStr(int id);

        int GetMaterialManageCount(string where, string groups);

        List<MaterialManage> GetMaterialManageFilter(string where, string groups, int pageSize, int pageIndex, out int total);

        IEnumerable<MaterialManage> Get();

        List<MaterialManage> GetSingleMaterialManageFilter(string where, string groups, int pageSize, int pageIndex, out int total);

        /// <summary>
        /// CreateMenuService calls this with type "1" to save a menu's text as a text material.
        /// </summary>
        string AddMaterialManage(MaterialManageReport materialManageReport, string type);

        string EditMaterialManage(MaterialManage materialManage, string type);

        string EditMaterialManage(MaterialManageReport materialManageReport, string type);

        string SetDeteleMaterialManage(List<string> ids);

        string DelectMaterial(int id);
    }
}
