using System;
using System.Linq;
using Newtonsoft.Json;
using Newtonsoft.Json.Converters;
using Newtonsoft.Json.Linq;

namespace ZenlaNia.Citavi.DataExchange.WorldCatModel
{
    /// <summary>
    /// A Json converter for type `InstitutionHolding`
    /// </summary>
    public class InstitutionHoldingJsonConverter : JsonConverter
    {
        /// <summary>
        /// To write the JSON string
        /// </summary>
        /// <param name="writer">JsonWriter</param>
        /// <param name="value">Object to be converted into a JSON string</param>
        /// <param name="serializer">JsonSerializer</param>
        public override void WriteJson(JsonWriter writer, Object value, JsonSerializer serializer) 
        {
            // The value is printed through InstitutionHolding's own ToJson and written raw, so the
            // outer serializer's settings and any formatting it applies do not reach the holding's
            // contents. The value must be an InstitutionHolding, because the method is looked up
            // on that type.
            writer.WriteRawValue((string)(typeof(InstitutionHolding).GetMethod("ToJson")).Invoke(value, null));
        }

        /// <summary>
        /// To convert a JSON into an object
        /// </summary>
        /// <param name="reader">JsonReader</param>
        /// <param name="objectType">Object type</param>
        /// <param name="existingValue">Existing value of object being read</param>
        /// <param name="serializer">JsonSerializer</param>
        /// <returns></returns>
        public override System.Object ReadJson(JsonReader reader, Type objectType, System.Object existingValue, JsonSerializer serializer)
        {
            // Only objects and arrays are parsed; any other token, including a JSON null, gives
            // null back without building a holding.
            switch (reader.TokenType)
            {
                case JsonToken.StartObject:
                    return InstitutionHolding.FromJson(JObject.Load(reader).ToString(Newtonsoft.Json.Formatting.None));
                case JsonToken.StartArray:
                    // An array is passed to FromJson as text too, so FromJson decides whether an
                    // array is accepted.
                    return InstitutionHolding.FromJson(JArray.Load(reader).ToString(Newtonsoft.Json.Formatting.None));
                default:
                    return null;
            }
        }

        /// <summary>
        /// To indicate whether the current class can be serized to / deserialized from JSON
        /// </summary>
        /// <param name="objectType">Object type</param>
        /// <returns></returns>
        public override bool CanConvert(Type objectType)
        {
            // Returning false means the serializer never chooses this converter on its own; it is
            // applied only where a JsonConverter attribute or an explicit registration names it.
            return false;
        }
    }
}
