using Newtonsoft.Json;
using System;
using System.Collections.Generic;
using System.ComponentModel.DataAnnotations;
using System.Linq;
using System.Runtime.Serialization;
using System.Text;

namespace ZenlaNia.Citavi.DataExchange.WorldCatModel
{
    /// <summary>
    /// Data contract for a brief record; OCLC number, title, creator, date, language, edition and
    /// publisher are required and always written out, even when null or zero.
    /// </summary>
    [DataContract(Name = "BibRecordBrief")]
    public class BibRecordBrief : IValidatableObject
    {
        /// <summary>
        /// Gets or Sets GeneralFormat
        /// </summary>
        [DataMember(Name = "generalFormat", EmitDefaultValue = false)]
        public GeneralFormat? GeneralFormat { get; set; }

        /// <summary>
        /// Gets or Sets SpecificFormat
        /// </summary>
        [DataMember(Name = "specificFormat", EmitDefaultValue = false)]
        public SpecificFormat? SpecificFormat { get; set; }

        /// <summary>
        /// Initializes a new instance of the <see cref="BibRecordBrief" /> class.
        /// </summary>
        [JsonConstructor]
        protected BibRecordBrief() { }

        /// <summary>
        /// Initializes a new instance of the <see cref="BibRecordBrief" /> class.
        /// </summary>
        /// <param name="oclcNumber">oclcNumber (required).</param>
        /// <param name="title">title (required).</param>
        /// <param name="creator">creator (required).</param>
        /// <param name="date">date (required).</param>
        /// <param name="language">language (required).</param>
        /// <param name="generalFormat">generalFormat .</param>
        /// <param name="specificFormat">specificFormat .</param>
        /// <param name="edition">edition (required).</param>
        /// <param name="publisher">publisher (required).</param>
        /// <param name="isbns">isbns.</param>
        /// <param name="issns">issns.</param>
        /// <param name="mergedOclcNumbers">mergedOclcNumbers.</param>
        /// <param name="catalogingInfo">catalogingInfo.</param>
        /// <param name="institutionHolding">institutionHolding.</param>
        public BibRecordBrief(long oclcNumber = default(long), string title = default(string), string creator = default(string), string date = default(string), string language = default(string), GeneralFormat? generalFormat = default(GeneralFormat?), SpecificFormat? specificFormat = default(SpecificFormat?), string edition = default(string), string publisher = default(string), List<string> isbns = default(List<string>), List<string> issns = default(List<string>), List<string> mergedOclcNumbers = default(List<string>), CatalogingInfo catalogingInfo = default(CatalogingInfo), InstitutionHolding institutionHolding = default(InstitutionHolding))
        {
            // OclcNumber is a long that is not checked; zero is accepted and still written out
            // because EmitDefaultValue is true.
            this.OclcNumber = oclcNumber;
            // to ensure "title" is required (not null)
            if (title == null)
            {
                // This single-argument overload treats the text as a parameter name, so the
                // message shows up in ParamName and not as a sentence.
                throw new ArgumentNullException("title is a required property for BibRecordBrief and cannot be null");
            }
            this.Title = title;
            // to ensure "creator" is required (not null)
            if (creator == null)
            {
                throw new ArgumentNullException("creator is a required property for BibRecordBrief and cannot be null");
            }
            this.Creator = creator;
            // to ensure "date" is required (not null)
            if (date == null)
            {
                // An empty string passes the check; only null is rejected, and Date is kept as
                // free text, not parsed.
                throw new ArgumentNullException("date is a required property for BibRecordBrief and cannot be null");
            }
            this.Date = date;
            // to ensure "language" is required (not null)
            if (language == null)
            {
                throw new ArgumentNullException("language is a required property for BibRecordBrief and cannot be null");
            }
            this.Language = language;
            // to ensure "edition" is required (not null)
            if (edition == null)
            {
                throw new ArgumentNullException("edition is a required property for BibRecordBrief and cannot be null");
            }
            this.Edition = edition;
            // to ensure "publisher" is required (not null)
            if (publisher == null)
            {
                throw new ArgumentNullException("publisher is a required property for BibRecordBrief and cannot be null");
            }
            this.Publisher = publisher;
            // Optional members are set after all required ones have passed their checks, so a
            // failed construction never leaves a half-built object behind.
            this.GeneralFormat = generalFormat;
            this.SpecificFormat = specificFormat;
            this.Isbns = isbns;
            this.Issns = issns;
            // MergedOclcNumbers holds strings, while OclcNumber is a long, so comparing them needs
            // a conversion.
            this.MergedOclcNumbers = mergedOclcNumbers;
            this.CatalogingInfo = catalogingInfo;
            this.InstitutionHolding = institutionHolding;
        }

        /// <summary>
        /// Gets or Sets OclcNumber
        /// </summary>
        [DataMember(Name = "oclcNumber", IsRequired = true, EmitDefaultValue = true)]
        public long OclcNumber { get; set; }

        /// <summary>
        /// Gets or Sets Title
        /// </summary>
        [DataMember(Name = "title", IsRequired = true, EmitDefaultValue = true)]
        public string Title { get; set; }

        /// <summary>
        /// Gets or Sets Creator
        /// </summary>
        [DataMember(Name = "creator", IsRequired = true, EmitDefaultValue = true)]
        public string Creator { get; set; }

        /// <summary>
        /// Gets or Sets Date
        /// </summary>
        [DataMember(Name = "date", IsRequired = true, EmitDefaultValue = true)]
        public string Date { get; set; }

        /// <summary>
        /// Gets or Sets Language
        /// </summary>
        [DataMember(Name = "language", IsRequired = true, EmitDefaultValue = true)]
        public string Language { get; set; }

        /// <summary>
        /// Gets or Sets Edition
        /// </summary>
        [DataMember(Name = "edition", IsRequired = true, EmitDefaultValue = true)]
        public string Edition { get; set; }

        /// <summary>
        /// Gets or Sets Publisher
        /// </summary>
        [DataMember(Name = "publisher", IsRequired = true, EmitDefaultValue = true)]
        public string Publisher { get; set; }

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
        /// Gets or Sets MergedOclcNumbers
        /// </summary>
        [DataMember(Name = "mergedOclcNumbers", EmitDefaultValue = false)]
        public List<string> MergedOclcNumbers { get; set; }

        /// <summary>
        /// Gets or Sets CatalogingInfo
        /// </summary>
        [DataMember(Name = "catalogingInfo", EmitDefaultValue = false)]
        public CatalogingInfo CatalogingInfo { get; set; }

        /// <summary>
        /// Gets or Sets InstitutionHolding
        /// </summary>
        [DataMember(Name = "institutionHolding", EmitDefaultValue = false)]
        public InstitutionHolding InstitutionHolding { get; set; }

        /// <summary>
        /// Returns the string presentation of the object
        /// </summary>
        /// <returns>string presentation of the object</returns>
        public override string ToString()
        {
            StringBuilder sb = new StringBuilder();
            sb.Append("class BibRecordBrief {\n");
            sb.Append("  OclcNumber: ").Append(OclcNumber).Append("\n");
            sb.Append("  Title: ").Append(Title).Append("\n");
            sb.Append("  Creator: ").Append(Creator).Append("\n");
            sb.Append("  Date: ").Append(Date).Append("\n");
            sb.Append("  Language: ").Append(Language).Append("\n");
            // A null nullable enum prints as an empty value and a set one prints as its enum name.
            sb.Append("  GeneralFormat: ").Append(GeneralFormat).Append("\n");
            sb.Append("  SpecificFormat: ").Append(SpecificFormat).Append("\n");
            sb.Append("  Edition: ").Append(Edition).Append("\n");
            sb.Append("  Publisher: ").Append(Publisher).Append("\n");
            // The identifier lists print their type name, not their values, because List does not
            // override ToString.
            sb.Append("  Isbns: ").Append(Isbns).Append("\n");
            sb.Append("  Issns: ").Append(Issns).Append("\n");
            sb.Append("  MergedOclcNumbers: ").Append(MergedOclcNumbers).Append("\n");
            sb.Append("  CatalogingInfo: ").Append(CatalogingInfo).Append("\n");
            sb.Append("  InstitutionHolding: ").Append(InstitutionHolding).Append("\n");
            sb.Append("}\n");
            return sb.ToString();
        }

        /// <summary>
        /// Returns the JSON string presentation of the object
        /// </summary>
        /// <returns>JSON string presentation of the object</returns>
        public virtual string ToJson()
        {
            // JSON output includes every required member even when it is null, while optional null
            // members are left out.
            return Newtonsoft.Json.JsonConvert.SerializeObject(this, Newtonsoft.Json.Formatting.Indented);
        }

        /// <summary>
        /// To validate all properties of the instance
        /// </summary>
        /// <param name="validationContext">Validation context</param>
        /// <returns>Validation Result</returns>
        IEnumerable<System.ComponentModel.DataAnnotations.ValidationResult> System.ComponentModel.DataAnnotations.IValidatableObject.Validate(ValidationContext validationContext)
        {
            // No rules are checked, so the required members are not enforced on an object built
            // from JSON.
            yield break;
        }
    }
}
