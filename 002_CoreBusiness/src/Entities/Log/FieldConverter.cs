/*
 * Turns a value recorded in a log into readable text, with Type naming what the value refers to.
 * Default loads the entity of that type by its integer key and returns its log name. Enum maps the
 * value to a member of that enum and returns the name from the member's FieldInfoAttribute, or the
 * member's own text. FieldConverterAttribute carries a Type.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using Core.Attributes;
using Core.DataBase.ADOProvider;
using Core.DataBase.ADOProvider.Attributes;
using Core.Extensions;
using Core.Reflectors;
using Core.Utility;

namespace Core.Business.Entities.Log
{
    public abstract class FieldConverter
    {
        public Type Type { get; set; } 

        public abstract string GetName(object vKey, IDataBaseService service);

        public class Default : FieldConverter
        {
            
            public override string GetName(object vKey, IDataBaseService service)
            {
                // A new instance is created on each call; a type without IEntityForLogShowName
                // yields empty text.
                var result = Type.CreateInstance<ModelBase>();
                if (!result.Is<IEntityForLogShowName>())
                {
                    return string.Empty;
                }
                result.SetDataBaseService(service);
                // Only int-keyed models are loaded; any other type returns the Name of the fresh,
                // unloaded instance.
                if (result is IModel<int>)
                {                   
                    var model = result.As<IModel<int>>();
                    model.Key = vKey.To<int>();
                    // A value that converts to 0 returns empty text without any database read.
                    if (model.Key == 0)
                    {
                        return string.Empty;
                    }
                    result.GetByKey();
                }
             
                return result.As<IEntityForLogShowName>().Name;
            }
        }

        public class Enum : FieldConverter
        {
            /// <inheritdoc />
            public override string GetName(object vKey, IDataBaseService service)
            {
                // Converts the raw value to the enum's underlying type first, so a value held as
                // another type, such as a string, still maps to a member.
                var eValue = System.Enum.ToObject(Type, vKey.To(System.Enum.GetUnderlyingType(Type)));
                // Uses the cached FieldInfoAttribute list for the enum type; with no match it
                // falls back to the member name, or to the number when the value is not a defined
                // member.
                return DictionaryCacheBase<Type, List<FieldInfoAttribute>, ReflectFieldInfo<FieldInfoAttribute>>.Inst[Type].FirstOrDefault(f => f.FieldValue.Equals(eValue))?.Name ?? eValue.ToString();
            }
        }
    }

    public class FieldConverterAttribute : Attribute
    {
        public Type Type { get; set; }
    }
}
