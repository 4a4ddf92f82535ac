/*
 * Packs a user id and a company id into a URL-safe encrypted string and reads them back. Encrypt
 * serializes, applies the Encrypt extension, runs TripleDES with a fixed key and then URL-encodes.
 * Decrypt undoes these steps in reverse order.
 */
namespace Core.Api.Drivers.App
{
    using System.Web;
    using Core.Attributes;
    using Core.Extensions;
    using Core.Utility;

    public class Token
    {
        /// <summary>
        /// Key shared by Encrypt and Decrypt; both must use the same string or decryption fails.
        /// </summary>
        private static readonly string PasswordEncrypt = "TOKEN_ENCRYPTION_KEY_PLACEHOLDER";

        [PropertyIndex(Index = 0)]
        public int UserId { get; set; }
        [PropertyIndex(Index = 1)]
        public int CompanyId { get; set; }

        public string Encrypt()
        {
            return HttpUtility.UrlEncode(Cryptography.EncryptDataByTripleDES(this.SerializeToString().Encrypt(), PasswordEncrypt));
        }

        public static Token Decrypt(string encrypt)
        {
            try
            {
                var json = Cryptography.DecryptDataByTripleDES(HttpUtility.UrlDecode(encrypt), PasswordEncrypt);
                // If the URL-decoded text decrypts to null, the raw input is tried, which covers a
                // token that arrived already decoded.
                if (json.IsNull())
                {
                    json = Cryptography.DecryptDataByTripleDES(encrypt, PasswordEncrypt); //Decode lần hai
                }

                return json.Decrypt().Deserialize<Token>();
            }
            catch
            {
                return new Token();
            }
        }
    }
}
