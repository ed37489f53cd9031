using System;
using System.Collections.Generic;
using System.ComponentModel.DataAnnotations;
using System.Linq;
using System.Runtime.Serialization;
using System.Text;

namespace ZenlaNia.Citavi.DataExchange.WorldCatModel
{
    /// <summary>
    /// One part of a holding, giving its enumeration, chronology, year and volume ranges and notes.
    /// Every member is optional, and there is no check across the fields.
    /// </summary>
    [DataContract(Name = "HoldingPart")]
    public class HoldingPart : IValidatableObject
    {
        /// <summary>
        /// Initializes a new instance of the <see cref="HoldingPart" /> class.
        /// </summary>
        /// <param name="linkingAndSequenceNumber">linkingAndSequenceNumber.</param>
        /// <param name="summaryOfHoldings">summaryOfHoldings.</param>
        /// <param name="enumerations">enumerations.</param>
        /// <param name="chronologies">chronologies.</param>
        /// <param name="textualHoldings">textualHoldings.</param>
        /// <param name="itemMaterialSpecified">itemMaterialSpecified.</param>
        /// <param name="pieceDesignation">pieceDesignation.</param>
        /// <param name="cancelledPieceDesignations">cancelledPieceDesignations.</param>
        /// <param name="temporaryLocation">temporaryLocation.</param>
        /// <param name="publicNotes">publicNotes.</param>
        /// <param name="yearRanges">yearRanges.</param>
        /// <param name="volumeRanges">volumeRanges.</param>
        public HoldingPart(string linkingAndSequenceNumber = default(string), string summaryOfHoldings = default(string), List<CaptionValuePair> enumerations = default(List<CaptionValuePair>), List<CaptionValuePair> chronologies = default(List<CaptionValuePair>), string textualHoldings = default(string), string itemMaterialSpecified = default(string), string pieceDesignation = default(string), List<string> cancelledPieceDesignations = default(List<string>), string temporaryLocation = default(string), List<string> publicNotes = default(List<string>), List<HoldingRange> yearRanges = default(List<HoldingRange>), List<HoldingRange> volumeRanges = default(List<HoldingRange>))
        {
            // All values are stored unchanged. The lists are kept by reference, and a null list
            // stays null rather than becoming empty.
            this.LinkingAndSequenceNumber = linkingAndSequenceNumber;
            this.SummaryOfHoldings = summaryOfHoldings;
            this.Enumerations = enumerations;
            this.Chronologies = chronologies;
            this.TextualHoldings = textualHoldings;
            this.ItemMaterialSpecified = itemMaterialSpecified;
            this.PieceDesignation = pieceDesignation;
            this.CancelledPieceDesignations = cancelledPieceDesignations;
            this.TemporaryLocation = temporaryLocation;
            this.PublicNotes = publicNotes;
            // The year and volume ranges are separate lists of HoldingRange. Nothing ties their
            // lengths or their order together.
            this.YearRanges = yearRanges;
            this.VolumeRanges = volumeRanges;
        }

        /// <summary>
        /// Gets or Sets LinkingAndSequenceNumber
        /// </summary>
        [DataMember(Name = "linkingAndSequenceNumber", EmitDefaultValue = false)]
        public string LinkingAndSequenceNumber { get; set; }

        /// <summary>
        /// Gets or Sets SummaryOfHoldings
        /// </summary>
        [DataMember(Name = "summaryOfHoldings", EmitDefaultValue = false)]
        public string SummaryOfHoldings { get; set; }

        /// <summary>
        /// Gets or Sets Enumerations
        /// </summary>
        [DataMember(Name = "enumerations", EmitDefaultValue = false)]
        public List<CaptionValuePair> Enumerations { get; set; }

        /// <summary>
        /// Gets or Sets Chronologies
        /// </summary>
        [DataMember(Name = "chronologies", EmitDefaultValue = false)]
        public List<CaptionValuePair> Chronologies { get; set; }

        /// <summary>
        /// Gets or Sets TextualHoldings
        /// </summary>
        [DataMember(Name = "textualHoldings", EmitDefaultValue = false)]
        public string TextualHoldings { get; set; }

        /// <summary>
        /// Gets or Sets ItemMaterialSpecified
        /// </summary>
        [DataMember(Name = "itemMaterialSpecified", EmitDefaultValue = false)]
        public string ItemMaterialSpecified { get; set; }

        /// <summary>
        /// Gets or Sets PieceDesignation
        /// </summary>
        [DataMember(Name = "pieceDesignation", EmitDefaultValue = false)]
        public string PieceDesignation { get; set; }

        /// <summary>
        /// Gets or Sets CancelledPieceDesignations
        /// </summary>
        [DataMember(Name = "cancelledPieceDesignations", EmitDefaultValue = false)]
        public List<string> CancelledPieceDesignations { get; set; }

        /// <summary>
        /// Gets or Sets TemporaryLocation
        /// </summary>
        [DataMember(Name = "temporaryLocation", EmitDefaultValue = false)]
        public string TemporaryLocation { get; set; }

        /// <summary>
        /// Gets or Sets PublicNotes
        /// </summary>
        [DataMember(Name = "publicNotes", EmitDefaultValue = false)]
        public List<string> PublicNotes { get; set; }

        /// <summary>
        /// Gets or Sets YearRanges
        /// </summary>
        [DataMember(Name = "yearRanges", EmitDefaultValue = false)]
        public List<HoldingRange> YearRanges { get; set; }

        /// <summary>
        /// Gets or Sets VolumeRanges
        /// </summary>
        [DataMember(Name = "volumeRanges", EmitDefaultValue = false)]
        public List<HoldingRange> VolumeRanges { get; set; }

        /// <summary>
        /// Returns the string presentation of the object
        /// </summary>
        /// <returns>String presentation of the object</returns>
        public override string ToString()
        {
            // List members print as their type name, not their contents. Use ToJson to inspect the
            // elements.
            StringBuilder sb = new StringBuilder();
            sb.Append("class HoldingPart {\n");
            sb.Append("  LinkingAndSequenceNumber: ").Append(LinkingAndSequenceNumber).Append("\n");
            sb.Append("  SummaryOfHoldings: ").Append(SummaryOfHoldings).Append("\n");
            sb.Append("  Enumerations: ").Append(Enumerations).Append("\n");
            sb.Append("  Chronologies: ").Append(Chronologies).Append("\n");
            sb.Append("  TextualHoldings: ").Append(TextualHoldings).Append("\n");
            sb.Append("  ItemMaterialSpecified: ").Append(ItemMaterialSpecified).Append("\n");
            sb.Append("  PieceDesignation: ").Append(PieceDesignation).Append("\n");
            sb.Append("  CancelledPieceDesignations: ").Append(CancelledPieceDesignations).Append("\n");
            sb.Append("  TemporaryLocation: ").Append(TemporaryLocation).Append("\n");
            sb.Append("  PublicNotes: ").Append(PublicNotes).Append("\n");
            sb.Append("  YearRanges: ").Append(YearRanges).Append("\n");
            sb.Append("  VolumeRanges: ").Append(VolumeRanges).Append("\n");
            sb.Append("}\n");
            return sb.ToString();
        }

        /// <summary>
        /// Returns the JSON string presentation of the object
        /// </summary>
        /// <returns>JSON string presentation of the object</returns>
        public virtual string ToJson()
        {
            // The output is indented JSON of all the members, including the nested ranges and the
            // caption/value pairs.
            return Newtonsoft.Json.JsonConvert.SerializeObject(this, Newtonsoft.Json.Formatting.Indented);
        }

        /// <summary>
        /// To validate all properties of the instance
        /// </summary>
        /// <param name="validationContext">Validation context</param>
        /// <returns>Validation Result</returns>
        IEnumerable<ValidationResult> IValidatableObject.Validate(ValidationContext validationContext)
        {
            // There are no validation rules, so Validate always reports success.
            yield break;
        }
    }
}
