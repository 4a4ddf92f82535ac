/*
 * Turns a DateTime into one JSON integer and back by reading that integer as ticks. The nested
 * Null variant adds a null check in each direction and leaves real values to the base methods.
 */
using System;
using System.Globalization;
using Core.Extensions;
using Newtonsoft.Json;

namespace Core.Utility.Json
{
    /// <summary>
    /// A date written as the number GetLongFromDateTime gives (its ticks) and read back from that number.
    /// </summary>
    public class DateToLongConverter : JsonConverter
    {
        /// <summary>
        /// Only a plain DateTime matches, so a nullable property needs the Null subclass, whose
        /// CanConvert matches DateTime? instead.
        /// </summary>
        public override bool CanConvert(Type objectType)
        {
            return objectType == typeof(DateTime);
        }

        public override void WriteJson(JsonWriter writer, object value, JsonSerializer serializer)
        {
            writer.WriteValue(((DateTime)value).GetLongFromDateTime());
        }

        public override object ReadJson(JsonReader reader, Type objectType, object existingValue, JsonSerializer serializer)
        {
            // Convert.ToInt64 takes the integer the reader gives or a numeric string; the rebuilt
            // DateTime has Kind Unspecified, whatever Kind was written.
            return new DateTime(Convert.ToInt64(reader.Value, CultureInfo.InvariantCulture));
        }

        /// <summary>
        /// The same for a nullable date: null is written and read as null.
        /// </summary>
        public class Null : DateToLongConverter
        {
            public override bool CanConvert(Type objectType)
            {
                return objectType == typeof(DateTime?);
            }

            public override void WriteJson(JsonWriter writer, object value, JsonSerializer serializer)
            {
                // The base unboxes value as DateTime, which throws on null, so null is written
                // here first.
                if (value == null)
                {
                    writer.WriteNull();
                    return;
                }
                base.WriteJson(writer, value, serializer);
            }

            public override object ReadJson(JsonReader reader, Type objectType, object existingValue, JsonSerializer serializer)
            {
                // Without this check the base would read a null token as 0 ticks, that is
                // DateTime.MinValue.
                if (reader.TokenType == JsonToken.Null)
                {
                    return null;
                }
                return base.ReadJson(reader, objectType, existingValue, serializer);
            }
        }
    }
}
