using System;

namespace Core.Attributes.Validators
{
    /// <summary>
    /// A date must be later than now. An empty date passes (ValidatorRequire checks presence).
    /// </summary>
    public class ValidatorDateGreaterNowAttribute : ValidatorAttribute
    {
        public override string Code => "MB25_{0}";

        public override bool IsValid(object value, object entity)
        {
            return !(value is DateTime date) || date > DateTime.Now;
        }
    }
}
