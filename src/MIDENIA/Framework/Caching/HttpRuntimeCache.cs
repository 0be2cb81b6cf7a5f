/*
 * Stores objects in the ASP.NET runtime cache. Retrieve returns default(T) for a missing key and
 * throws if the stored object is not a T.
 */
using System.Web;

namespace MIDENIA.Framework.Caching
{
    public class HttpRuntimeCache : ICacheStorage
    {
        public void Store(string key, object data)
        {
            HttpRuntime.Cache.Insert(key, data);
        }

        public T Retrieve<T>(string key)
        {
            object data = HttpRuntime.Cache.Get(key);
            return data == null ? default(T) : (T)data;
        }
    }
}
