/*
 * Login form input with a user name that is required, 5–30 characters and free of repeated
 * whitespace, and a password of 8–100 characters that JsonIgnore keeps out of Json.NET output.
 */
using Core.Attributes;
using Core.Attributes.Validators;
using Newtonsoft.Json;

namespace Core.Business.Entities
{
    public class UserForLogin
    {
        [PropertyInfo(Name = "Tài khoản")]
        [ValidatorRequire]
        [ValidatorLength(Min = 5, Max = 30, Stt = 1)]
        [ValidatorNotMultipleWhiteSpace]
        public string RealUserName { get; set; }

        [PropertyInfo(Name = "Mật khẩu")]
        [JsonIgnore]
        [ValidatorLength(Min = 8, Max = 100)]
        [ValidatorNotMultipleWhiteSpace(Stt = 1)]
        public string RealPassword { get; set; }
    }
}
