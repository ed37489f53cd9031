using Newtonsoft.Json;
using System.Collections.Generic;
using System.ComponentModel.DataAnnotations;
using System.Linq;
using System.Runtime.Serialization;
using System.Text;

namespace ZenlaNia.Citavi.DataExchange.WorldCatModel
{
    /// <summary>
    /// Data contract for one subject heading with its type (for example "geographicalTerm" or "genreFormTerm") and the vocabulary it comes from.
    /// </summary>
    [DataContract(Name = "Subject")]
    public class Subject : IValidatableObject
    {
        /// <summary>
        /// Initializes a new instance of the <see cref="Subject" /> class.
        /// </summary>
        /// <param name="subjectName">subjectName.</param>
        /// <param name="subjectType">subjectType.</param>
        /// <param name="vocabulary">vocabulary.</param>
        public Subject(InternationalText subjectName = default(InternationalText), string subjectType = default(string), string vocabulary = default(string))
        {
            this.SubjectName = subjectName;
            this.SubjectType = subjectType;
            this.Vocabulary = vocabulary;
        }

        /// <summary>
        /// Gets or Sets SubjectName
        /// </summary>
        [DataMember(Name = "subjectName", EmitDefaultValue = false)]
        public InternationalText SubjectName { get; set; }

        /// <summary>
        /// Gets or Sets SubjectType
        /// </summary>
        [DataMember(Name = "subjectType", EmitDefaultValue = false)]
        public string SubjectType { get; set; }

        /// <summary>
        /// Gets or Sets Vocabulary
        /// </summary>
        [DataMember(Name = "vocabulary", EmitDefaultValue = false)]
        public string Vocabulary { get; set; }

        /// <summary>
        /// Returns the string presentation of the object
        /// </summary>
        /// <returns>string presentation of the object</returns>
        public override string ToString()
        {
            StringBuilder sb = new StringBuilder();
            sb.Append("class Subject {\n");
            sb.Append("  SubjectName: ").Append(SubjectName).Append("\n");
            sb.Append("  SubjectType: ").Append(SubjectType).Append("\n");
            sb.Append("  Vocabulary: ").Append(Vocabulary).Append("\n");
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
