using System;
using System.Collections.Generic;
using System.ComponentModel.DataAnnotations;
using System.Linq;
using System.Runtime.Serialization;
using System.Text;

namespace ZenlaNia.Citavi.DataExchange.WorldCatModel
{
    /// <summary>
    /// Standard identifiers of a title. OclcNumber is a long, while MergedOclcNumbers holds
    /// strings.
    /// </summary>
    [DataContract(Name = "Identifier")]
    public class Identifier : IValidatableObject
    {
        /// <summary>
        /// Initializes a new instance of the <see cref="Identifier" /> class.
        /// </summary>
        /// <param name="oclcNumber">oclcNumber.</param>
        /// <param name="lccn">lccn.</param>
        /// <param name="isbns">isbns.</param>
        /// <param name="issns">issns.</param>
        /// <param name="externalIdentifiers">externalIdentifiers.</param>
        /// <param name="otherStandardIdentifiers">otherStandardIdentifiers.</param>
        /// <param name="dois">dois.</param>
        /// <param name="mergedOclcNumbers">mergedOclcNumbers.</param>
        /// <param name="gpoNumber">gpoNumber.</param>
        public Identifier(long oclcNumber = default(long), string lccn = default(string), List<string> isbns = default(List<string>), List<string> issns = default(List<string>), List<ExternalIdentifier> externalIdentifiers = default(List<ExternalIdentifier>), List<StandardIdentifier> otherStandardIdentifiers = default(List<StandardIdentifier>), List<string> dois = default(List<string>), List<string> mergedOclcNumbers = default(List<string>), List<string> gpoNumber = default(List<string>))
        {
            // OclcNumber defaults to 0, and under EmitDefaultValue false a 0 is left out of the
            // output rather than written.
            this.OclcNumber = oclcNumber;
            // Every list is stored by reference with no de-duplication, so duplicate identifiers
            // are kept.
            this.Lccn = lccn;
            this.Isbns = isbns;
            this.Issns = issns;
            this.ExternalIdentifiers = externalIdentifiers;
            this.OtherStandardIdentifiers = otherStandardIdentifiers;
            this.Dois = dois;
            this.MergedOclcNumbers = mergedOclcNumbers;
            this.GpoNumber = gpoNumber;
        }

        /// <summary>
        /// Gets or Sets OclcNumber
        /// </summary>
        [DataMember(Name = "oclcNumber", EmitDefaultValue = false)]
        public long OclcNumber { get; set; }

        /// <summary>
        /// Gets or Sets Lccn
        /// </summary>
        [DataMember(Name = "lccn", EmitDefaultValue = false)]
        public string Lccn { get; set; }

        /// <summary>
        /// Gets or Sets Isbns
        /// </summary>
        [DataMember(Name = "isbns", EmitDefaultValue = false)]
        public List<string> Isbns { get; set; }

        /// <summary>
        /// Gets or Sets Issns
        /// </summary>
        [DataMember(Name = "issns", EmitDefaultValue = false)]
        public List<string> Issns { get; set; }

        /// <summary>
        /// Gets or Sets ExternalIdentifiers
        /// </summary>
        [DataMember(Name = "externalIdentifiers", EmitDefaultValue = false)]
        public List<ExternalIdentifier> ExternalIdentifiers { get; set; }

        /// <summary>
        /// Gets or Sets OtherStandardIdentifiers
        /// </summary>
        [DataMember(Name = "otherStandardIdentifiers", EmitDefaultValue = false)]
        public List<StandardIdentifier> OtherStandardIdentifiers { get; set; }

        /// <summary>
        /// Gets or Sets Dois
        /// </summary>
        [DataMember(Name = "dois", EmitDefaultValue = false)]
        public List<string> Dois { get; set; }

        /// <summary>
        /// Gets or Sets MergedOclcNumbers
        /// </summary>
        [DataMember(Name = "mergedOclcNumbers", EmitDefaultValue = false)]
        public List<string> MergedOclcNumbers { get; set; }

        /// <summary>
        /// Gets or Sets GpoNumber
        /// </summary>
        [DataMember(Name = "gpoNumber", EmitDefaultValue = false)]
        public List<string> GpoNumber { get; set; }

        /// <summary>
        /// Returns the string presentation of the object
        /// </summary>
        /// <returns>String presentation of the object</returns>
        public override string ToString()
        {
            // The lists print as type names, not their entries.
            StringBuilder sb = new StringBuilder();
            sb.Append("class Identifier {\n");
            sb.Append("  OclcNumber: ").Append(OclcNumber).Append("\n");
            sb.Append("  Lccn: ").Append(Lccn).Append("\n");
            sb.Append("  Isbns: ").Append(Isbns).Append("\n");
            sb.Append("  Issns: ").Append(Issns).Append("\n");
            sb.Append("  ExternalIdentifiers: ").Append(ExternalIdentifiers).Append("\n");
            sb.Append("  OtherStandardIdentifiers: ").Append(OtherStandardIdentifiers).Append("\n");
            sb.Append("  Dois: ").Append(Dois).Append("\n");
            sb.Append("  MergedOclcNumbers: ").Append(MergedOclcNumbers).Append("\n");
            sb.Append("  GpoNumber: ").Append(GpoNumber).Append("\n");
            sb.Append("}\n");
            return sb.ToString();
        }

        /// <summary>
        /// Returns the JSON string presentation of the object
        /// </summary>
        /// <returns>JSON string presentation of the object</returns>
        public virtual string ToJson()
        {
            // The output is indented JSON of all the identifier lists.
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
