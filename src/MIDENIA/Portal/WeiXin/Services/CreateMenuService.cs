/*
 * Keeps the public account's custom menu in the Menu table and publishes it. CreateMenu loads all
 * menus, groups the children under each top-level menu by SortOrder, converts them to WeChat
 * button JSON and posts it with an access token from NormalService. AddMenu may also create a text
 * material and MaterialPlus links along with the menu row. SetEnabled edits Function rows rather
 * than menus.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using LitJson;
using MIDENIA.Framework.Data;
using MIDENIA.Framework.MetaData.Messaging;
using MIDENIA.Framework.Services;
using MIDENIA.MetaData.WeiXin.Model;
using MIDENIA.MetaData.WeiXin.Report;
using MIDENIA.Portal.WeiXin.Services.Interfaces;
using MIDENIA.Portal.WeiXin.WeiXinCommon;
using Newtonsoft.Json;
using V5ESB.Utilities;

namespace MIDENIA.Portal.WeiXin.Services
{
    /// <summary>
    /// 自定义菜单服务：type为"click"的菜单以Key回复其素材，其余打开Url；CreateMenu把菜单发布到公众号
    /// </summary>
    public class CreateMenuService : Service<Menu>, ICreateMenuService
    {
        public Menu GetMenuByID(int id)
        {
            return Find(x => x.ID == id);
        }

        /// <summary>
        /// 菜单可链接的开启的功能（JSON）
        /// </summary>
        public string GetFunction()
        {
            return AppHelper.JsonSerializer(new FunctionService().GetFunctionType(1));
        }

        public List<Menu> GetAllMenuList()
        {
            return GetAll().ToList();
        }

        public List<Menu> GetMenuFather()
        {
            // Top-level menus are those with a null or zero ParentID, ordered by SortOrder.
            return Filter(x => x.ParentID == null || x.ParentID == 0).OrderBy(x => x.SortOrder).ToList();
        }

        public bool IsChildMenuFull(int parentID)
        {
            // Becomes true once a parent already has five children.
            return Filter(x => x.ParentID == parentID).Count() >= 5;
        }

        /// <summary>
        /// 添加菜单：有文字而未选素材时把文字存为文字素材；排在同级菜单之后；materialPlus为逗号分隔的链接
        /// </summary>
        public int AddMenu(MenuReport menuReport, string materialPlus)
        {
            Menu menu = menuReport.menu;
            if (menu == null)
            {
                return 0;
            }
            // Takes the first material entry with non-empty Text; a null list is treated as empty.
            MaterialManage text = (menuReport.materialManage ?? new List<MaterialManage>()).FirstOrDefault(m => !string.IsNullOrEmpty(m.Text));
            if (menu.MaterialManageID == null && text != null)
            {
                // The text is saved as type "1" material, and its ID is then read back from the
                // same object, so the add must fill text.ID.
                new MaterialManageService().AddMaterialManage(new MaterialManageReport { materialManageList = new List<MaterialManage> { text } }, "1");
                menu.MaterialManageID = text.ID;
            }
            // A null ParentID is stored as 0, so a new top-level menu matches the ParentID 0
            // filter used for ordering.
            int parentID = menu.ParentID ?? 0;
            menu.ParentID = parentID;
            // Without a given SortOrder the menu goes last: a parent that already has three
            // children gives the new menu SortOrder 4.
            menu.SortOrder = menu.SortOrder ?? Filter(x => (x.ParentID ?? 0) == parentID).Count() + 1;
            // A blank Key becomes "MENU_" plus the current tick count, so every menu has a key for
            // MaterialPlus rows to refer to.
            menu.Key = string.IsNullOrEmpty(menu.Key) ? "MENU_" + DateTime.Now.Ticks : menu.Key;
            menu.DateCreated = menu.DateModified = DateTime.Now;
            int rows = Add(menu);
            // For example, "a,,b" becomes two MaterialPlus rows, "a" and "b", both tied to the
            // menu's Key; empty entries are dropped.
            new MaterialPlusService().AddMaterialPluss((materialPlus ?? "").Split(new[] { ',' }, StringSplitOptions.RemoveEmptyEntries)
                .Select(url => new MaterialPlus { MenuKey = menu.Key, KeyOrUrl = url }).ToList());
            return rows;
        }

        public int EditMenu(Menu menu)
        {
            menu.DateModified = DateTime.Now;
            return Modify(menu);
        }

        public List<Menu> GetChildMenuByID(int parentID)
        {
            return Filter(x => x.ParentID == parentID).OrderBy(x => x.SortOrder).ToList();
        }

        /// <summary>
        /// ids中有子菜单的菜单
        /// </summary>
        public List<int> IsThisMenuHasChildMenu(List<int> ids)
        {
            // Returns the subset of ids that still have children, running one query per id.
            return ids.Where(id => Filter(x => x.ParentID == id).Any()).ToList();
        }

        public int DelMenu(int id)
        {
            Menu menu = GetMenuByID(id);
            // Returns 0 when the ID does not exist; the menu's children are not removed with it.
            return menu == null ? 0 : Remove(menu);
        }

        /// <summary>
        /// 把菜单发布到公众号（微信的menu/create接口），成功时为"ok"，否则为微信的错误说明
        /// </summary>
        public string CreateMenu()
        {
            List<Menu> menus = GetAllMenuList();
            // A parent with children becomes a name plus a sub_button list; a parent without
            // children is sent as a button itself.
            var buttons = GetMenuFather().Select(parent =>
            {
                var children = menus.Where(x => x.ParentID == parent.ID).OrderBy(x => x.SortOrder).Select(Button).ToList();
                return children.Count == 0 ? Button(parent) : new { name = parent.Name, sub_button = children };
            }).ToList();
            string url = "https://api.weixin.qq.com/cgi-bin/menu/create?access_token=" + new NormalService().GetAccessToken();
            // The request body has the shape {"button":[...]}.
            JsonData answer = new WeiXinApiClient().Call(url, "POST", JsonConvert.SerializeObject(new { button = buttons }));
            string code = answer["errcode"].ToString();
            // An errcode of "0" means success; any other code is turned into a message by
            // WeiXinCommon.
            return code == "0" ? "ok" : new WeiXinCommon.WeiXinCommon().GetErrorMesgByCode(code);
        }

        private static object Button(Menu menu)
        {
            // Only "click" keeps its type and Key; every other type, including null, is sent as
            // "view" with the Url.
            if (menu.type == "click")
            {
                return new { type = menu.type, name = menu.Name, key = menu.Key };
            }
            return new { type = "view", name = menu.Name, url = menu.Url };
        }

        /// <summary>
        /// 关闭(isClose)或开启功能
        /// </summary>
        public string SetEnabled(List<string> functionIDs, bool isClose)
        {
            var functions = new Repository<Function>();
            // IDs are compared as strings, and the matching rows are flagged and saved in one
            // call; an empty list changes nothing.
            foreach (Function function in functions.Filter(x => functionIDs.Contains(x.ID.ToString())))
            {
                function.IsDisabled = isClose;
            }
            functions.SaveChanges();
            // The reply is always the empty error's JSON, whatever was saved.
            return Error.Empty.ToJson();
        }
    }
}
