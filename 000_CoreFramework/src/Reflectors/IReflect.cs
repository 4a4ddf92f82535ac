namespace Core.Reflectors
{
    /// <summary>
    /// Works out a value from a key by reflection (e.g. the attributes of a type), for DictionaryCacheBase to keep.
    /// </summary>
    public interface IReflect<TKey, TValue>
    {
        TValue Reflect(TKey key);
    }
}
