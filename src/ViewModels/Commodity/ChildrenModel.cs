/*
 * Represents a node in a category tree. Each node holds an integer ID, a name, its parent's ID and
 * a list of child nodes of the same type, so the tree can nest to any depth.
 */
using System.Collections.Generic;

namespace MIDENIA.App.BMC.UI.ViewModels.Commodity
{
    public class ChildrenModel
    {
        private int id;
        public int Id // 品类ID
        {
            set { id = value; }
            get { return id; }
        }

        private string name;
        public string Name  
        {
            set { name = value; }
            get { return name; }
        }

        private int parentId;
        public int ParentId  
        {
            set { parentId = value; }
            get { return parentId; }
        }

        /// <summary>
        /// Null until assigned, so a leaf node may carry either a null list or an empty one.
        /// </summary>
        private List<ChildrenModel> childern;
        public List<ChildrenModel> Childern  
        {
            set { childern = value; }
            get { return childern; }
        }
    }
}
