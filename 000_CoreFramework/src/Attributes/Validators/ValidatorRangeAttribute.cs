using System.Globalization;

namespace Core.Attributes.Validators
{
    /// <summary>
    /// A number must lie above Min: strictly for RangeType.Greater, or at Min or above for
    /// RangeType.GreaterEqual (the default). When Max is set the number must also be at most Max.
    /// An empty value passes (ValidatorRequire checks presence).
    /// </summary>
    public class ValidatorRangeAttribute : ValidatorAttribute
    {
        public ValidatorRangeAttribute() : this(RangeType.GreaterEqual)
        {
        }

        public ValidatorRangeAttribute(RangeType type)
        {
            Type = type;
        }

        public RangeType Type { get; }

        public double Min { get; set; }

        /// <summary>
        /// Upper bound, inclusive; not checked while unset (NaN).
        /// </summary>
        public double Max { get; set; } = double.NaN;

        private bool HasMax => !double.IsNaN(Max);

        public override string Code
        {
            get
            {
                if (HasMax)
                {
                    return "MB13_{0}_{1}_{2}";
                }

                if (Type == RangeType.Greater)
                {
                    return Min == 0 ? "MB6{0}" : "MB11_{0}_{1}";
                }

                return Min == 0 ? "MB8{0}" : "MB12_{0}_{1}";
            }
        }

        public override object[] GetArgs(string displayName, object value, object entity)
        {
            var min = Min.ToString(CultureInfo.InvariantCulture);
            if (HasMax)
            {
                return new object[] { displayName, min, Max.ToString(CultureInfo.InvariantCulture) };
            }

            return Min == 0 ? new object[] { displayName } : new object[] { displayName, min };
        }

        public override bool IsValid(object value, object entity)
        {
            if (IsEmpty(value) || !TryGetNumber(value, out var number))
            {
                return true;
            }

            var min = (decimal)Min;
            if (Type == RangeType.Greater ? number <= min : number < min)
            {
                return false;
            }

            return !HasMax || number <= (decimal)Max;
        }
    }
}
