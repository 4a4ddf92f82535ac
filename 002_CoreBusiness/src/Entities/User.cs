using Core.DataBase.ADOProvider;
using Core.DataBase.ADOProvider.Attributes;
using Core.Web.WebBase;
using Newtonsoft.Json;
using static Core.Business.MainDb;

namespace Core.Business.Entities
{
    /// <summary>
    /// Tài khoản người dùng. Other entities join it on UserId to show UserName or FullName, and
    /// point their *ByUserId fields at it through TypeRef.
    /// </summary>
    [TableInfo(TableName = MainDbTable.Users, Name = "User")]
    public class User : Entity<User>, IModel<int>
    {
        [FieldIdentity]
        public int UserId { get; set; }

        [Field]
        public int CompanyId { get; set; }

        [Field(Name = "User Name")]
        public string UserName { get; set; }

        [Field(Name = "Full Name")]
        public string FullName { get; set; }

        /// <summary>
        /// Virtual so that UserChangePassword can put its own validators on the new password.
        /// </summary>
        [Field(Name = "Password")]
        [JsonIgnore]
        public virtual string Password { get; set; }

        [JsonIgnore]
        public int Key
        {
            get => UserId;
            set => UserId = value;
        }

        /// <summary>
        /// The user as the server keeps it for permission checks (CompanySetting.UserInfo.Data).
        /// </summary>
        public class ForServer
        {
            public int UserId { get; set; }

            /// <summary>
            /// An admin passes every permission check.
            /// </summary>
            public bool IsAdmin { get; set; }
        }

        /// <summary>
        /// Thrown when the password is wrong; carries the message code and the number of tries
        /// left before the account is locked.
        /// </summary>
        public class LoginFailException : ErrorMessageException
        {
            public LoginFailException(string messageCode, int remainingTries) : base(messageCode, remainingTries)
            {
            }
        }

        /// <summary>
        /// Runs the Module* queries of a data source against the main database.
        /// </summary>
        public class Db : Entity<User.Db>
        {
        }
    }
}
