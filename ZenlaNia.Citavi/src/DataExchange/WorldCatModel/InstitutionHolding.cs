using System;
using System.Linq;
using System.IO;
using System.Text;
using System.Collections;
using System.Collections.Generic;
using System.Runtime.Serialization;
using System.ComponentModel.DataAnnotations;
using System.Reflection;
using Newtonsoft.Json;
using Newtonsoft.Json.Converters;
using System.Net.Http;
using System.Net.Http.Headers;
using System.Net.Mime;

namespace ZenlaNia.Citavi.DataExchange.WorldCatModel
{
    /// <summary>
    /// InstitutionHolding
    /// </summary>
    [DataContract(Name = "InstitutionHolding")]
    [JsonConverter(typeof(InstitutionHoldingJsonConverter))]
    public class InstitutionHolding : AbstractOpenAPISchema, IValidatableObject
    {
        /// <summary>
        /// Initializes a new instance of the <see cref="InstitutionHolding" /> class
        /// with the <see cref="List<HoldingBrief>" /> class
        /// </summary>
        /// <param name="actualInstance">An instance of List<HoldingBrief>.</param>
        public InstitutionHolding(List<HoldingBrief> actualInstance)
        {
            // A holdings answer holds exactly one of two shapes, either a brief list or a detailed
            // list. A null argument is rejected before the setter runs.
            IsNullable = false;
            SchemaType = "oneOf";
            this.ActualInstance = actualInstance ??
                throw new ArgumentException("Invalid instance found. Must not be null.");
        }


        /// <summary>
        /// Initializes a new instance of the <see cref="InstitutionHolding" /> class
        /// with the <see cref="List<HoldingDetail>" /> class
        /// </summary>
        /// <param name="actualInstance">An instance of List<HoldingDetail>.</param>
        public InstitutionHolding(List<HoldingDetail> actualInstance)
        {
            IsNullable = false;
            SchemaType = "oneOf";
            this.ActualInstance = actualInstance ??
                throw new ArgumentException("Invalid instance found. Must not be null.");
        }
        /// <summary>
        /// This field holds either a List&lt;HoldingBrief&gt; or a List&lt;HoldingDetail&gt;. The
        /// setter never stores any other type.
        /// </summary>
        private Object _actualInstance;

        /// <summary>
        /// Gets or Sets ActualInstance of the InstitutionHolding
        /// </summary>
        public override Object ActualInstance
        {
            get
            {
                return _actualInstance;
            }
            set
            {
                // A null value makes GetType throw a NullReferenceException rather than the
                // ArgumentException below.
                if (value.GetType() == typeof(List<HoldingBrief>) || value is List<HoldingBrief>)
                {
                    this._actualInstance = value;
                }
                else
                if (value.GetType() == typeof(List<HoldingDetail>) || value is List<HoldingDetail>)
                {
                    this._actualInstance = value;
                }
                else
                {
                    throw new ArgumentException("Invalid instance found. Must be the following types: List<HoldingBrief>, List<HoldingDetail>");
                }
            }
        }

        /// <summary>
        /// Get the actual instance of `List<HoldingBrief>`. If the actual instance is not `List<HoldingBrief>`,
        /// an InvalidCastException will be thrown
        /// </summary>
        /// <returns>An instance of List<HoldingBrief></returns>
        public List<HoldingBrief> GetHoldingBriefList()
        {
            // This is a direct cast. It throws InvalidCastException when the instance holds the
            // detailed list.
            return (List<HoldingBrief>)this.ActualInstance;
        }

        /// <summary>
        /// Get the actual instance of `List<HoldingDetail>`. If the actual instance is not `List<HoldingDetail>`,
        /// an InvalidCastException will be thrown
        /// </summary>
        /// <returns>An instance of List<HoldingDetail></returns>
        public List<HoldingDetail> GetHoldingDetailList()
        {
            return (List<HoldingDetail>)this.ActualInstance;
        }

        /// <summary>
        /// Returns the string presentation of the object
        /// </summary>
        /// <returns>String presentation of the object</returns>
        public override string ToString()
        {
            StringBuilder sb = new StringBuilder();
            sb.Append("class InstitutionHolding {\n");
            sb.Append("  ActualInstance: ").Append(ActualInstance).Append("\n");
            sb.Append("}\n");
            return sb.ToString();
        }

        /// <summary>
        /// Returns the JSON string presentation of the object
        /// </summary>
        /// <returns>JSON string presentation of the object</returns>
        public override string ToJson()
        {
            // Only the inner list is serialized, without a wrapper object, so FromJson can read
            // the output back.
            return Newtonsoft.Json.JsonConvert.SerializeObject(this.ActualInstance, InstitutionHolding.SerializerSettings);
        }

        /// <summary>
        /// Create an instance of InstitutionHolding from a JSON string
        /// </summary>
        /// <param name="jsonString">JSON string</param>
        /// <returns>An instance of InstitutionHolding</returns>
        public static InstitutionHolding FromJson(string jsonString)
        {
            InstitutionHolding newInstitutionHolding = null;

            // A null or empty input returns null rather than throwing.
            if (string.IsNullOrEmpty(jsonString))
            {
                return newInstitutionHolding;
            }

            // Both shapes are tried in turn, and match counts how many of them parsed. A later
            // success overwrites newInstitutionHolding.
            int match = 0;
            List<string> matchedTypes = new List<string>();
            try
            {
                // check if the type declares AdditionalProperties
                if (typeof(List<HoldingBrief>).GetProperty("AdditionalProperties") == null)
                {
                    // List<T> has no AdditionalProperties property, so this branch is the one
                    // taken.
                    newInstitutionHolding = new InstitutionHolding(JsonConvert.DeserializeObject<List<HoldingBrief>>(jsonString, InstitutionHolding.SerializerSettings));
                }
                else
                {
                    newInstitutionHolding = new InstitutionHolding(JsonConvert.DeserializeObject<List<HoldingBrief>>(jsonString, InstitutionHolding.AdditionalPropertiesSerializerSettings));
                }
                matchedTypes.Add("List<HoldingBrief>");
                match++;
            }
            catch (Exception)
            {
                // deserialization failed, try to use the next type
            }
            // The detailed parse runs even when the brief parse has already succeeded, because
            // that is needed to detect ambiguous input.
            try
            {
                // check if the type declares AdditionalProperties
                if (typeof(List<HoldingDetail>).GetProperty("AdditionalProperties") == null)
                {
                    newInstitutionHolding = new InstitutionHolding(JsonConvert.DeserializeObject<List<HoldingDetail>>(jsonString, InstitutionHolding.SerializerSettings));
                }
                else
                {
                    newInstitutionHolding = new InstitutionHolding(JsonConvert.DeserializeObject<List<HoldingDetail>>(jsonString, InstitutionHolding.AdditionalPropertiesSerializerSettings));
                }
                matchedTypes.Add("List<HoldingDetail>");
                match++;
            }
            catch (Exception)
            {
                // deserialization failed, try to use the next type
            }

            // An input that fits neither shape is rejected, and the raw JSON is included in the
            // message.
            if (match == 0)
            {
                throw new InvalidDataException("The JSON string `" + jsonString + "` cannot be deserialized into any schema defined.");
            }
            else if (match > 1)
            {
                // JSON that parses as both shapes is rejected, except an empty array "[]", which
                // fits both lists and is returned as an empty holding.
                if (((IList)newInstitutionHolding.ActualInstance).Count == 0)
                {
                    return newInstitutionHolding;
                }
                throw new InvalidDataException("The JSON string `" + jsonString + "` incorrectly matches more than one schema (should be exactly one match): " + String.Join(",", matchedTypes));
            }

            return newInstitutionHolding;
        }

        /// <summary>
        /// To validate all properties of the instance
        /// </summary>
        /// <param name="validationContext">Validation context</param>
        /// <returns>Validation Result</returns>
        IEnumerable<ValidationResult> IValidatableObject.Validate(ValidationContext validationContext)
        {
            yield break;
        }
    }
}
