using System;
using System.Linq;
using System.Runtime.Serialization;
using System.Collections;
using System.Collections.Generic;
using System.ComponentModel.DataAnnotations;
using Newtonsoft.Json.Converters;
using Newtonsoft.Json;
using System.Text;

namespace ZenlaNia.Citavi.DataExchange.WorldCatModel
{ 
    /// <summary>
    /// Contains the advanced search codes, the types of search indexes, and the filters, refinements, and narrow-down descriptors associated with advanced search codes and search indexes.
    /// </summary>
    [DataContract(Name = "SearchFacet")]
    public class SearchFacet: IValidatableObject
    {
    /// <summary>
    /// Initializes a new instance of the <see cref="SearchFacet" /> class.
    /// </summary>
    /// <param name="index">Specifies the advanced search code or the search index value.&lt;p&gt;Symbols appear at the beginning of an advanced search code..</param>
    /// <param name="facetType">Denotes whether the search code or the search index is an advanced search code or a search index..</param>
    /// <param name="values">Displays a labeled value list of filters, refinements and narrow-down descriptors..</param>
    public SearchFacet(string index = default(string), string facetType = default(string), List<FacetValue> values = default(List<FacetValue>))
    {
      // Index and FacetType are free strings. Nothing here restricts FacetType to a fixed set of
      // values.
      this.Index = index;
      this.FacetType = facetType;
      // The Values list is stored by reference. FacetValue entries added later through the
      // caller's list also appear here.
      this.Values = values;
    }

    /// <summary>
    /// Specifies the advanced search code or the search index value.&lt;p&gt;Symbols appear at the beginning of an advanced search code.
    /// </summary>
    /// <value>Specifies the advanced search code or the search index value.&lt;p&gt;Symbols appear at the beginning of an advanced search code.</value>
    [DataMember(Name = "index", EmitDefaultValue = false)]
    public string Index { get; set; }

    /// <summary>
    /// Denotes whether the search code or the search index is an advanced search code or a search index.
    /// </summary>
    /// <value>Denotes whether the search code or the search index is an advanced search code or a search index.</value>
    [DataMember(Name = "facetType", EmitDefaultValue = false)]
    public string FacetType { get; set; }

    /// <summary>
    /// Displays a labeled value list of filters, refinements and narrow-down descriptors.
    /// </summary>
    /// <value>Displays a labeled value list of filters, refinements and narrow-down descriptors.</value>
    [DataMember(Name = "values", EmitDefaultValue = false)]
    public List<FacetValue> Values { get; set; }

    /// <summary>
    /// Returns the string presentation of the object
    /// </summary>
    /// <returns>String presentation of the object</returns>
    public override string ToString()
    {
      var sb = new StringBuilder();
      sb.Append("class SearchFacet {\n");
      sb.Append("  Index: ").Append(Index).Append("\n");
      sb.Append("  FacetType: ").Append(FacetType).Append("\n");
      // Values prints as the list's type name or as nothing. The facet values themselves show only
      // in ToJson.
      sb.Append("  Values: ").Append(Values).Append("\n");
      sb.Append("}\n");
      return sb.ToString();
    }

    /// <summary>
    /// Returns the JSON string presentation of the object
    /// </summary>
    /// <returns>JSON string presentation of the object</returns>
    public virtual string ToJson()
    {
      // Each FacetValue in Values is serialized as a nested object, and a null Values list is
      // omitted.
      return JsonConvert.SerializeObject(this, Formatting.Indented);
    }

    /// <summary>
    /// To validate all properties of the instance
    /// </summary>
    /// <param name="validationContext">Validation context</param>
    /// <returns>Validation Result</returns>
    IEnumerable<ValidationResult> IValidatableObject.Validate(ValidationContext validationContext)
    {
      // Validation always passes, including for a facet that has no index.
      yield break;
    }
  }

}
