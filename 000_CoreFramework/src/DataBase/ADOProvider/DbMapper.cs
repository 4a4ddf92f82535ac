/*
 * Converts values between ADO.NET and objects in both directions. To read, each result column is
 * matched by name, ignoring case, to a public instance property that has a setter, even a
 * non-public one, through a map built once per type and cached. ReadList resolves the columns once
 * per reader and then fills a new T for each row, while Fill copies a DataRow's columns into an
 * existing object. Both send each value through ConvertTo, and ToDbValue does the reverse for
 * command parameters. A column with no matching property is skipped.
 */
using System;
using System.Collections.Concurrent;
using System.Collections.Generic;
using System.Data;
using System.Globalization;
using System.Linq;
using System.Reflection;

namespace Core.DataBase.ADOProvider
{
    /// <summary>
    /// Moves values between ADO.NET and objects: a column goes into the writable public property of the same name.
    /// </summary>
    internal static class DbMapper
    {
        /// <summary>
        /// One case-insensitive name-to-property map per type, shared across threads and built on
        /// first use.
        /// </summary>
        private static readonly ConcurrentDictionary<Type, Dictionary<string, PropertyInfo>> Setters =
            new ConcurrentDictionary<Type, Dictionary<string, PropertyInfo>>();

        public static List<T> ReadList<T>(IDataReader reader) where T : new()
        {
            // properties[i] belongs to column i, or is null when no property matches, so the loop
            // reads values by position.
            var properties = ColumnProperties(typeof(T), reader);
            var list = new List<T>();
            while (reader.Read())
            {
                var item = new T();
                for (var i = 0; i < properties.Length; i++)
                {
                    if (properties[i] != null)
                    {
                        SetValue(item, properties[i], reader.GetValue(i));
                    }
                }

                list.Add(item);
            }

            return list;
        }

        public static void Fill(object target, DataRow row)
        {
            var setters = GetSetters(target.GetType());
            foreach (DataColumn column in row.Table.Columns)
            {
                if (setters.TryGetValue(column.ColumnName, out var property))
                {
                    SetValue(target, property, row[column]);
                }
            }
        }

        /// <summary>
        /// The value as ADO.NET takes it: null as DBNull, an enum as its number.
        /// </summary>
        public static object ToDbValue(object value)
        {
            if (value == null)
            {
                return DBNull.Value;
            }

            if (value is Enum)
            {
                // An enum goes as its underlying number, e.g. a member with value 3 of an
                // int-based enum becomes the int 3.
                return Convert.ChangeType(value, Enum.GetUnderlyingType(value.GetType()), CultureInfo.InvariantCulture);
            }

            return value;
        }

        /// <summary>
        /// A value read from the database as type; DBNull gives the type's default.
        /// </summary>
        public static object ConvertTo(object value, Type type)
        {
            var target = Nullable.GetUnderlyingType(type) ?? type;
            if (value == null || value is DBNull)
            {
                // DBNull to int gives 0, while to int? or to string it gives null.
                return type.IsValueType && Nullable.GetUnderlyingType(type) == null ? Activator.CreateInstance(type) : null;
            }

            if (target.IsInstanceOfType(value))
            {
                return value;
            }

            if (target.IsEnum)
            {
                // Enum.Parse takes a member name or numeric text. A number is first converted to
                // the enum's underlying type, so a long 2 fits an int-based enum.
                return value is string text
                    ? Enum.Parse(target, text)
                    : Enum.ToObject(target, Convert.ChangeType(value, Enum.GetUnderlyingType(target), CultureInfo.InvariantCulture));
            }

            if (target == typeof(Guid))
            {
                // Convert.ChangeType cannot produce a Guid, so the value is parsed from its text.
                return Guid.Parse(Convert.ToString(value, CultureInfo.InvariantCulture));
            }

            // The invariant culture reads "1.5" as 1.5 whatever the machine's locale.
            return Convert.ChangeType(value, target, CultureInfo.InvariantCulture);
        }

        private static void SetValue(object target, PropertyInfo property, object value)
        {
            // DBNull for a non-nullable value type leaves the property as the object's constructor
            // set it. An int? property gets null instead.
            if (value is DBNull && property.PropertyType.IsValueType && Nullable.GetUnderlyingType(property.PropertyType) == null)
            {
                return;
            }

            property.SetValue(target, ConvertTo(value, property.PropertyType));
        }

        private static PropertyInfo[] ColumnProperties(Type type, IDataReader reader)
        {
            var setters = GetSetters(type);
            var properties = new PropertyInfo[reader.FieldCount];
            for (var i = 0; i < reader.FieldCount; i++)
            {
                setters.TryGetValue(reader.GetName(i), out properties[i]);
            }

            return properties;
        }

        private static Dictionary<string, PropertyInfo> GetSetters(Type type)
        {
            // Indexers are left out. When a derived class hides a base property with new, both
            // have the same name, and the one declared in the most derived type wins.
            return Setters.GetOrAdd(type, t => t.GetProperties(BindingFlags.Public | BindingFlags.Instance)
                .Where(p => p.GetIndexParameters().Length == 0 && p.GetSetMethod(true) != null)
                .GroupBy(p => p.Name, StringComparer.OrdinalIgnoreCase)
                .ToDictionary(g => g.Key, g => g.OrderByDescending(p => Depth(p.DeclaringType)).First(), StringComparer.OrdinalIgnoreCase));
        }

        /// <summary>
        /// Counts the type and each of its base types, so object gives 1 and a direct subclass of
        /// object gives 2.
        /// </summary>
        private static int Depth(Type type)
        {
            var depth = 0;
            for (var t = type; t != null; t = t.BaseType)
            {
                depth++;
            }

            return depth;
        }
    }
}
