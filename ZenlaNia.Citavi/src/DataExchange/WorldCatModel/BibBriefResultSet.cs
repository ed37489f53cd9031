using Newtonsoft.Json;
using System.Collections.Generic;
using System.ComponentModel.DataAnnotations;
using System.Linq;
using System.Runtime.Serialization;
using System.Text;

namespace ZenlaNia.Citavi.DataExchange.WorldCatModel
{
    /// <summary>
    /// Data contract for the brief-record search response, so a result set of brief records, a
    /// total count and search facets map to "numberOfRecords", "briefRecords" and "searchFacets".
    /// </summary>
    [DataContract(Name = "BibBriefResultSet")]
    public class BibBriefResultSet : IValidatableObject
    {
        /// <summary>
        /// Initializes a new instance of the <see cref="BibBriefResultSet" /> class.
        /// </summary>
        /// <param name="numberOfRecords">numberOfRecords.</param>
        /// <param name="briefRecords">briefRecords.</param>
        /// <param name="searchFacets">searchFacets.</param>
        public BibBriefResultSet(int numberOfRecords = default(int), List<BibRecordBrief> briefRecords = default(List<BibRecordBrief>), List<SearchFacet> searchFacets = default(List<SearchFacet>))
        {
            // NumberOfRecords is a separate count and is not derived from BriefRecords, so it can
            // differ from the number of records in the list.
            this.NumberOfRecords = numberOfRecords;
            // The list is stored as given, not copied, so later changes to the caller's list show
            // up here; null is kept as null.
            this.BriefRecords = briefRecords;
            this.SearchFacets = searchFacets;
        }

        /// <summary>
        /// Gets or Sets NumberOfRecords
        /// </summary>
        [DataMember(Name = "numberOfRecords", EmitDefaultValue = false)]
        public int NumberOfRecords { get; set; }

        /// <summary>
        /// Gets or Sets BriefRecords
        /// </summary>
        [DataMember(Name = "briefRecords", EmitDefaultValue = false)]
        public List<BibRecordBrief> BriefRecords { get; set; }

        /// <summary>
        /// Gets or Sets SearchFacets
        /// </summary>
        [DataMember(Name = "searchFacets", EmitDefaultValue = false)]
        public List<SearchFacet> SearchFacets { get; set; }

        /// <summary>
        /// Returns the string presentation of the object
        /// </summary>
        /// <returns>string presentation of the object</returns>
        public override string ToString()
        {
            StringBuilder sb = new StringBuilder();
            sb.Append("class BibBriefResultSet {\n");
            // A zero count is still printed here as 0, although it is left out of the data
            // contract output because EmitDefaultValue is false.
            sb.Append("  NumberOfRecords: ").Append(NumberOfRecords).Append("\n");
            // A List does not override ToString, so this prints the list's type name rather than
            // its records; a null list prints as an empty value.
            sb.Append("  BriefRecords: ").Append(BriefRecords).Append("\n");
            sb.Append("  SearchFacets: ").Append(SearchFacets).Append("\n");
            sb.Append("}\n");
            return sb.ToString();
        }

        /// <summary>
        /// Returns the JSON string presentation of the object
        /// </summary>
        /// <returns>JSON string presentation of the object</returns>
        public virtual string ToJson()
        {
            // JsonConvert follows DataContract and DataMember names, so the JSON keys are the
            // camel-case names given in the attributes.
            return Newtonsoft.Json.JsonConvert.SerializeObject(this, Newtonsoft.Json.Formatting.Indented);
        }

        /// <summary>
        /// To validate all properties of the instance
        /// </summary>
        /// <param name="validationContext">Validation context</param>
        /// <returns>Validation Result</returns>
        IEnumerable<System.ComponentModel.DataAnnotations.ValidationResult> IValidatableObject.Validate(ValidationContext validationContext)
        {
            // No rules are checked, so validation always succeeds and the result is always empty.
            yield break;
        }
    }
}
