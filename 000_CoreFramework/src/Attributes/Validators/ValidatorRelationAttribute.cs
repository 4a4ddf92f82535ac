using System.Reflection;

namespace Core.Attributes.Validators
{
    /// <summary>
    /// Ties the property to another one of the same entity (Field): when Field has a value, this
    /// property must have one too. Putting the rule on both properties ties them both ways, e.g.
    /// a price needs its currency and a currency needs its price. Null and blank text never count
    /// as a value; 0 counts as "no value" only on a side whose flag says so (an id, where 0 means
    /// nothing chosen), so a price of 0 is still a price.
    /// </summary>
    public class ValidatorRelationAttribute : ValidatorAttribute
    {
        /// <param name="field">The related property.</param>
        /// <param name="fieldZeroIsEmpty">0 in the related property means it has no value.</param>
        /// <param name="zeroIsEmpty">0 in this property means it has no value.</param>
        public ValidatorRelationAttribute(string field, bool fieldZeroIsEmpty, bool zeroIsEmpty)
        {
            Field = field;
            FieldZeroIsEmpty = fieldZeroIsEmpty;
            ZeroIsEmpty = zeroIsEmpty;
        }

        public string Field { get; }

        public bool FieldZeroIsEmpty { get; }

        public bool ZeroIsEmpty { get; }

        public override string Code => "MB4{0}_{1}";

        public override object[] GetArgs(string displayName, object value, object entity)
        {
            var property = GetField(entity);
            return new object[] { displayName, property == null ? Field : EntityValidator.GetDisplayName(property) };
        }

        public override bool IsValid(object value, object entity)
        {
            var property = GetField(entity);
            if (property == null || !HasValue(property.GetValue(entity), FieldZeroIsEmpty))
            {
                return true;
            }

            return HasValue(value, ZeroIsEmpty);
        }

        private PropertyInfo GetField(object entity)
        {
            return entity?.GetType().GetProperty(Field, BindingFlags.Public | BindingFlags.Instance);
        }

        private static bool HasValue(object value, bool zeroIsEmpty)
        {
            if (IsEmpty(value))
            {
                return false;
            }

            return !(zeroIsEmpty && TryGetNumber(value, out var number) && number == 0);
        }
    }
}
