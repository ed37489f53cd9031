using System;
using System.Collections.Generic;
using System.ComponentModel.DataAnnotations;
using System.Linq;
using System.Runtime.Serialization;
using System.Text;

namespace ZenlaNia.Citavi.DataExchange.WorldCatModel
{
    /// <summary>
    /// Count plus the detailed holdings. NumberOfHoldings is stored as given and is never compared
    /// with the length of the list.
    /// </summary>
    [DataContract(Name = "HoldingResultSet")]
    public class HoldingResultSet : IValidatableObject
    {
        /// <summary>
        /// Initializes a new instance of the <see cref="HoldingResultSet" /> class.
        /// </summary>
        /// <param name="numberOfHoldings">numberOfHoldings.</param>
        /// <param name="detailedHoldings">detailedHoldings.</param>
        public HoldingResultSet(int numberOfHoldings = default(int), List<HoldingDetail> detailedHoldings = default(List<HoldingDetail>))
        {
            // A count of 0 is dropped under EmitDefaultValue false, so zero holdings may come
            // through as a missing field.
            this.NumberOfHoldings = numberOfHoldings;
            this.DetailedHoldings = detailedHoldings;
        }

        /// <summary>
        /// Gets or Sets NumberOfHoldings
        /// </summary>
        [DataMember(Name = "numberOfHoldings", EmitDefaultValue = false)]
        public int NumberOfHoldings { get; set; }

        /// <summary>
        /// Gets or Sets DetailedHoldings
        /// </summary>
        [DataMember(Name = "detailedHoldings", EmitDefaultValue = false)]
        public List<HoldingDetail> DetailedHoldings { get; set; }

        /// <summary>
        /// Returns the string presentation of the object
        /// </summary>
        /// <returns>String presentation of the object</returns>
        public override string ToString()
        {
            // The list prints as its type name only.
            StringBuilder sb = new StringBuilder();
            sb.Append("class HoldingResultSet {\n");
            sb.Append("  NumberOfHoldings: ").Append(NumberOfHoldings).Append("\n");
            sb.Append("  DetailedHoldings: ").Append(DetailedHoldings).Append("\n");
            sb.Append("}\n");
            return sb.ToString();
        }

        /// <summary>
        /// Returns the JSON string presentation of the object
        /// </summary>
        /// <returns>JSON string presentation of the object</returns>
        public virtual string ToJson()
        {
            // The output is indented JSON, with each detailed holding written in full.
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
