/*
 * Builds and reads an auto-login token holding a user id, creation time and device. The object is
 * serialized in PropertyIndex order, passed through Encrypt, Triple-DES encrypted with a fixed key
 * and URL-encoded. Decrypt reverses these steps and returns an empty instance with UserId 0 on any
 * failure, so callers check the result instead of catching.
 */
using Core.Attributes;
using Core.Extensions;
using Core.Utility;
using Core.Web.WebBase;
using System;
using System.Web;

namespace Core.Business.Entities
{

    public class LoginByUrlAuto
    {
        private static readonly string PasswordEncrypt = "<auto-login-encryption-key>";

        [PropertyIndex(Index = 0)]
        public int UserId { get; set; }

        [PropertyIndex(Index = 1)]
        public DateTime Date { get; set; }

        [PropertyIndex(Index = 2)]
        public DeviceType Device { get; set; }

        public string Encryt()
        {
            var str = Cryptography.EncryptDataByTripleDES(this.SerializeToString().Encrypt(), PasswordEncrypt);
            return HttpUtility.UrlEncode(str);
        }

        public static LoginByUrlAuto Decrypt(string encrypt)
        {
            try
            {
                var str = Cryptography.DecryptDataByTripleDES(HttpUtility.UrlDecode(encrypt), PasswordEncrypt);
                // Falls back to the undecoded input when the URL-decoded form yields nothing.
                if (str.IsNull()) str = Cryptography.DecryptDataByTripleDES(encrypt, PasswordEncrypt);

                return str.Decrypt().Deserialize<LoginByUrlAuto>();
            }
            catch
            {
                return new LoginByUrlAuto { };
            }
        }

        public static string GetToken(int userId, DeviceType device)
        {
            return new LoginByUrlAuto
            {
                UserId = userId,
                Date = DateTime.Now,
                Device = device
            }.Encryt();
        }
    }
}
