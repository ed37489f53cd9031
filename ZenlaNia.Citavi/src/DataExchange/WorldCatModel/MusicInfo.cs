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
    /// Music info.
    /// </summary>
    [DataContract(Name = "MusicInfo")]
    public class MusicInfo : IValidatableObject
    {
        /// <summary>
        /// Initializes a new instance of the <see cref="MusicInfo" /> class.
        /// </summary>
        /// <param name="instrumentations">instrumentations.</param>
        /// <param name="musicalKey">If the item indicates a musical key, enter that information here..</param>
        /// <param name="instrumentsCodes">instrumentsCodes.</param>
        /// <param name="numericDesignation">numericDesignation.</param>
        /// <param name="musicalPresentationStatement">If the item indicates a musical presentation note, enter that information here..</param>
        public MusicInfo(List<Instrumentation> instrumentations = default(List<Instrumentation>), string musicalKey = default(string), List<string> instrumentsCodes = default(List<string>), string numericDesignation = default(string), string musicalPresentationStatement = default(string))
        {
            // The list of Instrumentation objects is stored by reference, and the objects in it
            // are not copied.
            this.Instrumentations = instrumentations;
            this.MusicalKey = musicalKey;
            this.InstrumentsCodes = instrumentsCodes;
            this.NumericDesignation = numericDesignation;
            this.MusicalPresentationStatement = musicalPresentationStatement;
        }
        
        /// <summary>
        /// Gets or Sets Instrumentations
        /// </summary>
        [DataMember(Name="instrumentations", EmitDefaultValue=false)]
        public List<Instrumentation> Instrumentations { get; set; }

        /// <summary>
        /// If the item indicates a musical key, enter that information here.
        /// </summary>
        /// <value>If the item indicates a musical key, enter that information here.</value>
        [DataMember(Name="musicalKey", EmitDefaultValue=false)]
        public string MusicalKey { get; set; }

        /// <summary>
        /// Gets or Sets InstrumentsCodes
        /// </summary>
        [DataMember(Name="instrumentsCodes", EmitDefaultValue=false)]
        public List<string> InstrumentsCodes { get; set; }

        /// <summary>
        /// Gets or Sets NumericDesignation
        /// </summary>
        [DataMember(Name="numericDesignation", EmitDefaultValue=false)]
        public string NumericDesignation { get; set; }

        /// <summary>
        /// If the item indicates a musical presentation note, enter that information here.
        /// </summary>
        /// <value>If the item indicates a musical presentation note, enter that information here.</value>
        [DataMember(Name="musicalPresentationStatement", EmitDefaultValue=false)]
        public string MusicalPresentationStatement { get; set; }

        /// <summary>
        /// Returns the string presentation of the object
        /// </summary>
        /// <returns>String presentation of the object</returns>
        public override string ToString()
        {
            StringBuilder sb = new StringBuilder();
            sb.Append("class MusicInfo {\n");
            // Nested lists print as their type name, so the instrumentations' own ToString output
            // does not appear here.
            sb.Append("  Instrumentations: ").Append(Instrumentations).Append("\n");
            sb.Append("  MusicalKey: ").Append(MusicalKey).Append("\n");
            sb.Append("  InstrumentsCodes: ").Append(InstrumentsCodes).Append("\n");
            sb.Append("  NumericDesignation: ").Append(NumericDesignation).Append("\n");
            sb.Append("  MusicalPresentationStatement: ").Append(MusicalPresentationStatement).Append("\n");
            sb.Append("}\n");
            return sb.ToString();
        }

        /// <summary>
        /// Returns the JSON string presentation of the object
        /// </summary>
        /// <returns>JSON string presentation of the object</returns>
        public virtual string ToJson()
        {
            // Nested Instrumentation objects are serialized with their own DataMember names, and
            // their null fields are dropped as well.
            return JsonConvert.SerializeObject(this, Newtonsoft.Json.Formatting.Indented);
        }

        /// <summary>
        /// To validate all properties of the instance
        /// </summary>
        /// <param name="validationContext">Validation context</param>
        /// <returns>Validation Result</returns>
        IEnumerable<System.ComponentModel.DataAnnotations.ValidationResult> System.ComponentModel.DataAnnotations.IValidatableObject.Validate(ValidationContext validationContext)
        {
            // Nothing is checked, including the nested instrumentations; Validate is not called on
            // them here.
            yield break;
        }
    }

}
