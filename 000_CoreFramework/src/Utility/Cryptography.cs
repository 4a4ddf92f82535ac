using System;
using System.IO;
using System.Security.Cryptography;
using System.Text;

namespace Core.Utility
{
    public static class Cryptography
    {
        /// <summary>
        /// data encrypted by TripleDES (CBC, PKCS7) under a key drawn from password (its MD5), with a random IV
        /// written in front; the result is Base64 text. DecryptDataByTripleDES with the same password gives data back.
        /// </summary>
        public static string EncryptDataByTripleDES(string data, string password)
        {
            using (var des = CreateTripleDES(password))
            {
                des.GenerateIV();
                using (var output = new MemoryStream())
                {
                    output.Write(des.IV, 0, des.IV.Length);
                    using (var encryptor = des.CreateEncryptor())
                    using (var crypto = new CryptoStream(output, encryptor, CryptoStreamMode.Write))
                    {
                        var bytes = Encoding.UTF8.GetBytes(data);
                        crypto.Write(bytes, 0, bytes.Length);
                        crypto.FlushFinalBlock();
                        return Convert.ToBase64String(output.ToArray());
                    }
                }
            }
        }

        /// <summary>
        /// The text EncryptDataByTripleDES made data from under the same password; null when data is not such a text
        /// (not Base64, too short, or it does not decrypt under this password).
        /// </summary>
        public static string DecryptDataByTripleDES(string data, string password)
        {
            if (string.IsNullOrEmpty(data))
            {
                return null;
            }
            try
            {
                var bytes = Convert.FromBase64String(data);
                using (var des = CreateTripleDES(password))
                {
                    var ivLength = des.BlockSize / 8;
                    if (bytes.Length < ivLength * 2 || bytes.Length % ivLength != 0)
                    {
                        return null;
                    }
                    var iv = new byte[ivLength];
                    Array.Copy(bytes, iv, ivLength);
                    des.IV = iv;
                    using (var decryptor = des.CreateDecryptor())
                    {
                        var plain = decryptor.TransformFinalBlock(bytes, ivLength, bytes.Length - ivLength);
                        return new UTF8Encoding(false, true).GetString(plain);
                    }
                }
            }
            catch (FormatException)
            {
                return null;
            }
            catch (CryptographicException)
            {
                return null;
            }
            catch (ArgumentException)
            {
                return null;
            }
        }

        private static TripleDES CreateTripleDES(string password)
        {
            var des = TripleDES.Create();
            using (var md5 = MD5.Create())
            {
                des.Key = md5.ComputeHash(Encoding.UTF8.GetBytes(password ?? string.Empty));
            }
            des.Mode = CipherMode.CBC;
            des.Padding = PaddingMode.PKCS7;
            return des;
        }
    }
}
