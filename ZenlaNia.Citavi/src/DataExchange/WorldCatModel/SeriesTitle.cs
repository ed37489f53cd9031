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
    /// Contains a list of series with the titles and volume number (if relevant).
    /// </summary>
    [DataContract(Name = "SeriesTitle")]
    public class SeriesTitle: IValidatableObject
    {

    /// <summary>
    /// Initializes a new instance of the <see cref="SeriesTitle" /> class.
    /// </summary>
    /// <param name="varSeriesTitle">Title of the series, without the volume number (if relevant)..</param>
    /// <param name="volume">Volume number in the series (if relevant)..</param>
    public SeriesTitle(string varSeriesTitle = default(string), string volume = default(string))
    {
      // C# forbids a member with the same name as its enclosing type, so the property is called
      // VarSeriesTitle. Its DataMember name keeps the JSON key "seriesTitle".
      this.VarSeriesTitle = varSeriesTitle;
      // Volume is a string, so values such as "v. 3" or "Bd. 2" are kept without any numeric
      // parsing.
      this.Volume = volume;
    }

    /// <summary>
    /// Title of the series, without the volume number (if relevant).
    /// </summary>
    /// <value>Title of the series, without the volume number (if relevant).</value>
    [DataMember(Name = "seriesTitle", EmitDefaultValue = false)]
    public string VarSeriesTitle { get; set; }

    /// <summary>
    /// Volume number in the series (if relevant).
    /// </summary>
    /// <value>Volume number in the series (if relevant).</value>
    [DataMember(Name = "volume", EmitDefaultValue = false)]
    public string Volume { get; set; }

    /// <summary>
    /// Returns the string presentation of the object
    /// </summary>
    /// <returns>String presentation of the object</returns>
    public override string ToString()
    {
      var sb = new StringBuilder();
      sb.Append("class SeriesTitle {\n");
      // The text label uses the C# name VarSeriesTitle, while the JSON key is "seriesTitle".
      sb.Append("  VarSeriesTitle: ").Append(VarSeriesTitle).Append("\n");
      sb.Append("  Volume: ").Append(Volume).Append("\n");
      sb.Append("}\n");
      return sb.ToString();
    }

    /// <summary>
    /// Returns the JSON string presentation of the object
    /// </summary>
    /// <returns>JSON string presentation of the object</returns>
    public virtual string ToJson()
    {
      // The DataMember names control the JSON keys, so this produces "seriesTitle" and "volume",
      // not the C# property names.
      return JsonConvert.SerializeObject(this, Formatting.Indented);
    }

    /// <summary>
    /// To validate all properties of the instance
    /// </summary>
    /// <param name="validationContext">Validation context</param>
    /// <returns>Validation Result</returns>
    IEnumerable<ValidationResult> IValidatableObject.Validate(ValidationContext validationContext)
    {
      // No validation is done. A series with a volume but no title is accepted.
      yield break;
    }
  }

}
