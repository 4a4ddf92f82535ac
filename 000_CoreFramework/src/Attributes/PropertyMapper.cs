using System;
using System.Globalization;

namespace Core.Attributes
{
    /// <summary>
    /// Turns a stored value into the text shown for it (for example in change logs).
    /// </summary>
    public abstract class PropertyMapper
    {
        public abstract string DoMap(object value);
    }

    /// <summary>
    /// A mapper that works on values of one type: the stored value is converted to T first.
    /// A null or DBNull value is mapped as default(T).
    /// </summary>
    public abstract class PropertyMapper<T> : PropertyMapper
    {
        public override string DoMap(object value)
        {
            return Map(Convert(value));
        }

        protected abstract string Map(T value);

        private static T Convert(object value)
        {
            if (value == null || value is DBNull)
            {
                return default(T);
            }

            if (value is T t)
            {
                return t;
            }

            var type = Nullable.GetUnderlyingType(typeof(T)) ?? typeof(T);
            if (type.IsEnum)
            {
                return (T)Enum.ToObject(type, System.Convert.ChangeType(value, Enum.GetUnderlyingType(type), CultureInfo.InvariantCulture));
            }

            return (T)System.Convert.ChangeType(value, type, CultureInfo.InvariantCulture);
        }
    }
}
