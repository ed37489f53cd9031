using Newtonsoft.Json;
using System.Collections.Generic;
using System.ComponentModel.DataAnnotations;
using System.Linq;
using System.Runtime.Serialization;
using System.Text;

namespace ZenlaNia.Citavi.DataExchange.WorldCatModel
{
    /// <summary>
    /// Data contract for the host item a record is part of (title, author and publication details of the source).
    /// </summary>
    [DataContract(Name = "Source")]
    public class Source : IValidatableObject
    {
        /// <summary>
        /// Initializes a new instance of the <see cref="Source" /> class.
        /// </summary>
        /// <param name="sourceTitle">sourceTitle.</param>
        /// <param name="sourceAuthor">sourceAuthor.</param>
        /// <param name="publicationInformation">publicationInformation.</param>
        public Source(string sourceTitle = default(string), string sourceAuthor = default(string), string publicationInformation = default(string))
        {
            this.SourceTitle = sourceTitle;
            this.SourceAuthor = sourceAuthor;
            this.PublicationInformation = publicationInformation;
        }

        /// <summary>
        /// Gets or Sets SourceTitle
        /// </summary>
        [DataMember(Name = "sourceTitle", EmitDefaultValue = false)]
        public string SourceTitle { get; set; }

        /// <summary>
        /// Gets or Sets SourceAuthor
        /// </summary>
        [DataMember(Name = "sourceAuthor", EmitDefaultValue = false)]
        public string SourceAuthor { get; set; }

        /// <summary>
        /// Gets or Sets PublicationInformation
        /// </summary>
        [DataMember(Name = "publicationInformation", EmitDefaultValue = false)]
        public string PublicationInformation { get; set; }

        /// <summary>
        /// Returns the string presentation of the object
        /// </summary>
        /// <returns>string presentation of the object</returns>
        public override string ToString()
        {
            StringBuilder sb = new StringBuilder();
            sb.Append("class Source {\n");
            sb.Append("  SourceTitle: ").Append(SourceTitle).Append("\n");
            sb.Append("  SourceAuthor: ").Append(SourceAuthor).Append("\n");
            sb.Append("  PublicationInformation: ").Append(PublicationInformation).Append("\n");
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
