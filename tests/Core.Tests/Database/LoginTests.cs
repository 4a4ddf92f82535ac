/*
 * Checks the login path of the web application against database rows. Each test writes companies
 * and users through the entities and raw SQL, then logs in through the nested LoginUser, whose
 * DoLogin query and ParseFrom mapping feed RequestLogin. Login wraps that call: a refused login
 * becomes -1 and an accepted one the user id ParseFrom read. The other tests read a company's
 * rights from the packages it holds and page a search of weak passwords. Each test uses its own
 * company ids, so its rows don't meet another test's rows.
 */
using System;
using System.Data;
using System.Linq;
using System.Security.Cryptography;
using System.Text;
using Core.Business;
using Core.Business.Entities;
using Core.Business.Entities.Admin;
using Core.Web.WebBase;
using Xunit;

namespace Core.Tests.Database
{
    /// <summary>Logins, a company's rights and weak passwords, as read from the database.</summary>
    [Collection("Database")]
    public class LoginTests
    {
        /// <summary>
        /// Passed to RequestLogin as the full-permission company and also used as a company id for
        /// users. The first test shows that on a host naming no company, only users of this company
        /// are admitted.
        /// </summary>
        private const int FullPermission = 100;

        /// <summary>
        /// The root domain a host is compared with. A login made on it has to name its company
        /// after an @ in the user name.
        /// </summary>
        private const string DomainRoot = "erp.example.com";

        /// <summary>
        /// The web application's user as it logs in: its row read by user name within the company of a sub domain (any
        /// company when none is given).
        /// </summary>
        private sealed class LoginUser : IUserLogin
        {
            public int UserId { get; set; }

            public string UserName { get; set; }

            public string Password { get; set; }

            public int TotalLoginFail { get; set; }

            public DataTable DoLogin(string userName, string subDomain)
            {
                return SqlServerReplacement.Rows("SELECT u.* FROM Users u LEFT JOIN Companies c ON c.CompanyId = u.CompanyId"
                    + " WHERE u.UserName = @p0 AND (@p1 = N'' OR c.SubDomain = @p1)", userName, subDomain);
            }

            /// <summary>
            /// UserId is only set here, so Login's result is the id of the row the login accepted.
            /// UserName keeps the value it was given.
            /// </summary>
            public void ParseFrom(DataRow row)
            {
                UserId = Convert.ToInt32(row["UserId"]);
                Password = Convert.ToString(row["Password"]);
                TotalLoginFail = Convert.ToInt32(row["TotalLoginFail"]);
            }
        }

        /// <summary>
        /// PBKDF2 with SHA-256 and 1000 iterations, stored as the iteration count, the salt and the
        /// hash in Base64, joined by dots. The salt is made from the password itself, so one
        /// password always gives the same string.
        /// </summary>
        private static string Hash(string password)
        {
            var salt = Encoding.UTF8.GetBytes("salt-of-" + password);
            using (var pbkdf2 = new Rfc2898DeriveBytes(Encoding.UTF8.GetBytes(password), salt, 1000, HashAlgorithmName.SHA256))
            {
                return "1000." + Convert.ToBase64String(salt) + "." + Convert.ToBase64String(pbkdf2.GetBytes(32));
            }
        }

        /// <summary>
        /// Inserts the user with the hashed password, then sets TotalLoginFail with SQL so a user
        /// can start at a given failure count for the lock test.
        /// </summary>
        private static int NewUser(int company, string name, string password, int failures = 0)
        {
            var user = new User { CompanyId = company, UserName = name, FullName = name, Password = Hash(password) };
            user.Insert();
            SqlServerReplacement.Rows("UPDATE Users SET TotalLoginFail = @p0 WHERE UserId = @p1", failures, user.UserId);
            return user.UserId;
        }

        /// <summary>
        /// The sub domain doubles as the company's name, and its Domain is the sub domain under
        /// example.com.
        /// </summary>
        private static void NewCompany(int id, string subDomain)
        {
            SqlServerReplacement.Rows("INSERT INTO Companies (CompanyId, Name, Domain, SubDomain) VALUES (@p0, @p1, @p2, @p1)",
                id, subDomain, subDomain + ".example.com");
        }

        /// <summary>The user id a login gives, or -1 when it is refused.</summary>
        private static int Login(string userName, string password, string host = DomainRoot, bool onlyUser = false, bool mustACong = false)
        {
            var user = new LoginUser { UserName = userName };
            // With onlyUser set the user is accepted without its password being checked, as the
            // last assert of the first test shows.
            return user.RequestLogin(password, onlyUser, host, DomainRoot, FullPermission, mustACong) ? user.UserId : -1;
        }

        private static string Text(ErrorMessageException error)
        {
            // Fills the message template of the error's code with its arguments, so asserts
            // compare the text a user would see.
            return string.Format(Const.Data[error.Code].Value, error.Args);
        }

        [Fact]
        public void A_login_is_found_by_user_and_company_and_passes_with_its_password()
        {
            NewCompany(110, "acong110");
            NewCompany(111, "acong111");
            var lan = NewUser(110, "eng_lan", "Lan@2024");
            var admin = NewUser(110, "admin", "Admin@110");
            var root = NewUser(FullPermission, "eng_root", "Root@100");
            NewUser(111, "eng_lan", "Other@111");
            NewUser(111, "eng_other", "Other@111");

            // The sub domain after @ picks the company, so the user of the same name in company
            // 111 isn't taken.
            Assert.Equal(lan, Login("eng_lan@acong110", "Lan@2024"));
            Assert.Equal(lan, Login("eng_lan", "Lan@2024", host: "acong110.example.com")); // the company of the host
            Assert.Equal(-1, Login("eng_lan", "Lan@2024")); // on the root domain the company must be named
            Assert.Equal(-1, Login("eng_lan", "Lan@2024", host: "acong110.example.com", mustACong: true));
            // The superadmin name before @ logs in as the company's admin user, while the admin
            // name typed directly is refused.
            Assert.Equal(admin, Login("superadmin@acong110", "Admin@110"));
            Assert.Equal(-1, Login("admin@acong110", "Admin@110"));
            Assert.Equal(root, Login("eng_root", "Root@100", host: "other.example.com")); // a host of no company: only the full-permission company
            // A user of a company other than the full-permission one is refused on such a host.
            Assert.Equal(-1, Login("eng_other", "Other@111", host: "other.example.com"));
            Assert.Equal(-1, Login("eng_nobody@acong110", "Lan@2024"));
            Assert.Equal(lan, Login("eng_lan@acong110", "wrong", onlyUser: true));
        }

        [Fact]
        public void A_wrong_password_tells_the_tries_left_and_five_failures_lock_the_login()
        {
            NewCompany(112, "acong112");
            NewUser(112, "eng_hoa", "Hoa@2024");
            NewUser(112, "eng_minh", "Minh@2024", failures: 4);
            NewUser(112, "eng_quan", "Quan@2024", failures: 5);

            // The count shown is five minus the failures stored before this try: 5 - 0 gives 5 for
            // the fresh user, and 5 - 4 gives 1 for the user started at four.
            var first = Assert.Throws<User.LoginFailException>(() => Login("eng_hoa@acong112", "hoa@2024"));
            Assert.Equal("Tài khoản không hợp lệ. Bạn còn 5 lần đăng nhập", Text(first));
            var last = Assert.Throws<User.LoginFailException>(() => Login("eng_minh@acong112", "Minh@2023"));
            Assert.Equal("Tài khoản không hợp lệ. Bạn còn 1 lần đăng nhập", Text(last));
            // At 5 stored failures even the right password is refused. Assert.Throws matches the
            // exact type, so the lock is a plain ErrorMessageException and not a
            // LoginFailException.
            var locked = Assert.Throws<ErrorMessageException>(() => Login("eng_quan@acong112", "Quan@2024"));
            Assert.Equal("Tài khoản này đã bị khóa vì đã đăng nhập không đúng mật khẩu quá 5 lần", Text(locked));
        }

        [Fact]
        public void A_company_has_the_rights_of_the_modules_of_its_packages()
        {
            // Inserts a package and one module row per permission id, and returns the package id.
            int Package(string name, params int[] permissionIds)
            {
                var package = new PackageService { Name = name };
                package.Insert();
                foreach (var id in permissionIds)
                {
                    new PackageServiceModule { PackageServiceId = package.PackageServiceId, PermissionId = id }.Insert();
                }

                return package.PackageServiceId;
            }

            var basic = Package("Engine basic", Per.P_1, Per.P_2, 424242); // 424242 is no right of the catalogue
            var labels = Package("Engine labels", Per.P_1392, Per.P_1);
            Package("Engine unsold", Per.P_3);
            // Only these two packages are linked to company 113, so the right of the unsold
            // package must not appear.
            foreach (var package in new[] { basic, labels })
            {
                SqlServerReplacement.Rows("INSERT INTO [Companies.PackageServices] (CompanyId, PackageServiceId) VALUES (113, @p0)", package);
            }

            // Rights come one row per module, in package order. Right 1 sits in both packages and
            // so comes twice, while 424242 has no catalogue row and drops out.
            Assert.Equal(new[] { "1 Xem", "2 Thêm", "1392 Cập nhật Label", "1 Xem" },
                Per.GetPermissionOfCompany(113).Select(p => $"{p.PermissionId} {p.Name}"));
            Assert.Empty(Per.GetPermissionOfCompany(114));
        }

        [Fact]
        public void Weak_passwords_are_searched_sorted_and_paged()
        {
            foreach (var password in new[] { "engpw_123456", "engpw_password", "engpw_qwerty", "other_abc" })
            {
                new WeakPassword { Password = password }.Insert();
            }

            // Name filters on the engpw_ prefix and keeps three of the four. Sorted descending
            // they are qwerty, password and 123456, and Start 1 with Length 1 takes the second.
            var source = new WeakPassword.DataSource { Name = "engpw_", Start = 1, Length = 1, FieldOrder = "Password", Dir = "desc" };
            // Row numbers the row within the whole sorted result, so the page's only row is 2.
            // Total counts every match, not only the page.
            Assert.Equal(new[] { "2 engpw_password" }, source.PrepairAndGet().Select(w => $"{w.Row} {w.Name}"));
            Assert.Equal(3, source.Total);
        }
    }
}
