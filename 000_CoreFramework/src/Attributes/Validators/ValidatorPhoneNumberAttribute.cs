using System.Text.RegularExpressions;

namespace Core.Attributes.Validators
{
    /// <summary>
    /// The text must read as a phone number: an optional leading "+", then digits that may be
    /// grouped with spaces, dots, dashes or parentheses, 8 to 15 digits in all. An empty value
    /// passes (ValidatorRequire checks presence).
    /// </summary>
    public class ValidatorPhoneNumberAttribute : ValidatorAttribute
    {
        private static readonly Regex Pattern = new Regex(@"^\+?[0-9 .\-()]+$", RegexOptions.Compiled);

        public override string Code => "MB14{0}";

        public override bool IsValid(object value, object entity)
        {
            if (IsEmpty(value))
            {
                return true;
            }

            var text = value.ToString().Trim();
            if (!Pattern.IsMatch(text))
            {
                return false;
            }

            var digits = 0;
            foreach (var c in text)
            {
                if (c >= '0' && c <= '9')
                {
                    digits++;
                }
            }

            return digits >= 8 && digits <= 15;
        }
    }
}
