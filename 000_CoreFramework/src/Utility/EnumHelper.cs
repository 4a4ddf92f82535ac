using System;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;
using Core.Attributes;

namespace Core.Utility
{
    /// <summary>
    /// Reads the TAttribute placed on each member of the enum TEnum, once per helper instance; a FieldInfoAttribute
    /// gets its member's value and field (FieldValue, FieldInfo).
    /// </summary>
    public class EnumHelper<TEnum, TAttribute> : Singleton<EnumHelper<TEnum, TAttribute>>
        where TEnum : struct
        where TAttribute : Attribute
    {
        private readonly Dictionary<TEnum, TAttribute> attributes = new Dictionary<TEnum, TAttribute>();

        public EnumHelper()
        {
            foreach (var field in typeof(TEnum).GetFields(BindingFlags.Public | BindingFlags.Static))
            {
                // A member may carry a TAttribute and one derived from it ([FieldInfo] and [Status]): the one of
                // exactly TAttribute's type is taken, else the only one there is.
                var found = field.GetCustomAttributes<TAttribute>(true).ToList();
                var attribute = found.Find(a => a.GetType() == typeof(TAttribute)) ?? found.FirstOrDefault();
                var value = (TEnum)field.GetValue(null);
                // Of two members with one value, the first one declared with the attribute gives it.
                if (attribute != null && !attributes.ContainsKey(value))
                {
                    if (attribute is FieldInfoAttribute info)
                    {
                        info.FieldValue = value;
                        info.FieldInfo = field;
                    }
                    attributes[value] = attribute;
                }
            }
        }

        /// <summary>
        /// The attribute on the member holding value, or null when that member has none (or value names no member).
        /// </summary>
        public TAttribute GetAttribute(TEnum value)
        {
            return attributes.TryGetValue(value, out var attribute) ? attribute : null;
        }
    }
}
