/*
 * Reads appSettings values through ConfigurationManager; a key that is absent yields null.
 */
using System.Configuration;

namespace MIDENIA.Framework.Configuration
{
    /// <summary>
    /// web.config appSettings中的配置
    /// </summary>
    public class WebConfigApplicationSettings : IApplicationSettings
    {
        public string Get(string key)
        {
            return ConfigurationManager.AppSettings[key];
        }
    }
}
