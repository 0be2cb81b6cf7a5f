/*
 * Empty subclass binding the generic repository to UserInfo rows.
 */
using MIDENIA.Framework.Data;
using MIDENIA.MetaData.WeiXin.Model;

namespace MIDENIA.Portal.WeiXin.Repositories
{
    public class UserInfoRepository : Repository<UserInfo>
    {
    }
}
