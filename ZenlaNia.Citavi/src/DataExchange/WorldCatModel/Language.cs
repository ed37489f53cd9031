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
    /// The language of the item and the language in which it is cataloged..
    /// </summary>
    [DataContract(Name = "Language")]
    public class Language :  IValidatableObject
    {
        /// <summary>
        /// Initializes a new instance of the <see cref="Language" /> class.
        /// </summary>
        /// <param name="itemLanguage">itemLanguage.</param>
        /// <param name="catalogingLanguage">catalogingLanguage.</param>
        public Language(string itemLanguage = default(string), string catalogingLanguage = default(string))
        {
            // The two languages are independent strings with no check on their format or that they
            // are present.
            this.ItemLanguage = itemLanguage;
            this.CatalogingLanguage = catalogingLanguage;
        }
        
        /// <summary>
        /// Gets or Sets ItemLanguage
        /// </summary>
        [DataMember(Name="itemLanguage", EmitDefaultValue=false)]
        public string ItemLanguage { get; set; }

        /// <summary>
        /// Gets or Sets CatalogingLanguage
        /// </summary>
        [DataMember(Name="catalogingLanguage", EmitDefaultValue=false)]
        public string CatalogingLanguage { get; set; }

        /// <summary>
        /// Returns the string presentation of the object
        /// </summary>
        /// <returns>String presentation of the object</returns>
        public override string ToString()
        {
            StringBuilder sb = new StringBuilder();
            sb.Append("class Language {\n");
            // Null values print as empty text after the label.
            sb.Append("  ItemLanguage: ").Append(ItemLanguage).Append("\n");
            sb.Append("  CatalogingLanguage: ").Append(CatalogingLanguage).Append("\n");
            sb.Append("}\n");
            return sb.ToString();
        }

        /// <summary>
        /// Returns the JSON string presentation of the object
        /// </summary>
        /// <returns>JSON string presentation of the object</returns>
        public virtual string ToJson()
        {
            // A Language with neither field set serializes to an empty object.
            return JsonConvert.SerializeObject(this, Newtonsoft.Json.Formatting.Indented);
        }

        /// <summary>
        /// To validate all properties of the instance
        /// </summary>
        /// <param name="validationContext">Validation context</param>
        /// <returns>Validation Result</returns>
        IEnumerable<System.ComponentModel.DataAnnotations.ValidationResult> System.ComponentModel.DataAnnotations.IValidatableObject.Validate(ValidationContext validationContext)
        {
            // Always valid; nothing is checked.
            yield break;
        }
    }

}
