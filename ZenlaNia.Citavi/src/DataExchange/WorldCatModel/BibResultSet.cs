using Newtonsoft.Json;
using System.Collections.Generic;
using System.ComponentModel.DataAnnotations;
using System.Linq;
using System.Runtime.Serialization;
using System.Text;

namespace ZenlaNia.Citavi.DataExchange.WorldCatModel
{
    /// <summary>
    /// Data contract for the full-record search response; it has the same shape as
    /// BibBriefResultSet, but it holds full BibRecord entries under "bibRecords".
    /// </summary>
    [DataContract(Name = "BibResultSet")]
    public class BibResultSet : IValidatableObject
    {
        /// <summary>
        /// Initializes a new instance of the <see cref="BibResultSet" /> class.
        /// </summary>
        /// <param name="numberOfRecords">numberOfRecords.</param>
        /// <param name="bibRecords">bibRecords.</param>
        /// <param name="searchFacets">searchFacets.</param>
        public BibResultSet(int numberOfRecords = default(int), List<BibRecord> bibRecords = default(List<BibRecord>), List<SearchFacet> searchFacets = default(List<SearchFacet>))
        {
            // The count is stored as given and is not checked against BibRecords, so the count and
            // the list length may differ, as with paged results.
            this.NumberOfRecords = numberOfRecords;
            // The list is stored by reference and may be null; it is not copied.
            this.BibRecords = bibRecords;
            this.SearchFacets = searchFacets;
        }

        /// <summary>
        /// Gets or Sets NumberOfRecords
        /// </summary>
        [DataMember(Name = "numberOfRecords", EmitDefaultValue = false)]
        public int NumberOfRecords { get; set; }

        /// <summary>
        /// Gets or Sets BibRecords
        /// </summary>
        [DataMember(Name = "bibRecords", EmitDefaultValue = false)]
        public List<BibRecord> BibRecords { get; set; }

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
            sb.Append("class BibResultSet {\n");
            sb.Append("  NumberOfRecords: ").Append(NumberOfRecords).Append("\n");
            // This prints the list's type name, not its records, because List does not override
            // ToString.
            sb.Append("  BibRecords: ").Append(BibRecords).Append("\n");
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
            // Full records can be large, and this indented output includes every nested member
            // that is set.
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
