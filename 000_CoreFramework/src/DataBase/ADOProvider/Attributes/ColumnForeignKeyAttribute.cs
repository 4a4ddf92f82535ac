using System;

namespace Core.DataBase.ADOProvider.Attributes
{
    /// <summary>
    /// A column name, other than the key's own, under which other tables refer to the model's rows.
    /// </summary>
    [AttributeUsage(AttributeTargets.Class, AllowMultiple = true)]
    public class ColumnForeignKeyAttribute : Attribute
    {
        public string ColumnName { get; set; }
    }
}
