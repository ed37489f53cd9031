using Newtonsoft.Json;
using Newtonsoft.Json.Converters;
using System;
using System.Collections.Generic;
using System.ComponentModel.DataAnnotations;
using System.Linq;
using System.Runtime.Serialization;
using System.Text;

namespace ZenlaNia.Citavi.DataExchange.WorldCatModel
{
    /// <summary>
    /// Holding record for one institution in the brief form of a holdings answer. Every member is
    /// optional, and the constructor sets each property from its parameter without any checks.
    /// </summary>
    [DataContract(Name = "HoldingBrief")]
    public class HoldingBrief : IValidatableObject
    {
        /// <summary>
        /// Defines HasSharedPrintCommitment
        /// </summary>
        [JsonConverter(typeof(StringEnumConverter))]
        public enum HasSharedPrintCommitmentEnum
        {
            /// <summary>
            /// Enum Y for "Y"
            /// </summary>
            [EnumMember(Value = "Y")]
            Y = 1,
            /// <summary>
            /// Enum N for "N"
            /// </summary>
            [EnumMember(Value = "N")]
            N = 2        }
        /// <summary>
        /// Gets or Sets InstitutionType
        /// </summary>
        [DataMember(Name = "institutionType", EmitDefaultValue = false)]
        public InstitutionType? InstitutionType { get; set; }
        /// <summary>
        /// Gets or Sets HasSharedPrintCommitment
        /// </summary>
        [DataMember(Name = "hasSharedPrintCommitment", EmitDefaultValue = false)]
        public HasSharedPrintCommitmentEnum? HasSharedPrintCommitment { get; set; }
        /// <summary>
        /// Initializes a new instance of the <see cref="HoldingBrief" /> class.
        /// </summary>
        /// <param name="country">country.</param>
        /// <param name="state">state.</param>
        /// <param name="oclcSymbol">oclcSymbol.</param>
        /// <param name="registryId">registryId.</param>
        /// <param name="institutionName">institutionName.</param>
        /// <param name="alsoCalled">alsoCalled.</param>
        /// <param name="address">address.</param>
        /// <param name="institutionType">institutionType.</param>
        /// <param name="hasOPACLink">hasOPACLink.</param>
        /// <param name="distance">distance.</param>
        /// <param name="self">self.</param>
        /// <param name="illStatus">illStatus.</param>
        /// <param name="illGroup">illGroup.</param>
        /// <param name="hasSharedPrintCommitment">hasSharedPrintCommitment.</param>
        public HoldingBrief(string country = default(string), string state = default(string), string oclcSymbol = default(string), int registryId = default(int), string institutionName = default(string), string alsoCalled = default(string), Address address = default(Address), InstitutionType? institutionType = default(InstitutionType?), bool hasOPACLink = default(bool), string distance = default(string), string self = default(string), string illStatus = default(string), string illGroup = default(string), HasSharedPrintCommitmentEnum? hasSharedPrintCommitment = default(HasSharedPrintCommitmentEnum?))
        {
            // The constructor does no null checks, so any field can stay null. With
            // EmitDefaultValue false, a null field is left out of the serialized output.
            Country = country;
            State = state;
            OclcSymbol = oclcSymbol;
            // RegistryId is an int with EmitDefaultValue false, so a value of 0 is dropped from
            // DataContract output. A reader of that output cannot tell a missing id from 0.
            this.RegistryId = registryId;
            this.InstitutionName = institutionName;
            this.AlsoCalled = alsoCalled;
            this.Address = address;
            this.InstitutionType = institutionType;
            // HasOPACLink is the only member marked EmitDefaultValue true, so false is still
            // written out and a false value survives a round trip.
            this.HasOPACLink = hasOPACLink;
            this.Distance = distance;
            this.Self = self;
            this.IllStatus = illStatus;
            this.IllGroup = illGroup;
            // When this is null the nullable enum is left out. When it is set, the
            // StringEnumConverter on the enum writes it as "Y" or "N" rather than as 1 or 2.
            this.HasSharedPrintCommitment = hasSharedPrintCommitment;
        }

        /// <summary>
        /// Gets or Sets Country
        /// </summary>
        [DataMember(Name = "country", EmitDefaultValue = false)]
        public string Country { get; set; }

        /// <summary>
        /// Gets or Sets State
        /// </summary>
        [DataMember(Name = "state", EmitDefaultValue = false)]
        public string State { get; set; }

        /// <summary>
        /// Gets or Sets OclcSymbol
        /// </summary>
        [DataMember(Name = "oclcSymbol", EmitDefaultValue = false)]
        public string OclcSymbol { get; set; }

        /// <summary>
        /// Gets or Sets RegistryId
        /// </summary>
        [DataMember(Name = "registryId", EmitDefaultValue = false)]
        public int RegistryId { get; set; }

        /// <summary>
        /// Gets or Sets InstitutionName
        /// </summary>
        [DataMember(Name = "institutionName", EmitDefaultValue = false)]
        public string InstitutionName { get; set; }

        /// <summary>
        /// Gets or Sets AlsoCalled
        /// </summary>
        [DataMember(Name = "alsoCalled", EmitDefaultValue = false)]
        public string AlsoCalled { get; set; }

        /// <summary>
        /// Gets or Sets Address
        /// </summary>
        [DataMember(Name = "address", EmitDefaultValue = false)]
        public Address Address { get; set; }

        /// <summary>
        /// Gets or Sets HasOPACLink
        /// </summary>
        [DataMember(Name = "hasOPACLink", EmitDefaultValue = true)]
        public bool HasOPACLink { get; set; }

        /// <summary>
        /// Gets or Sets Distance
        /// </summary>
        [DataMember(Name = "distance", EmitDefaultValue = false)]
        public string Distance { get; set; }

        /// <summary>
        /// Gets or Sets Self
        /// </summary>
        [DataMember(Name = "self", EmitDefaultValue = false)]
        public string Self { get; set; }

        /// <summary>
        /// Gets or Sets IllStatus
        /// </summary>
        [DataMember(Name = "illStatus", EmitDefaultValue = false)]
        public string IllStatus { get; set; }

        /// <summary>
        /// Gets or Sets IllGroup
        /// </summary>
        [DataMember(Name = "illGroup", EmitDefaultValue = false)]
        public string IllGroup { get; set; }

        /// <summary>
        /// Returns the string presentation of the object
        /// </summary>
        /// <returns>String presentation of the object</returns>
        public override string ToString()
        {
            // Each property goes on its own line. Null members append as empty text, and Address
            // shows through its own ToString.
            StringBuilder sb = new StringBuilder();
            sb.Append("class HoldingBrief {\n");
            sb.Append("  Country: ").Append(Country).Append("\n");
            sb.Append("  State: ").Append(State).Append("\n");
            sb.Append("  OclcSymbol: ").Append(OclcSymbol).Append("\n");
            sb.Append("  RegistryId: ").Append(RegistryId).Append("\n");
            sb.Append("  InstitutionName: ").Append(InstitutionName).Append("\n");
            sb.Append("  AlsoCalled: ").Append(AlsoCalled).Append("\n");
            sb.Append("  Address: ").Append(Address).Append("\n");
            sb.Append("  InstitutionType: ").Append(InstitutionType).Append("\n");
            sb.Append("  HasOPACLink: ").Append(HasOPACLink).Append("\n");
            sb.Append("  Distance: ").Append(Distance).Append("\n");
            sb.Append("  Self: ").Append(Self).Append("\n");
            sb.Append("  IllStatus: ").Append(IllStatus).Append("\n");
            sb.Append("  IllGroup: ").Append(IllGroup).Append("\n");
            sb.Append("  HasSharedPrintCommitment: ").Append(HasSharedPrintCommitment).Append("\n");
            sb.Append("}\n");
            return sb.ToString();
        }

        /// <summary>
        /// Returns the JSON string presentation of the object
        /// </summary>
        /// <returns>JSON string presentation of the object</returns>
        public virtual string ToJson()
        {
            // This uses Newtonsoft defaults plus indentation. Newtonsoft honours the DataMember
            // names here, but EmitDefaultValue only affects the DataContract serializer path.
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
