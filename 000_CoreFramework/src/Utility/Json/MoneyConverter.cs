using System;
using System.Globalization;
using Newtonsoft.Json;

namespace Core.Utility.Json
{
    /// <summary>
    /// An amount of money written as a number rounded to two decimals, and read from a number or a numeric text.
    /// </summary>
    public class MoneyConverter : JsonConverter
    {
        public override bool CanConvert(Type objectType)
        {
            return objectType == typeof(decimal);
        }

        public override void WriteJson(JsonWriter writer, object value, JsonSerializer serializer)
        {
            writer.WriteValue(Math.Round((decimal)value, 2, MidpointRounding.AwayFromZero));
        }

        public override object ReadJson(JsonReader reader, Type objectType, object existingValue, JsonSerializer serializer)
        {
            return Convert.ToDecimal(reader.Value, CultureInfo.InvariantCulture);
        }

        /// <summary>
        /// The same for a nullable amount: null is written and read as null.
        /// </summary>
        public class Null : MoneyConverter
        {
            public override bool CanConvert(Type objectType)
            {
                return objectType == typeof(decimal?);
            }

            public override void WriteJson(JsonWriter writer, object value, JsonSerializer serializer)
            {
                if (value == null)
                {
                    writer.WriteNull();
                    return;
                }
                base.WriteJson(writer, value, serializer);
            }

            public override object ReadJson(JsonReader reader, Type objectType, object existingValue, JsonSerializer serializer)
            {
                if (reader.TokenType == JsonToken.Null || reader.TokenType == JsonToken.String && string.IsNullOrWhiteSpace((string)reader.Value))
                {
                    return null;
                }
                return base.ReadJson(reader, objectType, existingValue, serializer);
            }
        }
    }
}
