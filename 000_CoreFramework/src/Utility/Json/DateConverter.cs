namespace Core.Utility.Json
{
    /// <summary>
    /// A date (no time) as dd/MM/yyyy, e.g. "05/03/2024".
    /// </summary>
    public class DateConverter : DateFormatConverter
    {
        protected override string Format => "dd/MM/yyyy";
    }
}
