/*
 * Holds a user name and password that round-trip as an encrypted string. Fields serialize in
 * PropertyIndex order, go through Encrypt, then Triple-DES with a fixed key. Unlike the auto-login
 * token, the result is not URL-encoded. Decrypt returns an empty instance on any failure.
 */
using Core.Attributes;
using Core.Extensions;
using Core.Utility;

namespace Core.Business.Entities
{
    public class UserLoginInfo
    {
        private static readonly string PasswordEncrypt = "<user-login-encryption-key>";

        [PropertyIndex(Index = 0)]
        public string UserName { get; set; }
        [PropertyIndex(Index = 1)]
        public string Password { get; set; }

        public string Encryt()
        {
            return Cryptography.EncryptDataByTripleDES(this.SerializeToString().Encrypt(), PasswordEncrypt);
        }

        public static UserLoginInfo Decrypt(string encrypt)
        {
            try
            {
                return Cryptography.DecryptDataByTripleDES(encrypt, PasswordEncrypt).Decrypt().Deserialize<UserLoginInfo>();
            }
            catch
            {
                return new UserLoginInfo { };
            }
        }
    }
}
