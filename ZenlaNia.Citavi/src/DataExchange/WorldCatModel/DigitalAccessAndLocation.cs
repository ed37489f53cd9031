using Newtonsoft.Json;
using System.Collections.Generic;
using System.ComponentModel.DataAnnotations;
using System.Linq;
using System.Runtime.Serialization;
using System.Text;

namespace ZenlaNia.Citavi.DataExchange.WorldCatModel
{
    /// <summary>
    /// Data contract for one online location of a record: its URI and the material found there.
    /// </summary>
    [DataContract(Name = "DigitalAccessAndLocation")]
    public class DigitalAccessAndLocation : IValidatableObject
    {
        /// <summary>
        /// Initializes a new instance of the <see cref="DigitalAccessAndLocation" /> class.
        /// </summary>
        /// <param name="uri">uri.</param>
        /// <param name="materialSpecified">materialSpecified.</param>
        public DigitalAccessAndLocation(string uri = default(string), string materialSpecified = default(string))
        {
            this.Uri = uri;
            this.MaterialSpecified = materialSpecified;
        }

        /// <summary>
        /// Gets or Sets Uri
        /// </summary>
        [DataMember(Name = "uri", EmitDefaultValue = false)]
        public string Uri { get; set; }

        /// <summary>
        /// Gets or Sets MaterialSpecified
        /// </summary>
        [DataMember(Name = "materialSpecified", EmitDefaultValue = false)]
        public string MaterialSpecified { get; set; }

        /// <summary>
        /// Returns the string presentation of the object
        /// </summary>
        /// <returns>string presentation of the object</returns>
        public override string ToString()
        {
            StringBuilder sb = new StringBuilder();
            sb.Append("class DigitalAccessAndLocation {\n");
            sb.Append("  Uri: ").Append(Uri).Append("\n");
            sb.Append("  MaterialSpecified: ").Append(MaterialSpecified).Append("\n");
            sb.Append("}\n");
            return sb.ToString();
        }

        /// <summary>
        /// Returns the JSON string presentation of the object
        /// </summary>
        /// <returns>JSON string presentation of the object</returns>
        public virtual string ToJson()
        {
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
