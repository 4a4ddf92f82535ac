using System;
using System.Globalization;
using System.IO;
using System.Linq;
using Core.Utility;
using Newtonsoft.Json;
using Newtonsoft.Json.Linq;

namespace Core.Extensions
{
    public static class StringExtension
    {
        /// <summary>
        /// The key of the framework's own string encryption (Encrypt / Decrypt), which takes no key from the caller.
        /// </summary>
        private const string EncryptKey = "Core.Extensions.StringExtension";

        /// <summary>
        /// True when s is null or empty.
        /// </summary>
        public static bool IsNull(this string s)
        {
            return string.IsNullOrEmpty(s);
        }

        /// <summary>
        /// True when s has at least one character.
        /// </summary>
        public static bool IsNotNull(this string s)
        {
            return !string.IsNullOrEmpty(s);
        }

        /// <summary>
        /// string.Format with s as the format.
        /// </summary>
        public static string Frmat(this string s, params object[] args)
        {
            return string.Format(s, args);
        }

        /// <summary>
        /// string.Format with s as the format, called on the format itself.
        /// </summary>
        public static string Format(this string s, params object[] args)
        {
            return string.Format(s, args);
        }

        /// <summary>
        /// s, or whenEmpty when s is null or empty.
        /// </summary>
        public static string WhenEmpty(this string s, string whenEmpty)
        {
            return string.IsNullOrEmpty(s) ? whenEmpty : s;
        }

        /// <summary>
        /// s without its digits, e.g. "Jersey 180" gives "Jersey ".
        /// </summary>
        public static string RemoveDigit(this string s)
        {
            return s == null ? null : new string(s.Where(c => !char.IsDigit(c)).ToArray());
        }

        /// <summary>
        /// The comma-separated parts of s converted to T, blank parts skipped; null or empty s gives no item.
        /// </summary>
        public static T[] SplitTo<T>(this string s)
        {
            if (string.IsNullOrEmpty(s))
            {
                return new T[0];
            }
            return s.Split(',')
                .Select(part => part.Trim())
                .Where(part => part.Length > 0)
                .Select(part => part.To<T>())
                .ToArray();
        }

        /// <summary>
        /// s encrypted with the framework's own key; Decrypt gives it back.
        /// </summary>
        public static string Encrypt(this string s)
        {
            return Cryptography.EncryptDataByTripleDES(s ?? string.Empty, EncryptKey);
        }

        /// <summary>
        /// The text Encrypt gave s from; null or empty s gives an empty text. Throws FormatException when s was not
        /// made by Encrypt.
        /// </summary>
        public static string Decrypt(this string s)
        {
            if (string.IsNullOrEmpty(s))
            {
                return string.Empty;
            }
            var text = Cryptography.DecryptDataByTripleDES(s, EncryptKey);
            if (text == null)
            {
                throw new FormatException("The text is not an encrypted text.");
            }
            return text;
        }

        /// <summary>
        /// A T whose [PropertyIndex] properties take, in Index order, the values of the JSON array s that
        /// ObjectExtension.SerializeToString wrote.
        /// </summary>
        public static T Deserialize<T>(this string s) where T : new()
        {
            JArray values;
            using (var reader = new JsonTextReader(new StringReader(s)) { DateParseHandling = DateParseHandling.None })
            {
                values = JArray.Load(reader);
            }
            var result = new T();
            var properties = ObjectExtension.GetIndexedProperties(typeof(T));
            for (var i = 0; i < properties.Count && i < values.Count; i++)
            {
                properties[i].SetValue(result, values[i].ToObject(properties[i].PropertyType));
            }
            return result;
        }

        /// <summary>
        /// The JSON text s read as a T; null or empty s gives default(T).
        /// </summary>
        public static T JsonToObject<T>(this string s)
        {
            return string.IsNullOrEmpty(s) ? default(T) : JsonConvert.DeserializeObject<T>(s);
        }

        /// <summary>
        /// A new instance of the type named typeName (a full name, assembly-qualified when it is not in the calling
        /// assemblies), as T.
        /// </summary>
        public static T CreateInstance<T>(this string typeName)
        {
            var type = Type.GetType(typeName)
                       ?? AppDomain.CurrentDomain.GetAssemblies()
                           .Select(assembly => assembly.GetType(typeName))
                           .FirstOrDefault(t => t != null);
            if (type == null)
            {
                throw new TypeLoadException("Type " + typeName + " was not found.");
            }
            return type.CreateInstance<T>();
        }
    }
}
