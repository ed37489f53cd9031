/*
 * Extends Json.NET's default contract resolver and caches the property list built for each type.
 * Objects whose type derives from one of three listed base types also get a leading "$type"
 * property that names their concrete type. CitaviSettingsJsonConverter reads that property back
 * using the same AbstractTypes set, so a base type listed here is also the one the converter
 * resolves on reading.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;
using System.Threading;
using Newtonsoft.Json;
using Newtonsoft.Json.Serialization;
using ZenlaNia.Citavi.BibTeXCitationKey;
using ZenlaNia.Citavi.Citations;
using ZenlaNia.Citavi.DataExchange;

namespace ZenlaNia.Citavi.Serialization
{
    public class CitaviSettingsContractResolver : DefaultContractResolver
    {
        #region Properties

        /// <summary>
        /// Per-type cache of finished property lists; it is written only while _cacheLock is held.
        /// </summary>
        private Dictionary<Type, List<JsonProperty>> _cache = new Dictionary<Type, List<JsonProperty>>();
        private object _cacheLock = new object();

        /// <summary>
        /// Built once through LazyInitializer. CitaviSettingsJsonConverter.CanConvert matches these
        /// exact base types, while CreateProperties matches only their subclasses.
        /// </summary>
        internal static HashSet<Type> AbstractTypes = LazyInitializer.EnsureInitialized(ref _abstractTypestypes, () => new HashSet<Type>
        {
            typeof(LaTeXCommand),
            typeof(KeyItem),
            typeof(DataExchangeProperty)
        });

        private static HashSet<Type> _abstractTypestypes;

        #endregion

        #region Constructors
        
        public CitaviSettingsContractResolver()
        {

        }

        #endregion

        #region Methods

        protected override IList<JsonProperty> CreateProperties(Type type, MemberSerialization memberSerialization)
        {
            // The unlocked lookup serves types that are already built. The second lookup inside
            // the lock stops two threads that both missed from building the same type twice. The
            // key is the type alone, so the list first built for a type is returned for every
            // later memberSerialization value, and all callers share that one list instance.
            if (!_cache.TryGetValue(type, out var properties))
            {
                lock (_cacheLock)
                {
                    if (!_cache.TryGetValue(type, out properties))
                    {
                        var newProperties = base.CreateProperties(type, memberSerialization);

                        // IsSubclassOf is true only for derived types, not for the listed base
                        // types themselves.
                        if (AbstractTypes.Any(a => type.IsSubclassOf(a)))
                        {
                            // Put first so the type name comes before the data. Its value is
                            // "Full.Type.Name, AssemblyName", e.g.
                            // "ZenlaNia.Citavi.Citations.CiteCommand, Citavi".
                            newProperties.Insert(0, new JsonProperty()
                            {
                                PropertyName = "$type",
                                UnderlyingName = "$type",
                                Readable = true,
                                Writable = false,
                                PropertyType = typeof(string),
                                DeclaringType = typeof(string),
                                ItemIsReference = false,
                                ValueProvider = new FixedValueProvider(type.FullName + ", " + type.Assembly.GetName().Name)
                            });
                        }

                        _cache[type] = properties = new List<JsonProperty>(newProperties);
                    }
                }
            }
            return properties;
        }

        #endregion

    }
}
