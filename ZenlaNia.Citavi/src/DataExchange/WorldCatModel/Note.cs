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
    /// Notes restricted for public viewing.
    /// </summary>
    [DataContract(Name = "Note")]
    public class Note : IValidatableObject
    {
        /// <summary>
        /// Initializes a new instance of the <see cref="Note" /> class.
        /// </summary>
        /// <param name="generalNotes">generalNotes.</param>
        /// <param name="audienceNote">audienceNote.</param>
        /// <param name="dissertationNotes">dissertationNotes.</param>
        /// <param name="castNotes">castNotes.</param>
        /// <param name="performerNotes">performerNotes.</param>
        /// <param name="participantNote">participantNote.</param>
        /// <param name="eventNotes">eventNotes.</param>
        /// <param name="creditNotes">creditNotes.</param>
        /// <param name="scaleNotes">scaleNotes.</param>
        /// <param name="reproductionNotes">reproductionNotes.</param>
        /// <param name="useAndReproductionNotes">useAndReproductionNotes.</param>
        /// <param name="useownershipAndCustodialHistories">Ownership and custodial history note(s)..</param>
        /// <param name="systemDetailNote">systemDetailNote.</param>
        /// <param name="awardNote">awardNote.</param>
        /// <param name="languageNotes">Revised to enable a creative work to be identified by its language; do not use this field to identify the language in which a creative work currently exists if this can be identified by the &quot;itemLanquage&quot; element. .</param>
        public Note(List<LocalizableText> generalNotes = default(List<LocalizableText>), string audienceNote = default(string), List<Dissertation> dissertationNotes = default(List<Dissertation>), List<string> castNotes = default(List<string>), List<string> performerNotes = default(List<string>), string participantNote = default(string), List<Event> eventNotes = default(List<Event>), string creditNotes = default(string), List<string> scaleNotes = default(List<string>), List<ReproductionNote> reproductionNotes = default(List<ReproductionNote>), List<string> useAndReproductionNotes = default(List<string>), List<string> useownershipAndCustodialHistories = default(List<string>), string systemDetailNote = default(string), string awardNote = default(string), List<string> languageNotes = default(List<string>))
        {
            // All fifteen arguments are optional and are stored as given; the lists are not
            // copied.
            this.GeneralNotes = generalNotes;
            this.AudienceNote = audienceNote;
            this.DissertationNotes = dissertationNotes;
            this.CastNotes = castNotes;
            this.PerformerNotes = performerNotes;
            this.ParticipantNote = participantNote;
            this.EventNotes = eventNotes;
            this.CreditNotes = creditNotes;
            this.ScaleNotes = scaleNotes;
            this.ReproductionNotes = reproductionNotes;
            this.UseAndReproductionNotes = useAndReproductionNotes;
            // The JSON key "useownershipAndCustodialHistories" must stay as written to match the
            // payload, whatever the property is called.
            this.UseownershipAndCustodialHistories = useownershipAndCustodialHistories;
            this.SystemDetailNote = systemDetailNote;
            this.AwardNote = awardNote;
            this.LanguageNotes = languageNotes;
        }
        
        /// <summary>
        /// Gets or Sets GeneralNotes
        /// </summary>
        [DataMember(Name="generalNotes", EmitDefaultValue=false)]
        public List<LocalizableText> GeneralNotes { get; set; }

        /// <summary>
        /// Gets or Sets AudienceNote
        /// </summary>
        [DataMember(Name="audienceNote", EmitDefaultValue=false)]
        public string AudienceNote { get; set; }

        /// <summary>
        /// Gets or Sets DissertationNotes
        /// </summary>
        [DataMember(Name="dissertationNotes", EmitDefaultValue=false)]
        public List<Dissertation> DissertationNotes { get; set; }

        /// <summary>
        /// Gets or Sets CastNotes
        /// </summary>
        [DataMember(Name="castNotes", EmitDefaultValue=false)]
        public List<string> CastNotes { get; set; }

        /// <summary>
        /// Gets or Sets PerformerNotes
        /// </summary>
        [DataMember(Name="performerNotes", EmitDefaultValue=false)]
        public List<string> PerformerNotes { get; set; }

        /// <summary>
        /// Gets or Sets ParticipantNote
        /// </summary>
        [DataMember(Name="participantNote", EmitDefaultValue=false)]
        public string ParticipantNote { get; set; }

        /// <summary>
        /// Gets or Sets EventNotes
        /// </summary>
        [DataMember(Name="eventNotes", EmitDefaultValue=false)]
        public List<Event> EventNotes { get; set; }

        /// <summary>
        /// Gets or Sets CreditNotes
        /// </summary>
        [DataMember(Name="creditNotes", EmitDefaultValue=false)]
        public string CreditNotes { get; set; }

        /// <summary>
        /// Gets or Sets ScaleNotes
        /// </summary>
        [DataMember(Name="scaleNotes", EmitDefaultValue=false)]
        public List<string> ScaleNotes { get; set; }

        /// <summary>
        /// Gets or Sets ReproductionNotes
        /// </summary>
        [DataMember(Name="reproductionNotes", EmitDefaultValue=false)]
        public List<ReproductionNote> ReproductionNotes { get; set; }

        /// <summary>
        /// Gets or Sets UseAndReproductionNotes
        /// </summary>
        [DataMember(Name="useAndReproductionNotes", EmitDefaultValue=false)]
        public List<string> UseAndReproductionNotes { get; set; }

        /// <summary>
        /// Ownership and custodial history note(s).
        /// </summary>
        /// <value>Ownership and custodial history note(s).</value>
        [DataMember(Name="useownershipAndCustodialHistories", EmitDefaultValue=false)]
        public List<string> UseownershipAndCustodialHistories { get; set; }

        /// <summary>
        /// Gets or Sets SystemDetailNote
        /// </summary>
        [DataMember(Name="systemDetailNote", EmitDefaultValue=false)]
        public string SystemDetailNote { get; set; }

        /// <summary>
        /// Gets or Sets AwardNote
        /// </summary>
        [DataMember(Name="awardNote", EmitDefaultValue=false)]
        public string AwardNote { get; set; }

        /// <summary>
        /// Revised to enable a creative work to be identified by its language; do not use this field to identify the language in which a creative work currently exists if this can be identified by the &quot;itemLanquage&quot; element. 
        /// </summary>
        /// <value>Revised to enable a creative work to be identified by its language; do not use this field to identify the language in which a creative work currently exists if this can be identified by the &quot;itemLanquage&quot; element. </value>
        [DataMember(Name="languageNotes", EmitDefaultValue=false)]
        public List<string> LanguageNotes { get; set; }

        /// <summary>
        /// Returns the string presentation of the object
        /// </summary>
        /// <returns>String presentation of the object</returns>
        public override string ToString()
        {
            StringBuilder sb = new StringBuilder();
            sb.Append("class Note {\n");
            // The collection fields, including the lists of nested objects, print as type names,
            // so this output shows which fields are set and not what they hold.
            sb.Append("  GeneralNotes: ").Append(GeneralNotes).Append("\n");
            sb.Append("  AudienceNote: ").Append(AudienceNote).Append("\n");
            sb.Append("  DissertationNotes: ").Append(DissertationNotes).Append("\n");
            sb.Append("  CastNotes: ").Append(CastNotes).Append("\n");
            sb.Append("  PerformerNotes: ").Append(PerformerNotes).Append("\n");
            sb.Append("  ParticipantNote: ").Append(ParticipantNote).Append("\n");
            sb.Append("  EventNotes: ").Append(EventNotes).Append("\n");
            sb.Append("  CreditNotes: ").Append(CreditNotes).Append("\n");
            sb.Append("  ScaleNotes: ").Append(ScaleNotes).Append("\n");
            sb.Append("  ReproductionNotes: ").Append(ReproductionNotes).Append("\n");
            sb.Append("  UseAndReproductionNotes: ").Append(UseAndReproductionNotes).Append("\n");
            sb.Append("  UseownershipAndCustodialHistories: ").Append(UseownershipAndCustodialHistories).Append("\n");
            sb.Append("  SystemDetailNote: ").Append(SystemDetailNote).Append("\n");
            sb.Append("  AwardNote: ").Append(AwardNote).Append("\n");
            sb.Append("  LanguageNotes: ").Append(LanguageNotes).Append("\n");
            sb.Append("}\n");
            return sb.ToString();
        }

        /// <summary>
        /// Returns the JSON string presentation of the object
        /// </summary>
        /// <returns>JSON string presentation of the object</returns>
        public virtual string ToJson()
        {
            // Nested Dissertation, Event, ReproductionNote and LocalizableText values are
            // serialized by their own contracts; null lists and strings are left out.
            return JsonConvert.SerializeObject(this, Newtonsoft.Json.Formatting.Indented);
        }

        /// <summary>
        /// To validate all properties of the instance
        /// </summary>
        /// <param name="validationContext">Validation context</param>
        /// <returns>Validation Result</returns>
        IEnumerable<System.ComponentModel.DataAnnotations.ValidationResult> System.ComponentModel.DataAnnotations.IValidatableObject.Validate(ValidationContext validationContext)
        {
            // Nothing is checked and nested notes are not validated; an empty Note passes.
            yield break;
        }
    }

}
