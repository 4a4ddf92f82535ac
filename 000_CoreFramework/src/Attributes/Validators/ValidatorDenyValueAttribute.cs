using System;
using System.Collections;
using System.Collections.Generic;
using System.Globalization;
using System.Linq;

namespace Core.Attributes.Validators
{
    /// <summary>
    /// The property must not hold the given value, or any of the values in Values. Numbers are
    /// compared by value, so ValidatorDenyValue(0) rejects 0 in an int, a decimal or an enum, and
    /// ValidatorDenyValue("0") rejects the text "0" as well as the number 0. An empty value is left
    /// to ValidatorRequire.
    /// </summary>
    public class ValidatorDenyValueAttribute : ValidatorAttribute
    {
        private readonly bool hasValue;

        public ValidatorDenyValueAttribute()
        {
        }

        public ValidatorDenyValueAttribute(object value)
        {
            Value = value;
            hasValue = true;
        }

        public object Value { get; }

        /// <summary>
        /// An array of further values that are denied, e.g. new byte[] { 0 } for an enum's empty member.
        /// </summary>
        public object Values { get; set; }

        public override string Code => "MB17{0}_{1}";

        public override object[] GetArgs(string displayName, object value, object entity)
        {
            return new object[] { displayName, string.Join(", ", Denied().Select(d => Convert.ToString(d, CultureInfo.InvariantCulture))) };
        }

        public override bool IsValid(object value, object entity)
        {
            if (value == null || value is DBNull)
            {
                return true;
            }

            return !Denied().Any(d => Same(value, d));
        }

        private IEnumerable<object> Denied()
        {
            if (hasValue)
            {
                yield return Value;
            }

            if (Values is IEnumerable values && !(Values is string))
            {
                foreach (var v in values)
                {
                    yield return v;
                }
            }
            else if (Values != null)
            {
                yield return Values;
            }
        }

        private static bool Same(object value, object denied)
        {
            if (TryGetNumber(value, out var number) && TryGetNumber(denied, out var deniedNumber))
            {
                return number == deniedNumber;
            }

            return string.Equals(Convert.ToString(value, CultureInfo.InvariantCulture),
                Convert.ToString(denied, CultureInfo.InvariantCulture), StringComparison.Ordinal);
        }
    }
}
