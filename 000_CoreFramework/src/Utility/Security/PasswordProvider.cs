using System;
using System.Security.Cryptography;
using System.Text;

namespace Core.Utility.Security
{
    /// <summary>
    /// Checks a password against its stored form, "iterations.salt.hash": salt and hash in Base64, the hash being
    /// PBKDF2 (HMAC-SHA256) of the password's UTF-8 bytes with that salt and number of iterations.
    /// </summary>
    public static class PasswordProvider
    {
        /// <summary>
        /// True when password is the one stored as hashedPassword; false when it is not, or when hashedPassword is
        /// not in the stored form.
        /// </summary>
        public static bool ValidPassword(string password, string hashedPassword)
        {
            if (password == null || string.IsNullOrEmpty(hashedPassword))
            {
                return false;
            }
            var parts = hashedPassword.Split('.');
            if (parts.Length != 3 || !int.TryParse(parts[0], out var iterations) || iterations <= 0)
            {
                return false;
            }
            byte[] salt;
            byte[] expected;
            try
            {
                salt = Convert.FromBase64String(parts[1]);
                expected = Convert.FromBase64String(parts[2]);
            }
            catch (FormatException)
            {
                return false;
            }
            if (salt.Length < 8 || expected.Length == 0)
            {
                return false;
            }
            byte[] actual;
            using (var pbkdf2 = new Rfc2898DeriveBytes(Encoding.UTF8.GetBytes(password), salt, iterations, HashAlgorithmName.SHA256))
            {
                actual = pbkdf2.GetBytes(expected.Length);
            }
            // Compared in full whatever the first difference, so the time taken tells nothing.
            var difference = 0;
            for (var i = 0; i < expected.Length; i++)
            {
                difference |= expected[i] ^ actual[i];
            }
            return difference == 0;
        }
    }
}
