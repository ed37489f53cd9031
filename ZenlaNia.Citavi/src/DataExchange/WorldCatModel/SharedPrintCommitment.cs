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
    /// Contains a shared print commitment.
    /// </summary>
    [DataContract(Name = "SharedPrintCommitment")]
    public class SharedPrintCommitment: IValidatableObject
    {
    /// <summary>
    /// Initializes a new instance of the <see cref="SharedPrintCommitment" /> class.
    /// </summary>
    /// <param name="actionNote">Free text to record actions that have been taken with respect to the material, for example: Added to Shared Print Collection in March 2017..</param>
    /// <param name="materialsSpecified">Indicates which portions of the material the organization has a commitment to retain for shared use..</param>
    /// <param name="institution">Is capable of taking conservation-related actions on the item being described, such as preservation, replacement, or storage of a physical object or digital file..</param>
    /// <param name="dateOfAction">Date the commitment was put into effect..</param>
    /// <param name="commitmentExpirationDate">Date the commitment expires (for time-bound commitments, often less than 15 years)..</param>
    /// <param name="authorization">Granting authority for the commitment..</param>
    /// <param name="methodOfAction">Refers to actions taken with respect to a print material in order to retain that material for shared use. Methods of action could include formal commitments, formal agreements, or partnerships..</param>
    /// <param name="siteOfAction">Refers to the location of the print material when it is to be held for shared use according to the commitment or agreement..</param>
    /// <param name="status">Current status of the commitment..</param>
    /// <param name="uri">URI to the resource in question, or the resource that describes the resource in question..</param>
    /// <param name="publicNote">Represents a general purpose note which is displayed to all users..</param>
    public SharedPrintCommitment(string actionNote = default(string), string materialsSpecified = default(string), string institution = default(string), string dateOfAction = default(string), string commitmentExpirationDate = default(string), string authorization = default(string), string methodOfAction = default(string), string siteOfAction = default(string), string status = default(string), string uri = default(string), string publicNote = default(string))
    {
      // All eleven values are plain strings. No field is required, and each defaults to null.
      this.ActionNote = actionNote;
      this.MaterialsSpecified = materialsSpecified;
      this.Institution = institution;
      // DateOfAction and CommitmentExpirationDate on the next line are not parsed. Their order,
      // such as an expiry falling before the action date, is never checked.
      this.DateOfAction = dateOfAction;
      this.CommitmentExpirationDate = commitmentExpirationDate;
      this.Authorization = authorization;
      this.MethodOfAction = methodOfAction;
      this.SiteOfAction = siteOfAction;
      // Status is free text with no fixed set of values enforced here.
      this.Status = status;
      // Uri is kept as a string and is not parsed into System.Uri, so a malformed value is stored
      // as given.
      this.Uri = uri;
      this.PublicNote = publicNote;
    }

    /// <summary>
    /// Free text to record actions that have been taken with respect to the material, for example: Added to Shared Print Collection in March 2017.
    /// </summary>
    /// <value>Free text to record actions that have been taken with respect to the material, for example: Added to Shared Print Collection in March 2017.</value>
    [DataMember(Name = "actionNote", EmitDefaultValue = false)]
    public string ActionNote { get; set; }

    /// <summary>
    /// Indicates which portions of the material the organization has a commitment to retain for shared use.
    /// </summary>
    /// <value>Indicates which portions of the material the organization has a commitment to retain for shared use.</value>
    [DataMember(Name = "materialsSpecified", EmitDefaultValue = false)]
    public string MaterialsSpecified { get; set; }

    /// <summary>
    /// Is capable of taking conservation-related actions on the item being described, such as preservation, replacement, or storage of a physical object or digital file.
    /// </summary>
    /// <value>Is capable of taking conservation-related actions on the item being described, such as preservation, replacement, or storage of a physical object or digital file.</value>
    [DataMember(Name = "institution", EmitDefaultValue = false)]
    public string Institution { get; set; }

    /// <summary>
    /// Date the commitment was put into effect.
    /// </summary>
    /// <value>Date the commitment was put into effect.</value>
    [DataMember(Name = "dateOfAction", EmitDefaultValue = false)]
    public string DateOfAction { get; set; }

    /// <summary>
    /// Date the commitment expires (for time-bound commitments, often less than 15 years).
    /// </summary>
    /// <value>Date the commitment expires (for time-bound commitments, often less than 15 years).</value>
    [DataMember(Name = "commitmentExpirationDate", EmitDefaultValue = false)]
    public string CommitmentExpirationDate { get; set; }

    /// <summary>
    /// Granting authority for the commitment.
    /// </summary>
    /// <value>Granting authority for the commitment.</value>
    [DataMember(Name = "authorization", EmitDefaultValue = false)]
    public string Authorization { get; set; }

    /// <summary>
    /// Refers to actions taken with respect to a print material in order to retain that material for shared use. Methods of action could include formal commitments, formal agreements, or partnerships.
    /// </summary>
    /// <value>Refers to actions taken with respect to a print material in order to retain that material for shared use. Methods of action could include formal commitments, formal agreements, or partnerships.</value>
    [DataMember(Name = "methodOfAction", EmitDefaultValue = false)]
    public string MethodOfAction { get; set; }

    /// <summary>
    /// Refers to the location of the print material when it is to be held for shared use according to the commitment or agreement.
    /// </summary>
    /// <value>Refers to the location of the print material when it is to be held for shared use according to the commitment or agreement.</value>
    [DataMember(Name = "siteOfAction", EmitDefaultValue = false)]
    public string SiteOfAction { get; set; }

    /// <summary>
    /// Current status of the commitment.
    /// </summary>
    /// <value>Current status of the commitment.</value>
    [DataMember(Name = "status", EmitDefaultValue = false)]
    public string Status { get; set; }

    /// <summary>
    /// URI to the resource in question, or the resource that describes the resource in question.
    /// </summary>
    /// <value>URI to the resource in question, or the resource that describes the resource in question.</value>
    [DataMember(Name = "uri", EmitDefaultValue = false)]
    public string Uri { get; set; }

    /// <summary>
    /// Represents a general purpose note which is displayed to all users.
    /// </summary>
    /// <value>Represents a general purpose note which is displayed to all users.</value>
    [DataMember(Name = "publicNote", EmitDefaultValue = false)]
    public string PublicNote { get; set; }

    /// <summary>
    /// Returns the string presentation of the object
    /// </summary>
    /// <returns>String presentation of the object</returns>
    public override string ToString()
    {
      var sb = new StringBuilder();
      sb.Append("class SharedPrintCommitment {\n");
      // Every field here is a string, so each line shows its value directly. A null field shows an
      // empty value after its label.
      sb.Append("  ActionNote: ").Append(ActionNote).Append("\n");
      sb.Append("  MaterialsSpecified: ").Append(MaterialsSpecified).Append("\n");
      sb.Append("  Institution: ").Append(Institution).Append("\n");
      sb.Append("  DateOfAction: ").Append(DateOfAction).Append("\n");
      sb.Append("  CommitmentExpirationDate: ").Append(CommitmentExpirationDate).Append("\n");
      sb.Append("  Authorization: ").Append(Authorization).Append("\n");
      sb.Append("  MethodOfAction: ").Append(MethodOfAction).Append("\n");
      sb.Append("  SiteOfAction: ").Append(SiteOfAction).Append("\n");
      sb.Append("  Status: ").Append(Status).Append("\n");
      sb.Append("  Uri: ").Append(Uri).Append("\n");
      sb.Append("  PublicNote: ").Append(PublicNote).Append("\n");
      sb.Append("}\n");
      return sb.ToString();
    }

    /// <summary>
    /// Returns the JSON string presentation of the object
    /// </summary>
    /// <returns>JSON string presentation of the object</returns>
    public virtual string ToJson()
    {
      // Null fields are omitted from the JSON, while empty strings are still written.
      return JsonConvert.SerializeObject(this, Formatting.Indented);
    }

    /// <summary>
    /// To validate all properties of the instance
    /// </summary>
    /// <param name="validationContext">Validation context</param>
    /// <returns>Validation Result</returns>
    IEnumerable<ValidationResult> IValidatableObject.Validate(ValidationContext validationContext)
    {
      // Validation always succeeds, whatever the dates or status hold.
      yield break;
    }
  }

}
