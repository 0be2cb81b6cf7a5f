/*
 * Holds one process-wide cache set by InitializeCacheFactory; GetCache returns null until that
 * call.
 */
namespace MIDENIA.Framework.Caching
{
    public static class CacheFactory
    {
        private static ICacheStorage _cache;

        public static void InitializeCacheFactory(ICacheStorage cache)
        {
            _cache = cache;
        }

        public static ICacheStorage GetCache()
        {
            return _cache;
        }
    }
}
