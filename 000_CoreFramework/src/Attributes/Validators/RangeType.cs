namespace Core.Attributes.Validators
{
    /// <summary>
    /// How ValidatorRange compares a value with its Min.
    /// </summary>
    public enum RangeType : byte
    {
        /// <summary>
        /// The value must be greater than Min.
        /// </summary>
        Greater = 0,

        /// <summary>
        /// The value must be greater than or equal to Min.
        /// </summary>
        GreaterEqual = 1
    }
}
