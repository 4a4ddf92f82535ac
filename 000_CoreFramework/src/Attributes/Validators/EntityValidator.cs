using System;
using System.Collections.Concurrent;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;
using Core.DataBase.ADOProvider.Attributes;
using Core.Exceptions;

namespace Core.Attributes.Validators
{
    /// <summary>
    /// Checks an object against the validator attributes on its public properties, as is done
    /// before an entity is saved. For each property the rules run in Stt order (then declaration
    /// order) and the first rule that fails is reported.
    /// </summary>
    public static class EntityValidator
    {
        private class PropertyRules
        {
            public PropertyInfo Property;
            public string DisplayName;
            public ValidatorAttribute[] Rules;
        }

        private static readonly ConcurrentDictionary<Type, PropertyRules[]> Cache = new ConcurrentDictionary<Type, PropertyRules[]>();

        /// <summary>
        /// Throws a ValidatorException for the first property that breaks a rule.
        /// </summary>
        public static void Validate(object entity)
        {
            var error = GetErrors(entity).FirstOrDefault();
            if (error != null)
            {
                throw error;
            }
        }

        /// <summary>
        /// One ValidatorException per property that breaks a rule; empty when the object is valid.
        /// </summary>
        public static List<ValidatorException> GetErrors(object entity)
        {
            var errors = new List<ValidatorException>();
            if (entity == null)
            {
                return errors;
            }

            foreach (var item in Cache.GetOrAdd(entity.GetType(), Build))
            {
                var value = item.Property.GetValue(entity);
                var failed = item.Rules.FirstOrDefault(r => !r.IsValid(value, entity));
                if (failed != null)
                {
                    errors.Add(new ValidatorException(item.Property.Name, failed.Rule, failed.Code,
                        failed.GetArgs(item.DisplayName, value, entity)));
                }
            }

            return errors;
        }

        /// <summary>
        /// Caption of a property: the Name of its PropertyInfoAttribute (or an attribute derived
        /// from it), else the Name of its column attribute ([Field], [FieldSearch], [Language] ...),
        /// else the property name.
        /// </summary>
        public static string GetDisplayName(PropertyInfo property)
        {
            var info = Attribute.GetCustomAttributes(property, typeof(PropertyInfoAttribute), true)
                .Cast<PropertyInfoAttribute>()
                .FirstOrDefault(a => !string.IsNullOrEmpty(a.Name));
            if (info != null)
            {
                return info.Name;
            }

            var field = Attribute.GetCustomAttributes(property, typeof(FieldAttribute), true)
                .Cast<FieldAttribute>()
                .FirstOrDefault(a => !string.IsNullOrEmpty(a.Name));
            return field != null ? field.Name : property.Name;
        }

        private static PropertyRules[] Build(Type type)
        {
            return type.GetProperties(BindingFlags.Public | BindingFlags.Instance)
                .Where(p => p.CanRead && p.GetIndexParameters().Length == 0)
                .Select(p => new PropertyRules
                {
                    Property = p,
                    DisplayName = GetDisplayName(p),
                    Rules = Attribute.GetCustomAttributes(p, typeof(ValidatorAttribute), true)
                        .Cast<ValidatorAttribute>()
                        .Select((r, i) => new { r, i })
                        .OrderBy(x => x.r.Stt)
                        .ThenBy(x => x.i)
                        .Select(x => x.r)
                        .ToArray()
                })
                .Where(p => p.Rules.Length > 0)
                .ToArray();
        }
    }
}
