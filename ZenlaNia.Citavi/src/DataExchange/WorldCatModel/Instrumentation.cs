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
    /// Instrumentation
    /// </summary>
    [DataContract(Name = "Instrumentation")]
    public class Instrumentation :  IValidatableObject
    {
        /// <summary>
        /// Initializes a new instance of the <see cref="Instrumentation" /> class.
        /// </summary>
        /// <param name="mediumOfPerformance">mediumOfPerformance.</param>
        /// <param name="soloists">soloists.</param>
        /// <param name="doublingInstruments">doublingInstruments.</param>
        /// <param name="numberOfEnsemblesOfSameTypes">numberOfEnsemblesOfSameTypes.</param>
        /// <param name="numberOfPerformersOfSameMediums">numberOfPerformersOfSameMediums.</param>
        /// <param name="alternativeMediumOfPerformances">alternativeMediumOfPerformances.</param>
        /// <param name="numberOfIndividualsPerforming">numberOfIndividualsPerforming.</param>
        /// <param name="numberOfPerformers">numberOfPerformers.</param>
        /// <param name="numberOfEnsembles">numberOfEnsembles.</param>
        public Instrumentation(List<string> mediumOfPerformance = default(List<string>), List<string> soloists = default(List<string>), List<string> doublingInstruments = default(List<string>), List<string> numberOfEnsemblesOfSameTypes = default(List<string>), List<string> numberOfPerformersOfSameMediums = default(List<string>), List<string> alternativeMediumOfPerformances = default(List<string>), string numberOfIndividualsPerforming = default(string), string numberOfPerformers = default(string), string numberOfEnsembles = default(string))
        {
            // Lists are stored as given and not copied, so a caller that changes its list later
            // also changes this instance.
            this.MediumOfPerformance = mediumOfPerformance;
            this.Soloists = soloists;
            this.DoublingInstruments = doublingInstruments;
            this.NumberOfEnsemblesOfSameTypes = numberOfEnsemblesOfSameTypes;
            this.NumberOfPerformersOfSameMediums = numberOfPerformersOfSameMediums;
            this.AlternativeMediumOfPerformances = alternativeMediumOfPerformances;
            // The counts are kept as strings, so no number parsing happens here and text such as
            // "a" or "2." goes through unchanged.
            this.NumberOfIndividualsPerforming = numberOfIndividualsPerforming;
            this.NumberOfPerformers = numberOfPerformers;
            this.NumberOfEnsembles = numberOfEnsembles;
        }
        
        /// <summary>
        /// If the instrumentation is displayed in MARC field 382$a or 183$a, enter that field. Do not combine the $a subfields from multiple MARC fields into one string. 
        /// </summary>
        /// <value>If the instrumentation is displayed in MARC field 382$a or 183$a, enter that field. Do not combine the $a subfields from multiple MARC fields into one string. </value>
        [DataMember(Name="mediumOfPerformance", EmitDefaultValue=false)]
        public List<string> MediumOfPerformance { get; set; }

        /// <summary>
        /// If the roles of the soloists are identified in the instrumentation according to LC-MARC/RDA conventions, enter those terms. Multiple occurrences may occur; for example, two female soloists sing a Mozart duet. Use this element when the roles are designated because the performer(s) performs multiple instruments. Enter the MARC field 382$p or 183$p/1-Character indicator 2 or the 348$a for sound recordings. Do not combine the $p subfields from multiple MARC fields into one string. 
        /// </summary>
        /// <value>If the roles of the soloists are identified in the instrumentation according to LC-MARC/RDA conventions, enter those terms. Multiple occurrences may occur; for example, two female soloists sing a Mozart duet. Use this element when the roles are designated because the performer(s) performs multiple instruments. Enter the MARC field 382$p or 183$p/1-Character indicator 2 or the 348$a for sound recordings. Do not combine the $p subfields from multiple MARC fields into one string. </value>
        [DataMember(Name="soloists", EmitDefaultValue=false)]
        public List<string> Soloists { get; set; }

        /// <summary>
        /// For Instrument(s) system code (030), if the roles of the soloists are identified in the instrumentation, enter that identifying term in this element. The number representing that instrument may be in this element if the roles are indicated and the instrument is not named. 
        /// </summary>
        /// <value>For Instrument(s) system code (030), if the roles of the soloists are identified in the instrumentation, enter that identifying term in this element. The number representing that instrument may be in this element if the roles are indicated and the instrument is not named. </value>
        [DataMember(Name="doublingInstruments", EmitDefaultValue=false)]
        public List<string> DoublingInstruments { get; set; }

        /// <summary>
        /// If the instrumentation identifies two or more ensembles of the same type (e.g., 2 orchestras; two string quartets; two wind quintets; two brass quintets), enter the name of the ensemble. If the numbers of ensembles is indicated in the instrumentation as 2, 3, 4, etc or 2., 3., 4., etc., enter the appropriate number. Do not use this element if the numbers are indicated as "a" or "b." 
        /// </summary>
        /// <value>If the instrumentation identifies two or more ensembles of the same type (e.g., 2 orchestras; two string quartets; two wind quintets; two brass quintets), enter the name of the ensemble. If the numbers of ensembles is indicated in the instrumentation as 2, 3, 4, etc or 2., 3., 4., etc., enter the appropriate number. Do not use this element if the numbers are indicated as &#39;a&#39; or &#39;b.&#39; </value>
        [DataMember(Name="numberOfEnsemblesOfSameTypes", EmitDefaultValue=false)]
        public List<string> NumberOfEnsemblesOfSameTypes { get; set; }

        /// <summary>
        /// If the instrumenation identifies two or more performers of the same type (e.g., two violins), enter the name of the instrument. If the numbers of ensembles is indicated in the instrumentation, enter the appropriate number. 
        /// </summary>
        /// <value>If the instrumenation identifies two or more performers of the same type (e.g., two violins), enter the name of the instrument. If the numbers of ensembles is indicated in the instrumentation, enter the appropriate number. </value>
        [DataMember(Name="numberOfPerformersOfSameMediums", EmitDefaultValue=false)]
        public List<string> NumberOfPerformersOfSameMediums { get; set; }

        /// <summary>
        /// If the instrumentation is alternative or labelled "or," then include each medium and ensemble separately. 
        /// </summary>
        /// <value>If the instrumentation is alternative or labelled &quot;or,&quot; then include each medium and ensemble separately. </value>
        [DataMember(Name="alternativeMediumOfPerformances", EmitDefaultValue=false)]
        public List<string> AlternativeMediumOfPerformances { get; set; }

        /// <summary>
        /// Total of the individuals performing in an ensemble; if the Instrumentation conveys this additional number, i.e., an orchestra (6 first violins, 2 second violins) includes 32 artists. Conventionally, individual soloists are included in the total; these always are indicated by a "1". If the players are divided into a history of performances (e.g., main orchestra, off-stage band), please enter the total for that portion of the players in "count" elements. Remember that this total is included the portion of the arrangement or performance for which these statements refer; the letter "a" in many cases before the instrumentation indicates this. 
        /// </summary>
        /// <value>Total of the individuals performing in an ensemble; if the Instrumentation conveys this additional number, i.e., an orchestra (6 first violins, 2 second violins) includes 32 artists. Conventionally, individual soloists are included in the total; these always are indicated by a &quot;1&quot;. If the players are divided into a history of performances (e.g., main orchestra, off-stage band), please enter the total for that portion of the players in &quot;count&quot; elements. Remember that this total is included the portion of the arrangement or performance for which these statements refer; the letter &quot;a&quot; in many cases before the instrumentation indicates this. </value>
        [DataMember(Name="numberOfIndividualsPerforming", EmitDefaultValue=false)]
        public string NumberOfIndividualsPerforming { get; set; }

        /// <summary>
        /// Number of performers in a particular group in a complex or complicated arrangement or musical performance. Specify in &#39;count&#39; element; if the numbers are not divided into portions, then do not enter this element. 
        /// </summary>
        /// <value>Number of performers in a particular group in a complex or complicated arrangement or musical performance. Specify in &#39;count&#39; element; if the numbers are not divided into portions, then do not enter this element. </value>
        [DataMember(Name="numberOfPerformers", EmitDefaultValue=false)]
        public string NumberOfPerformers { get; set; }

        /// <summary>
        /// Number of ensembles in a complex or complicated arrangement or musical performance. Specify in &#39;count&#39; element; if the numbers are not divided into portions, then do not enter this element. 
        /// </summary>
        /// <value>Number of ensembles in a complex or complicated arrangement or musical performance. Specify in &#39;count&#39; element; if the numbers are not divided into portions, then do not enter this element. </value>
        [DataMember(Name="numberOfEnsembles", EmitDefaultValue=false)]
        public string NumberOfEnsembles { get; set; }

        /// <summary>
        /// Returns the string presentation of the object
        /// </summary>
        /// <returns>String presentation of the object</returns>
        public override string ToString()
        {
            StringBuilder sb = new StringBuilder();
            sb.Append("class Instrumentation {\n");
            // Lists are appended through their own ToString, so this line shows the list's type
            // name and not its items; a null field prints as an empty value.
            sb.Append("  MediumOfPerformance: ").Append(MediumOfPerformance).Append("\n");
            sb.Append("  Soloists: ").Append(Soloists).Append("\n");
            sb.Append("  DoublingInstruments: ").Append(DoublingInstruments).Append("\n");
            sb.Append("  NumberOfEnsemblesOfSameTypes: ").Append(NumberOfEnsemblesOfSameTypes).Append("\n");
            sb.Append("  NumberOfPerformersOfSameMediums: ").Append(NumberOfPerformersOfSameMediums).Append("\n");
            sb.Append("  AlternativeMediumOfPerformances: ").Append(AlternativeMediumOfPerformances).Append("\n");
            sb.Append("  NumberOfIndividualsPerforming: ").Append(NumberOfIndividualsPerforming).Append("\n");
            sb.Append("  NumberOfPerformers: ").Append(NumberOfPerformers).Append("\n");
            sb.Append("  NumberOfEnsembles: ").Append(NumberOfEnsembles).Append("\n");
            sb.Append("}\n");
            return sb.ToString();
        }

        /// <summary>
        /// Returns the JSON string presentation of the object
        /// </summary>
        /// <returns>JSON string presentation of the object</returns>
        public virtual string ToJson()
        {
            // Serialization follows the DataMember names, and EmitDefaultValue=false drops null
            // fields, so an instance with no fields set prints as an empty object.
            return JsonConvert.SerializeObject(this, Newtonsoft.Json.Formatting.Indented);
        }

        /// <summary>
        /// To validate all properties of the instance
        /// </summary>
        /// <param name="validationContext">Validation context</param>
        /// <returns>Validation Result</returns>
        IEnumerable<System.ComponentModel.DataAnnotations.ValidationResult> IValidatableObject.Validate(ValidationContext validationContext)
        {
            // No rules are checked, so any combination of fields passes, including one where every
            // field is null.
            yield break;
        }
    }

}
