/*
 * Contract for storing objects under string keys and reading them back typed.
 */
namespace MIDENIA.Framework.Caching
{
    public interface ICacheStorage
    {
        void Store(string key, object data);

        T Retrieve<T>(string key);
    }
}
