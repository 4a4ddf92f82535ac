namespace Core.Attributes.Validators
{
    /// <summary>
    /// ValidatorRelation where 0 means "no value" on both sides: when the related number (Field)
    /// is set and not 0, this property (for example its unit, an enum whose 0 member is N/A) must
    /// be set and not 0.
    /// </summary>
    public class ValidatorRelation2Attribute : ValidatorRelationAttribute
    {
        public ValidatorRelation2Attribute(string field) : base(field, true, true)
        {
        }
    }
}
