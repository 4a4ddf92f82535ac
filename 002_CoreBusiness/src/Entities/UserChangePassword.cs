/*
 * Password-change form built on User. It overrides Password with new-password rules (8–100
 * characters, no repeated spaces, strong password, checked in Stt order) and adds current and
 * confirmation passwords that carry no validators here.
 */
using Core.Attributes;
using Core.Attributes.Validators;
using Core.DataBase.ADOProvider.Attributes;

namespace Core.Business.Entities
{    
    public class UserChangePassword : User, IUserChangePassword
    {
        [Field(Name = "New Password")]
        [ValidatorLength(Min = 8, Max = 100)]
        [ValidatorNotMultipleWhiteSpace(Stt = 1)]
        [ValidatorStrongPassword(Stt = 2)]        
        public override string Password { get; set; }

        [PropertyInfo(Name = "Current Password")]
        public string OldPassword { get; set; }

        [PropertyInfo(Name = "Confirm New Password")]
        public string RePassword { get; set; }
    }
}
