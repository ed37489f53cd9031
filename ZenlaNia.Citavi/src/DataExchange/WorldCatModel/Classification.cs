using Newtonsoft.Json;
using System.Collections.Generic;
using System.ComponentModel.DataAnnotations;
using System.Linq;
using System.Runtime.Serialization;
using System.Text;

namespace ZenlaNia.Citavi.DataExchange.WorldCatModel
{
    /// <summary>
    /// Data contract for the classification numbers of a record; each scheme is a separate optional
    /// member, and GovDoc may hold more than one value.
    /// </summary>
    [DataContract(Name = "Classification")]
    public class Classification : IValidatableObject
    {
        /// <summary>
        /// Initializes a new instance of the <see cref="Classification" /> class.
        /// </summary>
        /// <param name="dewey">dewey.</param>
        /// <param name="lc">lc.</param>
        /// <param name="nlm">nlm.</param>
        /// <param name="govDoc">govDoc.</param>
        public Classification(string dewey = default(string), string lc = default(string), string nlm = default(string), List<string> govDoc = default(List<string>))
        {
            // The class numbers are stored as given, without any format checks, and any of them
            // may be null.
            this.Dewey = dewey;
            this.Lc = lc;
            this.Nlm = nlm;
            // GovDoc is kept by reference and is the only list member, unlike the single-string
            // schemes.
            this.GovDoc = govDoc;
        }

        /// <summary>
        /// Gets or Sets Dewey
        /// </summary>
        [DataMember(Name = "dewey", EmitDefaultValue = false)]
        public string Dewey { get; set; }

        /// <summary>
        /// Gets or Sets Lc
        /// </summary>
        [DataMember(Name = "lc", EmitDefaultValue = false)]
        public string Lc { get; set; }

        /// <summary>
        /// Gets or Sets Nlm
        /// </summary>
        [DataMember(Name = "nlm", EmitDefaultValue = false)]
        public string Nlm { get; set; }

        /// <summary>
        /// Gets or Sets GovDoc
        /// </summary>
        [DataMember(Name = "govDoc", EmitDefaultValue = false)]
        public List<string> GovDoc { get; set; }

        /// <summary>
        /// Returns the string presentation of the object
        /// </summary>
        /// <returns>string presentation of the object</returns>
        public override string ToString()
        {
            StringBuilder sb = new StringBuilder();
            sb.Append("class Classification {\n");
            sb.Append("  Dewey: ").Append(Dewey).Append("\n");
            sb.Append("  Lc: ").Append(Lc).Append("\n");
            sb.Append("  Nlm: ").Append(Nlm).Append("\n");
            // This prints the list's type name rather than its entries, because List does not
            // override ToString.
            sb.Append("  GovDoc: ").Append(GovDoc).Append("\n");
            sb.Append("}\n");
            return sb.ToString();
        }

        /// <summary>
        /// Returns the JSON string presentation of the object
        /// </summary>
        /// <returns>JSON string presentation of the object</returns>
        public virtual string ToJson()
        {
            // Only the schemes that have a value appear in the JSON, because null members are left
            // out.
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
