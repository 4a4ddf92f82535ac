using System;

namespace Core.Caching
{
    /// <summary>
    /// Marks a property of a cache object whose value is part of the cache key, so each value
    /// (for example each CompanyId) gets its own cached data. Name is the key part's label.
    /// </summary>
    [AttributeUsage(AttributeTargets.Property, AllowMultiple = false, Inherited = true)]
    public class PropertyCacheOptionalAttribute : Attribute
    {
        public PropertyCacheOptionalAttribute(string name)
        {
            Name = name;
        }

        public string Name { get; }
    }
}
