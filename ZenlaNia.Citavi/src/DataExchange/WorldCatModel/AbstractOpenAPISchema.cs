/*
 * Serves as the base for types that wrap one ActualInstance object and produce their own JSON. It
 * supplies two shared Json.NET settings that differ only in how unknown JSON members are handled.
 */
using Newtonsoft.Json;
using Newtonsoft.Json.Serialization;

namespace ZenlaNia.Citavi.DataExchange.WorldCatModel
{
    public abstract class AbstractOpenAPISchema
    {
        /// <summary>
        /// MissingMemberHandling.Error makes deserialization throw when the JSON has a member the
        /// target type lacks; explicitly given names keep their spelling, other names become
        /// camelCase.
        /// </summary>
        public static readonly JsonSerializerSettings SerializerSettings = new JsonSerializerSettings
        {
            ConstructorHandling = ConstructorHandling.AllowNonPublicDefaultConstructor,
            MissingMemberHandling = MissingMemberHandling.Error,
            ContractResolver = new DefaultContractResolver
            {
                NamingStrategy = new CamelCaseNamingStrategy
                {
                    OverrideSpecifiedNames = false
                }
            }
        };

        /// <summary>
        /// Identical to SerializerSettings except that unknown JSON members are silently skipped.
        /// </summary>
        public static readonly JsonSerializerSettings AdditionalPropertiesSerializerSettings = new JsonSerializerSettings
        {
            ConstructorHandling = ConstructorHandling.AllowNonPublicDefaultConstructor,
            MissingMemberHandling = MissingMemberHandling.Ignore,
            ContractResolver = new DefaultContractResolver
            {
                NamingStrategy = new CamelCaseNamingStrategy
                {
                    OverrideSpecifiedNames = false
                }
            }
        };

        /// <summary>
        /// Gets or sets the actual instance
        /// </summary>
        public abstract object ActualInstance { get; set; }

        /// <summary>
        /// Only derived types can set this and SchemaType.
        /// </summary>
        public bool IsNullable { get; protected set; }

        public string SchemaType { get; protected set; }

        /// <summary>
        /// Returns the JSON string presentation of the object
        /// </summary>
        /// <returns>JSON string presentation of the object</returns>
        public abstract string ToJson();
    }
}
