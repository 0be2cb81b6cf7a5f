using MIDENIA.Framework.Services;
using MIDENIA.MetaData.Security.Model;

namespace MIDENIA.Service.Security.Services
{
    public interface IUserService : IService<User>
    {
        /// <summary>
        /// 用户名和密码正确时返回该用户，否则返回null
        /// </summary>
        User UserLogin(string userCode, string password);

        /// <summary>
        /// 登录失败次数加一，返回新的次数
        /// </summary>
        int PlusTryTime(string userCode);

        void ClearTryTimes(string userCode);
    }
}
