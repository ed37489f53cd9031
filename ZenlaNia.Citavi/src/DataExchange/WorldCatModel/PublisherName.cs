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
    /// Contains the value of the name of a publisher.
    /// </summary>
    [DataContract(Name = "PublisherName")]
    public class PublisherName: IValidatableObject
    {

        /// <summary>
         /// Defines TextDirection
         /// </summary>
        [JsonConverter(typeof(StringEnumConverter))]
        public enum TextDirectionEnum
        {
            /// <summary>
            /// Enum RTL for value: RTL
            /// </summary>
            [EnumMember(Value = "RTL")]
            RTL = 1,

            /// <summary>
            /// Enum LTR for value: LTR
            /// </summary>
            [EnumMember(Value = "LTR")]
            LTR = 2
        }

        /// <summary>
        /// Gets or Sets TextDirection
        /// </summary>
        [DataMember(Name = "textDirection", EmitDefaultValue = false)]
        public TextDirectionEnum? TextDirection { get; set; }

    /// <summary>
    /// Initializes a new instance of the <see cref="PublisherName" /> class.
    /// </summary>
    /// <param name="text">Text.</param>
    /// <param name="romanizedText">RomanizedText.</param>
    /// <param name="languageCode">LanguageCode.</param>
    /// <param name="textDirection">TextDirection.</param>
    public PublisherName(string text = default(string), string romanizedText = default(string), string languageCode = default(string), TextDirectionEnum? textDirection = default(TextDirectionEnum?))
    {
      // All four values are stored as given. Every parameter defaults to null, so a bare
      // construction gives an object whose JSON is an empty object, because each member is marked
      // to skip its default value.
      this.Text = text;
      this.RomanizedText = romanizedText;
      this.LanguageCode = languageCode;
      // A null TextDirection is left out of the JSON. The enum starts at 1, so a non-null value is
      // always RTL or LTR unless it was cast from an undefined number.
      this.TextDirection = textDirection;
    }

    /// <summary>
    /// Gets or Sets Text
    /// </summary>
    [DataMember(Name = "text", EmitDefaultValue = false)]
    public string Text { get; set; }

    /// <summary>
    /// Gets or Sets RomanizedText
    /// </summary>
    [DataMember(Name = "romanizedText", EmitDefaultValue = false)]
    public string RomanizedText { get; set; }

    /// <summary>
    /// Gets or Sets LanguageCode
    /// </summary>
    [DataMember(Name = "languageCode", EmitDefaultValue = false)]
    public string LanguageCode { get; set; }

    /// <summary>
    /// Returns the string presentation of the object
    /// </summary>
    /// <returns>String presentation of the object</returns>
    public override string ToString()
    {
      var sb = new StringBuilder();
      sb.Append("class PublisherName {\n");
      sb.Append("  Text: ").Append(Text).Append("\n");
      sb.Append("  RomanizedText: ").Append(RomanizedText).Append("\n");
      sb.Append("  LanguageCode: ").Append(LanguageCode).Append("\n");
      // A nullable enum appends its member name, such as "LTR", and appends nothing when null. The
      // line then reads "  TextDirection: " with no value.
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
      // The StringEnumConverter on the enum makes TextDirection serialize as the text "RTL" or
      // "LTR" rather than 1 or 2. Null members are omitted because of EmitDefaultValue = false.
      return JsonConvert.SerializeObject(this, Formatting.Indented);
    }

    /// <summary>
    /// To validate all properties of the instance
    /// </summary>
    /// <param name="validationContext">Validation context</param>
    /// <returns>Validation Result</returns>
    IEnumerable<ValidationResult> IValidatableObject.Validate(ValidationContext validationContext)
    {
      // No rule is checked, so validation of this type never reports an error, whatever the field
      // values.
      yield break;
    }
  }

}
