using System;
using System.Collections;
using System.Collections.Generic;
using System.Globalization;
using System.Linq;
using System.Reflection;
using Core.Attributes;
using Newtonsoft.Json;
using Newtonsoft.Json.Linq;

namespace Core.Extensions
{
    public static class ObjectExtension
    {
        /// <summary>
        /// True when obj is null (a null Nullable counts as null).
        /// </summary>
        public static bool IsNull(this object obj)
        {
            return obj == null;
        }

        public static bool IsNotNull(this object obj)
        {
            return obj != null;
        }

        /// <summary>
        /// obj cast to T; throws InvalidCastException when obj is not a T.
        /// </summary>
        public static T As<T>(this object obj)
        {
            return (T)obj;
        }

        /// <summary>
        /// True when obj is a T.
        /// </summary>
        public static bool Is<T>(this object obj)
        {
            return obj is T;
        }

        /// <summary>
        /// obj converted to T: null and DBNull give default(T); enums take their number or name; other values go
        /// through Convert with the invariant culture.
        /// </summary>
        public static T To<T>(this object obj)
        {
            var value = obj.To(typeof(T));
            return value == null ? default(T) : (T)value;
        }

        /// <summary>
        /// obj converted to type (see To&lt;T&gt;); null and DBNull give null for reference and Nullable types and
        /// the default value for other value types.
        /// </summary>
        public static object To(this object obj, Type type)
        {
            var underlying = Nullable.GetUnderlyingType(type);
            if (obj == null || obj is DBNull)
            {
                return type.IsValueType && underlying == null ? Activator.CreateInstance(type) : null;
            }
            var target = underlying ?? type;
            if (target.IsInstanceOfType(obj))
            {
                return obj;
            }
            if (target.IsEnum)
            {
                if (obj is string name)
                {
                    return Enum.Parse(target, name, true);
                }
                return Enum.ToObject(target, Convert.ChangeType(obj, Enum.GetUnderlyingType(target), CultureInfo.InvariantCulture));
            }
            if (obj is Enum)
            {
                obj = Convert.ChangeType(obj, Enum.GetUnderlyingType(obj.GetType()), CultureInfo.InvariantCulture);
            }
            if (target == typeof(Guid))
            {
                return Guid.Parse(Convert.ToString(obj, CultureInfo.InvariantCulture));
            }
            return Convert.ChangeType(obj, target, CultureInfo.InvariantCulture);
        }

        /// <summary>
        /// The items of a sequence (an IEnumerable) as a list of objects.
        /// </summary>
        public static List<object> CastToList(this object obj)
        {
            return ((IEnumerable)obj).Cast<object>().ToList();
        }

        /// <summary>
        /// obj as JSON text.
        /// </summary>
        public static string ToJson2(this object obj)
        {
            return JsonConvert.SerializeObject(obj);
        }

        /// <summary>
        /// The values of obj's properties marked [PropertyIndex], in Index order, written as a JSON array; read back
        /// with StringExtension.Deserialize.
        /// </summary>
        public static string SerializeToString(this object obj)
        {
            var values = new JArray();
            foreach (var property in GetIndexedProperties(obj.GetType()))
            {
                var value = property.GetValue(obj);
                values.Add(value == null ? JValue.CreateNull() : JToken.FromObject(value));
            }
            return values.ToString(Formatting.None);
        }

        /// <summary>
        /// The readable and writable properties of type that carry [PropertyIndex], in Index order.
        /// </summary>
        internal static List<PropertyInfo> GetIndexedProperties(Type type)
        {
            return type.GetProperties(BindingFlags.Public | BindingFlags.Instance)
                .Select(p => new { Property = p, Index = p.GetCustomAttribute<PropertyIndexAttribute>(true) })
                .Where(p => p.Index != null)
                .OrderBy(p => p.Index.Index)
                .Select(p => p.Property)
                .ToList();
        }
    }
}
