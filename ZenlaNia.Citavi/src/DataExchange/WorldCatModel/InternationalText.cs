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
    /// A string that possibly includes characters from multiple languages or scripts. The textDirection descriptor may be needed if the text is romanized.
    /// </summary>
    [DataContract(Name = "InternationalText")]
    public class InternationalText :  IValidatableObject
    {
        /// <summary>
        /// Defines TextDirection
        /// </summary>
        [JsonConverter(typeof(StringEnumConverter))]
        public enum TextDirectionEnum
        {
            /// <summary>
            /// Enum RTLEnum for RTL
            /// </summary>
            [EnumMember(Value = "RTL")]
            RTL = 1,
            /// <summary>
            /// Enum LTREnum for LTR
            /// </summary>
            [EnumMember(Value = "LTR")]
            LTR = 2

        }
        /// <summary>
        /// Gets or Sets TextDirection
        /// </summary>
        [DataMember(Name="textDirection", EmitDefaultValue=false)]
        public TextDirectionEnum? TextDirection { get; set; }

        /// <summary>
        /// Initializes a new instance of the <see cref="InternationalText" /> class.
        /// </summary>
        /// <param name="text">The text itself, possibly without needing romanization..</param>
        /// <param name="romanizedText">Only true if romanized.</param>
        /// <param name="languageCode">Three-character code using the ISO 639-2 standard.</param>
        /// <param name="textDirection">Only present if romanized; values other than LTR have not been determined because most romanization schemes are Western..</param>
        public InternationalText(string text = default(string), string romanizedText = default(string), string languageCode = default(string), TextDirectionEnum? textDirection = default(TextDirectionEnum?))
        {
            // Every argument is optional, so an instance may be built with nothing set; readers
            // must allow for a null Text as well as a null RomanizedText.
            this.Text = text;
            this.RomanizedText = romanizedText;
            this.LanguageCode = languageCode;
            // A null direction is left out of the JSON because of EmitDefaultValue=false. A set
            // one is written as "RTL" or "LTR" through the StringEnumConverter, and not as 1 or 2.
            this.TextDirection = textDirection;
        }
        
        /// <summary>
        /// The text itself, possibly without needing romanization.
        /// </summary>
        /// <value>The text itself, possibly without needing romanization.</value>
        [DataMember(Name="text", EmitDefaultValue=false)]
        public string Text { get; set; }

        /// <summary>
        /// Only true if romanized
        /// </summary>
        /// <value>Only true if romanized</value>
        [DataMember(Name="romanizedText", EmitDefaultValue=false)]
        public string RomanizedText { get; set; }

        /// <summary>
        /// Three-character code using the ISO 639-2 standard
        /// </summary>
        /// <value>Three-character code using the ISO 639-2 standard</value>
        [DataMember(Name="languageCode", EmitDefaultValue=false)]
        public string LanguageCode { get; set; }
        /// <summary>
        /// Returns the string presentation of the object
        /// </summary>
        /// <returns>String presentation of the object</returns>
        public override string ToString()
        {
            StringBuilder sb = new StringBuilder();
            sb.Append("class InternationalText {\n");
            sb.Append("  Text: ").Append(Text).Append("\n");
            sb.Append("  RomanizedText: ").Append(RomanizedText).Append("\n");
            sb.Append("  LanguageCode: ").Append(LanguageCode).Append("\n");
            // A nullable enum with no value appends nothing, so an unset direction prints as an
            // empty field.
            sb.Append("  TextDirection: ").Append(TextDirection).Append("\n");
            sb.Append("}\n");
            return sb.ToString();
        }

        /// <summary>
        /// Returns the JSON string presentation of the object
        /// </summary>
        /// <returns>JSON string presentation of the object</returns>
        public virtual string ToJson()
        {
            return JsonConvert.SerializeObject(this, Newtonsoft.Json.Formatting.Indented);
        }

        /// <summary>
        /// To validate all properties of the instance
        /// </summary>
        /// <param name="validationContext">Validation context</param>
        /// <returns>Validation Result</returns>
        IEnumerable<System.ComponentModel.DataAnnotations.ValidationResult> System.ComponentModel.DataAnnotations.IValidatableObject.Validate(ValidationContext validationContext)
        {
            // Nothing checks that LanguageCode has three characters or that a direction goes with
            // romanized text; the documented rules are left to the caller.
            yield break;
        }
    }

}
