/*
 * Adds a RequestLogin extension to IUserLogin that splits the user name at '@', loads the account
 * row through DoLogin using either the name's two parts or the bare name plus a company found from
 * the request domain, then checks the lockout count and the password. The row is copied into the
 * user with ParseFrom before UserId, TotalLoginFail and Password are read.
 */
using Core.Extensions;
using Core.Web.WebBase;
using System.Data;

namespace Core.Business.Entities
{
    public static class IUserLoginExtension
    {
        private const int LimitLoginFail = 5;

        public static bool RequestLogin(this IUserLogin user, string password, bool onlyUser, string domain, string domainRoot, int companyFullPermission, bool loginMustACong)
        {
            string[] emails = user.UserName.Split('@');
            // On the root domain, or when loginMustACong is set, a name without '@' is refused
            // before any lookup.
            if (((domainRoot.IsNotNull() && domain == domainRoot) || loginMustACong) && emails.Length < 2) return false;

            DataTable dt;
            bool has;

            if (emails.Length == 2)
            {
                if (emails[0] == "admin") return false;

                // The literal "admin" prefix is refused above, so that account is reached only by
                // typing "superadmin".
                if (emails[0] == "superadmin") emails[0] = "admin";

                dt = user.DoLogin(emails[0], emails[1]);
            }
            else
            {
                string emailDefault = Company.GetSubDomain(domain);
                if (emailDefault.IsNotNull())
                {
                    dt = user.DoLogin(user.UserName, emailDefault);
                }
                else
                {
                    dt = user.DoLogin(user.UserName, string.Empty);
                    // With no subdomain company, a bare name is accepted only if its row belongs
                    // to companyFullPermission.
                    if (dt.Rows.Count > 0 && dt.Rows[0]["CompanyId"].To<int>() != companyFullPermission)
                        return false;
                }
            }
            has = dt.Rows.Count != 0;

            if (has) user.ParseFrom(dt.Rows[0]);

            if (user.UserId > 0)
            {
                if (user.TotalLoginFail >= LimitLoginFail) throw new ErrorMessageException("MS143", LimitLoginFail);

                if (!onlyUser && !Utility.Security.PasswordProvider.ValidPassword(password, user.Password))
                {
                    // Attempts left before lockout, e.g. 2 earlier failures give 5 - 2 = 3.
                    int count = LimitLoginFail - user.TotalLoginFail;
                    throw new User.LoginFailException("MS144", count);
                }
            }

            // With onlyUser set, a found row alone succeeds and the password is not checked.
            return has && (onlyUser || Utility.Security.PasswordProvider.ValidPassword(password, user.Password));
        }
    }    
}
