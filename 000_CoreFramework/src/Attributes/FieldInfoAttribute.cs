using System;
using Newtonsoft.Json;

namespace Core.Attributes
{
    /// <summary>
    /// Describes a field, mostly an enum member: Name is its readable label. FieldValue and
    /// FieldInfo are the value and the reflected field the attribute sits on; the reflector that
    /// reads the attributes fills them in, so a label can be found from a value and a form name
    /// can be built from the member's name.
    /// </summary>
    [AttributeUsage(AttributeTargets.Field | AttributeTargets.Property, AllowMultiple = false, Inherited = true)]
    public class FieldInfoAttribute : Attribute
    {
        public string Name { get; set; }

        public object FieldValue { get; set; }

        /// <summary>
        /// The field the attribute was read from. Not serialised: the attribute is sent to pages as
        /// JSON and only its own values belong there.
        /// </summary>
        [JsonIgnore]
        public System.Reflection.FieldInfo FieldInfo { get; set; }
    }
}
