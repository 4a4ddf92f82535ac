using Core.Utility;

namespace Core.Extensions
{
    public static class BoolExtension
    {
        /// <summary>
        /// True and False give true and false; None gives null, meaning "not filtered".
        /// </summary>
        public static bool? ToBool(this Bool value)
        {
            switch (value)
            {
                case Bool.True:
                    return true;
                case Bool.False:
                    return false;
                default:
                    return null;
            }
        }
    }
}
