using Newtonsoft.Json;
using System;
using System.Collections.Generic;
using System.ComponentModel.DataAnnotations;
using System.Runtime.Serialization;
using System.Text;

namespace ZenlaNia.Citavi.DataExchange.WorldCatModel
{
    /// <summary>
    /// Model for a an address including street, building, city, state, postal code, and latitude/longitude.
    /// </summary>
    [DataContract(Name = "Address")]
    public class Address : IValidatableObject
    {
        /// <summary>
        /// Initializes a new instance of the <see cref="Address" /> class.
        /// </summary>
        /// <param name="street1">First line of a street address, e.g. &#39;1600 Pennsylvania Avenue NW&#39; (optional).</param>
        /// <param name="street2">Second line of a street address, e.g. &#39;Suite 400&#39; (optional).</param>
        /// <param name="city">City of the address, e.g. &#39;Washington&#39; (optional).</param>
        /// <param name="state">State of the address, e.g. &#39;DC&#39; (optional).</param>
        /// <param name="postalCode">Zip or Postalcode of the address, e.g. &#39;20500&#39; (optional).</param>
        /// <param name="country">Country of the address, e.g. &#39;USA&#39; (optional).</param>
        /// <param name="lat">Latitude as a float (optional).</param>
        /// <param name="lon">Longitude as a float (optional).</param>
        public Address(string street1 = null, string street2 = null, string city = null, string state = null, string postalCode = null, string country = null, double lat = default, double lon = default)
        {
            // Strings default to null and are then left out of the JSON by EmitDefaultValue =
            // false.
            Street1 = street1;
            Street2 = street2;
            City = city;
            State = state;
            PostalCode = postalCode;
            Country = country;
            // Lat and Lon are plain doubles, so "not given" and 0.0 are the same value; a point on
            // the equator or prime meridian is dropped from the JSON because of EmitDefaultValue =
            // false.
            Lat = lat;
            Lon = lon;
        }

        /// <summary>
        /// First line of a street address, e.g. &#39;1600 Pennsylvania Avenue NW&#39;
        /// </summary>
        /// <value>First line of a street address, e.g. &#39;1600 Pennsylvania Avenue NW&#39;</value>
        [DataMember(Name = "street1", EmitDefaultValue = false)]
        public string Street1 { get; set; }

        /// <summary>
        /// Second line of a street address, e.g. &#39;Suite 400&#39;
        /// </summary>
        /// <value>Second line of a street address, e.g. &#39;Suite 400&#39;</value>
        [DataMember(Name = "street2", EmitDefaultValue = false)]
        public string Street2 { get; set; }

        /// <summary>
        /// City of the address, e.g. &#39;Washington&#39;
        /// </summary>
        /// <value>City of the address, e.g. &#39;Washington&#39;</value>
        [DataMember(Name = "city", EmitDefaultValue = false)]
        public string City { get; set; }

        /// <summary>
        /// State of the address, e.g. &#39;DC&#39;
        /// </summary>
        /// <value>State of the address, e.g. &#39;DC&#39;</value>
        [DataMember(Name = "state", EmitDefaultValue = false)]
        public string State { get; set; }

        /// <summary>
        /// Zip or Postalcode of the address, e.g. &#39;20500&#39;
        /// </summary>
        /// <value>Zip or Postalcode of the address, e.g. &#39;20500&#39;</value>
        [DataMember(Name = "postalCode", EmitDefaultValue = false)]
        public string PostalCode { get; set; }

        /// <summary>
        /// Country of the address, e.g. &#39;USA&#39;
        /// </summary>
        /// <value>Country of the address, e.g. &#39;USA&#39;</value>
        [DataMember(Name = "country", EmitDefaultValue = false)]
        public string Country { get; set; }

        /// <summary>
        /// Latitude as a float
        /// </summary>
        /// <value>Latitude as a float</value>
        [DataMember(Name = "lat", EmitDefaultValue = false)]
        public double Lat { get; set; }

        /// <summary>
        /// Longitude as a float
        /// </summary>
        /// <value>Longitude as a float</value>
        [DataMember(Name = "lon", EmitDefaultValue = false)]
        public double Lon { get; set; }

        /// <summary>
        /// Returns the string presentation of the object
        /// </summary>
        /// <returns>String presentation of the object</returns>
        public override string ToString()
        {
            var sb = new StringBuilder();
            sb.Append("class Address {\n");
            sb.Append("  Street1: ").Append(Street1).Append("\n");
            sb.Append("  Street2: ").Append(Street2).Append("\n");
            sb.Append("  City: ").Append(City).Append("\n");
            sb.Append("  State: ").Append(State).Append("\n");
            sb.Append("  PostalCode: ").Append(PostalCode).Append("\n");
            sb.Append("  Country: ").Append(Country).Append("\n");
            // Formats with the current culture, so the decimal separator may be a comma.
            sb.Append("  Lat: ").Append(Lat).Append("\n");
            sb.Append("  Lon: ").Append(Lon).Append("\n");
            sb.Append("}\n");
            return sb.ToString();
        }

        /// <summary>
        /// Returns the JSON string presentation of the object
        /// </summary>
        /// <returns>JSON string presentation of the object</returns>
        public virtual string ToJson()
        {
            // Serialised with Newtonsoft defaults and indented output; coordinates of exactly 0
            // are omitted.
            return JsonConvert.SerializeObject(this, Formatting.Indented);
        }

        /// <summary>
        /// To validate all properties of the instance
        /// </summary>
        /// <param name="validationContext">Validation context</param>
        /// <returns>Validation Result</returns>
        IEnumerable<ValidationResult> IValidatableObject.Validate(ValidationContext validationContext)
        {
            // No range check is made on Lat or Lon; any double validates.
            yield break;
        }
    }
}
