/*
 * Builds Json.NET property lists for types marked with a data contract, deciding which properties
 * are written and under what names from the serialization context fixed at construction. Types
 * without a data contract go to the base resolver unchanged. For the rest, properties of the type
 * and every base type are collected, each is matched against a context-specific attribute, a
 * shared Citavi attribute with a per-context flag, a plain data member attribute or a Json
 * property attribute, and clashes on the same JSON name are settled by that priority. The finished
 * list, led by a "$type" entry, is cached per type so later calls reuse it.
 */
using Newtonsoft.Json;
using Newtonsoft.Json.Serialization;
using System;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;
using System.Runtime.Serialization;

namespace ZenlaNia.Citavi.Serialization
{
    public class CitaviContractResolver : CustomContractResolver
    {

        #region Properties

        /// <summary>
        /// Finished property lists keyed by type. Every read and write happens inside _cacheLock,
        /// so concurrent callers never see a list before it is complete.
        /// </summary>
        private Dictionary<Type, List<JsonProperty>> _cache = new Dictionary<Type, List<JsonProperty>>();
        private object _cacheLock = new object();
        /// <summary>
        /// Set once in the constructor. It selects which attribute type and which flag count in
        /// CreateProperties and is handed to each attribute's ShouldSerialize.
        /// </summary>
        public CitaviSerializationContextType ContextType
        {
            get;
            private set;
        }

        #endregion

        #region Constructors

        /// <summary>
        /// Initializes a new instance of the <see cref="CitaviContractResolver" /> class.
        /// </summary>
        /// <param name="contextType">Type of the context.</param>
        public CitaviContractResolver(CitaviSerializationContextType contextType)
        {
            ContextType = contextType;
        }

        #endregion

        /// <summary>
        /// Only data-contract types get the Citavi rules, and their result is computed once per
        /// type and then served from the cache.
        /// </summary>
        protected override IList<JsonProperty> CreateProperties(Type type, MemberSerialization memberSerialization)
        {
            var dataContract = type.GetCustomAttribute<DataContractAttribute>();
            if (dataContract is null)
            {
                return base.CreateProperties(type, memberSerialization);
            }

            List<JsonProperty> result;
            bool cached;
            // The first lookup holds the lock only briefly. On a miss the lock is taken again and
            // the cache rechecked, because another caller may have stored the list in between, and
            // that stored list is returned instead of being rebuilt.
            lock (_cacheLock)
            {
                cached = _cache.TryGetValue(type, out result);
            }
            if (!cached)
            {
                lock (_cacheLock)
                {
                    if (_cache.TryGetValue(type, out result))
                    {
                        return result;
                    }
                    var currentType = type;
                    var properties = new List<PropertyInfo>();
                    // DeclaredOnly plus the walk up BaseType also picks up private properties of
                    // base classes, which a single GetProperties call on the derived type would
                    // not return. Properties are added most-derived type first, which matters for
                    // ties below.
                    while (currentType != null)
                    {
                        properties.AddRange(currentType
                            .GetProperties(BindingFlags.NonPublic | BindingFlags.Public | BindingFlags.Instance | BindingFlags.DeclaredOnly));
                        currentType = currentType.BaseType;
                    }

                    Type citaviCustomDataMemberType = null;
                    Func<CitaviDataMemberAttribute, bool> extractor;
                    // Any context value not listed throws before anything is cached, so the same
                    // call fails again next time.
                    switch (ContextType)
                    {
                        case CitaviSerializationContextType.DesktopCloud:
                            citaviCustomDataMemberType = typeof(DesktopCloudDataMemberAttribute);
                            extractor = (a) => a.DesktopCloud;
                            break;
                        case CitaviSerializationContextType.Database:
                            citaviCustomDataMemberType = typeof(DatabaseDataMemberAttribute);
                            extractor = (a) => a.Database;
                            break;
                        case CitaviSerializationContextType.Entities:
                            citaviCustomDataMemberType = typeof(EntitiesDataMemberAttribute);
                            extractor = (a) => a.Entities;
                            break;
                        case CitaviSerializationContextType.OnlineSearch:
                            citaviCustomDataMemberType = typeof(OnlineSearchDataMemberAttribute);
                            extractor = (a) => a.OnlineSearch;
                            break;
                        case CitaviSerializationContextType.WordAddIn:
                            citaviCustomDataMemberType = typeof(WordAddInDataMemberAttribute);
                            extractor = (a) => a.WordAddIn;
                            break;
                        default:
                            throw new NotImplementedException();
                    }

                    // Each property gets a priority: 0 if it carries exactly the context's
                    // attribute type (subclasses do not match), 1 if it carries a
                    // CitaviDataMemberAttribute whose flag for this context is true, and 2 if it
                    // only has DataMember or JsonProperty, which falls back to the base property.
                    // Properties with none of these are dropped, as are null results. Grouping is
                    // by the final JSON name, and the lowest priority wins. For example, in the
                    // Database context a base property with DatabaseDataMember named "Id" (0)
                    // beats a derived property with DataMember named "Id" (2). OrderBy is stable,
                    // so on equal priority the most-derived declaration is kept.
                    result = properties
                        .Select(property => new
                        {
                            property,
                            attributes = Attribute.GetCustomAttributes(property, true)
                        })
                        .Select(a => new
                        {
                            a.property,
                            a.attributes,
                            citaviCustomDataMemberAttribute = a.attributes
                                .OfType<CitaviCustomDataMemberAttribute>()
                                .Where(attribute => attribute.GetType() == citaviCustomDataMemberType)
                                .FirstOrDefault()
                        })
                        .Select(a => new
                        {
                            a.property,
                            a.attributes,
                            a.citaviCustomDataMemberAttribute,
                            citaviDataMemberAttribute = a.attributes
                                .OfType<CitaviDataMemberAttribute>()
                                .Where(attribute => extractor(attribute))
                                .FirstOrDefault()
                        })
                        .Select(a => new
                        {
                            a.property,
                            a.attributes,
                            a.citaviCustomDataMemberAttribute,
                            a.citaviDataMemberAttribute,
                            dataMemberAttribute = a.attributes
                                .OfType<DataMemberAttribute>()
                                .Select(attribute => attribute)
                                .FirstOrDefault()
                        })
                        .Select(a => new
                        {
                            a.property,
                            a.attributes,
                            a.citaviCustomDataMemberAttribute,
                            a.citaviDataMemberAttribute,
                            a.dataMemberAttribute,
                            JsonPropertyAttribute = a.attributes
                                .OfType<JsonPropertyAttribute>()
                                .Select(attribute => attribute)
                                .FirstOrDefault()
                        })
                        .Where(a =>
                            a.citaviCustomDataMemberAttribute is not null ||
                            a.citaviDataMemberAttribute is not null ||
                            a.dataMemberAttribute is not null ||
                            a.JsonPropertyAttribute is not null
                        )
                        .Select(a => new
                        {
                            a.property,
                            jsonProperty = a.citaviCustomDataMemberAttribute != null
                                ? CreateProperty(a.property, memberSerialization, a.citaviCustomDataMemberAttribute)
                                : (a.citaviDataMemberAttribute != null
                                    ? CreateProperty(a.property, memberSerialization, a.citaviDataMemberAttribute)
                                    : base.CreateProperty(a.property, memberSerialization)),
                            sortValue = a.citaviCustomDataMemberAttribute != null
                                    ? 0
                                    : (a.citaviDataMemberAttribute != null
                                        ? 1
                                        : 2)

                        })
                        .Select(a => new { a.jsonProperty, a.sortValue })
                        .Where(item => item.jsonProperty is not null)
                        .GroupBy(item => item.jsonProperty.PropertyName)
                        .Select(g => new { group = g, first = g.OrderBy(groupItem => groupItem.sortValue).First() })
                        .Select(a => a.first.jsonProperty)
                        .ToList();

                    // The value is fixed per type as full name plus assembly simple name, for
                    // example "ZenlaNia.Citavi.Foo, ZenlaNia.Citavi". Writable is false, so the
                    // entry is only written, never read back into a property. Insertion at index 0
                    // puts it first in the output.
                    var typeProperty = new JsonProperty
                    {
                        PropertyName = "$type",
                        UnderlyingName = "$type",
                        Readable = true,
                        Writable = false,
                        PropertyType = typeof(string),
                        DeclaringType = typeof(string),
                        ItemIsReference = false,
                        ValueProvider = new FixedValueProvider($"{type.FullName}, {type.Assembly.GetName().Name}"),
                    };
                    result.Insert(0, typeProperty);

                    // The cache is written only after the "$type" entry is added, so no caller
                    // ever receives a partial list.
                    _cache[type] = result;
                }
            }
            // On a cache hit, the same list instance is handed to every caller for this type.
            return result;

        }
        /// <summary>
        /// Starts from the base property and then lets the Citavi attribute override it. Readable
        /// and Writable come from the property's own accessors, and Ignored is cleared, so an
        /// ignore decision made by the base resolver does not hide an attributed property.
        /// </summary>
        private JsonProperty CreateProperty(
            PropertyInfo member,
            MemberSerialization memberSerialization,
            CitaviDataMemberAttribute citaviDataMemberAttribute)
        {
            var jsonProperty = base.CreateProperty(member, memberSerialization);
            // The base resolver may decline the member. The null is passed up and removed by the
            // filter in CreateProperties.
            if (jsonProperty is null)
            {
                return null;
            }

            jsonProperty.Readable = member.CanRead;
            jsonProperty.Writable = member.CanWrite;
            jsonProperty.Ignored = false;

            // A null Name keeps whatever name the base resolver chose.
            if (citaviDataMemberAttribute.Name != null)
            {
                jsonProperty.PropertyName = citaviDataMemberAttribute.Name;
            }

            // The delegate captures the member, the property and the attribute and asks the
            // attribute for each instance at serialization time, passing the resolver's context.
            jsonProperty.ShouldSerialize = instance => citaviDataMemberAttribute.ShouldSerialize(member, jsonProperty, instance, ContextType);
            return jsonProperty;
        }
    }
}
