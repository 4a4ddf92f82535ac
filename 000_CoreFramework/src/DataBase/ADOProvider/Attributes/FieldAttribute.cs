using System;

namespace Core.DataBase.ADOProvider.Attributes
{
    /// <summary>
    /// Maps a property to the column of the same name.
    /// </summary>
    [AttributeUsage(AttributeTargets.Property)]
    public class FieldAttribute : Attribute
    {
        public FieldAttribute()
        {
        }

        /// <param name="name">The name shown to people for the column.</param>
        public FieldAttribute(string name)
        {
            Name = name;
        }

        /// <summary>
        /// The name shown to people for the column.
        /// </summary>
        public string Name { get; set; }

        public string Description { get; set; }

        /// <summary>
        /// The model or enum the column's value refers to.
        /// </summary>
        public Type TypeRef { get; set; }

        public bool IsKey { get; set; }

        public bool IsIdentity { get; set; }

        /// <summary>
        /// The part of the edit form the column is shown in.
        /// </summary>
        public Position Position { get; set; }

        /// <summary>
        /// A change of the column is written to the change log.
        /// </summary>
        public bool LogWhenChange { get; set; } = true;

        /// <summary>
        /// The column, which is the property's name; set when the model's mapping is read.
        /// </summary>
        public string FieldName { get; internal set; }

        public System.Reflection.PropertyInfo Property { get; internal set; }
    }
}
