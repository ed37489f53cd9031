using Newtonsoft.Json;
using System.Collections.Generic;
using System.ComponentModel.DataAnnotations;
using System.Linq;
using System.Runtime.Serialization;
using System.Text;

namespace ZenlaNia.Citavi.DataExchange.WorldCatModel
{
    /// <summary>
    /// Data contract for the dates of a record; the publication date is kept as the text the catalogue gives.
    /// </summary>
    [DataContract(Name = "DateObject")]
    public class DateObject : IValidatableObject
    {
        /// <summary>
        /// Initializes a new instance of the <see cref="DateObject" /> class.
        /// </summary>
        /// <param name="publicationDate">publicationDate.</param>
        public DateObject(string publicationDate = default(string))
        {
            this.PublicationDate = publicationDate;
        }

        /// <summary>
        /// Gets or Sets PublicationDate
        /// </summary>
        [DataMember(Name = "publicationDate", EmitDefaultValue = false)]
        public string PublicationDate { get; set; }

        /// <summary>
        /// Returns the string presentation of the object
        /// </summary>
        /// <returns>string presentation of the object</returns>
        public override string ToString()
        {
            StringBuilder sb = new StringBuilder();
            sb.Append("class DateObject {\n");
            sb.Append("  PublicationDate: ").Append(PublicationDate).Append("\n");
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
