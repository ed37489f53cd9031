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
    /// Describes items that seem related to the item specified.
    /// </summary>
    [DataContract(Name = "RelatedItem")]
    public class RelatedItem: IValidatableObject
    {

    /// <summary>
    /// Initializes a new instance of the <see cref="RelatedItem" /> class.
    /// </summary>
    /// <param name="typeOfRelationship">Additional information to clarify the relationship between the item and this container, if more specific than the relationship implied by this element name. For example, in a children&#x27;s book, the fact that a specific title is part of a children&#x27;s series might be specified in this element. &lt;UL class&#x3D;\&quot;no-bullet\&quot;&gt;&lt;LI class&#x3D;\&quot;element\&quot;&gt;&lt;strong&gt;Example&lt;/strong&gt;:&lt;UL class&#x3D;\&quot;no-bullet\&quot;&gt;&lt;LI class&#x3D;\&quot;subfield\&quot;&gt;&lt;strong&gt;&lt;code&gt;&amp;lt;typeOfRelationship&amp;gt;&lt;/code&gt;&lt;/strong&gt;:&lt;UL class&#x3D;\&quot;no-bullet\&quot;&gt;&lt;LI class&#x3D;\&quot;dataField\&quot;&gt;&lt;code&gt;Material included:&lt;/code&gt;&lt;/LI&gt;&lt;/UL&gt;&lt;/LI&gt;&lt;LI class&#x3D;\&quot;subfield\&quot;&gt;&lt;strong&gt;&lt;code&gt;&amp;lt;typeOfRelationship&amp;gt;&lt;/code&gt;&lt;/strong&gt;:&lt;UL class&#x3D;\&quot;no-bullet\&quot;&gt;&lt;LI class&#x3D;\&quot;dataField\&quot;&gt;&lt;code&gt;Teacher&#x27;s manual:&lt;/code&gt;&lt;/LI&gt;&lt;/UL&gt;&lt;/LI&gt;&lt;/UL&gt;&lt;/LI&gt;&lt;/UL&gt;.</param>
    /// <param name="relatedItemTitle">Title of the item other than the item specified for this record..</param>
    /// <param name="relationshipInfo">Additional information about the relationship between the item and this container. For example, this might indicate the number of the item in a series of items. &lt;UL class&#x3D;\&quot;no-bullet\&quot;&gt;&lt;LI class&#x3D;\&quot;element\&quot;&gt;&lt;strong&gt;Example&lt;/strong&gt;:&lt;UL class&#x3D;\&quot;no-bullet\&quot;&gt;&lt;LI class&#x3D;\&quot;subfield\&quot;&gt;&lt;strong&gt;&lt;code&gt;&amp;lt;relationshipInfo&amp;gt;&lt;/code&gt;&lt;/strong&gt;:&lt;UL class&#x3D;\&quot;no-bullet\&quot;&gt;&lt;LI class&#x3D;\&quot;dataField\&quot;&gt;&lt;code&gt;No. 5&lt;/code&gt;&lt;/LI&gt;&lt;/UL&gt;&lt;/LI&gt;&lt;/UL&gt;&lt;/LI&gt;&lt;/UL&gt;.</param>
    /// <param name="relatedParts">Part of an item that is related to this item, such as specific volumes, number, pages, etc&amp;amp;.</param>
    /// <param name="mainEntryHeading">Main entry of the related container or item. This element is used when the host item has been cataloged and has an authorized access point for the main entry. For books and serials, the main entry corresponds to field 100, 110, or 111 in machine-readable catalog (MARC) records. For manuscripts and artifacts, this could forexample correspond to the value of 568 subfield a, for the name of the creator of the item. &lt;UL class&#x3D;\&quot;no-bullet\&quot;&gt;&lt;LI class&#x3D;\&quot;element\&quot;&gt;&lt;strong&gt;Example&lt;/strong&gt;:&lt;UL class&#x3D;\&quot;no-bullet\&quot;&gt;&lt;LI class&#x3D;\&quot;subfield\&quot;&gt;&lt;strong&gt;&lt;code&gt;&amp;lt;mainEntryHeading&amp;gt;&lt;/code&gt;&lt;/strong&gt;:&lt;UL class&#x3D;\&quot;no-bullet\&quot;&gt;&lt;LI class&#x3D;\&quot;dataField\&quot;&gt;&lt;code&gt;Belli, Giuseppe Gioacchino&lt;/code&gt;&lt;/LI&gt;&lt;/UL&gt;&lt;/LI&gt;&lt;/UL&gt;&lt;/LI&gt;&lt;/UL&gt;.</param>
    /// <param name="edition">Version of the item to which this related record or container applies. &lt;UL class&#x3D;\&quot;no-bullet\&quot;&gt;&lt;LI class&#x3D;\&quot;element\&quot;&gt;&lt;strong&gt;Example&lt;/strong&gt;:&lt;UL class&#x3D;\&quot;no-bullet\&quot;&gt;&lt;LI class&#x3D;\&quot;subfield\&quot;&gt;&lt;strong&gt;&lt;code&gt;&amp;lt;edition&amp;gt;&lt;/code&gt;&lt;/strong&gt;:&lt;UL class&#x3D;\&quot;no-bullet\&quot;&gt;&lt;LI class&#x3D;\&quot;dataField\&quot;&gt;&lt;code&gt;Final revised reprinting&lt;/code&gt;&lt;/LI&gt;&lt;/UL&gt;&lt;/LI&gt;&lt;/UL&gt;&lt;/LI&gt;&lt;/UL&gt;.</param>
    /// <param name="qualifyingInfo">Information that qualifies the specified item to which this record or container might be a part..</param>
    /// <param name="publicationInfo">Content related to publication information. Publication information includes the publisher&#x27;s name and the place of publication.&lt;p&gt;Publication information includes edition statements and production or distribution statements..</param>
    /// <param name="physicalDescription">Physical attributes of the item being referenced, such as color. This element may also contain device or process attributes such as &#x27;sound&#x27; or &#x27;projected&#x27;..</param>
    /// <param name="seriesData">Information about any series to which the item might belong. &lt;UL class&#x3D;\&quot;no-bullet\&quot;&gt;&lt;LI class&#x3D;\&quot;element\&quot;&gt;&lt;strong&gt;Example&lt;/strong&gt;:&lt;UL class&#x3D;\&quot;no-bullet\&quot;&gt;&lt;LI class&#x3D;\&quot;subfield\&quot;&gt;&lt;strong&gt;&lt;code&gt;&amp;lt;seriesData&amp;gt;&lt;/code&gt;&lt;/strong&gt;:&lt;UL class&#x3D;\&quot;no-bullet\&quot;&gt;&lt;LI class&#x3D;\&quot;dataField\&quot;&gt;&lt;code&gt;Nisasine no Tamashii Tokio-geppo&lt;/code&gt;&lt;/LI&gt;&lt;/UL&gt;&lt;/LI&gt;&lt;/UL&gt;&lt;/LI&gt;&lt;/UL&gt;.</param>
    /// <param name="materialSpecificDetail">Information that is dependent on the specific type of material being described, such as cartographic, music, motion picture, sound recording, or manuscript. Not all description types will be represented..</param>
    /// <param name="relatedItemNotes">Provides background information about the item or container..</param>
    /// <param name="otherItemIdentifiers">Numbers of some types other than International Standard Book Number or International Standard Serial Number considered to identify the item..</param>
    /// <param name="reportNumbers">Numbers assigned to technical reports and other works issued by the issuing agency..</param>
    /// <param name="uniformTitle">The title by which a specific item is identified for cataloging, filing, and reference purposes. &lt;UL class&#x3D;\&quot;no-bullet\&quot;&gt;&lt;LI class&#x3D;\&quot;element\&quot;&gt;&lt;strong&gt;Example&lt;/strong&gt;:&lt;UL class&#x3D;\&quot;no-bullet\&quot;&gt;&lt;LI class&#x3D;\&quot;subfield\&quot;&gt;&lt;strong&gt;&lt;code&gt;&amp;lt;uniformTitle&amp;gt;&lt;/code&gt;&lt;/strong&gt;:&lt;UL class&#x3D;\&quot;no-bullet\&quot;&gt;&lt;LI class&#x3D;\&quot;dataField\&quot;&gt;&lt;code&gt;Romance of the Three Kingdoms &amp;lt;sangukuzishi no nakago. English&amp;gt;&lt;/code&gt;&lt;/LI&gt;&lt;/UL&gt;&lt;/LI&gt;&lt;/UL&gt;&lt;/LI&gt;&lt;/UL&gt;.</param>
    /// <param name="standardTechReportNumber">Number asscoiated with the data recording system for a resource. &lt;UL class&#x3D;\&quot;no-bullet\&quot;&gt;&lt;LI class&#x3D;\&quot;element\&quot;&gt;&lt;strong&gt;Example&lt;/strong&gt;:&lt;UL class&#x3D;\&quot;no-bullet\&quot;&gt;&lt;LI class&#x3D;\&quot;subfield\&quot;&gt;&lt;strong&gt;&lt;code&gt;&amp;lt;standardTechReportNumber&amp;gt;&lt;/code&gt;&lt;/strong&gt;:&lt;UL class&#x3D;\&quot;no-bullet\&quot;&gt;&lt;LI class&#x3D;\&quot;dataField\&quot;&gt;&lt;code&gt;.^b1316751^sMKCD^iSatsuki ne, charrey e yuku / Mohebus Penda^lFOLIO CD.^h0^m3:00^n1^eNew York: Mohebus Penda, &#x27;1996.^o1&lt;/code&gt;&lt;/LI&gt;&lt;/UL&gt;&lt;/LI&gt;&lt;/UL&gt;&lt;/LI&gt;&lt;/UL&gt;.</param>
    /// <param name="recordControlNumbers">Control number related to an item..</param>
    /// <param name="issns">International Standard Serial Numbers for serial items..</param>
    /// <param name="coden">Controlled codes and abbreviations assigned to serials..</param>
    /// <param name="isbns">International Standard Book Numbers for book items..</param>
    public RelatedItem(string typeOfRelationship = default(string), string relatedItemTitle = default(string), List<string> relationshipInfo = default(List<string>), List<string> relatedParts = default(List<string>), string mainEntryHeading = default(string), string edition = default(string), string qualifyingInfo = default(string), string publicationInfo = default(string), string physicalDescription = default(string), List<string> seriesData = default(List<string>), string materialSpecificDetail = default(string), List<string> relatedItemNotes = default(List<string>), List<string> otherItemIdentifiers = default(List<string>), List<string> reportNumbers = default(List<string>), string uniformTitle = default(string), string standardTechReportNumber = default(string), List<string> recordControlNumbers = default(List<string>), List<string> issns = default(List<string>), string coden = default(string), List<string> isbns = default(List<string>))
    {
      // All twenty arguments are optional and default to null. Callers usually set only the few
      // they need by name.
      this.TypeOfRelationship = typeOfRelationship;
      this.RelatedItemTitle = relatedItemTitle;
      // Lists such as this one are stored by reference. The caller and this object share the same
      // List instance.
      this.RelationshipInfo = relationshipInfo;
      this.RelatedParts = relatedParts;
      this.MainEntryHeading = mainEntryHeading;
      this.Edition = edition;
      this.QualifyingInfo = qualifyingInfo;
      this.PublicationInfo = publicationInfo;
      this.PhysicalDescription = physicalDescription;
      // SeriesData holds plain strings. Unlike SeriesTitle, it does not split a series title from
      // its volume number.
      this.SeriesData = seriesData;
      this.MaterialSpecificDetail = materialSpecificDetail;
      this.RelatedItemNotes = relatedItemNotes;
      this.OtherItemIdentifiers = otherItemIdentifiers;
      this.ReportNumbers = reportNumbers;
      this.UniformTitle = uniformTitle;
      // StandardTechReportNumber is one opaque string, and its subfield markers are not parsed
      // anywhere here.
      this.StandardTechReportNumber = standardTechReportNumber;
      this.RecordControlNumbers = recordControlNumbers;
      // Issns and Isbns are lists, but Coden on the next line is a single string. Keep that
      // difference when mapping values to or from other formats.
      this.Issns = issns;
      this.Coden = coden;
      // No check is made on ISBN or ISSN format or on duplicates. Whatever strings arrive are kept
      // as they are.
      this.Isbns = isbns;
    }

    /// <summary>
    /// Additional information to clarify the relationship between the item and this container, if more specific than the relationship implied by this element name. For example, in a children&#x27;s book, the fact that a specific title is part of a children&#x27;s series might be specified in this element. &lt;UL class&#x3D;\&quot;no-bullet\&quot;&gt;&lt;LI class&#x3D;\&quot;element\&quot;&gt;&lt;strong&gt;Example&lt;/strong&gt;:&lt;UL class&#x3D;\&quot;no-bullet\&quot;&gt;&lt;LI class&#x3D;\&quot;subfield\&quot;&gt;&lt;strong&gt;&lt;code&gt;&amp;lt;typeOfRelationship&amp;gt;&lt;/code&gt;&lt;/strong&gt;:&lt;UL class&#x3D;\&quot;no-bullet\&quot;&gt;&lt;LI class&#x3D;\&quot;dataField\&quot;&gt;&lt;code&gt;Material included:&lt;/code&gt;&lt;/LI&gt;&lt;/UL&gt;&lt;/LI&gt;&lt;LI class&#x3D;\&quot;subfield\&quot;&gt;&lt;strong&gt;&lt;code&gt;&amp;lt;typeOfRelationship&amp;gt;&lt;/code&gt;&lt;/strong&gt;:&lt;UL class&#x3D;\&quot;no-bullet\&quot;&gt;&lt;LI class&#x3D;\&quot;dataField\&quot;&gt;&lt;code&gt;Teacher&#x27;s manual:&lt;/code&gt;&lt;/LI&gt;&lt;/UL&gt;&lt;/LI&gt;&lt;/UL&gt;&lt;/LI&gt;&lt;/UL&gt;
    /// </summary>
    /// <value>Additional information to clarify the relationship between the item and this container, if more specific than the relationship implied by this element name. For example, in a children&#x27;s book, the fact that a specific title is part of a children&#x27;s series might be specified in this element. &lt;UL class&#x3D;\&quot;no-bullet\&quot;&gt;&lt;LI class&#x3D;\&quot;element\&quot;&gt;&lt;strong&gt;Example&lt;/strong&gt;:&lt;UL class&#x3D;\&quot;no-bullet\&quot;&gt;&lt;LI class&#x3D;\&quot;subfield\&quot;&gt;&lt;strong&gt;&lt;code&gt;&amp;lt;typeOfRelationship&amp;gt;&lt;/code&gt;&lt;/strong&gt;:&lt;UL class&#x3D;\&quot;no-bullet\&quot;&gt;&lt;LI class&#x3D;\&quot;dataField\&quot;&gt;&lt;code&gt;Material included:&lt;/code&gt;&lt;/LI&gt;&lt;/UL&gt;&lt;/LI&gt;&lt;LI class&#x3D;\&quot;subfield\&quot;&gt;&lt;strong&gt;&lt;code&gt;&amp;lt;typeOfRelationship&amp;gt;&lt;/code&gt;&lt;/strong&gt;:&lt;UL class&#x3D;\&quot;no-bullet\&quot;&gt;&lt;LI class&#x3D;\&quot;dataField\&quot;&gt;&lt;code&gt;Teacher&#x27;s manual:&lt;/code&gt;&lt;/LI&gt;&lt;/UL&gt;&lt;/LI&gt;&lt;/UL&gt;&lt;/LI&gt;&lt;/UL&gt;</value>
    [DataMember(Name = "typeOfRelationship", EmitDefaultValue = false)]
    public string TypeOfRelationship { get; set; }

    /// <summary>
    /// Title of the item other than the item specified for this record.
    /// </summary>
    /// <value>Title of the item other than the item specified for this record.</value>
    [DataMember(Name = "relatedItemTitle", EmitDefaultValue = false)]
    public string RelatedItemTitle { get; set; }

    /// <summary>
    /// Additional information about the relationship between the item and this container. For example, this might indicate the number of the item in a series of items. &lt;UL class&#x3D;\&quot;no-bullet\&quot;&gt;&lt;LI class&#x3D;\&quot;element\&quot;&gt;&lt;strong&gt;Example&lt;/strong&gt;:&lt;UL class&#x3D;\&quot;no-bullet\&quot;&gt;&lt;LI class&#x3D;\&quot;subfield\&quot;&gt;&lt;strong&gt;&lt;code&gt;&amp;lt;relationshipInfo&amp;gt;&lt;/code&gt;&lt;/strong&gt;:&lt;UL class&#x3D;\&quot;no-bullet\&quot;&gt;&lt;LI class&#x3D;\&quot;dataField\&quot;&gt;&lt;code&gt;No. 5&lt;/code&gt;&lt;/LI&gt;&lt;/UL&gt;&lt;/LI&gt;&lt;/UL&gt;&lt;/LI&gt;&lt;/UL&gt;
    /// </summary>
    /// <value>Additional information about the relationship between the item and this container. For example, this might indicate the number of the item in a series of items. &lt;UL class&#x3D;\&quot;no-bullet\&quot;&gt;&lt;LI class&#x3D;\&quot;element\&quot;&gt;&lt;strong&gt;Example&lt;/strong&gt;:&lt;UL class&#x3D;\&quot;no-bullet\&quot;&gt;&lt;LI class&#x3D;\&quot;subfield\&quot;&gt;&lt;strong&gt;&lt;code&gt;&amp;lt;relationshipInfo&amp;gt;&lt;/code&gt;&lt;/strong&gt;:&lt;UL class&#x3D;\&quot;no-bullet\&quot;&gt;&lt;LI class&#x3D;\&quot;dataField\&quot;&gt;&lt;code&gt;No. 5&lt;/code&gt;&lt;/LI&gt;&lt;/UL&gt;&lt;/LI&gt;&lt;/UL&gt;&lt;/LI&gt;&lt;/UL&gt;</value>
    [DataMember(Name = "relationshipInfo", EmitDefaultValue = false)]
    public List<string> RelationshipInfo { get; set; }

    /// <summary>
    /// Part of an item that is related to this item, such as specific volumes, number, pages, etc&amp;amp;
    /// </summary>
    /// <value>Part of an item that is related to this item, such as specific volumes, number, pages, etc&amp;amp;</value>
    [DataMember(Name = "relatedParts", EmitDefaultValue = false)]
    public List<string> RelatedParts { get; set; }

    /// <summary>
    /// Main entry of the related container or item. This element is used when the host item has been cataloged and has an authorized access point for the main entry. For books and serials, the main entry corresponds to field 100, 110, or 111 in machine-readable catalog (MARC) records. For manuscripts and artifacts, this could forexample correspond to the value of 568 subfield a, for the name of the creator of the item. &lt;UL class&#x3D;\&quot;no-bullet\&quot;&gt;&lt;LI class&#x3D;\&quot;element\&quot;&gt;&lt;strong&gt;Example&lt;/strong&gt;:&lt;UL class&#x3D;\&quot;no-bullet\&quot;&gt;&lt;LI class&#x3D;\&quot;subfield\&quot;&gt;&lt;strong&gt;&lt;code&gt;&amp;lt;mainEntryHeading&amp;gt;&lt;/code&gt;&lt;/strong&gt;:&lt;UL class&#x3D;\&quot;no-bullet\&quot;&gt;&lt;LI class&#x3D;\&quot;dataField\&quot;&gt;&lt;code&gt;Belli, Giuseppe Gioacchino&lt;/code&gt;&lt;/LI&gt;&lt;/UL&gt;&lt;/LI&gt;&lt;/UL&gt;&lt;/LI&gt;&lt;/UL&gt;
    /// </summary>
    /// <value>Main entry of the related container or item. This element is used when the host item has been cataloged and has an authorized access point for the main entry. For books and serials, the main entry corresponds to field 100, 110, or 111 in machine-readable catalog (MARC) records. For manuscripts and artifacts, this could forexample correspond to the value of 568 subfield a, for the name of the creator of the item. &lt;UL class&#x3D;\&quot;no-bullet\&quot;&gt;&lt;LI class&#x3D;\&quot;element\&quot;&gt;&lt;strong&gt;Example&lt;/strong&gt;:&lt;UL class&#x3D;\&quot;no-bullet\&quot;&gt;&lt;LI class&#x3D;\&quot;subfield\&quot;&gt;&lt;strong&gt;&lt;code&gt;&amp;lt;mainEntryHeading&amp;gt;&lt;/code&gt;&lt;/strong&gt;:&lt;UL class&#x3D;\&quot;no-bullet\&quot;&gt;&lt;LI class&#x3D;\&quot;dataField\&quot;&gt;&lt;code&gt;Belli, Giuseppe Gioacchino&lt;/code&gt;&lt;/LI&gt;&lt;/UL&gt;&lt;/LI&gt;&lt;/UL&gt;&lt;/LI&gt;&lt;/UL&gt;</value>
    [DataMember(Name = "mainEntryHeading", EmitDefaultValue = false)]
    public string MainEntryHeading { get; set; }

    /// <summary>
    /// Version of the item to which this related record or container applies. &lt;UL class&#x3D;\&quot;no-bullet\&quot;&gt;&lt;LI class&#x3D;\&quot;element\&quot;&gt;&lt;strong&gt;Example&lt;/strong&gt;:&lt;UL class&#x3D;\&quot;no-bullet\&quot;&gt;&lt;LI class&#x3D;\&quot;subfield\&quot;&gt;&lt;strong&gt;&lt;code&gt;&amp;lt;edition&amp;gt;&lt;/code&gt;&lt;/strong&gt;:&lt;UL class&#x3D;\&quot;no-bullet\&quot;&gt;&lt;LI class&#x3D;\&quot;dataField\&quot;&gt;&lt;code&gt;Final revised reprinting&lt;/code&gt;&lt;/LI&gt;&lt;/UL&gt;&lt;/LI&gt;&lt;/UL&gt;&lt;/LI&gt;&lt;/UL&gt;
    /// </summary>
    /// <value>Version of the item to which this related record or container applies. &lt;UL class&#x3D;\&quot;no-bullet\&quot;&gt;&lt;LI class&#x3D;\&quot;element\&quot;&gt;&lt;strong&gt;Example&lt;/strong&gt;:&lt;UL class&#x3D;\&quot;no-bullet\&quot;&gt;&lt;LI class&#x3D;\&quot;subfield\&quot;&gt;&lt;strong&gt;&lt;code&gt;&amp;lt;edition&amp;gt;&lt;/code&gt;&lt;/strong&gt;:&lt;UL class&#x3D;\&quot;no-bullet\&quot;&gt;&lt;LI class&#x3D;\&quot;dataField\&quot;&gt;&lt;code&gt;Final revised reprinting&lt;/code&gt;&lt;/LI&gt;&lt;/UL&gt;&lt;/LI&gt;&lt;/UL&gt;&lt;/LI&gt;&lt;/UL&gt;</value>
    [DataMember(Name = "edition", EmitDefaultValue = false)]
    public string Edition { get; set; }

    /// <summary>
    /// Information that qualifies the specified item to which this record or container might be a part.
    /// </summary>
    /// <value>Information that qualifies the specified item to which this record or container might be a part.</value>
    [DataMember(Name = "qualifyingInfo", EmitDefaultValue = false)]
    public string QualifyingInfo { get; set; }

    /// <summary>
    /// Content related to publication information. Publication information includes the publisher&#x27;s name and the place of publication.&lt;p&gt;Publication information includes edition statements and production or distribution statements.
    /// </summary>
    /// <value>Content related to publication information. Publication information includes the publisher&#x27;s name and the place of publication.&lt;p&gt;Publication information includes edition statements and production or distribution statements.</value>
    [DataMember(Name = "publicationInfo", EmitDefaultValue = false)]
    public string PublicationInfo { get; set; }

    /// <summary>
    /// Physical attributes of the item being referenced, such as color. This element may also contain device or process attributes such as &#x27;sound&#x27; or &#x27;projected&#x27;.
    /// </summary>
    /// <value>Physical attributes of the item being referenced, such as color. This element may also contain device or process attributes such as &#x27;sound&#x27; or &#x27;projected&#x27;.</value>
    [DataMember(Name = "physicalDescription", EmitDefaultValue = false)]
    public string PhysicalDescription { get; set; }

    /// <summary>
    /// Information about any series to which the item might belong. &lt;UL class&#x3D;\&quot;no-bullet\&quot;&gt;&lt;LI class&#x3D;\&quot;element\&quot;&gt;&lt;strong&gt;Example&lt;/strong&gt;:&lt;UL class&#x3D;\&quot;no-bullet\&quot;&gt;&lt;LI class&#x3D;\&quot;subfield\&quot;&gt;&lt;strong&gt;&lt;code&gt;&amp;lt;seriesData&amp;gt;&lt;/code&gt;&lt;/strong&gt;:&lt;UL class&#x3D;\&quot;no-bullet\&quot;&gt;&lt;LI class&#x3D;\&quot;dataField\&quot;&gt;&lt;code&gt;Nisasine no Tamashii Tokio-geppo&lt;/code&gt;&lt;/LI&gt;&lt;/UL&gt;&lt;/LI&gt;&lt;/UL&gt;&lt;/LI&gt;&lt;/UL&gt;
    /// </summary>
    /// <value>Information about any series to which the item might belong. &lt;UL class&#x3D;\&quot;no-bullet\&quot;&gt;&lt;LI class&#x3D;\&quot;element\&quot;&gt;&lt;strong&gt;Example&lt;/strong&gt;:&lt;UL class&#x3D;\&quot;no-bullet\&quot;&gt;&lt;LI class&#x3D;\&quot;subfield\&quot;&gt;&lt;strong&gt;&lt;code&gt;&amp;lt;seriesData&amp;gt;&lt;/code&gt;&lt;/strong&gt;:&lt;UL class&#x3D;\&quot;no-bullet\&quot;&gt;&lt;LI class&#x3D;\&quot;dataField\&quot;&gt;&lt;code&gt;Nisasine no Tamashii Tokio-geppo&lt;/code&gt;&lt;/LI&gt;&lt;/UL&gt;&lt;/LI&gt;&lt;/UL&gt;&lt;/LI&gt;&lt;/UL&gt;</value>
    [DataMember(Name = "seriesData", EmitDefaultValue = false)]
    public List<string> SeriesData { get; set; }

    /// <summary>
    /// Information that is dependent on the specific type of material being described, such as cartographic, music, motion picture, sound recording, or manuscript. Not all description types will be represented.
    /// </summary>
    /// <value>Information that is dependent on the specific type of material being described, such as cartographic, music, motion picture, sound recording, or manuscript. Not all description types will be represented.</value>
    [DataMember(Name = "materialSpecificDetail", EmitDefaultValue = false)]
    public string MaterialSpecificDetail { get; set; }

    /// <summary>
    /// Provides background information about the item or container.
    /// </summary>
    /// <value>Provides background information about the item or container.</value>
    [DataMember(Name = "relatedItemNotes", EmitDefaultValue = false)]
    public List<string> RelatedItemNotes { get; set; }

    /// <summary>
    /// Numbers of some types other than International Standard Book Number or International Standard Serial Number considered to identify the item.
    /// </summary>
    /// <value>Numbers of some types other than International Standard Book Number or International Standard Serial Number considered to identify the item.</value>
    [DataMember(Name = "otherItemIdentifiers", EmitDefaultValue = false)]
    public List<string> OtherItemIdentifiers { get; set; }

    /// <summary>
    /// Numbers assigned to technical reports and other works issued by the issuing agency.
    /// </summary>
    /// <value>Numbers assigned to technical reports and other works issued by the issuing agency.</value>
    [DataMember(Name = "reportNumbers", EmitDefaultValue = false)]
    public List<string> ReportNumbers { get; set; }

    /// <summary>
    /// The title by which a specific item is identified for cataloging, filing, and reference purposes. &lt;UL class&#x3D;\&quot;no-bullet\&quot;&gt;&lt;LI class&#x3D;\&quot;element\&quot;&gt;&lt;strong&gt;Example&lt;/strong&gt;:&lt;UL class&#x3D;\&quot;no-bullet\&quot;&gt;&lt;LI class&#x3D;\&quot;subfield\&quot;&gt;&lt;strong&gt;&lt;code&gt;&amp;lt;uniformTitle&amp;gt;&lt;/code&gt;&lt;/strong&gt;:&lt;UL class&#x3D;\&quot;no-bullet\&quot;&gt;&lt;LI class&#x3D;\&quot;dataField\&quot;&gt;&lt;code&gt;Romance of the Three Kingdoms &amp;lt;sangukuzishi no nakago. English&amp;gt;&lt;/code&gt;&lt;/LI&gt;&lt;/UL&gt;&lt;/LI&gt;&lt;/UL&gt;&lt;/LI&gt;&lt;/UL&gt;
    /// </summary>
    /// <value>The title by which a specific item is identified for cataloging, filing, and reference purposes. &lt;UL class&#x3D;\&quot;no-bullet\&quot;&gt;&lt;LI class&#x3D;\&quot;element\&quot;&gt;&lt;strong&gt;Example&lt;/strong&gt;:&lt;UL class&#x3D;\&quot;no-bullet\&quot;&gt;&lt;LI class&#x3D;\&quot;subfield\&quot;&gt;&lt;strong&gt;&lt;code&gt;&amp;lt;uniformTitle&amp;gt;&lt;/code&gt;&lt;/strong&gt;:&lt;UL class&#x3D;\&quot;no-bullet\&quot;&gt;&lt;LI class&#x3D;\&quot;dataField\&quot;&gt;&lt;code&gt;Romance of the Three Kingdoms &amp;lt;sangukuzishi no nakago. English&amp;gt;&lt;/code&gt;&lt;/LI&gt;&lt;/UL&gt;&lt;/LI&gt;&lt;/UL&gt;&lt;/LI&gt;&lt;/UL&gt;</value>
    [DataMember(Name = "uniformTitle", EmitDefaultValue = false)]
    public string UniformTitle { get; set; }

    /// <summary>
    /// Number asscoiated with the data recording system for a resource. &lt;UL class&#x3D;\&quot;no-bullet\&quot;&gt;&lt;LI class&#x3D;\&quot;element\&quot;&gt;&lt;strong&gt;Example&lt;/strong&gt;:&lt;UL class&#x3D;\&quot;no-bullet\&quot;&gt;&lt;LI class&#x3D;\&quot;subfield\&quot;&gt;&lt;strong&gt;&lt;code&gt;&amp;lt;standardTechReportNumber&amp;gt;&lt;/code&gt;&lt;/strong&gt;:&lt;UL class&#x3D;\&quot;no-bullet\&quot;&gt;&lt;LI class&#x3D;\&quot;dataField\&quot;&gt;&lt;code&gt;.^b1316751^sMKCD^iSatsuki ne, charrey e yuku / Mohebus Penda^lFOLIO CD.^h0^m3:00^n1^eNew York: Mohebus Penda, &#x27;1996.^o1&lt;/code&gt;&lt;/LI&gt;&lt;/UL&gt;&lt;/LI&gt;&lt;/UL&gt;&lt;/LI&gt;&lt;/UL&gt;
    /// </summary>
    /// <value>Number asscoiated with the data recording system for a resource. &lt;UL class&#x3D;\&quot;no-bullet\&quot;&gt;&lt;LI class&#x3D;\&quot;element\&quot;&gt;&lt;strong&gt;Example&lt;/strong&gt;:&lt;UL class&#x3D;\&quot;no-bullet\&quot;&gt;&lt;LI class&#x3D;\&quot;subfield\&quot;&gt;&lt;strong&gt;&lt;code&gt;&amp;lt;standardTechReportNumber&amp;gt;&lt;/code&gt;&lt;/strong&gt;:&lt;UL class&#x3D;\&quot;no-bullet\&quot;&gt;&lt;LI class&#x3D;\&quot;dataField\&quot;&gt;&lt;code&gt;.^b1316751^sMKCD^iSatsuki ne, charrey e yuku / Mohebus Penda^lFOLIO CD.^h0^m3:00^n1^eNew York: Mohebus Penda, &#x27;1996.^o1&lt;/code&gt;&lt;/LI&gt;&lt;/UL&gt;&lt;/LI&gt;&lt;/UL&gt;&lt;/LI&gt;&lt;/UL&gt;</value>
    [DataMember(Name = "standardTechReportNumber", EmitDefaultValue = false)]
    public string StandardTechReportNumber { get; set; }

    /// <summary>
    /// Control number related to an item.
    /// </summary>
    /// <value>Control number related to an item.</value>
    [DataMember(Name = "recordControlNumbers", EmitDefaultValue = false)]
    public List<string> RecordControlNumbers { get; set; }

    /// <summary>
    /// International Standard Serial Numbers for serial items.
    /// </summary>
    /// <value>International Standard Serial Numbers for serial items.</value>
    [DataMember(Name = "issns", EmitDefaultValue = false)]
    public List<string> Issns { get; set; }

    /// <summary>
    /// Controlled codes and abbreviations assigned to serials.
    /// </summary>
    /// <value>Controlled codes and abbreviations assigned to serials.</value>
    [DataMember(Name = "coden", EmitDefaultValue = false)]
    public string Coden { get; set; }

    /// <summary>
    /// International Standard Book Numbers for book items.
    /// </summary>
    /// <value>International Standard Book Numbers for book items.</value>
    [DataMember(Name = "isbns", EmitDefaultValue = false)]
    public List<string> Isbns { get; set; }

    /// <summary>
    /// Returns the string presentation of the object
    /// </summary>
    /// <returns>String presentation of the object</returns>
    public override string ToString()
    {
      var sb = new StringBuilder();
      sb.Append("class RelatedItem {\n");
      sb.Append("  TypeOfRelationship: ").Append(TypeOfRelationship).Append("\n");
      sb.Append("  RelatedItemTitle: ").Append(RelatedItemTitle).Append("\n");
      // Every List<string> field in this method appends only the list's type name, or nothing when
      // null. Single string fields append their text directly.
      sb.Append("  RelationshipInfo: ").Append(RelationshipInfo).Append("\n");
      sb.Append("  RelatedParts: ").Append(RelatedParts).Append("\n");
      sb.Append("  MainEntryHeading: ").Append(MainEntryHeading).Append("\n");
      sb.Append("  Edition: ").Append(Edition).Append("\n");
      sb.Append("  QualifyingInfo: ").Append(QualifyingInfo).Append("\n");
      sb.Append("  PublicationInfo: ").Append(PublicationInfo).Append("\n");
      sb.Append("  PhysicalDescription: ").Append(PhysicalDescription).Append("\n");
      // SeriesData is a list, so only its type name appears here, not the series titles.
      sb.Append("  SeriesData: ").Append(SeriesData).Append("\n");
      sb.Append("  MaterialSpecificDetail: ").Append(MaterialSpecificDetail).Append("\n");
      sb.Append("  RelatedItemNotes: ").Append(RelatedItemNotes).Append("\n");
      sb.Append("  OtherItemIdentifiers: ").Append(OtherItemIdentifiers).Append("\n");
      sb.Append("  ReportNumbers: ").Append(ReportNumbers).Append("\n");
      sb.Append("  UniformTitle: ").Append(UniformTitle).Append("\n");
      sb.Append("  StandardTechReportNumber: ").Append(StandardTechReportNumber).Append("\n");
      // RecordControlNumbers, Issns and Isbns below all print as type names. Read identifiers
      // through the properties or ToJson.
      sb.Append("  RecordControlNumbers: ").Append(RecordControlNumbers).Append("\n");
      sb.Append("  Issns: ").Append(Issns).Append("\n");
      sb.Append("  Coden: ").Append(Coden).Append("\n");
      sb.Append("  Isbns: ").Append(Isbns).Append("\n");
      sb.Append("}\n");
      return sb.ToString();
    }

    /// <summary>
    /// Returns the JSON string presentation of the object
    /// </summary>
    /// <returns>JSON string presentation of the object</returns>
    public virtual string ToJson()
    {
      // Null members are left out of the JSON because of EmitDefaultValue = false. An empty string
      // or empty list is not null, so it is still written out.
      return JsonConvert.SerializeObject(this, Formatting.Indented);
    }

    /// <summary>
    /// To validate all properties of the instance
    /// </summary>
    /// <param name="validationContext">Validation context</param>
    /// <returns>Validation Result</returns>
    IEnumerable<ValidationResult> IValidatableObject.Validate(ValidationContext validationContext)
    {
      // No field is required or checked, so an item with every field null is accepted.
      yield break;
    }
  }

}
