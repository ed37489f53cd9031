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
    /// Problem
    /// </summary>
    [DataContract(Name = "Problem")]
    public class Problem :  IValidatableObject
    {
        /// <summary>
        /// Initializes a new instance of the <see cref="Problem" /> class.
        /// </summary>
        /// <param name="type">type.</param>
        /// <param name="title">title.</param>
        /// <param name="instance">instance.</param>
        /// <param name="detail">detail.</param>
        /// <param name="invalidParams">invalidParams.</param>
        public Problem(ProblemType? type = default(ProblemType?), string title = default(string), string instance = default(string), string detail = default(string), List<ProblemInvalidParamsInner> invalidParams = default(List<ProblemInvalidParamsInner>))
        {
            // Type is nullable, so an unset problem type is omitted from the JSON rather than
            // written as a default value.
            this.Type = type;
            this.Title = title;
            this.Instance = instance;
            this.Detail = detail;
            this.InvalidParams = invalidParams;
        }
        
        /// <summary>
        /// Gets or Sets Type
        /// </summary>
        [DataMember(Name="type", EmitDefaultValue=false)]
        public ProblemType? Type { get; set; }

        /// <summary>
        /// Gets or Sets Title
        /// </summary>
        [DataMember(Name="title", EmitDefaultValue=false)]
        public string Title { get; set; }

        /// <summary>
        /// Gets or Sets Instance
        /// </summary>
        [DataMember(Name="instance", EmitDefaultValue=false)]
        public string Instance { get; set; }

        /// <summary>
        /// Gets or Sets Detail
        /// </summary>
        [DataMember(Name="detail", EmitDefaultValue=false)]
        public string Detail { get; set; }

        /// <summary>
        /// Gets or Sets InvalidParams
        /// </summary>
        [DataMember(Name="invalidParams", EmitDefaultValue=false)]
        public List<ProblemInvalidParamsInner> InvalidParams { get; set; }

        /// <summary>
        /// Returns the string presentation of the object
        /// </summary>
        /// <returns>String presentation of the object</returns>
        public override string ToString()
        {
            StringBuilder sb = new StringBuilder();
            sb.Append("class Problem {\n");
            // A null Type appends nothing, so it prints as an empty value.
            sb.Append("  Type: ").Append(Type).Append("\n");
            sb.Append("  Title: ").Append(Title).Append("\n");
            sb.Append("  Instance: ").Append(Instance).Append("\n");
            sb.Append("  Detail: ").Append(Detail).Append("\n");
            // This prints the list type name, not the individual invalid parameters.
            sb.Append("  InvalidParams: ").Append(InvalidParams).Append("\n");
            sb.Append("}\n");
            return sb.ToString();
        }

        /// <summary>
        /// Returns the JSON string presentation of the object
        /// </summary>
        /// <returns>JSON string presentation of the object</returns>
        public virtual string ToJson()
        {
            // Only the fields that were set appear; a Problem with only a title serializes to a
            // one-key object.
            return JsonConvert.SerializeObject(this, Newtonsoft.Json.Formatting.Indented);
        }

        /// <summary>
        /// To validate all properties of the instance
        /// </summary>
        /// <param name="validationContext">Validation context</param>
        /// <returns>Validation Result</returns>
        IEnumerable<System.ComponentModel.DataAnnotations.ValidationResult> System.ComponentModel.DataAnnotations.IValidatableObject.Validate(ValidationContext validationContext)
        {
            // Always valid; a Problem with no type or title passes.
            yield break;
        }
    }

}
