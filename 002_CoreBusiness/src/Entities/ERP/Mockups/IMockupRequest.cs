namespace Core.Business.Entities.ERP.Mockups
{
    /// <summary>
    /// Marks a mockup request row (any section) as a whole: MockupRequestBase carries it next to
    /// the input, output and quantity views of the same row.
    /// </summary>
    public interface IMockupRequest
    {
    }
}
