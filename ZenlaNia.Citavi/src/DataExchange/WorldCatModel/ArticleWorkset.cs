using Newtonsoft.Json;
using System;
using System.Collections.Generic;
using System.ComponentModel.DataAnnotations;
using System.Runtime.Serialization;
using System.Text;

namespace ZenlaNia.Citavi.DataExchange.WorldCatModel
{
    /// <summary>
    /// Model for a subset of data about an article set, which may include a journal article of an database.
    /// </summary>
    [DataContract(Name = "ArticleWorkset")]
    public class ArticleWorkset : IValidatableObject
    {
        /// <summary>
        /// Initializes a new instance of the <see cref="ArticleWorkset" /> class.
        /// </summary>
        /// <param name="databaseCollection">Database collection, e.g. &#39;2634491&#39; (optional).</param>
        /// <param name="oclcNumber">Associated OCLC number, e.g. &#39;630435987&#39; (optional).</param>
        public ArticleWorkset(string databaseCollection = null, long oclcNumber = default)
        {
            // DatabaseCollection is a string but OclcNumber is a long, so an OCLC number with
            // leading zeros or outside the long range cannot be stored.
            DatabaseCollection = databaseCollection;
            // An OclcNumber of 0 means "not given"; EmitDefaultValue = false leaves it out of the
            // JSON.
            OclcNumber = oclcNumber;
        }

        /// <summary>
        /// Database collection, e.g. &#39;2634491&#39;
        /// </summary>
        /// <value>Database collection, e.g. &#39;2634491&#39;</value>
        [DataMember(Name = "databaseCollection", EmitDefaultValue = false)]
        public string DatabaseCollection { get; set; }

        /// <summary>
        /// Associated OCLC number, e.g. &#39;630435987&#39;
        /// </summary>
        /// <value>Associated OCLC number, e.g. &#39;630435987&#39;</value>
        [DataMember(Name = "oclcNumber", EmitDefaultValue = false)]
        public long OclcNumber { get; set; }

        /// <summary>
        /// Returns the string presentation of the object
        /// </summary>
        /// <returns>String presentation of the object</returns>
        public override string ToString()
        {
            var sb = new StringBuilder();
            sb.Append("class ArticleWorkset {\n");
            sb.Append("  DatabaseCollection: ").Append(DatabaseCollection).Append("\n");
            // Prints 0 when no number was given, unlike the JSON, which omits it.
            sb.Append("  OclcNumber: ").Append(OclcNumber).Append("\n");
            sb.Append("}\n");
            return sb.ToString();
        }

        /// <summary>
        /// Returns the JSON string presentation of the object
        /// </summary>
        /// <returns>JSON string presentation of the object</returns>
        public virtual string ToJson()
        {
            return JsonConvert.SerializeObject(this, Formatting.Indented);
        }

        /// <summary>
        /// To validate all properties of the instance
        /// </summary>
        /// <param name="validationContext">Validation context</param>
        /// <returns>Validation Result</returns>
        IEnumerable<ValidationResult> IValidatableObject.Validate(ValidationContext validationContext)
        {
            // Always returns no results; nothing is checked.
            yield break;
        }
    }
}
