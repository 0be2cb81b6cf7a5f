/*
 * Stores mail server settings with soft delete. The listing shows rows with IsDel 0 in ID order,
 * and deleting sets IsDel to 1. EmailConfigIsUsed sets IsUsed to 0 on every row where it is 1, so
 * another setting can then be switched on.
 */
using System.Collections.Generic;
using System.Linq;
using MIDENIA.Framework.Services;
using MIDENIA.MetaData.DRP.Model;

namespace MIDENIA.Service.DRP.Services
{
    /// <summary>
    /// 邮件服务器设置，删除只做标记（IsDel）
    /// </summary>
    public class EmailConfigService : Service<EmailConfig>
    {
        public List<EmailConfig> GetEmailConfig()
        {
            return Filter(e => e.IsDel == 0).OrderBy(e => e.ID).ToList();
        }

        public EmailConfig GetEmailConfigByID(int id)
        {
            return Find(e => e.ID == id);
        }

        /// <summary>
        /// 把在用的邮件服务器都设为不用，以便启用另一个
        /// </summary>
        public int EmailConfigIsUsed()
        {
            foreach (EmailConfig config in Filter(e => e.IsUsed == 1).ToList())
            {
                config.IsUsed = 0;
            }
            return Repository.SaveChanges();
        }

        public int AddEmailConfig(EmailConfig config)
        {
            return Add(config);
        }

        public int ModifyEmailConfig(EmailConfig config)
        {
            return Modify(config);
        }

        public int DeleteEmailConfigByID(int id)
        {
            // An unknown ID returns 0 without saving. The lookup ignores IsDel, so an already
            // deleted row is marked and saved again.
            EmailConfig config = GetEmailConfigByID(id);
            if (config == null)
            {
                return 0;
            }
            config.IsDel = 1;
            return Repository.SaveChanges();
        }
    }
}
