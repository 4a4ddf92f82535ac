namespace Core.Utility.Json
{
    /// <summary>
    /// A nullable date with its time as dd/MM/yyyy HH:mm, e.g. "05/03/2024 14:30"; null stays null.
    /// </summary>
    public class DateTimeNullConverter : DateFormatConverter
    {
        protected override string Format => "dd/MM/yyyy HH:mm";
    }
}
