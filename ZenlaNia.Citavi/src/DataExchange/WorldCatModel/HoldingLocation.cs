using System;
using System.Collections.Generic;
using System.ComponentModel.DataAnnotations;
using System.Linq;
using System.Runtime.Serialization;
using System.Text;

namespace ZenlaNia.Citavi.DataExchange.WorldCatModel
{
    /// <summary>
    /// Shelf placement of a holding. All three parts are optional strings, and none of them is
    /// checked.
    /// </summary>
    [DataContract(Name = "HoldingLocation")]
    public class HoldingLocation : IValidatableObject
    {
        /// <summary>
        /// Initializes a new instance of the <see cref="HoldingLocation" /> class.
        /// </summary>
        /// <param name="varHoldingLocation">varHoldingLocation.</param>
        /// <param name="sublocationCollection">sublocationCollection.</param>
        /// <param name="shelvingLocation">shelvingLocation.</param>
        public HoldingLocation(string varHoldingLocation = default(string), string sublocationCollection = default(string), string shelvingLocation = default(string))
        {
            // VarHoldingLocation maps to the JSON name "holdingLocation". The C# name differs only
            // so that it does not clash with the class name.
            this.VarHoldingLocation = varHoldingLocation;
            this.SublocationCollection = sublocationCollection;
            this.ShelvingLocation = shelvingLocation;
        }

        /// <summary>
        /// Gets or Sets VarHoldingLocation
        /// </summary>
        [DataMember(Name = "holdingLocation", EmitDefaultValue = false)]
        public string VarHoldingLocation { get; set; }

        /// <summary>
        /// Gets or Sets SublocationCollection
        /// </summary>
        [DataMember(Name = "sublocationCollection", EmitDefaultValue = false)]
        public string SublocationCollection { get; set; }

        /// <summary>
        /// Gets or Sets ShelvingLocation
        /// </summary>
        [DataMember(Name = "shelvingLocation", EmitDefaultValue = false)]
        public string ShelvingLocation { get; set; }

        /// <summary>
        /// Returns the string presentation of the object
        /// </summary>
        /// <returns>String presentation of the object</returns>
        public override string ToString()
        {
            // Null parts are printed as empty text after their labels.
            StringBuilder sb = new StringBuilder();
            sb.Append("class HoldingLocation {\n");
            sb.Append("  VarHoldingLocation: ").Append(VarHoldingLocation).Append("\n");
            sb.Append("  SublocationCollection: ").Append(SublocationCollection).Append("\n");
            sb.Append("  ShelvingLocation: ").Append(ShelvingLocation).Append("\n");
            sb.Append("}\n");
            return sb.ToString();
        }

        /// <summary>
        /// Returns the JSON string presentation of the object
        /// </summary>
        /// <returns>JSON string presentation of the object</returns>
        public virtual string ToJson()
        {
            // A null part is left out of the output only when it is written through the
            // DataContract path.
            return Newtonsoft.Json.JsonConvert.SerializeObject(this, Newtonsoft.Json.Formatting.Indented);
        }

        /// <summary>
        /// To validate all properties of the instance
        /// </summary>
        /// <param name="validationContext">Validation context</param>
        /// <returns>Validation Result</returns>
        IEnumerable<ValidationResult> IValidatableObject.Validate(ValidationContext validationContext)
        {
            // There are no validation rules, so Validate always reports success.
            yield break;
        }
    }
}
