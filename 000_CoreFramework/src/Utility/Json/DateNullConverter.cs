namespace Core.Utility.Json
{
    /// <summary>
    /// A nullable date (no time) as dd/MM/yyyy; null stays null.
    /// </summary>
    public class DateNullConverter : DateConverter
    {
    }
}
