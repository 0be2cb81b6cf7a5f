using System;
using System.Web.Security;
using MIDENIA.Framework.Services;
using MIDENIA.MetaData.Security.Model;
using MIDENIA.Service.Security.Repositories;

namespace MIDENIA.Service.Security.Services
{
    public class UserService : Service<User>, IUserService
    {
        public UserService()
            : base(new UserRepository())
        {
        }

        /// <summary>
        /// 密码以MD5保存；登录时间记入DateLogined
        /// </summary>
        public User UserLogin(string userCode, string password)
        {
            string hash = FormsAuthentication.HashPasswordForStoringInConfigFile(password, "MD5");
            User user = Find(u => u.UserCode == userCode && u.Password == hash);
            if (user != null)
            {
                user.DateLogined = DateTime.Now;
                Repository.SaveChanges();
            }
            return user;
        }

        public int PlusTryTime(string userCode)
        {
            User user = Find(u => u.UserCode == userCode);
            if (user == null)
            {
                return 0;
            }
            user.TryTimes++;
            user.DateLogined = DateTime.Now;
            Repository.SaveChanges();
            return user.TryTimes;
        }

        public void ClearTryTimes(string userCode)
        {
            User user = Find(u => u.UserCode == userCode);
            if (user != null)
            {
                user.TryTimes = 0;
                Repository.SaveChanges();
            }
        }
    }
}
