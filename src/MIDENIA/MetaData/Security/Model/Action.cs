/*
 * Permission target with audit fields; controller and action are kept as two strings that together
 * form the path /ControllerName/ActionName.
 */
using System;

namespace MIDENIA.MetaData.Security.Model
{
    /// <summary>
    /// 需要权限的页面：/ControllerName/ActionName
    /// </summary>
    public class Action
    {
        public int ID { get; set; }

        public string ControllerName { get; set; }

        public string ActionName { get; set; }

        public string Description { get; set; }

        public string CreatedBy { get; set; }

        public DateTime DateCreated { get; set; }

        public string ModifiedBy { get; set; }

        public DateTime DateModified { get; set; }
    }
}
