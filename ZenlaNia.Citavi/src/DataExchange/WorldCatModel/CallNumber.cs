using Newtonsoft.Json;
using System.Collections.Generic;
using System.ComponentModel.DataAnnotations;
using System.Linq;
using System.Runtime.Serialization;
using System.Text;

namespace ZenlaNia.Citavi.DataExchange.WorldCatModel
{
    /// <summary>
    /// Data contract for a call number, split into a display form, a classification part, item
    /// parts, prefixes, suffixes and shelving values; every member is optional.
    /// </summary>
    [DataContract(Name = "CallNumber")]
    public class CallNumber : IValidatableObject
    {
        /// <summary>
        /// Initializes a new instance of the <see cref="CallNumber" /> class.
        /// </summary>
        /// <param name="displayCallNumber">displayCallNumber.</param>
        /// <param name="classificationPart">classificationPart.</param>
        /// <param name="itemParts">itemParts.</param>
        /// <param name="shelvingControlNumber">shelvingControlNumber.</param>
        /// <param name="prefixes">prefixes.</param>
        /// <param name="shelvingForm">shelvingForm.</param>
        /// <param name="suffixes">suffixes.</param>
        public CallNumber(string displayCallNumber = default(string), string classificationPart = default(string), List<string> itemParts = default(List<string>), string shelvingControlNumber = default(string), List<string> prefixes = default(List<string>), string shelvingForm = default(string), List<string> suffixes = default(List<string>))
        {
            // The display form and the parts are stored separately and nothing keeps them
            // consistent, so changing one part does not update DisplayCallNumber.
            this.DisplayCallNumber = displayCallNumber;
            this.ClassificationPart = classificationPart;
            // ItemParts, Prefixes and Suffixes are kept by reference and may be null or empty; no
            // order or count is enforced.
            this.ItemParts = itemParts;
            // ShelvingControlNumber and ShelvingForm are plain strings and are not checked or
            // normalised.
            this.ShelvingControlNumber = shelvingControlNumber;
            this.Prefixes = prefixes;
            this.ShelvingForm = shelvingForm;
            this.Suffixes = suffixes;
        }

        /// <summary>
        /// Gets or Sets DisplayCallNumber
        /// </summary>
        [DataMember(Name = "displayCallNumber", EmitDefaultValue = false)]
        public string DisplayCallNumber { get; set; }

        /// <summary>
        /// Gets or Sets ClassificationPart
        /// </summary>
        [DataMember(Name = "classificationPart", EmitDefaultValue = false)]
        public string ClassificationPart { get; set; }

        /// <summary>
        /// Gets or Sets ItemParts
        /// </summary>
        [DataMember(Name = "itemParts", EmitDefaultValue = false)]
        public List<string> ItemParts { get; set; }

        /// <summary>
        /// Gets or Sets ShelvingControlNumber
        /// </summary>
        [DataMember(Name = "shelvingControlNumber", EmitDefaultValue = false)]
        public string ShelvingControlNumber { get; set; }

        /// <summary>
        /// Gets or Sets Prefixes
        /// </summary>
        [DataMember(Name = "prefixes", EmitDefaultValue = false)]
        public List<string> Prefixes { get; set; }

        /// <summary>
        /// Gets or Sets ShelvingForm
        /// </summary>
        [DataMember(Name = "shelvingForm", EmitDefaultValue = false)]
        public string ShelvingForm { get; set; }

        /// <summary>
        /// Gets or Sets Suffixes
        /// </summary>
        [DataMember(Name = "suffixes", EmitDefaultValue = false)]
        public List<string> Suffixes { get; set; }

        /// <summary>
        /// Returns the string presentation of the object
        /// </summary>
        /// <returns>string presentation of the object</returns>
        public override string ToString()
        {
            StringBuilder sb = new StringBuilder();
            sb.Append("class CallNumber {\n");
            sb.Append("  DisplayCallNumber: ").Append(DisplayCallNumber).Append("\n");
            sb.Append("  ClassificationPart: ").Append(ClassificationPart).Append("\n");
            // The part lists print their type name, not their values, because List does not
            // override ToString.
            sb.Append("  ItemParts: ").Append(ItemParts).Append("\n");
            sb.Append("  ShelvingControlNumber: ").Append(ShelvingControlNumber).Append("\n");
            sb.Append("  Prefixes: ").Append(Prefixes).Append("\n");
            sb.Append("  ShelvingForm: ").Append(ShelvingForm).Append("\n");
            sb.Append("  Suffixes: ").Append(Suffixes).Append("\n");
            sb.Append("}\n");
            return sb.ToString();
        }

        /// <summary>
        /// Returns the JSON string presentation of the object
        /// </summary>
        /// <returns>JSON string presentation of the object</returns>
        public virtual string ToJson()
        {
            // Null members are left out of the JSON, so a call number with only a display form
            // produces a single key.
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
