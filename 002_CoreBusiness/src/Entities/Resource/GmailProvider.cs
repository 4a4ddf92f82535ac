using Core.Utility;

namespace Core.Business.Entities.Resource
{
    /// <summary>
    /// Sends through Gmail's SMTP with the mailer GmailProviderAttribute builds from the company
    /// config.
    /// </summary>
    public class GmailProvider : IEmailProvider
    {
        public ShMailer ShMailer { get; set; }
    }
}
