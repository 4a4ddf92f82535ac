namespace Core.Attributes.Validators
{
    /// <summary>
    /// The value must not be greater than the value of another property of the same entity (for
    /// example MOQ From against MOQ To). The check is skipped while either value is empty.
    /// </summary>
    public class ValidatorNotAllowBiggerAttribute : ValidatorGreaterAttribute
    {
        public ValidatorNotAllowBiggerAttribute(string field) : base(field)
        {
        }

        public override string Code => "MB18_{0}_{1}";

        public override bool IsValid(object value, object entity)
        {
            var compared = Compare(value, entity);
            return compared == null || compared <= 0;
        }
    }
}
