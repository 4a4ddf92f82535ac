/*
 * Checks the entity validators by turning each form's errors into "Property: message" text and
 * comparing it with the expected string. The errors are joined in the order EntityValidator
 * returns them, and an empty string means the form broke no rule.
 */
using System.Linq;
using Core.Attributes.Validators;
using Core.Business;
using Core.Business.Entities;
using Xunit;

namespace Core.Tests.Business
{
    /// <summary>
    /// The rules of the login and password forms: the first broken rule of each field, in the order of the
    /// rules' Stt, with the message it shows through Const.Data.
    /// </summary>
    public class ValidatorTests
    {
        /// <summary>
        /// Each error's Code picks a message template from Const.Data, and its Args fill the
        /// template's placeholders, so the expected strings also check those arguments, such as 8
        /// and 100 for a length.
        /// </summary>
        private static string Errors(object form)
        {
            return string.Join(" | ", EntityValidator.GetErrors(form)
                .Select(e => e.PropertyName + ": " + string.Format(Const.Data[e.Code].Value, e.Args)));
        }

        [Fact]
        public void Login_forms_need_a_user_name_of_5_to_30_characters_and_a_password_of_8_without_double_spaces()
        {
            Assert.Equal("RealUserName: Tài khoản is required | RealPassword: Mật khẩu phải từ 8 đến 100 ký tự",
                Errors(new UserForLogin { RealUserName = " " }));
            Assert.Equal("RealUserName: Tài khoản không được chứa các khoảng trắng liên tiếp | RealPassword: Mật khẩu không được chứa các khoảng trắng liên tiếp",
                Errors(new UserForLogin { RealUserName = "a  b", RealPassword = "pass  word" })); // before the length of the user name
            Assert.Equal("RealUserName: Tài khoản phải từ 5 đến 30 ký tự", Errors(new UserForResetPassWord { RealUserName = new string('a', 31) }));
            Assert.Equal("QRCode: QR Code is required", Errors(new UserForLoginQRCode()));
            // Neither a single space inside the password nor an @ in the user name breaks a rule;
            // only consecutive spaces do.
            Assert.Empty(Errors(new UserForLogin { RealUserName = "an@acong", RealPassword = "pass word" }));
        }

        [Fact]
        public void A_new_password_needs_8_characters_no_double_spaces_and_upper_lower_digit_and_sign()
        {
            Assert.Equal("Password: New Password phải từ 8 đến 100 ký tự", Errors(new UserResetPassword { Password = "Ab1!" }));
            // Nine characters pass the length rule, but with no upper-case letter the password
            // falls to the strength rule, whose message quotes the password itself.
            Assert.Equal("Password: Mật khẩu <b>abcdefg1!</b> quá yếu. Vui lòng chọn mật khẩu khác", Errors(new UserResetPassword { Password = "abcdefg1!" }));
            Assert.Equal("Password: New Password không được chứa các khoảng trắng liên tiếp", Errors(new UserChangePassword { Password = "Ab1!  cdefg" }));
            Assert.Empty(Errors(new UserChangePassword { Password = "Ab1!cdefg", OldPassword = "old", RePassword = "x" }));
        }
    }
}
