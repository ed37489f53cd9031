using System;
using System.Linq;
using System.Text;
using System.Collections;
using System.Collections.Generic;
using System.Runtime.Serialization;
using System.ComponentModel.DataAnnotations;
using Newtonsoft.Json;
using Newtonsoft.Json.Converters;

namespace ZenlaNia.Citavi.DataExchange.WorldCatModel
{ 
    /// <summary>
    /// An entry in the &quot;Issued with&quot; list for a construct
    /// </summary>
    [DataContract(Name = "IssuedWithEntry")]
    public class IssuedWithEntry :  IValidatableObject
    {
        /// <summary>
        /// Initializes a new instance of the <see cref="IssuedWithEntry" /> class.
        /// </summary>
        /// <param name="displayConstant">An expression or value that explains the purpose or definition of the data provided..</param>
        /// <param name="titles">titles.</param>
        /// <param name="recordControlOclcNumbers">recordControlOclcNumbers.</param>
        /// <param name="issns">issns.</param>
        /// <param name="isbns">isbns.</param>
        /// <param name="mainEntryHeadings">mainEntryHeadings.</param>
        /// <param name="relatedParts">Related parts (e.g., new edition, old edition).</param>
        /// <param name="uniformTitle">Uniformly title at the WorldCat Hub.</param>
        public IssuedWithEntry(string displayConstant = default(string), List<string> titles = default(List<string>), List<string> recordControlOclcNumbers = default(List<string>), List<string> issns = default(List<string>), List<string> isbns = default(List<string>), List<string> mainEntryHeadings = default(List<string>), List<string> relatedParts = default(List<string>), string uniformTitle = default(string))
        {
            // The lists are kept by reference, as passed.
            this.DisplayConstant = displayConstant;
            this.Titles = titles;
            this.RecordControlOclcNumbers = recordControlOclcNumbers;
            this.Issns = issns;
            this.Isbns = isbns;
            this.MainEntryHeadings = mainEntryHeadings;
            this.RelatedParts = relatedParts;
            this.UniformTitle = uniformTitle;
        }
        
        /// <summary>
        /// An expression or value that explains the purpose or definition of the data provided.
        /// </summary>
        /// <value>An expression or value that explains the purpose or definition of the data provided.</value>
        [DataMember(Name="displayConstant", EmitDefaultValue=false)]
        public string DisplayConstant { get; set; }

        /// <summary>
        /// Gets or Sets Titles
        /// </summary>
        [DataMember(Name="titles", EmitDefaultValue=false)]
        public List<string> Titles { get; set; }

        /// <summary>
        /// Gets or Sets RecordControlOclcNumbers
        /// </summary>
        [DataMember(Name="recordControlOclcNumbers", EmitDefaultValue=false)]
        public List<string> RecordControlOclcNumbers { get; set; }

        /// <summary>
        /// Gets or Sets Issns
        /// </summary>
        [DataMember(Name="issns", EmitDefaultValue=false)]
        public List<string> Issns { get; set; }

        /// <summary>
        /// Gets or Sets Isbns
        /// </summary>
        [DataMember(Name="isbns", EmitDefaultValue=false)]
        public List<string> Isbns { get; set; }

        /// <summary>
        /// Gets or Sets MainEntryHeadings
        /// </summary>
        [DataMember(Name="mainEntryHeadings", EmitDefaultValue=false)]
        public List<string> MainEntryHeadings { get; set; }

        /// <summary>
        /// Related parts (e.g., new edition, old edition)
        /// </summary>
        /// <value>Related parts (e.g., new edition, old edition)</value>
        [DataMember(Name="relatedParts", EmitDefaultValue=false)]
        public List<string> RelatedParts { get; set; }

        /// <summary>
        /// Uniformly title at the WorldCat Hub
        /// </summary>
        /// <value>Uniformly title at the WorldCat Hub</value>
        [DataMember(Name="uniformTitle", EmitDefaultValue=false)]
        public string UniformTitle { get; set; }

        /// <summary>
        /// Returns the string presentation of the object
        /// </summary>
        /// <returns>String presentation of the object</returns>
        public override string ToString()
        {
            StringBuilder sb = new StringBuilder();
            sb.Append("class IssuedWithEntry {\n");
            sb.Append("  DisplayConstant: ").Append(DisplayConstant).Append("\n");
            // Lists print by type name, not content, so this output cannot be used to compare
            // entries.
            sb.Append("  Titles: ").Append(Titles).Append("\n");
            sb.Append("  RecordControlOclcNumbers: ").Append(RecordControlOclcNumbers).Append("\n");
            sb.Append("  Issns: ").Append(Issns).Append("\n");
            sb.Append("  Isbns: ").Append(Isbns).Append("\n");
            sb.Append("  MainEntryHeadings: ").Append(MainEntryHeadings).Append("\n");
            sb.Append("  RelatedParts: ").Append(RelatedParts).Append("\n");
            sb.Append("  UniformTitle: ").Append(UniformTitle).Append("\n");
            sb.Append("}\n");
            return sb.ToString();
        }

        /// <summary>
        /// Returns the JSON string presentation of the object
        /// </summary>
        /// <returns>JSON string presentation of the object</returns>
        public virtual string ToJson()
        {
            // Null properties are left out, so the JSON only has keys for the fields that were
            // set.
            return JsonConvert.SerializeObject(this, Newtonsoft.Json.Formatting.Indented);
        }

        /// <summary>
        /// To validate all properties of the instance
        /// </summary>
        /// <param name="validationContext">Validation context</param>
        /// <returns>Validation Result</returns>
        IEnumerable<System.ComponentModel.DataAnnotations.ValidationResult> System.ComponentModel.DataAnnotations.IValidatableObject.Validate(ValidationContext validationContext)
        {
            // No validation is done; every list and string may be null or empty.
            yield break;
        }
    }

}
