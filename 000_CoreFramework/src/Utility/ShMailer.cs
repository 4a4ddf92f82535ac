using System.Net.Mail;

namespace Core.Utility
{
    /// <summary>
    /// The settings of one e-mail sending: the SMTP server (Smtp), the message (Mail), the account it is sent from
    /// (EmailFrom and PasswordEmailFrom) and the name shown as its sender (SendBy). By default the server is reached
    /// on port 587 over SSL.
    /// </summary>
    public class ShMailer
    {
        public SmtpClient Smtp { get; } = new SmtpClient { Port = 587, EnableSsl = true };

        public MailMessage Mail { get; } = new MailMessage();

        public string SendBy { get; set; }

        public string EmailFrom { get; set; }

        public string PasswordEmailFrom { get; set; }
    }
}
