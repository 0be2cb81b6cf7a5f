/*
 * Adapts ILogger to log4net, sending each message at its matching level to the logger named
 * MIDENIA.
 */
using log4net;
using log4net.Config;

namespace MIDENIA.Framework.Logging
{
    /// <summary>
    /// 通过log4net写日志，配置取自web.config的log4net节
    /// </summary>
    public class Log4NetAdapter : ILogger
    {
        private readonly ILog _log;

        public Log4NetAdapter()
        {
            // Each new adapter reloads the log4net configuration from the application's config
            // before getting its logger.
            XmlConfigurator.Configure();
            _log = LogManager.GetLogger("MIDENIA");
        }

        public void Debug(string message)
        {
            _log.Debug(message);
        }

        public void Info(string message)
        {
            _log.Info(message);
        }

        public void Error(string message)
        {
            _log.Error(message);
        }
    }
}
