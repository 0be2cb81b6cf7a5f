/*
 * Holds the process-wide settings source. GetApplicationSettings falls back to web.config
 * appSettings on first use unless another source was supplied earlier.
 */
namespace MIDENIA.Framework.Configuration
{
    public static class ApplicationSettingsFactory
    {
        private static IApplicationSettings _settings;

        public static void InitializeApplicationSettingsFactory(IApplicationSettings settings)
        {
            _settings = settings;
        }

        public static IApplicationSettings GetApplicationSettings()
        {
            return _settings ?? (_settings = new WebConfigApplicationSettings());
        }
    }
}
