using Newtonsoft.Json;
using System.Collections.Generic;
using System.ComponentModel.DataAnnotations;
using System.Linq;
using System.Runtime.Serialization;
using System.Text;

namespace ZenlaNia.Citavi.DataExchange.WorldCatModel
{
    /// <summary>
    /// Data contract for the titles of a record: its main titles and the series it belongs to; every member is optional.
    /// </summary>
    [DataContract(Name = "Title")]
    public class Title : IValidatableObject
    {
        /// <summary>
        /// Initializes a new instance of the <see cref="Title" /> class.
        /// </summary>
        /// <param name="mainTitles">mainTitles.</param>
        /// <param name="seriesTitles">seriesTitles.</param>
        public Title(List<InternationalText> mainTitles = default(List<InternationalText>), List<SeriesTitle> seriesTitles = default(List<SeriesTitle>))
        {
            this.MainTitles = mainTitles;
            this.SeriesTitles = seriesTitles;
        }

        /// <summary>
        /// Gets or Sets MainTitles
        /// </summary>
        [DataMember(Name = "mainTitles", EmitDefaultValue = false)]
        public List<InternationalText> MainTitles { get; set; }

        /// <summary>
        /// Gets or Sets SeriesTitles
        /// </summary>
        [DataMember(Name = "seriesTitles", EmitDefaultValue = false)]
        public List<SeriesTitle> SeriesTitles { get; set; }

        /// <summary>
        /// Returns the string presentation of the object
        /// </summary>
        /// <returns>string presentation of the object</returns>
        public override string ToString()
        {
            StringBuilder sb = new StringBuilder();
            sb.Append("class Title {\n");
            sb.Append("  MainTitles: ").Append(MainTitles).Append("\n");
            sb.Append("  SeriesTitles: ").Append(SeriesTitles).Append("\n");
            sb.Append("}\n");
            return sb.ToString();
        }

        /// <summary>
        /// Returns the JSON string presentation of the object
        /// </summary>
        /// <returns>JSON string presentation of the object</returns>
        public virtual string ToJson()
        {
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
