using System.Collections.Concurrent;
using Core.Reflectors;

namespace Core.Utility
{
    /// <summary>
    /// Keeps, per key, the value TReflect works out for it: the first look-up of a key works it out, later ones
    /// give the kept value.
    /// </summary>
    public class DictionaryCacheBase<TKey, TValue, TReflect> : Singleton<DictionaryCacheBase<TKey, TValue, TReflect>>
        where TReflect : IReflect<TKey, TValue>, new()
    {
        private readonly ConcurrentDictionary<TKey, TValue> values = new ConcurrentDictionary<TKey, TValue>();
        private readonly TReflect reflect = new TReflect();

        public TValue this[TKey key] => values.GetOrAdd(key, k => reflect.Reflect(k));
    }
}
