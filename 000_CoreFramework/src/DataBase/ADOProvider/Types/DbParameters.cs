using System.Collections.Generic;
using System.Data;

namespace Core.DataBase.ADOProvider.Types
{
    /// <summary>
    /// The parameters of a command after it ran, together with the "SqlOutput" parameter that holds the SQL text.
    /// </summary>
    public class DbParameters : List<IDbDataParameter>
    {
        /// <summary>
        /// The parameter called name (with or without its '@'), or defaultValue when there is none.
        /// </summary>
        public object this[string name, object defaultValue]
        {
            get
            {
                var parameter = Find(p => p.ParameterName.TrimStart('@') == name.TrimStart('@'));
                return parameter ?? defaultValue;
            }
        }
    }
}
