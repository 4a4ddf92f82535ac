using System.Data;

namespace Core.Business.Entities
{
    /// <summary>
    /// A user who logs in through IUserLoginExtension.RequestLogin.
    /// </summary>
    public interface IUserLogin
    {
        int UserId { get; set; }

        string UserName { get; set; }

        /// <summary>
        /// The stored (hashed) password, checked with PasswordProvider.ValidPassword.
        /// </summary>
        string Password { get; set; }

        /// <summary>
        /// Failed logins in a row; at the limit the login is refused.
        /// </summary>
        int TotalLoginFail { get; set; }

        /// <summary>
        /// Reads the user row for a user name within the company of the given sub domain (empty
        /// for none).
        /// </summary>
        DataTable DoLogin(string userName, string subDomain);

        /// <summary>
        /// Fills this user from the row DoLogin returned.
        /// </summary>
        void ParseFrom(DataRow row);
    }
}
