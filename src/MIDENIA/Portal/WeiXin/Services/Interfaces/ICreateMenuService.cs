/*
 * Contract for the custom menu: lookups of top-level and child menus, the five-child limit check,
 * adding, editing and deleting menus, publishing the menu to the public account, and enabling or
 * disabling the functions a menu can link to.
 */
using System.Collections.Generic;
using MIDENIA.Framework.Services;
using MIDENIA.MetaData.WeiXin.Model;
using MIDENIA.MetaData.WeiXin.Report;

namespace MIDENIA.Portal.WeiXin.Services.Interfaces
{
    /// <summary>
    /// 自定义菜单服务：一级菜单ParentID为0，每个一级菜单最多5个子菜单
    /// </summary>
    public interface ICreateMenuService : IService<Menu>
    {
        Menu GetMenuByID(int id);

        string GetFunction();

        List<Menu> GetAllMenuList();

        List<Menu> GetMenuFather();

        bool IsChildMenuFull(int parentID);

        int AddMenu(MenuReport menuReport, string materialPlus);

        int EditMenu(Menu menu);

        List<Menu> GetChildMenuByID(int parentID);

        List<int> IsThisMenuHasChildMenu(List<int> ids);

        int DelMenu(int id);

        string CreateMenu();

        string SetEnabled(List<string> functionIDs, bool isClose);
    }
}
