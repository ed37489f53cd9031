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
    /// Contains the value of a role-type being described as referring to a material.
    /// </summary>
    [DataContract(Name = "Relator")]
    public class Relator: IValidatableObject
    {
    /// <summary>
    /// Initializes a new instance of the <see cref="Relator" /> class.
    /// </summary>
    /// <param name="term">Characterizes the relation of a material to an associated agent..</param>
    /// <param name="alternateTerm">Specifies an alternate relator term that is not among a set, and indicates that the agent is without a specific relationship..</param>
    public Relator(string term = default(string), string alternateTerm = default(string))
    {
      // Both values are optional. Nothing enforces that Term or AlternateTerm is set, nor that
      // only one of them is.
      this.Term = term;
      this.AlternateTerm = alternateTerm;
    }

    /// <summary>
    /// Characterizes the relation of a material to an associated agent.
    /// </summary>
    /// <value>Characterizes the relation of a material to an associated agent.</value>
    [DataMember(Name = "term", EmitDefaultValue = false)]
    public string Term { get; set; }

    /// <summary>
    /// Specifies an alternate relator term that is not among a set, and indicates that the agent is without a specific relationship.
    /// </summary>
    /// <value>Specifies an alternate relator term that is not among a set, and indicates that the agent is without a specific relationship.</value>
    [DataMember(Name = "alternateTerm", EmitDefaultValue = false)]
    public string AlternateTerm { get; set; }

    /// <summary>
    /// Returns the string presentation of the object
    /// </summary>
    /// <returns>String presentation of the object</returns>
    public override string ToString()
    {
      var sb = new StringBuilder();
      sb.Append("class Relator {\n");
      // A null Term appends nothing and leaves the label with an empty value.
      sb.Append("  Term: ").Append(Term).Append("\n");
      sb.Append("  AlternateTerm: ").Append(AlternateTerm).Append("\n");
      sb.Append("}\n");
      return sb.ToString();
    }

    /// <summary>
    /// Returns the JSON string presentation of the object
    /// </summary>
    /// <returns>JSON string presentation of the object</returns>
    public virtual string ToJson()
    {
      // If both terms are null, the JSON is an empty object, since each member skips its default.
      return JsonConvert.SerializeObject(this, Formatting.Indented);
    }

    /// <summary>
    /// To validate all properties of the instance
    /// </summary>
    /// <param name="validationContext">Validation context</param>
    /// <returns>Validation Result</returns>
    IEnumerable<ValidationResult> IValidatableObject.Validate(ValidationContext validationContext)
    {
      // Validation never yields a result. Any pairing of Term and AlternateTerm is accepted.
      yield break;
    }
  }

}
