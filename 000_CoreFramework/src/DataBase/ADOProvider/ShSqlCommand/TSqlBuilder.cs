using System;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;
using Core.DataBase.ADOProvider.Attributes;

namespace Core.DataBase.ADOProvider.ShSqlCommand
{
    /// <summary>
    /// The mapping of one model type, read from its [TableInfo] and [Field...] attributes.
    /// </summary>
    public class TSqlBuilder
    {
        public TSqlBuilder(Type type)
        {
            // The class's own [TableInfo] wins over the one of a base class.
            for (var t = type; t != null && TableInfo == null; t = t.BaseType)
            {
                TableInfo = t.GetCustomAttributes<TableInfoAttribute>(false).FirstOrDefault();
            }

            TableInfo = TableInfo ?? new TableInfoAttribute();

            // A property redeclared with "new" shows up once per declaring type; the most derived one wins.
            Fields = type.GetProperties(BindingFlags.Public | BindingFlags.Instance)
                .Where(p => p.GetIndexParameters().Length == 0)
                .GroupBy(p => p.Name)
                .Select(g => g.OrderByDescending(p => Depth(p.DeclaringType)).First())
                .Select(p =>
                {
                    // An override that carries Field attributes of its own maps the column by those alone.
                    var attributes = p.GetCustomAttributes<FieldAttribute>(false).ToList();
                    if (attributes.Count == 0)
                    {
                        attributes = p.GetCustomAttributes<FieldAttribute>(true).ToList();
                    }

                    if (attributes.Count == 0)
                    {
                        return null;
                    }

                    foreach (var attribute in attributes)
                    {
                        attribute.FieldName = p.Name;
                        attribute.Property = p;
                    }

                    FieldSearchs.AddRange(attributes.OfType<FieldSearchAttribute>().Take(1));
                    FieldOperators.AddRange(attributes.OfType<FieldOperatorAttribute>().Take(1));
                    return attributes.FirstOrDefault(a => a.IsKey) ?? attributes[0];
                })
                .Where(f => f != null)
                .ToList();

            FieldPKs = Fields.Where(f => f.IsKey).ToList();
            FieldDenyUpdates = Fields.Where(f => Attribute.IsDefined(f.Property, typeof(FieldDenyUpdateAttribute), true)).ToList();
        }

        public TableInfoAttribute TableInfo { get; }

        /// <summary>
        /// Every mapped column, one attribute per property.
        /// </summary>
        public List<FieldAttribute> Fields { get; }

        /// <summary>
        /// The key columns.
        /// </summary>
        public List<FieldAttribute> FieldPKs { get; }

        public List<FieldSearchAttribute> FieldSearchs { get; } = new List<FieldSearchAttribute>();

        public List<FieldOperatorAttribute> FieldOperators { get; } = new List<FieldOperatorAttribute>();

        public List<FieldAttribute> FieldDenyUpdates { get; }

        /// <summary>
        /// The mapped column called name (the case of the letters does not matter).
        /// </summary>
        public FieldAttribute GetField(string name)
        {
            var field = Fields.FirstOrDefault(f => string.Equals(f.FieldName, name, StringComparison.OrdinalIgnoreCase));
            if (field == null)
            {
                throw new ArgumentException($"{name} is not a mapped field of table {TableInfo.TableName}.", nameof(name));
            }

            return field;
        }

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
