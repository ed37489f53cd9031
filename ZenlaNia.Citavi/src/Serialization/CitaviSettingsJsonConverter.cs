/*
 * Reads JSON values declared as one of the resolver's abstract base types by creating the concrete
 * type named in the object's "$type" property, which CitaviSettingsContractResolver writes;
 * writing is left to the normal serializer.
 */
using System;
using Newtonsoft.Json;
using Newtonsoft.Json.Linq;
using ZenlaNia.Citavi.DataExchange;

namespace ZenlaNia.Citavi.Serialization
{
    public class CitaviSettingsJsonConverter : JsonConverter
    {
        public override bool CanWrite => false;

        public override bool CanRead => true;

        public override bool CanConvert(Type objectType)
        {
            return CitaviSettingsContractResolver.AbstractTypes.Contains(objectType);
        }

        public override void WriteJson(JsonWriter writer, object value, JsonSerializer serializer)
        {
            throw new NotSupportedException();
        }

        public override object ReadJson(JsonReader reader, Type objectType, object existingValue, JsonSerializer serializer)
        {
            JObject jsonObject = JObject.Load(reader);

            // Only the text before the first comma is used, so "N.Sub.Cmd, Asm" gives "N.Sub.Cmd"
            // and Type.GetType resolves the name without an assembly qualifier.
            Type objectReturnType = Type.GetType(jsonObject.SelectToken("$type").Value<string>().Split(',')[0]);

            // Names that don't resolve, abstract types and types not derived from the requested
            // base are all rejected before any object is created.
            if (objectReturnType == null || objectReturnType.IsAbstract || !objectType.IsAssignableFrom(objectReturnType))
            {
                throw new JsonSerializationException(string.Format("Type specified in JSON is not compatible with '{0}'.", objectType.FullName));
            }

            return jsonObject.ToObject(objectReturnType);
        }
    }
}
