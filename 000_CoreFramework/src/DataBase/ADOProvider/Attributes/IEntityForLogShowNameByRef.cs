using System;

namespace Core.DataBase.ADOProvider.Attributes
{
    /// <summary>
    /// A model shown in change logs by the name of another model: the row of TypeNameKey whose key is NameKey.
    /// </summary>
    public interface IEntityForLogShowNameByRef
    {
        int NameKey { get; }

        Type TypeNameKey { get; }
    }
}
