namespace Core.Attributes.Validators
{
    /// <summary>
    /// The text must not contain two or more white-space characters in a row.
    /// </summary>
    public class ValidatorNotMultipleWhiteSpaceAttribute : ValidatorAttribute
    {
        public override string Code => "MB15{0}";

        public override bool IsValid(object value, object entity)
        {
            if (!(value is string text))
            {
                return true;
            }

            for (var i = 1; i < text.Length; i++)
            {
                if (char.IsWhiteSpace(text[i]) && char.IsWhiteSpace(text[i - 1]))
                {
                    return false;
                }
            }

            return true;
        }
    }
}
