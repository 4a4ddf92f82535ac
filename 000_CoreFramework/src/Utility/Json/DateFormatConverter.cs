/*
 * A base for JSON converters that tie a DateTime or a nullable DateTime to one text pattern. A
 * subclass gives only Format, and WriteJson and ReadJson both apply it with the invariant culture,
 * so the text does not depend on the machine's regional settings.
 */
using System;
using System.Globalization;
using Newtonsoft.Json;

namespace Core.Utility.Json
{
    /// <summary>
    /// Writes a date as text in Format and reads it back from that text (or from a JSON date); an empty text or
    /// null reads as null, where the property can hold null.
    /// </summary>
    public abstract class DateFormatConverter : JsonConverter
    {
        protected abstract string Format { get; }

        public override bool CanConvert(Type objectType)
        {
            return objectType == typeof(DateTime) || objectType == typeof(DateTime?);
        }

        public override void WriteJson(JsonWriter writer, object value, JsonSerializer serializer)
        {
            if (value == null)
            {
                writer.WriteNull();
                return;
            }
            writer.WriteValue(((DateTime)value).ToString(Format, CultureInfo.InvariantCulture));
        }

        public override object ReadJson(JsonReader reader, Type objectType, object existingValue, JsonSerializer serializer)
        {
            // The declared property type, not the token, decides whether a null or blank value may
            // become null; for a plain DateTime both throw JsonSerializationException.
            var nullable = objectType == typeof(DateTime?);
            if (reader.TokenType == JsonToken.Null)
            {
                if (nullable)
                {
                    return null;
                }
                throw new JsonSerializationException("A null cannot be read into " + objectType.Name + ".");
            }
            // A reader that parses dates itself hands over a ready DateTime, which is returned as
            // it is without Format.
            if (reader.TokenType == JsonToken.Date)
            {
                return (DateTime)reader.Value;
            }
            var text = Convert.ToString(reader.Value, CultureInfo.InvariantCulture);
            if (string.IsNullOrWhiteSpace(text))
            {
                if (nullable)
                {
                    return null;
                }
                throw new JsonSerializationException("An empty text cannot be read into " + objectType.Name + ".");
            }
            // The text is trimmed, then must match Format exactly: with DateConverter's Format,
            // "05/03/2024" gives 5 March 2024 at midnight, and another layout throws
            // FormatException.
            return DateTime.ParseExact(text.Trim(), Format, CultureInfo.InvariantCulture);
        }
    }
}
