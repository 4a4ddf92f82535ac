using System;

namespace Core.Attributes
{
    /// <summary>
    /// Names the PropertyMapper type that turns the property's stored value into display text.
    /// </summary>
    [AttributeUsage(AttributeTargets.Property, AllowMultiple = false, Inherited = true)]
    public class PropertyMapperAttribute : Attribute
    {
        public PropertyMapperAttribute(Type type)
        {
            Type = type;
        }

        /// <summary>
        /// The mapper type, a PropertyMapper subclass.
        /// </summary>
        public Type Type { get; }
    }
}
