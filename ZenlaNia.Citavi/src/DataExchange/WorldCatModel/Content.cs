using Newtonsoft.Json;
using System.Collections.Generic;
using System.ComponentModel.DataAnnotations;
using System.Linq;
using System.Runtime.Serialization;
using System.Text;

namespace ZenlaNia.Citavi.DataExchange.WorldCatModel
{
    /// <summary>
    /// Data contract for a content note: an international-text note together with lists of titles,
    /// other information, statements of responsibility and URIs.
    /// </summary>
    [DataContract(Name = "Content")]
    public class Content : IValidatableObject
    {
        /// <summary>
        /// Initializes a new instance of the <see cref="Content" /> class.
        /// </summary>
        /// <param name="contentNote">contentNote.</param>
        /// <param name="titles">titles.</param>
        /// <param name="miscellaneousInfo">miscellaneousInfo.</param>
        /// <param name="statementsOfResponsibility">statementsOfResponsibility.</param>
        /// <param name="uris">uris.</param>
        public Content(InternationalText contentNote = default(InternationalText), List<string> titles = default(List<string>), List<string> miscellaneousInfo = default(List<string>), List<string> statementsOfResponsibility = default(List<string>), List<string> uris = default(List<string>))
        {
            // ContentNote uses InternationalText, while the lists hold plain strings; no member is
            // required.
            this.ContentNote = contentNote;
            // The lists are parallel only by name; nothing makes Titles and
            // StatementsOfResponsibility the same length or keeps them in step.
            this.Titles = titles;
            this.MiscellaneousInfo = miscellaneousInfo;
            this.StatementsOfResponsibility = statementsOfResponsibility;
            // URIs are kept as strings and are not parsed or checked.
            this.Uris = uris;
        }

        /// <summary>
        /// Gets or Sets ContentNote
        /// </summary>
        [DataMember(Name = "contentNote", EmitDefaultValue = false)]
        public InternationalText ContentNote { get; set; }

        /// <summary>
        /// Gets or Sets Titles
        /// </summary>
        [DataMember(Name = "titles", EmitDefaultValue = false)]
        public List<string> Titles { get; set; }

        /// <summary>
        /// Gets or Sets MiscellaneousInfo
        /// </summary>
        [DataMember(Name = "miscellaneousInfo", EmitDefaultValue = false)]
        public List<string> MiscellaneousInfo { get; set; }

        /// <summary>
        /// Gets or Sets StatementsOfResponsibility
        /// </summary>
        [DataMember(Name = "statementsOfResponsibility", EmitDefaultValue = false)]
        public List<string> StatementsOfResponsibility { get; set; }

        /// <summary>
        /// Gets or Sets Uris
        /// </summary>
        [DataMember(Name = "uris", EmitDefaultValue = false)]
        public List<string> Uris { get; set; }

        /// <summary>
        /// Returns the string presentation of the object
        /// </summary>
        /// <returns>string presentation of the object</returns>
        public override string ToString()
        {
            StringBuilder sb = new StringBuilder();
            sb.Append("class Content {\n");
            // The note prints through InternationalText's own ToString, and the lists print their
            // type name.
            sb.Append("  ContentNote: ").Append(ContentNote).Append("\n");
            sb.Append("  Titles: ").Append(Titles).Append("\n");
            sb.Append("  MiscellaneousInfo: ").Append(MiscellaneousInfo).Append("\n");
            sb.Append("  StatementsOfResponsibility: ").Append(StatementsOfResponsibility).Append("\n");
            sb.Append("  Uris: ").Append(Uris).Append("\n");
            sb.Append("}\n");
            return sb.ToString();
        }

        /// <summary>
        /// Returns the JSON string presentation of the object
        /// </summary>
        /// <returns>JSON string presentation of the object</returns>
        public virtual string ToJson()
        {
            // Null members are left out, so an empty Content serializes as an empty object.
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
