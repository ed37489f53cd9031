using System.Collections.Generic;
using Newtonsoft.Json;
using System.ComponentModel;
using System.ComponentModel.DataAnnotations;

namespace ZenlaNia.Citavi.DataExchange.RightFind
{
    [System.CodeDom.Compiler.GeneratedCodeAttribute("NJsonSchema", "14.1.0.0 (NJsonSchema v11.0.2.0 (Newtonsoft.Json v13.0.0.0))")]
    public class JsonWebToken
    {
        [JsonProperty("access_token", Required = Required.Default, NullValueHandling = NullValueHandling.Ignore)]
        public string Access_token { get; set; }

        [JsonProperty("refresh_token", Required = Required.Default, NullValueHandling = NullValueHandling.Ignore)]
        public string Refresh_token { get; set; }

        [JsonProperty("token_type", Required = Required.Default, NullValueHandling = NullValueHandling.Ignore)]
        public string Token_type { get; set; }

        [JsonProperty("expires_in", Required = Required.DisallowNull, NullValueHandling = NullValueHandling.Ignore)]
        public int Expires_in { get; set; }

        private System.Collections.Generic.IDictionary<string, object> _additionalProperties;

        [JsonExtensionData]
        public System.Collections.Generic.IDictionary<string, object> AdditionalProperties
        {
            get { return _additionalProperties ?? (_additionalProperties = new System.Collections.Generic.Dictionary<string, object>()); }
            set { _additionalProperties = value; }
        }
    }

    [System.CodeDom.Compiler.GeneratedCodeAttribute("NJsonSchema", "14.1.0.0 (NJsonSchema v11.0.2.0 (Newtonsoft.Json v13.0.0.0))")]
    public class LibraryCustomField
    {
        [JsonProperty("fieldSetId", Required = Required.DisallowNull, NullValueHandling = NullValueHandling.Ignore)]
        public int FieldSetId { get; set; }

        [JsonProperty("name", Required = Required.Default, NullValueHandling = NullValueHandling.Ignore)]
        public string Name { get; set; }

        [JsonProperty("mapping", Required = Required.DisallowNull, NullValueHandling = NullValueHandling.Ignore)]
        public LibraryCustomFieldMapping Mapping { get; set; }

        [JsonProperty("defaultValue", Required = Required.Default, NullValueHandling = NullValueHandling.Ignore)]
        public string DefaultValue { get; set; }

        [JsonProperty("displayOrder", Required = Required.DisallowNull, NullValueHandling = NullValueHandling.Ignore)]
        public int DisplayOrder { get; set; }

        [JsonProperty("options", Required = Required.DisallowNull, NullValueHandling = NullValueHandling.Ignore)]
        public LibraryCustomFieldOptions Options { get; set; }

        [JsonProperty("choices", Required = Required.Default, NullValueHandling = NullValueHandling.Ignore)]
        public string Choices { get; set; }

        [JsonProperty("isStringField", Required = Required.DisallowNull, NullValueHandling = NullValueHandling.Ignore)]
        public bool IsStringField { get; set; }

        [JsonProperty("isDateField", Required = Required.DisallowNull, NullValueHandling = NullValueHandling.Ignore)]
        public bool IsDateField { get; set; }

        [JsonProperty("isIntField", Required = Required.DisallowNull, NullValueHandling = NullValueHandling.Ignore)]
        public bool IsIntField { get; set; }

        [JsonProperty("isRequired", Required = Required.DisallowNull, NullValueHandling = NullValueHandling.Ignore)]
        public bool IsRequired { get; set; }

        [JsonProperty("isChoice", Required = Required.DisallowNull, NullValueHandling = NullValueHandling.Ignore)]
        public bool IsChoice { get; set; }

        [JsonProperty("isMultiValue", Required = Required.DisallowNull, NullValueHandling = NullValueHandling.Ignore)]
        public bool IsMultiValue { get; set; }

        [JsonProperty("useCheckbox", Required = Required.DisallowNull, NullValueHandling = NullValueHandling.Ignore)]
        public bool UseCheckbox { get; set; }

        [JsonProperty("useTextbox", Required = Required.DisallowNull, NullValueHandling = NullValueHandling.Ignore)]
        public bool UseTextbox { get; set; }

        [JsonProperty("useDropdown", Required = Required.DisallowNull, NullValueHandling = NullValueHandling.Ignore)]
        public bool UseDropdown { get; set; }

        [JsonProperty("useMultiValueListbox", Required = Required.DisallowNull, NullValueHandling = NullValueHandling.Ignore)]
        public bool UseMultiValueListbox { get; set; }

        [JsonProperty("useLink", Required = Required.DisallowNull, NullValueHandling = NullValueHandling.Ignore)]
        public bool UseLink { get; set; }

        [JsonProperty("id", Required = Required.DisallowNull, NullValueHandling = NullValueHandling.Ignore)]
        public int Id { get; set; }

        [JsonProperty("inDb", Required = Required.DisallowNull, NullValueHandling = NullValueHandling.Ignore)]
        public bool InDb { get; set; }

        [JsonProperty("auditing", Required = Required.DisallowNull, NullValueHandling = NullValueHandling.Ignore)]
        public bool Auditing { get; set; }

        [JsonProperty("auditSource", Required = Required.Default, NullValueHandling = NullValueHandling.Ignore)]
        public string AuditSource { get; set; }

        private System.Collections.Generic.IDictionary<string, object> _additionalProperties;

        [JsonExtensionData]
        public System.Collections.Generic.IDictionary<string, object> AdditionalProperties
        {
            get { return _additionalProperties ?? (_additionalProperties = new System.Collections.Generic.Dictionary<string, object>()); }
            set { _additionalProperties = value; }
        }
    }
}
