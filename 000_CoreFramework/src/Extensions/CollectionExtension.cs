using System;
using System.Collections.Generic;
using System.Linq;

namespace Core.Extensions
{
    public static class CollectionExtension
    {
        /// <summary>
        /// The items joined with separator between them.
        /// </summary>
        public static string JoinString<T>(this IEnumerable<T> source, string separator)
        {
            return string.Join(separator, source);
        }

        /// <summary>
        /// What selector gives for each item, joined with separator between them.
        /// </summary>
        public static string JoinString<T, TResult>(this IEnumerable<T> source, Func<T, TResult> selector, string separator)
        {
            return string.Join(separator, source.Select(selector));
        }

        /// <summary>
        /// Runs action on each item in turn.
        /// </summary>
        public static void ForEach<T>(this IEnumerable<T> source, Action<T> action)
        {
            foreach (var item in source)
            {
                action(item);
            }
        }

        /// <summary>
        /// True when the list is null or has no item.
        /// </summary>
        public static bool ListEmpty<T>(this IEnumerable<T> source)
        {
            return source == null || !source.Any();
        }

        /// <summary>
        /// The value under key, or default(TValue) when there is none.
        /// </summary>
        public static TValue TryGet<TKey, TValue>(this IDictionary<TKey, TValue> dictionary, TKey key)
        {
            return dictionary.TryGetValue(key, out var value) ? value : default(TValue);
        }
    }
}
