using System;

namespace Core.Attributes.Validators
{
    /// <summary>
    /// A date must fall on a later day than the date in another property of the same entity. An
    /// empty date on either side passes, so an optional end date is only checked once it is given.
    /// </summary>
    public class ValidatorDateGreaterAttribute : ValidatorGreaterAttribute
    {
        public ValidatorDateGreaterAttribute(string field) : base(field)
        {
        }

        protected override object Normalize(object value)
        {
            return value is DateTime date ? date.Date : value;
        }
    }
}
