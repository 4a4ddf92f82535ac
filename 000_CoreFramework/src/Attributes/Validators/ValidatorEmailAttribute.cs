using System.Text.RegularExpressions;

namespace Core.Attributes.Validators
{
    /// <summary>
    /// The text must be an e-mail address (name@domain.tld, no spaces). An empty value passes.
    /// </summary>
    public class ValidatorEmailAttribute : ValidatorAttribute
    {
        private static readonly Regex Pattern = new Regex(@"^[^@\s]+@[^@\s]+\.[^@\s.]+$", RegexOptions.Compiled);

        public override string Code => "MB10{0}";

        public override bool IsValid(object value, object entity)
        {
            return IsEmpty(value) || Pattern.IsMatch(value.ToString().Trim());
        }
    }
}
