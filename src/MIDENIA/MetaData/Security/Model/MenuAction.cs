/*
 * Join row linking a menu to an action by their IDs.
 */
namespace MIDENIA.MetaData.Security.Model
{
    /// <summary>
    /// 菜单包含的Action
    /// </summary>
    public class MenuAction
    {
        public int MenuID { get; set; }

        public int ActionID { get; set; }
    }
}
