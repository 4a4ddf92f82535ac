using System;

namespace Core.DataBase.ADOProvider.Attributes
{
    /// <summary>
    /// A table whose references to the model's rows do not stop a delete.
    /// </summary>
    [AttributeUsage(AttributeTargets.Class, AllowMultiple = true)]
    public class TableExcludeValidateDeleteAttribute : Attribute
    {
        public string TableName { get; set; }
    }
}
