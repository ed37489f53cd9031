using Newtonsoft.Json;
using System.Collections.Generic;
using System.ComponentModel.DataAnnotations;
using System.Linq;
using System.Runtime.Serialization;
using System.Text;

namespace ZenlaNia.Citavi.DataExchange.WorldCatModel
{
    /// <summary>
    /// Data contract for one creator: a person (first and second name) or a body (non-person name); Type tells which, for example "corporation".
    /// </summary>
    [DataContract(Name = "Creator")]
    public class Creator : IValidatableObject
    {
        /// <summary>
        /// Initializes a new instance of the <see cref="Creator" /> class.
        /// </summary>
        /// <param name="firstName">firstName.</param>
        /// <param name="secondName">secondName.</param>
        /// <param name="nonPersonName">nonPersonName.</param>
        /// <param name="type">type.</param>
        public Creator(InternationalText firstName = default(InternationalText), InternationalText secondName = default(InternationalText), InternationalText nonPersonName = default(InternationalText), string type = default(string))
        {
            this.FirstName = firstName;
            this.SecondName = secondName;
            this.NonPersonName = nonPersonName;
            this.Type = type;
        }

        /// <summary>
        /// Gets or Sets FirstName
        /// </summary>
        [DataMember(Name = "firstName", EmitDefaultValue = false)]
        public InternationalText FirstName { get; set; }

        /// <summary>
        /// Gets or Sets SecondName
        /// </summary>
        [DataMember(Name = "secondName", EmitDefaultValue = false)]
        public InternationalText SecondName { get; set; }

        /// <summary>
        /// Gets or Sets NonPersonName
        /// </summary>
        [DataMember(Name = "nonPersonName", EmitDefaultValue = false)]
        public InternationalText NonPersonName { get; set; }

        /// <summary>
        /// Gets or Sets Type
        /// </summary>
        [DataMember(Name = "type", EmitDefaultValue = false)]
        public string Type { get; set; }

        /// <summary>
        /// Returns the string presentation of the object
        /// </summary>
        /// <returns>string presentation of the object</returns>
        public override string ToString()
        {
            StringBuilder sb = new StringBuilder();
            sb.Append("class Creator {\n");
            sb.Append("  FirstName: ").Append(FirstName).Append("\n");
            sb.Append("  SecondName: ").Append(SecondName).Append("\n");
            sb.Append("  NonPersonName: ").Append(NonPersonName).Append("\n");
            sb.Append("  Type: ").Append(Type).Append("\n");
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
