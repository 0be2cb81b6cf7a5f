/*
 * Reads one configuration value by key from a settings source.
 */
namespace MIDENIA.Framework.Configuration
{
    public interface IApplicationSettings
    {
        string Get(string key);
    }
}
