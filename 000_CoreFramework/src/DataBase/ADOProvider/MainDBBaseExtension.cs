using System.Configuration;

namespace Core.DataBase.ADOProvider
{
    public static class MainDBBaseExtension
    {
        /// <summary>
        /// The entry of &lt;connectionStrings&gt; read when no name is given.
        /// </summary>
        public const string DefaultName = "MainDb";

        /// <summary>
        /// Reads the connection string called name (DefaultName when name is empty) from the program's
        /// configuration; a missing entry is a configuration error.
        /// </summary>
        public static string GetDatabase(string name)
        {
            var key = string.IsNullOrEmpty(name) ? DefaultName : name;
            var setting = ConfigurationManager.ConnectionStrings[key];
            if (setting == null)
            {
                throw new ConfigurationErrorsException($"The connection string '{key}' is missing from the configuration.");
            }

            return setting.ConnectionString;
        }
    }
}
