using System;

namespace Core.Attributes
{
    /// <summary>
    /// Position of a property when an object is written to, or read back from, a compact
    /// positional string (see SerializeToString / Deserialize).
    /// </summary>
    [AttributeUsage(AttributeTargets.Property, AllowMultiple = false, Inherited = true)]
    public class PropertyIndexAttribute : Attribute
    {
        public int Index { get; set; }
    }
}
