using System;
using System.Linq;
using System.Runtime.Serialization;
using System.Collections;
using System.Collections.Generic;
using System.ComponentModel.DataAnnotations;
using System.ComponentModel;
using Newtonsoft.Json.Converters;
using Newtonsoft.Json;
using System.Text;

namespace ZenlaNia.Citavi.DataExchange.WorldCatModel
{ 
    /// <summary>
    /// Contains relationships with other containers or items in the WorldCat Works third level data.
    /// </summary>
    [DataContract(Name = "Related")]
    public class Related: IValidatableObject
    {

    /// <summary>
    /// Initializes a new instance of the <see cref="Related" /> class.
    /// </summary>
    /// <param name="relatedItems">Describes items that seem related to the item specified..</param>
    /// <param name="precedingEntries">Child element for items that precede the item specified..</param>
    /// <param name="succeedingEntries">Child element for items that succeed the item specified, such as cumulations or indexes.</param>
    /// <param name="issuedWithEntries">Child element for information about the publication that the item is attached to..</param>
    /// <param name="additionalPhysicalFormEntries">Child element for information about an item in which the present item is reproduced from or in which the present item is reproduced, for example, a &lt;ns0:relationship authority=\&quot;/vocabularies/reltypes2\&quot; xlink:href=\&quot;http://id.loc.gov/vocabulary/reltypes/garretra\&quot; xlink:title=\&quot;Reproduction of\&quot;/&gt; or &lt;ns0:relationship authority=\&quot;/vocabularies/reltypes2\&quot; xlink:href=\&quot;http://id.loc.gov/vocabulary/reltypes/ore\&quot; xlink:title=\&quot;Reproduced as\&quot;/&gt;. These relationships in descriptive cataloging such as Resource Description and Access are &#x27;has reproductions&#x27; or &#x27;is reproduction of&#x27;..</param>
    public Related(List<RelatedItem> relatedItems = default(List<RelatedItem>), List<RelatedItem> precedingEntries = default(List<RelatedItem>), List<RelatedItem> succeedingEntries = default(List<RelatedItem>), List<IssuedWithEntry> issuedWithEntries = default(List<IssuedWithEntry>), List<IssuedWithEntry> additionalPhysicalFormEntries = default(List<IssuedWithEntry>))
    {
      // The lists are kept by reference, not copied. Changes the caller makes to a list afterwards
      // show up in this object and in its JSON.
      this.RelatedItems = relatedItems;
      this.PrecedingEntries = precedingEntries;
      this.SucceedingEntries = succeedingEntries;
      this.IssuedWithEntries = issuedWithEntries;
      // Reproduction relationships reuse the IssuedWithEntry shape rather than RelatedItem.
      // Anything reading this list must expect that type.
      this.AdditionalPhysicalFormEntries = additionalPhysicalFormEntries;
    }

    /// <summary>
    /// Describes items that seem related to the item specified.
    /// </summary>
    /// <value>Describes items that seem related to the item specified.</value>
    [DataMember(Name = "relatedItems", EmitDefaultValue = false)]
    public List<RelatedItem> RelatedItems { get; set; }

    /// <summary>
    /// Child element for items that precede the item specified.
    /// </summary>
    /// <value>Child element for items that precede the item specified.</value>
    [DataMember(Name = "precedingEntries", EmitDefaultValue = false)]
    public List<RelatedItem> PrecedingEntries { get; set; }

    /// <summary>
    /// Child element for items that succeed the item specified, such as cumulations or indexes
    /// </summary>
    /// <value>Child element for items that succeed the item specified, such as cumulations or indexes</value>
    [DataMember(Name = "succeedingEntries", EmitDefaultValue = false)]
    public List<RelatedItem> SucceedingEntries { get; set; }

    /// <summary>
    /// Child element for information about the publication that the item is attached to.
    /// </summary>
    /// <value>Child element for information about the publication that the item is attached to.</value>
    [DataMember(Name = "issuedWithEntries", EmitDefaultValue = false)]
    public List<IssuedWithEntry> IssuedWithEntries { get; set; }

    /// <summary>
    /// Child element for information about an item in which the present item is reproduced from or in which the present item is reproduced, for example, a &lt;ns0:relationship authority&#x3D;\&quot;/vocabularies/reltypes2\&quot; xlink:href&#x3D;\&quot;http://id.loc.gov/vocabulary/reltypes/garretra\&quot; xlink:title&#x3D;\&quot;Reproduction of\&quot;/&gt; or &lt;ns0:relationship authority&#x3D;\&quot;/vocabularies/reltypes2\&quot; xlink:href&#x3D;\&quot;http://id.loc.gov/vocabulary/reltypes/ore\&quot; xlink:title&#x3D;\&quot;Reproduced as\&quot;/&gt;. These relationships in descriptive cataloging such as Resource Description and Access are &#x27;has reproductions&#x27; or &#x27;is reproduction of&#x27;.
    /// </summary>
    /// <value>Child element for information about an item in which the present item is reproduced from or in which the present item is reproduced, for example, a &lt;ns0:relationship authority&#x3D;\&quot;/vocabularies/reltypes2\&quot; xlink:href&#x3D;\&quot;http://id.loc.gov/vocabulary/reltypes/garretra\&quot; xlink:title&#x3D;\&quot;Reproduction of\&quot;/&gt; or &lt;ns0:relationship authority&#x3D;\&quot;/vocabularies/reltypes2\&quot; xlink:href&#x3D;\&quot;http://id.loc.gov/vocabulary/reltypes/ore\&quot; xlink:title&#x3D;\&quot;Reproduced as\&quot;/&gt;. These relationships in descriptive cataloging such as Resource Description and Access are &#x27;has reproductions&#x27; or &#x27;is reproduction of&#x27;.</value>
    [DataMember(Name = "additionalPhysicalFormEntries", EmitDefaultValue = false)]
    public List<IssuedWithEntry> AdditionalPhysicalFormEntries { get; set; }

    /// <summary>
    /// Returns the string presentation of the object
    /// </summary>
    /// <returns>String presentation of the object</returns>
    public override string ToString()
    {
      var sb = new StringBuilder();
      sb.Append("class Related {\n");
      // StringBuilder.Append on a List calls List.ToString, which gives the generic type name, not
      // the items. A null list appends nothing. To see the entries, use ToJson.
      sb.Append("  RelatedItems: ").Append(RelatedItems).Append("\n");
      sb.Append("  PrecedingEntries: ").Append(PrecedingEntries).Append("\n");
      sb.Append("  SucceedingEntries: ").Append(SucceedingEntries).Append("\n");
      sb.Append("  IssuedWithEntries: ").Append(IssuedWithEntries).Append("\n");
      // As with the other lists here, only the list's type name or nothing is written, never the
      // nested entries.
      sb.Append("  AdditionalPhysicalFormEntries: ").Append(AdditionalPhysicalFormEntries).Append("\n");
      sb.Append("}\n");
      return sb.ToString();
    }

    /// <summary>
    /// Returns the JSON string presentation of the object
    /// </summary>
    /// <returns>JSON string presentation of the object</returns>
    public virtual string ToJson()
    {
      // Nested RelatedItem and IssuedWithEntry objects are serialized in full. Null lists are
      // omitted, while an empty list still appears as [].
      return JsonConvert.SerializeObject(this, Formatting.Indented);
    }

    /// <summary>
    /// To validate all properties of the instance
    /// </summary>
    /// <param name="validationContext">Validation context</param>
    /// <returns>Validation Result</returns>
    IEnumerable<ValidationResult> IValidatableObject.Validate(ValidationContext validationContext)
    {
      // Validation always succeeds. Nested items are not validated from here either.
      yield break;
    }
  }

}
