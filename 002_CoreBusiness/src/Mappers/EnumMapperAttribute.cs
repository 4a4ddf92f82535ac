/*
 * Maps a stored enum value to the Name on its member's FieldInfoAttribute, giving an empty string
 * for null or an unmatched value.
 */
using Core.Attributes;
using Core.Extensions;
using Core.Reflectors;
using Core.Utility;
using System;
using System.Collections.Generic;
using System.Linq;

namespace Core.Business.Mappers
{
    public class EnumMapper<T> : PropertyMapper
    {
        public override string DoMap(object value)
        {
            if (value == null)
            {
                return string.Empty;
            }
            var type = typeof(T);
            // The value is converted to T's underlying type first so it becomes a boxed T
            // comparable with FieldValue; for FeatureTypes, a stored 2 becomes IsCutPanel.
            var objEnum = Enum.ToObject(type, value.To(Enum.GetUnderlyingType(type)));
            var enumAttribute = DictionaryCacheBase<Type, List<FieldInfoAttribute>, ReflectFieldInfo<FieldInfoAttribute>>.Inst[type].FirstOrDefault(f => f.FieldValue.Equals(objEnum));
            if (enumAttribute == null)
            {
                return string.Empty;
            }
            return enumAttribute.Name;
        }
    }

    public class EnumMapperAttribute : PropertyMapperAttribute
    {
        public EnumMapperAttribute(Type type) : base(type)
        {
        }
    }
}
