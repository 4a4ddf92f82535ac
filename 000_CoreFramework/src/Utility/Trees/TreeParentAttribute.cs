using System;

namespace Core.Utility.Trees
{
    /// <summary>
    /// Marks the property that gives an item's parent in its tree; Name is how the parent is called.
    /// </summary>
    [AttributeUsage(AttributeTargets.Property)]
    public class TreeParentAttribute : Attribute
    {
        public string Name { get; set; }
    }
}
