/*
 * Stores WeiXin material as rows in which a single item, or the head of a multi-article set, has
 * SonId 0, and each child article carries its head's ID as SonId. The paged lists and counts look
 * only at heads. They are built by Condition from a caller's SQL fragment and optional type tabs.
 * GetMaterialList returns a head together with its children. Adding a set writes the head first so
 * its ID can be stamped on the rest; editing a set rewrites the head in place and replaces all its
 * children; deleting removes heads together with their children.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using MIDENIA.Framework.Services;
using MIDENIA.MetaData.WeiXin.Model;
using MIDENIA.MetaData.WeiXin.Report;
using MIDENIA.Portal.WeiXin.Services.Interfaces;

namespace MIDENIA.Portal.WeiXin.Services
{
    /// <summary>
    /// 素材服务：列表只列单条素材和多图文的首图文
    /// </summary>
    public class MaterialManageService : Service<MaterialManage>, IMaterialManageService
    {
        public MaterialManage GetMaterialManageById(int id)
        {
            return Find(x => x.ID == id);
        }

        /// <summary>
        /// 素材及其子图文
        /// </summary>
        public MaterialManageReport GetMaterialList(int id)
        {
            // With id 5 this returns row 5 and every row whose SonId is 5, ordered by ID. The id
            // != 0 guard stops id 0 from matching every head and single item, since their SonId is
            // 0.
            return new MaterialManageReport { materialManageList = Filter(x => x.ID == id || (id != 0 && x.SonId == id)).OrderBy(x => x.ID).ToList() };
        }

        public List<MaterialManage> GetImaTextVews()
        {
            // Returns heads only (SonId 0) whose MessageType is 2 or 3, so type 1 items and child
            // articles are left out.
            return Filter(x => x.SonId == 0 && (x.MessageType == 2 || x.MessageType == 3)).ToList();
        }

        /// <summary>
        /// 素材的标题，没有该素材时为null
        /// </summary>
        public string GetMaterialManageByIdStr(int id)
        {
            MaterialManage material = GetMaterialManageById(id);
            return material == null ? null : material.Title;
        }

        private static string Condition(string where, string groups)
        {
            // The caller's where is wrapped in parentheses so an OR inside it cannot escape the
            // SonId = 0 filter; a null or empty where leaves just that filter.
            string condition = "SonId = 0" + (string.IsNullOrEmpty(where) ? "" : " AND (" + where + ")");
            // Only the first tab equal to d1, d2 or d3 counts; other tabs and a null groups string
            // are ignored.
            string type = (groups ?? "").Split(',').FirstOrDefault(g => g == "d1" || g == "d2" || g == "d3");
            // Example: an empty where and groups "all,d2" give "SonId = 0 AND MessageType = 2".
            return type == null ? condition : condition + " AND MessageType = " + type.Substring(1);
        }

        public int GetMaterialManageCount(string where, string groups)
        {
            int total;
            // Asks for page 1 of size 1 only to get the total from the paged query; the returned
            // row is discarded.
            Repository.GetPaged(Condition(where, groups), "ID", 1, 1, out total);
            return total;
        }

        public List<MaterialManage> GetMaterialManageFilter(string where, string groups, int pageSize, int pageIndex, out int total)
        {
            return Repository.GetPaged(Condition(where, groups), "ID DESC", pageSize, pageIndex, out total);
        }

        public IEnumerable<MaterialManage> Get()
        {
            return GetAll();
        }

        public List<MaterialManage> GetSingleMaterialManageFilter(string where, string groups, int pageSize, int pageIndex, out int total)
        {
            return GetMaterialManageFilter(where, groups, pageSize, pageIndex, out total);
        }

        /// <summary>
        /// 添加素材：type为MessageType，多图文(3)的第一条为首图文，其余为其子图文
        /// </summary>
        public string AddMaterialManage(MaterialManageReport materialManageReport, string type)
        {
            // A null report, a null list or an empty list writes nothing.
            if (materialManageReport == null || materialManageReport.materialManageList == null || materialManageReport.materialManageList.Count == 0)
            {
                return "no";
            }
            int headID = 0;
            foreach (MaterialManage material in materialManageReport.materialManageList)
            {
                // ID is reset so each item is inserted as a new row even if the caller sent an
                // existing ID.
                material.ID = 0;
                material.SonId = headID;
                // Every item, children included, gets the same MessageType; Convert.ToInt32 throws
                // FormatException on non-numeric text and gives 0 for null.
                material.MessageType = Convert.ToInt32(type);
                material.CreateDate = DateTime.Now;
                Add(material);
                // After the first Add, headID takes that item's ID as read back from it and then
                // keeps it, so with three items the second and third get the first's ID as SonId.
                headID = headID == 0 ? material.ID : headID;
            }
            return "ok";
        }

        /// <summary>
        /// 修改单条素材
        /// </summary>
        public string EditMaterialManage(MaterialManage materialManage, string type)
        {
            // The stored row is loaded so the fields kept below come from the database rather than
            // from the caller.
            MaterialManage old = materialManage == null ? null : GetMaterialManageById(materialManage.ID);
            if (old == null)
            {
                return "no";
            }
            // SonId, MessageType and CreateDate are copied from the stored row, so an edit cannot
            // move an article to another set or change its kind.
            materialManage.SonId = old.SonId;
            materialManage.MessageType = old.MessageType;
            materialManage.CreateDate = old.CreateDate;
            return Modify(materialManage) > 0 ? "ok" : "no";
        }

        /// <summary>
        /// 修改多图文：首图文改为第一条，子图文换为其余各条
        /// </summary>
        public string EditMaterialManage(MaterialManageReport materialManageReport, string type)
        {
            // The head is updated through the single-item overload first; if that does not return
            // "ok", nothing below runs.
            if (materialManageReport == null || materialManageReport.materialManageList == null || materialManageReport.materialManageList.Count == 0
                || EditMaterialManage(materialManageReport.materialManageList[0], type) != "ok")
            {
                return "no";
            }
            int headID = materialManageReport.materialManageList[0].ID;
            // All existing children of the head are removed, then the remaining items are added as
            // new children, so a one-item list leaves the set with no children.
            Repository.Remove(x => x.SonId == headID);
            foreach (MaterialManage material in materialManageReport.materialManageList.Skip(1))
            {
                material.ID = 0;
                material.SonId = headID;
                // Children are always stored as MessageType 3, whatever type says.
                material.MessageType = 3;
                material.CreateDate = DateTime.Now;
                Repository.Add(material);
            }
            // The child removals and additions are committed together here.
            Repository.SaveChanges();
            return "ok";
        }

        /// <summary>
        /// 删除素材及其子图文
        /// </summary>
        public string SetDeteleMaterialManage(List<string> ids)
        {
            // A null list becomes empty, and int.Parse throws FormatException on any non-numeric
            // entry before anything is removed.
            List<int> idList = (ids ?? new List<string>()).Select(int.Parse).ToList();
            // Matching on either ID or SonId deletes each listed head together with its children.
            Repository.Remove(x => idList.Contains(x.ID) || idList.Contains(x.SonId));
            // Returns "no" when SaveChanges reports no affected rows, for example for an empty
            // list.
            return Repository.SaveChanges() > 0 ? "ok" : "no";
        }

        public string DelectMaterial(int id)
        {
            return SetDeteleMaterialManage(new List<string> { id.ToString() });
        }
    }
}
