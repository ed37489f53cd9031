using Newtonsoft.Json;
using System.Collections.Generic;
using System.ComponentModel.DataAnnotations;
using System.Linq;
using System.Runtime.Serialization;
using System.Text;

namespace ZenlaNia.Citavi.DataExchange.WorldCatModel
{
    /// <summary>
    /// Data contract for the descriptive parts of a record: abstracts, summaries and the physical description.
    /// </summary>
    [DataContract(Name = "Description")]
    public class Description : IValidatableObject
    {
        /// <summary>
        /// Initializes a new instance of the <see cref="Description" /> class.
        /// </summary>
        /// <param name="abstracts">abstracts.</param>
        /// <param name="summaries">summaries.</param>
        /// <param name="physicalDescription">physicalDescription.</param>
        public Description(List<LocalizableText> abstracts = default(List<LocalizableText>), List<LocalizableText> summaries = default(List<LocalizableText>), string physicalDescription = default(string))
        {
            this.Abstracts = abstracts;
            this.Summaries = summaries;
            this.PhysicalDescription = physicalDescription;
        }

        /// <summary>
        /// Gets or Sets Abstracts
        /// </summary>
        [DataMember(Name = "abstracts", EmitDefaultValue = false)]
        public List<LocalizableText> Abstracts { get; set; }

        /// <summary>
        /// Gets or Sets Summaries
        /// </summary>
        [DataMember(Name = "summaries", EmitDefaultValue = false)]
        public List<LocalizableText> Summaries { get; set; }

        /// <summary>
        /// Gets or Sets PhysicalDescription
        /// </summary>
        [DataMember(Name = "physicalDescription", EmitDefaultValue = false)]
        public string PhysicalDescription { get; set; }

        /// <summary>
        /// Returns the string presentation of the object
        /// </summary>
        /// <returns>string presentation of the object</returns>
        public override string ToString()
        {
            StringBuilder sb = new StringBuilder();
            sb.Append("class Description {\n");
            sb.Append("  Abstracts: ").Append(Abstracts).Append("\n");
            sb.Append("  Summaries: ").Append(Summaries).Append("\n");
            sb.Append("  PhysicalDescription: ").Append(PhysicalDescription).Append("\n");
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
