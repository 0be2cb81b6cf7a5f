/*
 * Plain channel record with settable properties and no validation, so the trailing slash on Path
 * and the 0 to 2 range of AuditStatus hold only if the code that fills them keeps them.
 */
using System;

namespace MIDENIA.MetaData.Market.Model
{
    /// <summary>
    /// 渠道：PLATFORM为平台本身
    /// </summary>
    public class Opened
    {
        public int ID { get; set; }

        public string Code { get; set; }

        public string Title { get; set; }

        public int TypeID { get; set; }

        /// <summary>
        /// 渠道前台网站的地址，以"/"结尾
        /// </summary>
        public string Path { get; set; }

        /// <summary>
        /// 店铺logo：~/Images/DRP/下的文件名
        /// </summary>
        public string Icon { get; set; }

        public string SiteTitle { get; set; }

        public DateTime rowCreatedDate { get; set; }

        public DateTime rowModifiedDate { get; set; }

        /// <summary>
        /// 分销商微店的审核状态：0已审核，1待审核，2已拒绝
        /// </summary>
        public int AuditStatus { get; set; }
    }
}
