using System;
using System.Collections.Generic;
using System.Reflection;
using Core.Attributes;

namespace Core.Reflectors
{
    /// <summary>
    /// The TAttribute of each member of an enum type, in declaration order, each with FieldValue and FieldInfo set to
    /// its member's value and field; members without the attribute are left out.
    /// </summary>
    public class ReflectFieldInfo<TAttribute> : IReflect<Type, List<TAttribute>> where TAttribute : FieldInfoAttribute
    {
        public List<TAttribute> Reflect(Type type)
        {
            var result = new List<TAttribute>();
            foreach (var field in type.GetFields(BindingFlags.Public | BindingFlags.Static))
            {
                var attribute = field.GetCustomAttribute<TAttribute>(true);
                if (attribute == null)
                {
                    continue;
                }
                attribute.FieldValue = field.GetValue(null);
                attribute.FieldInfo = field;
                result.Add(attribute);
            }
            return result;
        }
    }
}
