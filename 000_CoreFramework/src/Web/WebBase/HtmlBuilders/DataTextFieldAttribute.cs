using System;

namespace Core.Web.WebBase.HtmlBuilders
{
    /// <summary>
    /// Marks the property whose value is the text of an entity's option in a list (select box).
    /// Name is the caption of the list, for example "Currency".
    /// </summary>
    [AttributeUsage(AttributeTargets.Property, AllowMultiple = false, Inherited = true)]
    public class DataTextFieldAttribute : Attribute
    {
        public DataTextFieldAttribute(string name = null)
        {
            Name = name;
        }

        public string Name { get; }
    }
}
