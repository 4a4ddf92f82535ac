using System.Reflection;

namespace Core.Attributes.Validators
{
    /// <summary>
    /// The value must be greater than the value of another property of the same entity, named by
    /// <see cref="Field"/>. The check is skipped while either value is empty.
    /// </summary>
    public class ValidatorGreaterAttribute : ValidatorAttribute
    {
        public ValidatorGreaterAttribute(string field)
        {
            Field = field;
        }

        /// <summary>
        /// Name of the property compared with.
        /// </summary>
        public string Field { get; }

        public override string Code => "MB11_{0}_{1}";

        public override object[] GetArgs(string displayName, object value, object entity)
        {
            var property = entity?.GetType().GetProperty(Field, BindingFlags.Public | BindingFlags.Instance);
            return new object[] { displayName, property == null ? Field : EntityValidator.GetDisplayName(property) };
        }

        public override bool IsValid(object value, object entity)
        {
            var compared = Compare(value, entity);
            return compared == null || compared > 0;
        }

        /// <summary>
        /// Compares the value with the other property's value; null when either is empty.
        /// </summary>
        protected int? Compare(object value, object entity)
        {
            var property = entity?.GetType().GetProperty(Field, BindingFlags.Public | BindingFlags.Instance);
            if (property == null)
            {
                return null;
            }

            return CompareValues(Normalize(value), Normalize(property.GetValue(entity)));
        }

        /// <summary>
        /// Hook for subclasses to reduce a value before the comparison.
        /// </summary>
        protected virtual object Normalize(object value)
        {
            return value;
        }
    }
}
