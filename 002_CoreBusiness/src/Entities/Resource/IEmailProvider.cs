namespace Core.Business.Entities.Resource
{
    /// <summary>
    /// A provider that sends a company's e-mails (see EmailProvider and its attributes).
    /// </summary>
    public interface IEmailProvider
    {
    }
}
