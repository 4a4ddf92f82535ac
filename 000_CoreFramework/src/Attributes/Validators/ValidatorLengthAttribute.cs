namespace Core.Attributes.Validators
{
    /// <summary>
    /// Bounds the length of a text value: at least Min and at most Max characters. A bound left at
    /// 0 is not checked. A null text counts as length 0.
    /// </summary>
    public class ValidatorLengthAttribute : ValidatorAttribute
    {
        public int Min { get; set; }

        public int Max { get; set; }

        public override string Code
        {
            get
            {
                if (Min > 0 && Max > 0)
                {
                    return "MB21_{0}_{1}_{2}";
                }

                return Min > 0 ? "MB20_{0}_{1}" : "MB19_{0}_{1}";
            }
        }

        public override object[] GetArgs(string displayName, object value, object entity)
        {
            if (Min > 0 && Max > 0)
            {
                return new object[] { displayName, Min, Max };
            }

            return new object[] { displayName, Min > 0 ? Min : Max };
        }

        public override bool IsValid(object value, object entity)
        {
            var length = value == null ? 0 : value.ToString().Length;

            if (Min > 0 && length < Min)
            {
                return false;
            }

            return Max <= 0 || length <= Max;
        }
    }
}
