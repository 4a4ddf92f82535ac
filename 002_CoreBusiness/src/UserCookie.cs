/*
 * Turns a user id string into an encrypted cookie token tied to the requesting client, and turns
 * such a token back into the ids. Encryt serializes the ids together with the client IP, browser
 * name, browser version and the current time. It encrypts that text, then wraps the result in
 * TripleDES. Decrypt undoes both layers and returns the ids only if the current request matches
 * the stored client details and the token is at most 12 hours old.
 */
using Core.Attributes;
using Core.Extensions;
using Core.Utility;
using Core.Web.Extensions;
using System;
using System.Web;

namespace Core.Business
{
    public class UserCookie
    {
        /// <summary>
        /// The same key is passed to both TripleDES calls, so changing it makes every token issued
        /// earlier unreadable.
        /// </summary>
        private static readonly string Password = "COOKIE_PASSWORD_PLACEHOLDER";
        [PropertyIndex(Index = 0)]
        public string UserIds { get; set; }
        [PropertyIndex(Index = 1)]
        public string Ip { get; set; }
        [PropertyIndex(Index = 2)]
        public string Browser { get; set; }
        [PropertyIndex(Index = 3)]
        public string Version { get; set; }
        [PropertyIndex(Index = 4)]
        public DateTime CreatedDate { get; set; }

        public static string Encryt(string userIds)
        {
            var userCookie = new UserCookie
            {
                UserIds = userIds,
                Ip = HttpContext.Current.Request.GetVisitorIPAddress(),
                Browser = HttpContext.Current.Request.Browser.Browser,
                Version = HttpContext.Current.Request.Browser.Version,
                CreatedDate = DateTime.Now,
            }.SerializeToString().Encrypt();

            return Cryptography.EncryptDataByTripleDES(userCookie, Password);
        }

        public static string Decrypt(string token, bool checkRequest = true)
        {
            try
            {
                var json = Cryptography.DecryptDataByTripleDES(token, Password).Decrypt();

                var userCookie = json.Deserialize<UserCookie>();

                // When checkRequest is false, the client and age checks are skipped.
                if (!checkRequest)
                    return userCookie.UserIds;

                // For example, a token made at 08:00 still passes at 20:00, which is exactly 12
                // hours. At 20:01 the same token gives an empty string.
                return userCookie.Ip == HttpContext.Current.Request.GetVisitorIPAddress() &&
                       userCookie.Browser == HttpContext.Current.Request.Browser.Browser &&
                       userCookie.Version == HttpContext.Current.Request.Browser.Version &&
                       (DateTime.Now - userCookie.CreatedDate).TotalHours <= 12 ? //12h không Request này nữa thì lúc request lại coi như ko có
                       userCookie.UserIds :
                       string.Empty
                       ;
            }
            catch
            {
                // Any failure here, such as a token that cannot be decrypted or deserialized, or
                // no current HttpContext, returns an empty string instead of throwing.
                return string.Empty;
            }
        }
    }
}
