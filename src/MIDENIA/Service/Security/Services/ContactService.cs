/*
 * Reads and edits the platform's single contact record, the row whose ID is 1, through the generic
 * service's Find and Modify.
 */
using MIDENIA.Framework.Services;
using MIDENIA.MetaData.Security.Model;

namespace MIDENIA.Service.Security.Services
{
    /// <summary>
    /// 平台联系方式（一行，ID为1）
    /// </summary>
    public class ContactService : Service<Contact>
    {
        public Contact GetContact()
        {
            return Find(c => c.ID == 1);
        }

        public int EditContact(Contact contact)
        {
            return Modify(contact);
        }
    }
}
