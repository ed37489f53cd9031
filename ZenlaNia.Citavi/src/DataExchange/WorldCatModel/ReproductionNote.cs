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
    /// Contains a reference to a work that has been reproduced.
    /// </summary>
    [DataContract(Name = "ReproductionNote")]
    public class ReproductionNote: IValidatableObject
    {

    /// <summary>
    /// Initializes a new instance of the <see cref="ReproductionNote" /> class.
    /// </summary>
    /// <param name="reproductionType">The form the reproduction takes..</param>
    /// <param name="reproductionPlace">Place of the item being reproduced..</param>
    /// <param name="agency">Agency responsible for the reproduction..</param>
    /// <param name="date">Date of the item being reproduced..</param>
    /// <param name="physicalDescription">Physical description of reproduction..</param>
    /// <param name="seriesStatement">Series statement of the reproduction..</param>
    /// <param name="datesIssuesReproduced">Date of issues being reproduced..</param>
    /// <param name="note">Note related to reproduction..</param>
    /// <param name="materialSpecified">Indicates which portions of the resource the organization has a commitment to lend via interlibrary loan..</param>
    /// <param name="institution">Is capable of taking conservation-related actions on the item being described, such as preservation, replacement, or storage of a physical object or digital file..</param>
    public ReproductionNote(string reproductionType = default(string), List<string> reproductionPlace = default(List<string>), List<string> agency = default(List<string>), string date = default(string), string physicalDescription = default(string), List<string> seriesStatement = default(List<string>), List<string> datesIssuesReproduced = default(List<string>), List<string> note = default(List<string>), string materialSpecified = default(string), string institution = default(string))
    {
      // ReproductionType, Date, PhysicalDescription, MaterialSpecified and Institution are single
      // strings. The other fields are lists, which are stored by reference.
      this.ReproductionType = reproductionType;
      this.ReproductionPlace = reproductionPlace;
      this.Agency = agency;
      // Date is kept as free text. It is never parsed, so any date format, or none, passes through
      // unchanged.
      this.Date = date;
      this.PhysicalDescription = physicalDescription;
      this.SeriesStatement = seriesStatement;
      this.DatesIssuesReproduced = datesIssuesReproduced;
      // Note is a list, so it can carry several separate notes about the reproduction.
      this.Note = note;
      this.MaterialSpecified = materialSpecified;
      this.Institution = institution;
    }

    /// <summary>
    /// The form the reproduction takes.
    /// </summary>
    /// <value>The form the reproduction takes.</value>
    [DataMember(Name = "reproductionType", EmitDefaultValue = false)]
    public string ReproductionType { get; set; }

    /// <summary>
    /// Place of the item being reproduced.
    /// </summary>
    /// <value>Place of the item being reproduced.</value>
    [DataMember(Name = "reproductionPlace", EmitDefaultValue = false)]
    public List<string> ReproductionPlace { get; set; }

    /// <summary>
    /// Agency responsible for the reproduction.
    /// </summary>
    /// <value>Agency responsible for the reproduction.</value>
    [DataMember(Name = "agency", EmitDefaultValue = false)]
    public List<string> Agency { get; set; }

    /// <summary>
    /// Date of the item being reproduced.
    /// </summary>
    /// <value>Date of the item being reproduced.</value>
    [DataMember(Name = "date", EmitDefaultValue = false)]
    public string Date { get; set; }

    /// <summary>
    /// Physical description of reproduction.
    /// </summary>
    /// <value>Physical description of reproduction.</value>
    [DataMember(Name = "physicalDescription", EmitDefaultValue = false)]
    public string PhysicalDescription { get; set; }

    /// <summary>
    /// Series statement of the reproduction.
    /// </summary>
    /// <value>Series statement of the reproduction.</value>
    [DataMember(Name = "seriesStatement", EmitDefaultValue = false)]
    public List<string> SeriesStatement { get; set; }

    /// <summary>
    /// Date of issues being reproduced.
    /// </summary>
    /// <value>Date of issues being reproduced.</value>
    [DataMember(Name = "datesIssuesReproduced", EmitDefaultValue = false)]
    public List<string> DatesIssuesReproduced { get; set; }

    /// <summary>
    /// Note related to reproduction.
    /// </summary>
    /// <value>Note related to reproduction.</value>
    [DataMember(Name = "note", EmitDefaultValue = false)]
    public List<string> Note { get; set; }

    /// <summary>
    /// Indicates which portions of the resource the organization has a commitment to lend via interlibrary loan.
    /// </summary>
    /// <value>Indicates which portions of the resource the organization has a commitment to lend via interlibrary loan.</value>
    [DataMember(Name = "materialSpecified", EmitDefaultValue = false)]
    public string MaterialSpecified { get; set; }

    /// <summary>
    /// Is capable of taking conservation-related actions on the item being described, such as preservation, replacement, or storage of a physical object or digital file.
    /// </summary>
    /// <value>Is capable of taking conservation-related actions on the item being described, such as preservation, replacement, or storage of a physical object or digital file.</value>
    [DataMember(Name = "institution", EmitDefaultValue = false)]
    public string Institution { get; set; }

    /// <summary>
    /// Returns the string presentation of the object
    /// </summary>
    /// <returns>String presentation of the object</returns>
    public override string ToString()
    {
      var sb = new StringBuilder();
      sb.Append("class ReproductionNote {\n");
      sb.Append("  ReproductionType: ").Append(ReproductionType).Append("\n");
      // ReproductionPlace, Agency, SeriesStatement, DatesIssuesReproduced and Note are lists.
      // Their lines show the list type name, not the values.
      sb.Append("  ReproductionPlace: ").Append(ReproductionPlace).Append("\n");
      sb.Append("  Agency: ").Append(Agency).Append("\n");
      // Date is appended exactly as stored, with no date formatting.
      sb.Append("  Date: ").Append(Date).Append("\n");
      sb.Append("  PhysicalDescription: ").Append(PhysicalDescription).Append("\n");
      sb.Append("  SeriesStatement: ").Append(SeriesStatement).Append("\n");
      sb.Append("  DatesIssuesReproduced: ").Append(DatesIssuesReproduced).Append("\n");
      sb.Append("  Note: ").Append(Note).Append("\n");
      sb.Append("  MaterialSpecified: ").Append(MaterialSpecified).Append("\n");
      sb.Append("  Institution: ").Append(Institution).Append("\n");
      sb.Append("}\n");
      return sb.ToString();
    }

    /// <summary>
    /// Returns the JSON string presentation of the object
    /// </summary>
    /// <returns>JSON string presentation of the object</returns>
    public virtual string ToJson()
    {
      // Null fields are dropped from the output, and list fields come out as JSON arrays of
      // strings.
      return JsonConvert.SerializeObject(this, Formatting.Indented);
    }

    /// <summary>
    /// To validate all properties of the instance
    /// </summary>
    /// <param name="validationContext">Validation context</param>
    /// <returns>Validation Result</returns>
    IEnumerable<ValidationResult> IValidatableObject.Validate(ValidationContext validationContext)
    {
      // Nothing is validated, so a note with no reproduction type is accepted.
      yield break;
    }
  }

}
