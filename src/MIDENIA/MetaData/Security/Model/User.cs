/*
 * Back-office user account; the [Serializable] attribute lets runtime serializers that require it
 * store the whole object.
 */
using System;

namespace MIDENIA.MetaData.Security.Model
{
    /// <summary>
    /// 后台用户
    /// </summary>
    [Serializable]
    public class User
    {
        public int ID { get; set; }

        public string UserCode { get; set; }

        public string Password { get; set; }

        public int RoleID { get; set; }

        public string Status { get; set; }

        /// <summary>
        /// An int counter with no reset or limit logic here; whatever restricts attempts reads and
        /// writes it.
        /// </summary>
        public int TryTimes { get; set; }

        public DateTime DateLogined { get; set; }

        public string CreatedBy { get; set; }

        public DateTime rowCreatedDate { get; set; }

        public string ModifiedBy { get; set; }

        public DateTime rowModifiedDate { get; set; }
    }
}
