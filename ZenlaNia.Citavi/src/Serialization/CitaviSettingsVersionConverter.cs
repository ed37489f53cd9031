/*
 * Reads System.Version values from JSON written either as a string such as "1.2.3" or as an object
 * with Major, Minor, Build and Revision members; writing is left to the serializer.
 */
using System;
using Newtonsoft.Json;
using Newtonsoft.Json.Linq;
namespace ZenlaNia.Citavi.Serialization
{
    public class CitaviSettingsVersionConverter : JsonConverter
    {
        public override bool CanWrite => false;

        public override bool CanRead => true;

        public override bool CanConvert(Type objectType)
        {
            return objectType == typeof(Version);
        }

        public override void WriteJson(JsonWriter writer, object value, JsonSerializer serializer)
        {
            throw new NotSupportedException();
        }

        public override object ReadJson(JsonReader reader, Type objectType, object existingValue, JsonSerializer serializer)
        {
            if (reader.TokenType == JsonToken.Null)
            {
                return null;
            }
            if (reader.TokenType == JsonToken.String)
            {
                return new Version(reader.Value as string);
            }
            // Object form: Read moves from StartObject to the first property name, and each loop
            // reads a value and moves on to the next name, stopping at EndObject. Parts are joined
            // in JSON order and negative parts are dropped, so
            // {"Major":1,"Minor":2,"Build":-1,"Revision":-1} builds "1.2." and then "1.2".
            string value = "";
            reader.Read();
            while (reader.TokenType == JsonToken.PropertyName)
            {
                string propertyName = reader.Value as string;
                int? part = reader.ReadAsInt32();
                if ((propertyName == "Major" || propertyName == "Minor" || propertyName == "Build" || propertyName == "Revision") && !(part < 0))
                {
                    value += string.Format("{0}.", part);
                }
                reader.Read();
            }
            return new Version(value.TrimEnd('.'));
        }
    }
}
