using Newtonsoft.Json;
using System.Collections.Generic;
using System.ComponentModel.DataAnnotations;
using System.Linq;
using System.Runtime.Serialization;
using System.Text;

namespace ZenlaNia.Citavi.DataExchange.WorldCatModel
{
    /// <summary>
    /// Data contract for cataloguing details; all four members are optional strings kept as
    /// received.
    /// </summary>
    [DataContract(Name = "CatalogingInfo")]
    public class CatalogingInfo : IValidatableObject
    {
        /// <summary>
        /// Initializes a new instance of the <see cref="CatalogingInfo" /> class.
        /// </summary>
        /// <param name="catalogingAgency">catalogingAgency.</param>
        /// <param name="transcribingAgency">transcribingAgency.</param>
        /// <param name="catalogingLanguage">catalogingLanguage.</param>
        /// <param name="levelOfCataloging">levelOfCataloging.</param>
        public CatalogingInfo(string catalogingAgency = default(string), string transcribingAgency = default(string), string catalogingLanguage = default(string), string levelOfCataloging = default(string))
        {
            // The agency and language strings are stored without checking, so codes and free text
            // are kept exactly as received.
            this.CatalogingAgency = catalogingAgency;
            this.TranscribingAgency = transcribingAgency;
            this.CatalogingLanguage = catalogingLanguage;
            // LevelOfCataloging is a string, not an enum, so values that are not known ahead of
            // time still round-trip.
            this.LevelOfCataloging = levelOfCataloging;
        }

        /// <summary>
        /// Gets or Sets CatalogingAgency
        /// </summary>
        [DataMember(Name = "catalogingAgency", EmitDefaultValue = false)]
        public string CatalogingAgency { get; set; }

        /// <summary>
        /// Gets or Sets TranscribingAgency
        /// </summary>
        [DataMember(Name = "transcribingAgency", EmitDefaultValue = false)]
        public string TranscribingAgency { get; set; }

        /// <summary>
        /// Gets or Sets CatalogingLanguage
        /// </summary>
        [DataMember(Name = "catalogingLanguage", EmitDefaultValue = false)]
        public string CatalogingLanguage { get; set; }

        /// <summary>
        /// Gets or Sets LevelOfCataloging
        /// </summary>
        [DataMember(Name = "levelOfCataloging", EmitDefaultValue = false)]
        public string LevelOfCataloging { get; set; }

        /// <summary>
        /// Returns the string presentation of the object
        /// </summary>
        /// <returns>string presentation of the object</returns>
        public override string ToString()
        {
            StringBuilder sb = new StringBuilder();
            sb.Append("class CatalogingInfo {\n");
            // Each member is printed on its own line; a null one prints as an empty value after
            // its label.
            sb.Append("  CatalogingAgency: ").Append(CatalogingAgency).Append("\n");
            sb.Append("  TranscribingAgency: ").Append(TranscribingAgency).Append("\n");
            sb.Append("  CatalogingLanguage: ").Append(CatalogingLanguage).Append("\n");
            sb.Append("  LevelOfCataloging: ").Append(LevelOfCataloging).Append("\n");
            sb.Append("}\n");
            return sb.ToString();
        }

        /// <summary>
        /// Returns the JSON string presentation of the object
        /// </summary>
        /// <returns>JSON string presentation of the object</returns>
        public virtual string ToJson()
        {
            // Null members are left out of the JSON output.
            return Newtonsoft.Json.JsonConvert.SerializeObject(this, Newtonsoft.Json.Formatting.Indented);
        }

        /// <summary>
        /// To validate all properties of the instance
        /// </summary>
        /// <param name="validationContext">Validation context</param>
        /// <returns>Validation Result</returns>
        IEnumerable<System.ComponentModel.DataAnnotations.ValidationResult> System.ComponentModel.DataAnnotations.IValidatableObject.Validate(ValidationContext validationContext)
        {
            // No rules are checked, so validation always succeeds.
            yield break;
        }
    }
}
