using System;
using System.Globalization;

namespace Core.Attributes.Validators
{
    /// <summary>
    /// Base of the rules put on an entity's properties and checked before it is saved. Each rule
    /// says whether a value passes and, when it does not, which message code (with its arguments)
    /// reports the failure. Rules on one property run in Stt order and the first failure stops the
    /// others on that property.
    /// </summary>
    [AttributeUsage(AttributeTargets.Property, AllowMultiple = true, Inherited = true)]
    public abstract class ValidatorAttribute : Attribute
    {
        /// <summary>
        /// Order of the rule among the rules of the same property; lower runs first.
        /// </summary>
        public int Stt { get; set; }

        /// <summary>
        /// Name of the rule, the attribute's type name without "Attribute".
        /// </summary>
        public string Rule
        {
            get
            {
                var name = GetType().Name;
                return name.EndsWith("Attribute", StringComparison.Ordinal) ? name.Substring(0, name.Length - "Attribute".Length) : name;
            }
        }

        /// <summary>
        /// True when <paramref name="value"/>, the property's value on <paramref name="entity"/>,
        /// satisfies the rule.
        /// </summary>
        public abstract bool IsValid(object value, object entity);

        /// <summary>
        /// Message code of the failure; its first placeholder is the property's caption.
        /// </summary>
        public abstract string Code { get; }

        /// <summary>
        /// Arguments of the message code for the failing <paramref name="value"/>. The caption
        /// comes first.
        /// </summary>
        public virtual object[] GetArgs(string displayName, object value, object entity)
        {
            return new object[] { displayName };
        }

        /// <summary>
        /// True for null, DBNull and an empty or blank string.
        /// </summary>
        protected static bool IsEmpty(object value)
        {
            return value == null || value is DBNull || (value is string s && string.IsNullOrWhiteSpace(s));
        }

        /// <summary>
        /// Reads a number (or enum) as decimal; false when the value is not numeric.
        /// </summary>
        protected static bool TryGetNumber(object value, out decimal number)
        {
            number = 0;
            if (value == null || value is DBNull)
            {
                return false;
            }

            if (value is Enum)
            {
                value = Convert.ChangeType(value, Enum.GetUnderlyingType(value.GetType()), CultureInfo.InvariantCulture);
            }

            switch (Type.GetTypeCode(value.GetType()))
            {
                case TypeCode.Byte:
                case TypeCode.SByte:
                case TypeCode.Int16:
                case TypeCode.UInt16:
                case TypeCode.Int32:
                case TypeCode.UInt32:
                case TypeCode.Int64:
                case TypeCode.UInt64:
                case TypeCode.Decimal:
                    number = Convert.ToDecimal(value, CultureInfo.InvariantCulture);
                    return true;
                case TypeCode.Single:
                case TypeCode.Double:
                    var d = Convert.ToDouble(value, CultureInfo.InvariantCulture);
                    if (double.IsNaN(d) || double.IsInfinity(d))
                    {
                        return false;
                    }
                    number = (decimal)d;
                    return true;
                case TypeCode.String:
                    return decimal.TryParse((string)value, NumberStyles.Number, CultureInfo.InvariantCulture, out number);
                default:
                    return false;
            }
        }

        /// <summary>
        /// Compares two values of a pair of properties: numbers as numbers, dates as dates, anything
        /// else through IComparable. Null when either side is empty or they cannot be compared.
        /// </summary>
        protected static int? CompareValues(object left, object right)
        {
            if (IsEmpty(left) || IsEmpty(right))
            {
                return null;
            }

            if (left is DateTime dl && right is DateTime dr)
            {
                return dl.CompareTo(dr);
            }

            if (TryGetNumber(left, out var nl) && TryGetNumber(right, out var nr))
            {
                return nl.CompareTo(nr);
            }

            if (left is IComparable cl && left.GetType() == right.GetType())
            {
                return cl.CompareTo(right);
            }

            return null;
        }
    }
}
