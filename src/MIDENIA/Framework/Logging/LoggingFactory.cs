/*
 * Holds the process-wide logger; GetLogger creates a Log4NetAdapter on first use unless
 * InitializeLogFactory supplied one.
 */
namespace MIDENIA.Framework.Logging
{
    public static class LoggingFactory
    {
        private static ILogger _logger;

        public static void InitializeLogFactory(ILogger logger)
        {
            _logger = logger;
        }

        public static ILogger GetLogger()
        {
            return _logger ?? (_logger = new Log4NetAdapter());
        }
    }
}
