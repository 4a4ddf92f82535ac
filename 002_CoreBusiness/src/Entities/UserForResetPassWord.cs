/*
 * Password-reset request input carrying only the user name, which is required and limited to 5–30
 * characters without repeated whitespace.
 */
using Core.Attributes;
using Core.Attributes.Validators;

namespace Core.Business.Entities
{
    public class UserForResetPassWord
    {
        [PropertyInfo(Name = "Tài khoản")]
        [ValidatorRequire]
        [ValidatorLength(Min = 5, Max = 30, Stt = 1)]
        [ValidatorNotMultipleWhiteSpace]
        public string RealUserName { get; set; }
    }
}
