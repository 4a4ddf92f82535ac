namespace Core.Attributes.Validators
{
    /// <summary>
    /// The property must have a value: not null and, for text, not empty or blank. A number is not
    /// checked for zero (ValidatorDenyValue0 does that).
    /// </summary>
    public class ValidatorRequireAttribute : ValidatorAttribute
    {
        public override string Code => "MB1{0}";

        public override bool IsValid(object value, object entity)
        {
            return !IsEmpty(value);
        }
    }
}
