using Newtonsoft.Json;
using System.Collections.Generic;
using System.ComponentModel.DataAnnotations;
using System.Linq;
using System.Runtime.Serialization;
using System.Text;

namespace ZenlaNia.Citavi.DataExchange.WorldCatModel
{
    /// <summary>
    /// Data contract for a caption and value pair of strings; both are optional and a null one is
    /// left out when serialized.
    /// </summary>
    [DataContract(Name = "CaptionValuePair")]
    public class CaptionValuePair : IValidatableObject
    {
        /// <summary>
        /// Initializes a new instance of the <see cref="CaptionValuePair" /> class.
        /// </summary>
        /// <param name="caption">caption.</param>
        /// <param name="value">value.</param>
        public CaptionValuePair(string caption = default(string), string value = default(string))
        {
            // Neither argument is checked, so a pair can have a value without a caption, or the
            // other way round.
            this.Caption = caption;
            this.Value = value;
        }

        /// <summary>
        /// Gets or Sets Caption
        /// </summary>
        [DataMember(Name = "caption", EmitDefaultValue = false)]
        public string Caption { get; set; }

        /// <summary>
        /// Gets or Sets Value
        /// </summary>
        [DataMember(Name = "value", EmitDefaultValue = false)]
        public string Value { get; set; }

        /// <summary>
        /// Returns the string presentation of the object
        /// </summary>
        /// <returns>string presentation of the object</returns>
        public override string ToString()
        {
            StringBuilder sb = new StringBuilder();
            sb.Append("class CaptionValuePair {\n");
            // A null caption or value prints as an empty value after its label.
            sb.Append("  Caption: ").Append(Caption).Append("\n");
            sb.Append("  Value: ").Append(Value).Append("\n");
            sb.Append("}\n");
            return sb.ToString();
        }

        /// <summary>
        /// Returns the JSON string presentation of the object
        /// </summary>
        /// <returns>JSON string presentation of the object</returns>
        public virtual string ToJson()
        {
            // If both members are null, the JSON is an empty object.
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
