namespace Core.Attributes.Validators
{
    /// <summary>
    /// The password must mix an upper-case letter, a lower-case letter, a digit and a character
    /// that is neither letter nor digit. Its length is bounded by ValidatorLength. The failure
    /// message names the rejected password.
    /// </summary>
    public class ValidatorStrongPasswordAttribute : ValidatorAttribute
    {
        public override string Code => "MS70{0}";

        public override object[] GetArgs(string displayName, object value, object entity)
        {
            return new object[] { value };
        }

        public override bool IsValid(object value, object entity)
        {
            var text = value as string ?? string.Empty;
            bool upper = false, lower = false, digit = false, other = false;
            foreach (var c in text)
            {
                if (char.IsUpper(c)) upper = true;
                else if (char.IsLower(c)) lower = true;
                else if (char.IsDigit(c)) digit = true;
                else if (!char.IsWhiteSpace(c)) other = true;
            }

            return upper && lower && digit && other;
        }
    }
}
