namespace Core.Attributes.Validators
{
    /// <summary>
    /// The property must not be 0: used on the ids chosen from a list, where 0 means nothing was
    /// chosen, so the failure asks the user to choose.
    /// </summary>
    public class ValidatorDenyValue0Attribute : ValidatorDenyValueAttribute
    {
        public ValidatorDenyValue0Attribute() : base(0)
        {
        }

        public override string Code => "MB2{0}";

        public override object[] GetArgs(string displayName, object value, object entity)
        {
            return new object[] { displayName };
        }
    }
}
