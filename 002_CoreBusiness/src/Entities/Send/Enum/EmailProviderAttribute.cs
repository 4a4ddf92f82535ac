/*
 * Lets each EmailProvider enum member carry an attribute that builds its IEmailProvider from a
 * company's config item. The extension method finds the attribute on a member and asks it to build
 * a provider, returning null for Unknown. GmailProviderAttribute builds a GmailProvider around a
 * ShMailer whose host, sender, port, CC and sender login come from the config.
 */
using Core.Attributes;
using Core.Business.Entities.Resource;
using Core.Extensions;
using Core.Reflectors;
using Core.Utility;

namespace Core.Business.Entities.Send.Enum
{
    public abstract class EmailProviderAttribute : FieldInfoAttribute
    {
        /// <summary>
        /// Method for create provider.
        /// </summary>
        public abstract IEmailProvider GetEmailProvider(Company.Config.Item config);
    }
    /// <summary>
    /// Gmail provider attribute and using for create object <see cref="GmailProvider"/>
    /// </summary>
    public class GmailProviderAttribute : EmailProviderAttribute
    {
        /// <summary>
        /// Builds a new provider and ShMailer on every call.
        /// </summary>
        public override IEmailProvider GetEmailProvider(Company.Config.Item config)
        {
            return new GmailProvider()
            {
                ShMailer = GetShMailer(config)
            };
        }

        /// <summary>
        /// Host falls back to smtp.gmail.com when EmailHost is empty; every other setting keeps the
        /// ShMailer default unless its config value is not null.
        /// </summary>
        public static ShMailer GetShMailer(Company.Config.Item config)
        {
            var result = new ShMailer();
            result.Smtp.Host = config.EmailHost.WhenEmpty("smtp.gmail.com");
            if (config.EmailSendBy.IsNotNull())
            {
                result.SendBy = config.EmailSendBy;
            }
            if (config.EmailPort.IsNotNull())
            {
                // EmailPort is read through Value only after the null check above.
                result.Smtp.Port = config.EmailPort.Value;
            }

            if (config.EmailCC.IsNotNull())
            {
                // Adds to the mail's CC list rather than replacing it.
                result.Mail.CC.Add(config.EmailCC);
            }

            if (config.EmailFromId.IsNotNull())
            {
                result.EmailFrom = config.EmailFromId;
            }

            if (config.EmailFromPassword.IsNotNull())
            {
                result.PasswordEmailFrom = config.EmailFromPassword;
            }

            return result;
        }
    }

    /// <summary>
    /// Email provider extension method for get object provider by <see cref="EmailProvider.Gmail"/>.
    /// </summary>
    public static class EmailProviderExtension
    {
        /// <summary>
        /// Get gmail provider based on name email provider.
        /// </summary>
        /// <returns>The <see cref="IEmailProvider"/>.</returns>
        public static IEmailProvider GetEmailProvider(this EmailProvider email, Company.Config.Item config)
        {
            if (email == EmailProvider.Unknown)
            {
                return null;
            }

            // Gets the attribute on the member through the shared EnumHelper instance and lets
            // that attribute build the provider.
            return Singleton<EnumHelper<EmailProvider, EmailProviderAttribute>>.Inst.GetAttribute(email).GetEmailProvider(config);
        }
    }
}
