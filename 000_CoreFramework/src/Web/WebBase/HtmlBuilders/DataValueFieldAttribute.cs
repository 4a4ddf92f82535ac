using System;

namespace Core.Web.WebBase.HtmlBuilders
{
    /// <summary>
    /// Marks a property whose value makes up the value of an entity's option in a list (select
    /// box). Index orders the parts when several properties make up the value; 0 is the first (and
    /// usually only) part, the key.
    /// </summary>
    [AttributeUsage(AttributeTargets.Property, AllowMultiple = false, Inherited = true)]
    public class DataValueFieldAttribute : Attribute
    {
        public DataValueFieldAttribute(int index = 0)
        {
            Index = index;
        }

        public int Index { get; }
    }
}
