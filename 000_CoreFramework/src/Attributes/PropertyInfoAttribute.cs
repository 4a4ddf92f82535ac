using System;

namespace Core.Attributes
{
    /// <summary>
    /// Describes a property for display: its caption (Name) and, for a key that points at another
    /// entity, the type it refers to (TypeRef). Validators use Name to say which property failed.
    /// </summary>
    [AttributeUsage(AttributeTargets.Property | AttributeTargets.Field, AllowMultiple = false, Inherited = true)]
    public class PropertyInfoAttribute : Attribute
    {
        public PropertyInfoAttribute()
        {
        }

        public PropertyInfoAttribute(string name)
        {
            Name = name;
        }

        /// <summary>
        /// Caption shown for the property.
        /// </summary>
        public string Name { get; set; }

        /// <summary>
        /// Longer explanation of the property, e.g. what an abbreviated caption stands for.
        /// </summary>
        public string Description { get; set; }

        /// <summary>
        /// Entity type that the property's value refers to.
        /// </summary>
        public Type TypeRef { get; set; }
    }
}
