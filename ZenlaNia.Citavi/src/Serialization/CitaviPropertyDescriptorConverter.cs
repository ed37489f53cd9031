/*
 * Reads property descriptors from JSON by looking up an existing descriptor by component type and
 * property id instead of constructing a new one. CanConvert accepts descriptor types with a
 * CitaviEntity subclass among the generic arguments of their base-type chain. JSON reference ids
 * are honoured: "$ref" returns an already registered object, and "$id" registers the looked-up
 * descriptor.
 */
using System;
using System.Linq;
using Newtonsoft.Json;
using Newtonsoft.Json.Converters;
using Newtonsoft.Json.Linq;
using ZenlaNia.Citavi.Metadata;
using ZenlaNia.Collections;
namespace ZenlaNia.Citavi.Serialization
{
    public class CitaviPropertyDescriptorConverter : CustomCreationConverter<ICitaviPropertyDescriptor>
    {
        private static Type _propertyDescriptorType = typeof(IPropertyDescriptor);
        private static Type _citaviEntityType = typeof(CitaviEntity);

        public override bool CanConvert(Type objectType)
        {
            if (!_propertyDescriptorType.IsAssignableFrom(objectType))
            {
                return false;
            }

            Type t = objectType;
            while (t != null && t != typeof(object))
            {
                // Walks up the base types. A match needs a generic argument strictly derived from
                // CitaviEntity, so CitaviEntity itself does not qualify.
                if (t.GetGenericArguments().Any(item => item.IsSubclassOf(_citaviEntityType)))
                {
                    return true;
                }
                t = t.BaseType;
            }

            return false;
        }

        /// <summary>
        /// ReadJson does not call this, since descriptors are looked up rather than constructed.
        /// </summary>
        public override ICitaviPropertyDescriptor Create(Type objectType)
        {
            throw new System.NotSupportedException();
        }

        public override object ReadJson(JsonReader reader, Type objectType, object existingValue, JsonSerializer serializer)
        {
            JObject jObject = JObject.Load(reader);

            if (jObject.ContainsKey("$ref"))
            {
                return serializer.ReferenceResolver.ResolveReference(serializer, jObject["$ref"].Value<string>());
            }

            string componentType = jObject["_componentType"]?.Value<string>();
            string propertyId = jObject["_propertyId"]?.Value<string>();

            ICitaviPropertyDescriptor propertyDescriptor = CitaviPropertyDescriptor.GetPropertyDescriptor(componentType, propertyId);

            // Registering the id lets later "$ref" objects resolve to this same descriptor
            // instance.
            if (jObject.ContainsKey("$id"))
            {
                serializer.ReferenceResolver.AddReference(serializer, jObject["$id"].Value<string>(), propertyDescriptor);
            }

            return propertyDescriptor;
        }

        public override void WriteJson(JsonWriter writer, object value, JsonSerializer serializer)
        {
            // The base converter reports CanWrite as false, so the serializer writes these objects
            // itself.
            base.WriteJson(writer, value, serializer);
        }
    }
}
