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
    /// For presenting human-readable text information in a localized fashion.
    /// </summary>
    [DataContract(Name = "LocalizableText")]
    public class LocalizableText : IValidatableObject
    {
        /// <summary>
        /// Initializes a new instance of the <see cref="LocalizableText" /> class.
        /// </summary>
        /// <param name="text">Free-text information of some sort..</param>
        /// <param name="varPrivate">Indicates whether information should be shown to the public at the WorldCat Hub..</param>
        public LocalizableText(string text = default(string), bool varPrivate = default(bool))
        {
            this.Text = text;
            // Private is a bool and not a nullable one, so an unset value is false and cannot be
            // told apart from an explicit false.
            this.Private = varPrivate;
        }
        

        /// <summary>
        /// Free-text information of some sort.
        /// </summary>
        /// <value>Free-text information of some sort.</value>
        [DataMember(Name="text", EmitDefaultValue=false)]
        public string Text { get; set; }

        /// <summary>
        /// Indicates whether information should be shown to the public at the WorldCat Hub.
        /// </summary>
        /// <value>Indicates whether information should be shown to the public at the WorldCat Hub.</value>
        [DataMember(Name="private", EmitDefaultValue=true)]
        public bool Private { get; set; }

        /// <summary>
        /// Returns the string presentation of the object
        /// </summary>
        /// <returns>String presentation of the object</returns>
        public override string ToString()
        {
            StringBuilder sb = new StringBuilder();
            sb.Append("class LocalizableText {\n");
            sb.Append("  Text: ").Append(Text).Append("\n");
            // Private prints as True or False, following bool.ToString.
            sb.Append("  Private: ").Append(Private).Append("\n");
            sb.Append("}\n");
            return sb.ToString();
        }

        /// <summary>
        /// Returns the JSON string presentation of the object
        /// </summary>
        /// <returns>JSON string presentation of the object</returns>
        public virtual string ToJson()
        {
            // Unlike the other fields, "private" has EmitDefaultValue=true, so it is written even
            // when false, while a null text is left out.
            return JsonConvert.SerializeObject(this, Newtonsoft.Json.Formatting.Indented);
        }

        /// <summary>
        /// To validate all properties of the instance
        /// </summary>
        /// <param name="validationContext">Validation context</param>
        /// <returns>Validation Result</returns>
        IEnumerable<System.ComponentModel.DataAnnotations.ValidationResult> System.ComponentModel.DataAnnotations.IValidatableObject.Validate(ValidationContext validationContext)
        {
            // Nothing is checked; an empty text with any Private value passes.
            yield break;
        }
    }

}
