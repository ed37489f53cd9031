using Newtonsoft.Json;
using System.Collections.Generic;
using System.ComponentModel.DataAnnotations;
using System.Runtime.Serialization;
using System.Text;

namespace ZenlaNia.Citavi.DataExchange.WorldCatModel
{
    /// <summary>
    /// Model representing a relationship such as a project (e.g. has sub-project), reuse and derivative (e.g. has adaptation), or review (e.g. has review).
    /// </summary>
    [DataContract(Name = "AdditionalRelationship")]
    public class AdditionalRelationship : IValidatableObject
    {
        /// <summary>
        /// Initializes a new instance of the <see cref="AdditionalRelationship" /> class.
        /// </summary>
        /// <param name="relationshipInfo">Type of relationship, e.g. hasAdaptation.</param>
        /// <param name="titles">Titles of the related resources (optional).</param>
        /// <param name="issns">ISSNs related resource (optional).</param>
        /// <param name="relators">Roles and relationship qualifiers (optional).</param>
        /// <param name="relatedData">Related data that has been presented after the titles (optional).</param>
        /// <param name="additionalRelationshipInfo">Additional info, often only some human-readable text (optional).</param>
        public AdditionalRelationship(string relationshipInfo = null, List<string> titles = null, List<string> issns = null, List<Relator> relators = null, string relatedData = null, string additionalRelationshipInfo = null)
        {
            // All arguments are optional and stored as given, so lists stay null unless supplied;
            // null members are left out of the JSON output.
            RelationshipInfo = relationshipInfo;
            Titles = titles;
            Issns = issns;
            Relators = relators;
            RelatedData = relatedData;
            AdditionalRelationshipInfo = additionalRelationshipInfo;
        }

        /// <summary>
        /// Type of relationship, e.g. hasAdaptation
        /// </summary>
        /// <value>Type of relationship, e.g. hasAdaptation</value>
        [DataMember(Name = "relationshipInfo", EmitDefaultValue = false)]
        public string RelationshipInfo { get; set; }

        /// <summary>
        /// Titles of the related resources
        /// </summary>
        /// <value>Titles of the related resources</value>
        [DataMember(Name = "titles", EmitDefaultValue = false)]
        public List<string> Titles { get; set; }

        /// <summary>
        /// ISSNs related resource
        /// </summary>
        /// <value>ISSNs related resource</value>
        [DataMember(Name = "issns", EmitDefaultValue = false)]
        public List<string> Issns { get; set; }

        /// <summary>
        /// Roles and relationship qualifiers
        /// </summary>
        /// <value>Roles and relationship qualifiers</value>
        [DataMember(Name = "relators", EmitDefaultValue = false)]
        public List<Relator> Relators { get; set; }

        /// <summary>
        /// Related data that has been presented after the titles
        /// </summary>
        /// <value>Related data that has been presented after the titles</value>
        [DataMember(Name = "relatedData", EmitDefaultValue = false)]
        public string RelatedData { get; set; }

        /// <summary>
        /// Additional info, often only some human-readable text
        /// </summary>
        /// <value>Additional info, often only some human-readable text</value>
        [DataMember(Name = "additionalRelationshipInfo", EmitDefaultValue = false)]
        public string AdditionalRelationshipInfo { get; set; }

        /// <summary>
        /// Returns the string presentation of the object
        /// </summary>
        /// <returns>String presentation of the object</returns>
        public override string ToString()
        {
            var sb = new StringBuilder();
            sb.Append("class AdditionalRelationship {\n");
            sb.Append("  RelationshipInfo: ").Append(RelationshipInfo).Append("\n");
            // StringBuilder.Append(object) writes the list's type name, not its items, for Titles,
            // Issns and Relators.
            sb.Append("  Titles: ").Append(Titles).Append("\n");
            sb.Append("  Issns: ").Append(Issns).Append("\n");
            sb.Append("  Relators: ").Append(Relators).Append("\n");
            sb.Append("  RelatedData: ").Append(RelatedData).Append("\n");
            sb.Append("  AdditionalRelationshipInfo: ").Append(AdditionalRelationshipInfo).Append("\n");
            sb.Append("}\n");
            return sb.ToString();
        }

        /// <summary>
        /// Returns the JSON string presentation of the object
        /// </summary>
        /// <returns>JSON string presentation of the object</returns>
        public virtual string ToJson()
        {
            // Uses Newtonsoft's default settings, not the schema settings, so names come from the
            // DataMember attributes.
            return JsonConvert.SerializeObject(this, Formatting.Indented);
        }

        /// <summary>
        /// To validate all properties of the instance
        /// </summary>
        /// <param name="validationContext">Validation context</param>
        /// <returns>Validation Result</returns>
        IEnumerable<ValidationResult> IValidatableObject.Validate(ValidationContext validationContext)
        {
            // No property rules exist, so every instance validates.
            yield break;
        }
    }
}
