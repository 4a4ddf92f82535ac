/*
 * Formats a property value with the dd/MM/yyyy pattern through the Frmat extension;
 * DateMapperAttribute attaches this mapper to a property.
 */
using Core.Attributes;
using Core.Extensions;

namespace Core.Business.Mappers
{
    public class DateMapper : PropertyMapper
    {
        public override string DoMap(object value)
        {
            return "{0:dd/MM/yyyy}".Frmat(value);
        }
    }

    public class DateMapperAttribute : PropertyMapperAttribute
    {
        public DateMapperAttribute() : base(typeof(DateMapper))
        {
        }
    }
}
