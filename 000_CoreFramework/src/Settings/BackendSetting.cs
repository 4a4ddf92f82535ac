using System.Configuration;
using System.Globalization;

namespace Core.Settings
{
    /// <summary>
    /// Server-wide settings read from the application's configuration (appSettings).
    /// </summary>
    public static class BackendSetting
    {
        /// <summary>
        /// Id of the system administrator account, which passes every permission check
        /// (appSettings key "UserIdAdmin").
        /// </summary>
        public static int UserIdAdmin => ReadInt("UserIdAdmin");

        /// <summary>
        /// Id of the company that holds every permission and whose labels are the base set
        /// (appSettings key "CompanyFullPermission").
        /// </summary>
        public static int CompanyFullPermission => ReadInt("CompanyFullPermission");

        /// <summary>
        /// An integer setting. A missing or non-numeric value is a configuration error: these ids
        /// decide who passes permission checks, so no id is assumed in their place.
        /// </summary>
        private static int ReadInt(string key)
        {
            var text = ConfigurationManager.AppSettings[key];
            if (!int.TryParse(text, NumberStyles.Integer, CultureInfo.InvariantCulture, out var value))
            {
                throw new ConfigurationErrorsException($"appSettings \"{key}\" must be an integer, but is \"{text}\".");
            }

            return value;
        }
    }
}
