using Newtonsoft.Json;
using System;
using System.Collections.Generic;
using System.ComponentModel.DataAnnotations;
using System.Linq;
using System.Runtime.Serialization;
using System.Text;

namespace ZenlaNia.Citavi.DataExchange.WorldCatModel
{
    /// <summary>
    /// Holding record in the detailed form of a holdings answer. Six string fields are required and
    /// are checked for null only in the public constructor.
    /// </summary>
    [DataContract(Name = "HoldingDetail")]
    public class HoldingDetail : IValidatableObject
    {
        /// <summary>
        /// Gets or Sets HasSharedPrintCommitment
        /// </summary>
        [DataMember(Name = "hasSharedPrintCommitment", IsRequired = true, EmitDefaultValue = true)]
        public HasSharedPrintCommitment HasSharedPrintCommitment { get; set; }

        /// <summary>
        /// This constructor is for Newtonsoft deserialization only. It skips the null checks, so an
        /// instance read from JSON can carry null in a required field unless the IsRequired markers
        /// reject it.
        /// </summary>
        [JsonConstructorAttribute]
        protected HoldingDetail() { }
        /// <summary>
        /// Initializes a new instance of the <see cref="HoldingDetail" /> class.
        /// </summary>
        /// <param name="lhrControlNumber">lhrControlNumber (required).</param>
        /// <param name="lhrDateEntered">lhrDateEntered (required).</param>
        /// <param name="lhrLastUpdated">lhrLastUpdated (required).</param>
        /// <param name="oclcNumber">oclcNumber (required).</param>
        /// <param name="format">format (required).</param>
        /// <param name="location">location.</param>
        /// <param name="copyNumber">copyNumber.</param>
        /// <param name="callNumber">callNumber.</param>
        /// <param name="lendingPolicy">lendingPolicy (required).</param>
        /// <param name="hasSharedPrintCommitment">hasSharedPrintCommitment (required).</param>
        /// <param name="sharedPrintCommitments">sharedPrintCommitments.</param>
        /// <param name="summary">summary.</param>
        /// <param name="holdingParts">holdingParts.</param>
        public HoldingDetail(string lhrControlNumber = default(string), string lhrDateEntered = default(string), string lhrLastUpdated = default(string), string oclcNumber = default(string), string format = default(string), HoldingLocation location = default(HoldingLocation), string copyNumber = default(string), CallNumber callNumber = default(CallNumber), string lendingPolicy = default(string), HasSharedPrintCommitment hasSharedPrintCommitment = default(HasSharedPrintCommitment), List<SharedPrintCommitment> sharedPrintCommitments = default(List<SharedPrintCommitment>), string summary = default(string), List<HoldingPart> holdingParts = default(List<HoldingPart>))
        {
            // to ensure "lhrControlNumber" is required (not null)
            if (lhrControlNumber == null)
            {
                // The throw fires only on null. An empty string passes the check and is stored as
                // given.
                throw new ArgumentNullException("lhrControlNumber is a required property for HoldingDetail and cannot be null");
            }
            else
            {
                // The fields are checked and assigned in parameter order, so the first null among
                // them decides which exception message is thrown.
                this.LhrControlNumber = lhrControlNumber;
            }
            // to ensure "lhrDateEntered" is required (not null)
            if (lhrDateEntered == null)
            {
                throw new ArgumentNullException("lhrDateEntered is a required property for HoldingDetail and cannot be null");
            }
            else
            {
                this.LhrDateEntered = lhrDateEntered;
            }
            // to ensure "lhrLastUpdated" is required (not null)
            if (lhrLastUpdated == null)
            {
                throw new ArgumentNullException("lhrLastUpdated is a required property for HoldingDetail and cannot be null");
            }
            else
            {
                this.LhrLastUpdated = lhrLastUpdated;
            }
            // to ensure "oclcNumber" is required (not null)
            if (oclcNumber == null)
            {
                throw new ArgumentNullException("oclcNumber is a required property for HoldingDetail and cannot be null");
            }
            else
            {
                this.OclcNumber = oclcNumber;
            }
            // to ensure "format" is required (not null)
            if (format == null)
            {
                throw new ArgumentNullException("format is a required property for HoldingDetail and cannot be null");
            }
            else
            {
                this.Format = format;
            }
            // to ensure "lendingPolicy" is required (not null)
            if (lendingPolicy == null)
            {
                throw new ArgumentNullException("lendingPolicy is a required property for HoldingDetail and cannot be null");
            }
            else
            {
                this.LendingPolicy = lendingPolicy;
            }
            // HasSharedPrintCommitment is marked required but is not null-checked here. Passing
            // the default value is accepted as is.
            this.HasSharedPrintCommitment = hasSharedPrintCommitment;
            this.Location = location;
            this.CopyNumber = copyNumber;
            this.CallNumber = callNumber;
            // The lists are stored as references, not copied, so later changes by the caller show
            // through this object.
            this.SharedPrintCommitments = sharedPrintCommitments;
            this.Summary = summary;
            this.HoldingParts = holdingParts;
        }

        /// <summary>
        /// Gets or Sets LhrControlNumber
        /// </summary>
        [DataMember(Name = "lhrControlNumber", IsRequired = true, EmitDefaultValue = true)]
        public string LhrControlNumber { get; set; }

        /// <summary>
        /// Gets or Sets LhrDateEntered
        /// </summary>
        [DataMember(Name = "lhrDateEntered", IsRequired = true, EmitDefaultValue = true)]
        public string LhrDateEntered { get; set; }

        /// <summary>
        /// Gets or Sets LhrLastUpdated
        /// </summary>
        [DataMember(Name = "lhrLastUpdated", IsRequired = true, EmitDefaultValue = true)]
        public string LhrLastUpdated { get; set; }

        /// <summary>
        /// Gets or Sets OclcNumber
        /// </summary>
        [DataMember(Name = "oclcNumber", IsRequired = true, EmitDefaultValue = true)]
        public string OclcNumber { get; set; }

        /// <summary>
        /// Gets or Sets Format
        /// </summary>
        [DataMember(Name = "format", IsRequired = true, EmitDefaultValue = true)]
        public string Format { get; set; }

        /// <summary>
        /// Gets or Sets Location
        /// </summary>
        [DataMember(Name = "location", EmitDefaultValue = false)]
        public HoldingLocation Location { get; set; }

        /// <summary>
        /// Gets or Sets CopyNumber
        /// </summary>
        [DataMember(Name = "copyNumber", EmitDefaultValue = false)]
        public string CopyNumber { get; set; }

        /// <summary>
        /// Gets or Sets CallNumber
        /// </summary>
        [DataMember(Name = "callNumber", EmitDefaultValue = false)]
        public CallNumber CallNumber { get; set; }

        /// <summary>
        /// Gets or Sets LendingPolicy
        /// </summary>
        [DataMember(Name = "lendingPolicy", IsRequired = true, EmitDefaultValue = true)]
        public string LendingPolicy { get; set; }

        /// <summary>
        /// Gets or Sets SharedPrintCommitments
        /// </summary>
        [DataMember(Name = "sharedPrintCommitments", EmitDefaultValue = false)]
        public List<SharedPrintCommitment> SharedPrintCommitments { get; set; }

        /// <summary>
        /// Gets or Sets Summary
        /// </summary>
        [DataMember(Name = "summary", EmitDefaultValue = false)]
        public string Summary { get; set; }

        /// <summary>
        /// Gets or Sets HoldingParts
        /// </summary>
        [DataMember(Name = "holdingParts", EmitDefaultValue = false)]
        public List<HoldingPart> HoldingParts { get; set; }

        /// <summary>
        /// Returns the string presentation of the object
        /// </summary>
        /// <returns>String presentation of the object</returns>
        public override string ToString()
        {
            // Lists are appended through List.ToString, which prints the type name and not the
            // elements.
            StringBuilder sb = new StringBuilder();
            sb.Append("class HoldingDetail {\n");
            sb.Append("  LhrControlNumber: ").Append(LhrControlNumber).Append("\n");
            sb.Append("  LhrDateEntered: ").Append(LhrDateEntered).Append("\n");
            sb.Append("  LhrLastUpdated: ").Append(LhrLastUpdated).Append("\n");
            sb.Append("  OclcNumber: ").Append(OclcNumber).Append("\n");
            sb.Append("  Format: ").Append(Format).Append("\n");
            sb.Append("  Location: ").Append(Location).Append("\n");
            sb.Append("  CopyNumber: ").Append(CopyNumber).Append("\n");
            sb.Append("  CallNumber: ").Append(CallNumber).Append("\n");
            sb.Append("  LendingPolicy: ").Append(LendingPolicy).Append("\n");
            sb.Append("  HasSharedPrintCommitment: ").Append(HasSharedPrintCommitment).Append("\n");
            sb.Append("  SharedPrintCommitments: ").Append(SharedPrintCommitments).Append("\n");
            sb.Append("  Summary: ").Append(Summary).Append("\n");
            sb.Append("  HoldingParts: ").Append(HoldingParts).Append("\n");
            sb.Append("}\n");
            return sb.ToString();
        }

        /// <summary>
        /// Returns the JSON string presentation of the object
        /// </summary>
        /// <returns>JSON string presentation of the object</returns>
        public virtual string ToJson()
        {
            // Serialization of the object tree goes through Newtonsoft with indentation. Nested
            // types such as CallNumber and HoldingLocation serialize with their own contracts.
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
