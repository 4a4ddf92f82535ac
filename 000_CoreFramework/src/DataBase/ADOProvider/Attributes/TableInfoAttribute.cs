using System;

namespace Core.DataBase.ADOProvider.Attributes
{
    /// <summary>
    /// Maps a model class to its table. Each part of a partial class may repeat it.
    /// </summary>
    [AttributeUsage(AttributeTargets.Class, AllowMultiple = true)]
    public class TableInfoAttribute : Attribute
    {
        public TableInfoAttribute()
        {
        }

        public TableInfoAttribute(string tableName)
        {
            TableName = tableName;
        }

        public string TableName { get; set; }

        /// <summary>
        /// The name shown to people for the table.
        /// </summary>
        public string Name { get; set; }

        /// <summary>
        /// Rows must be checked for references before they are deleted.
        /// </summary>
        public bool NeedValidateDelete { get; set; }

        public int TableId { get; set; }
    }
}
