using System;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;
using Core.Utility;

namespace Core.Extensions
{
    public static class TypeExtension
    {
        /// <summary>
        /// A new instance of type, made through its public parameterless constructor, as T.
        /// </summary>
        public static T CreateInstance<T>(this Type type)
        {
            return (T)Activator.CreateInstance(type);
        }

        /// <summary>
        /// The TAttribute attributes placed on type or on the classes it derives from.
        /// </summary>
        public static List<TAttribute> GetAttributes<TAttribute>(this Type type) where TAttribute : Attribute
        {
            return type.GetCustomAttributes<TAttribute>(true).ToList();
        }

        /// <summary>
        /// Each public instance property of type that carries a TAttribute, paired with that attribute (T1 the
        /// property, T2 the attribute).
        /// </summary>
        public static List<Pair<PropertyInfo, TAttribute>> GetListPairPropertyAttribute<TAttribute>(this Type type) where TAttribute : Attribute
        {
            return type.GetProperties(BindingFlags.Public | BindingFlags.Instance)
                .Select(p => new Pair<PropertyInfo, TAttribute>(p, p.GetCustomAttribute<TAttribute>(true)))
                .Where(pair => pair.T2 != null)
                .ToList();
        }
    }
}
