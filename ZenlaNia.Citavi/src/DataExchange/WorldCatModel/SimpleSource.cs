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
    /// Contains all the source content associated with a creatively-packaged work.&lt;p&gt;A &lt;code&gt;source&lt;/code&gt; is a periodical or other sequentially published title, or a collection, which is part of a creatively-packaged work.
    /// </summary>
    [DataContract(Name = "SimpleSource")]
    public class SimpleSource: IValidatableObject
    {

    /// <summary>
    /// Initializes a new instance of the <see cref="SimpleSource" /> class.
    /// </summary>
    /// <param name="relatedParts">Simple text string description of the actual portion of the source which the target item describes. For example the volume, issue, pages, or date range. Search filters are not created from these index terms..</param>
    /// <param name="sourceTitle">Simple text string of the source title associated with the creatively-packaged work..</param>
    /// <param name="sourceIssn">Simple text string of the International Standard Serial Number (ISSN) of the source associated with the creatively-packaged work..</param>
    /// <param name="sourceIsbns">Simple text string of all the International Standard Book Numbers (ISBNs) of the source associated with the creatively-packaged work. Each individual ISBN is an independent value in the JSON dataset which means subsequent indexing, searching, sorting, and filtering can be done on individual ISBNs..</param>
    /// <param name="sourceAuthor">Simple text string of the author of the source (be that a book with an author, or a journal), associated with the creatively-packaged work..</param>
    /// <param name="publicationInformation">Simple text string of the publication information from the source.&lt;p&gt;Includes details such as the publisher, place of publication, and sometimes the year of publication. Search filters are not created..</param>
    /// <param name="volumes">Simple text string of the volume from a multi-volume source associated with the creatively-packaged work..</param>
    /// <param name="issues">Simple text string of the issue from a periodical or journal source associated with the creatively-packaged work..</param>
    /// <param name="pageRanges">Simple text string of the page ranges from the source indicating the individual pages, article, and chapters included in the output association with the creatively-packaged work..</param>
    public SimpleSource(List<string> relatedParts = default(List<string>), string sourceTitle = default(string), string sourceIssn = default(string), List<string> sourceIsbns = default(List<string>), string sourceAuthor = default(string), string publicationInformation = default(string), List<string> volumes = default(List<string>), List<string> issues = default(List<string>), List<string> pageRanges = default(List<string>))
    {
      // RelatedParts, SourceIsbns, Volumes, Issues and PageRanges are lists stored by reference.
      // SourceTitle, SourceIssn, SourceAuthor and PublicationInformation are single strings.
      this.RelatedParts = relatedParts;
      this.SourceTitle = sourceTitle;
      // Only one ISSN is held, as SourceIssn, while ISBNs are kept as a list. Code that maps
      // identifiers must treat the two differently.
      this.SourceIssn = sourceIssn;
      // Each ISBN is its own list entry. No splitting, deduplication or format check happens here.
      this.SourceIsbns = sourceIsbns;
      this.SourceAuthor = sourceAuthor;
      this.PublicationInformation = publicationInformation;
      this.Volumes = volumes;
      this.Issues = issues;
      // Page ranges stay as text, such as "12-30". They are not parsed into numbers, so a range is
      // never checked to run in order.
      this.PageRanges = pageRanges;
    }

    /// <summary>
    /// Simple text string description of the actual portion of the source which the target item describes. For example the volume, issue, pages, or date range. Search filters are not created from these index terms.
    /// </summary>
    /// <value>Simple text string description of the actual portion of the source which the target item describes. For example the volume, issue, pages, or date range. Search filters are not created from these index terms.</value>
    [DataMember(Name = "relatedParts", EmitDefaultValue = false)]
    public List<string> RelatedParts { get; set; }

    /// <summary>
    /// Simple text string of the source title associated with the creatively-packaged work.
    /// </summary>
    /// <value>Simple text string of the source title associated with the creatively-packaged work.</value>
    [DataMember(Name = "sourceTitle", EmitDefaultValue = false)]
    public string SourceTitle { get; set; }

    /// <summary>
    /// Simple text string of the International Standard Serial Number (ISSN) of the source associated with the creatively-packaged work.
    /// </summary>
    /// <value>Simple text string of the International Standard Serial Number (ISSN) of the source associated with the creatively-packaged work.</value>
    [DataMember(Name = "sourceIssn", EmitDefaultValue = false)]
    public string SourceIssn { get; set; }

    /// <summary>
    /// Simple text string of all the International Standard Book Numbers (ISBNs) of the source associated with the creatively-packaged work. Each individual ISBN is an independent value in the JSON dataset which means subsequent indexing, searching, sorting, and filtering can be done on individual ISBNs.
    /// </summary>
    /// <value>Simple text string of all the International Standard Book Numbers (ISBNs) of the source associated with the creatively-packaged work. Each individual ISBN is an independent value in the JSON dataset which means subsequent indexing, searching, sorting, and filtering can be done on individual ISBNs.</value>
    [DataMember(Name = "sourceIsbns", EmitDefaultValue = false)]
    public List<string> SourceIsbns { get; set; }

    /// <summary>
    /// Simple text string of the author of the source (be that a book with an author, or a journal), associated with the creatively-packaged work.
    /// </summary>
    /// <value>Simple text string of the author of the source (be that a book with an author, or a journal), associated with the creatively-packaged work.</value>
    [DataMember(Name = "sourceAuthor", EmitDefaultValue = false)]
    public string SourceAuthor { get; set; }

    /// <summary>
    /// Simple text string of the publication information from the source.&lt;p&gt;Includes details such as the publisher, place of publication, and sometimes the year of publication. Search filters are not created.
    /// </summary>
    /// <value>Simple text string of the publication information from the source.&lt;p&gt;Includes details such as the publisher, place of publication, and sometimes the year of publication. Search filters are not created.</value>
    [DataMember(Name = "publicationInformation", EmitDefaultValue = false)]
    public string PublicationInformation { get; set; }

    /// <summary>
    /// Simple text string of the volume from a multi-volume source associated with the creatively-packaged work.
    /// </summary>
    /// <value>Simple text string of the volume from a multi-volume source associated with the creatively-packaged work.</value>
    [DataMember(Name = "volumes", EmitDefaultValue = false)]
    public List<string> Volumes { get; set; }

    /// <summary>
    /// Simple text string of the issue from a periodical or journal source associated with the creatively-packaged work.
    /// </summary>
    /// <value>Simple text string of the issue from a periodical or journal source associated with the creatively-packaged work.</value>
    [DataMember(Name = "issues", EmitDefaultValue = false)]
    public List<string> Issues { get; set; }

    /// <summary>
    /// Simple text string of the page ranges from the source indicating the individual pages, article, and chapters included in the output association with the creatively-packaged work.
    /// </summary>
    /// <value>Simple text string of the page ranges from the source indicating the individual pages, article, and chapters included in the output association with the creatively-packaged work.</value>
    [DataMember(Name = "pageRanges", EmitDefaultValue = false)]
    public List<string> PageRanges { get; set; }

    /// <summary>
    /// Returns the string presentation of the object
    /// </summary>
    /// <returns>String presentation of the object</returns>
    public override string ToString()
    {
      var sb = new StringBuilder();
      sb.Append("class SimpleSource {\n");
      // List fields in this method print as the list's type name or as nothing. String fields
      // print their text.
      sb.Append("  RelatedParts: ").Append(RelatedParts).Append("\n");
      sb.Append("  SourceTitle: ").Append(SourceTitle).Append("\n");
      sb.Append("  SourceIssn: ").Append(SourceIssn).Append("\n");
      // SourceIsbns prints only as a type name. Read the individual ISBNs through the property or
      // ToJson.
      sb.Append("  SourceIsbns: ").Append(SourceIsbns).Append("\n");
      sb.Append("  SourceAuthor: ").Append(SourceAuthor).Append("\n");
      sb.Append("  PublicationInformation: ").Append(PublicationInformation).Append("\n");
      sb.Append("  Volumes: ").Append(Volumes).Append("\n");
      sb.Append("  Issues: ").Append(Issues).Append("\n");
      sb.Append("  PageRanges: ").Append(PageRanges).Append("\n");
      sb.Append("}\n");
      return sb.ToString();
    }

    /// <summary>
    /// Returns the JSON string presentation of the object
    /// </summary>
    /// <returns>JSON string presentation of the object</returns>
    public virtual string ToJson()
    {
      // Each list comes out as a JSON array, and null members are left out because of
      // EmitDefaultValue = false.
      return JsonConvert.SerializeObject(this, Formatting.Indented);
    }

    /// <summary>
    /// To validate all properties of the instance
    /// </summary>
    /// <param name="validationContext">Validation context</param>
    /// <returns>Validation Result</returns>
    IEnumerable<ValidationResult> IValidatableObject.Validate(ValidationContext validationContext)
    {
      // Nothing is validated, so a source with no title and no identifiers is accepted.
      yield break;
    }
  }

}
