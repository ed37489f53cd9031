
/*
 * Models one highlight span for Newtonsoft.Json: a Type plus integer Start and Length, and two
 * optional integer ids. JSON keys that match no property are kept in a side dictionary, so they
 * survive a read-then-write round trip.
 */
namespace ZenlaNia.Citavi.DataExchange.RightFind
{
    [global::System.CodeDom.Compiler.GeneratedCode("NJsonSchema", "14.1.0.0 (NJsonSchema v11.0.2.0 (Newtonsoft.Json v13.0.0.0))")]
    public class ContentSearchHighlightModel
    {
    
        [global::Newtonsoft.Json.JsonPropertyAttribute("type", Required = global::Newtonsoft.Json.Required.DisallowNull, NullValueHandling = global::Newtonsoft.Json.NullValueHandling.Ignore)]
        public ContentSearchHighlightType Type { get; set; } = default!;
        /// <summary>
        /// Start and Length are plain ints, so NullValueHandling.Ignore never applies and both are
        /// always written, as 0 when unset. An absent key leaves 0, so a missing value reads the
        /// same as 0.
        /// </summary>
        [global::Newtonsoft.Json.JsonPropertyAttribute("start", Required = global::Newtonsoft.Json.Required.DisallowNull, NullValueHandling = global::Newtonsoft.Json.NullValueHandling.Ignore)]
        public int Start { get; set; } = default!;
        [global::Newtonsoft.Json.JsonPropertyAttribute("length", Required = global::Newtonsoft.Json.Required.DisallowNull, NullValueHandling = global::Newtonsoft.Json.NullValueHandling.Ignore)]
        public int Length { get; set; } = default!;
        /// <summary>
        /// Nullable, so an absent id stays null and is left out on write.
        /// </summary>
        [global::Newtonsoft.Json.JsonPropertyAttribute("descriptorId", Required = global::Newtonsoft.Json.Required.Default, NullValueHandling = global::Newtonsoft.Json.NullValueHandling.Ignore)]
        public int? DescriptorId { get; set; }
    
        [global::Newtonsoft.Json.JsonPropertyAttribute("vocabularyId", Required = global::Newtonsoft.Json.Required.Default, NullValueHandling = global::Newtonsoft.Json.NullValueHandling.Ignore)]
        public int? VocabularyId { get; set; }

        private System.Collections.Generic.IDictionary<string, object>? _additionalProperties;

        [global::Newtonsoft.Json.JsonExtensionData]
        public System.Collections.Generic.IDictionary<string, object> AdditionalProperties
        {
            // Creates the dictionary on first access, so it is never null. After null is set, the
            // next get starts empty.
            get { return _additionalProperties ?? (_additionalProperties = new System.Collections.Generic.Dictionary<string, object>()); }
            set { _additionalProperties = value; }
        }
    }

}
