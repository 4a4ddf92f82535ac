using System;
using System.Linq;
using System.Text;
using System.Web;
using System.Web.Caching;

namespace Core.Caching
{
    /// <summary>
    /// Data kept in the web application's cache (HttpRuntime.Cache). The key is the cache class
    /// plus the values of its [PropertyCacheOptional] properties; the first read of a key runs
    /// LoadForCache and later reads get the stored data until it is removed.
    /// </summary>
    public abstract class CacheByWebCacheFactory<T> where T : class
    {
        private static readonly object Sync = new object();

        /// <summary>
        /// Builds the data to cache for the current key.
        /// </summary>
        protected abstract T LoadForCache();

        /// <summary>
        /// The cached data for the current key, loaded on first use.
        /// </summary>
        public T Data
        {
            get
            {
                var key = GetKey();
                if (HttpRuntime.Cache[key] is T data)
                {
                    return data;
                }

                lock (Sync)
                {
                    data = HttpRuntime.Cache[key] as T;
                    if (data == null)
                    {
                        data = LoadForCache();
                        if (data != null)
                        {
                            HttpRuntime.Cache.Insert(key, data, null, Cache.NoAbsoluteExpiration, Cache.NoSlidingExpiration);
                        }
                    }

                    return data;
                }
            }
        }

        private string GetKey()
        {
            var key = new StringBuilder(GetType().FullName);
            var options = GetType().GetProperties()
                .Select(p => new { p, a = (PropertyCacheOptionalAttribute)Attribute.GetCustomAttribute(p, typeof(PropertyCacheOptionalAttribute), true) })
                .Where(x => x.a != null)
                .OrderBy(x => x.a.Name, StringComparer.Ordinal);
            foreach (var option in options)
            {
                key.Append('|').Append(option.a.Name).Append('=').Append(option.p.GetValue(this));
            }

            return key.ToString();
        }
    }
}
