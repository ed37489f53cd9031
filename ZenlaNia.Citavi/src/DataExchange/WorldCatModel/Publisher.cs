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
    /// A publisher of a resource
    /// </summary>
    [DataContract(Name = "Publisher")]
    public class Publisher :  IValidatableObject
    {
        /// <summary>
        /// Initializes a new instance of the <see cref="Publisher" /> class.
        /// </summary>
        /// <param name="publisherName">publisherName.</param>
        /// <param name="publicationPlace">A location from which a resource is issued..</param>
        public Publisher(PublisherName publisherName = default(PublisherName), string publicationPlace = default(string))
        {
            // PublisherName is a nested object kept by reference and not copied.
            this.PublisherName = publisherName;
            this.PublicationPlace = publicationPlace;
        }
        
        /// <summary>
        /// Gets or Sets PublisherName
        /// </summary>
        [DataMember(Name="publisherName", EmitDefaultValue=false)]
        public PublisherName PublisherName { get; set; }

        /// <summary>
        /// A location from which a resource is issued.
        /// </summary>
        /// <value>A location from which a resource is issued.</value>
        [DataMember(Name="publicationPlace", EmitDefaultValue=false)]
        public string PublicationPlace { get; set; }

        /// <summary>
        /// Returns the string presentation of the object
        /// </summary>
        /// <returns>String presentation of the object</returns>
        public override string ToString()
        {
            StringBuilder sb = new StringBuilder();
            sb.Append("class Publisher {\n");
            // The nested PublisherName is appended through its own ToString, so its format is set
            // by that type.
            sb.Append("  PublisherName: ").Append(PublisherName).Append("\n");
            sb.Append("  PublicationPlace: ").Append(PublicationPlace).Append("\n");
            sb.Append("}\n");
            return sb.ToString();
        }

        /// <summary>
        /// Returns the JSON string presentation of the object
        /// </summary>
        /// <returns>JSON string presentation of the object</returns>
        public virtual string ToJson()
        {
            // PublisherName is serialized as a nested object under "publisherName" and is left out
            // when it is null.
            return JsonConvert.SerializeObject(this, Newtonsoft.Json.Formatting.Indented);
        }

        /// <summary>
        /// To validate all properties of the instance
        /// </summary>
        /// <param name="validationContext">Validation context</param>
        /// <returns>Validation Result</returns>
        IEnumerable<System.ComponentModel.DataAnnotations.ValidationResult> System.ComponentModel.DataAnnotations.IValidatableObject.Validate(ValidationContext validationContext)
        {
            // Always valid; both fields may be null.
            yield break;
        }
    }

}
