/*
 * Describes a license tied to a user account, filled from JSON through the mapped property names
 * even though most setters are private. Its category is derived from the license type code and
 * pricing code, and its validity adds account checks on top of the base version and expiry check.
 * The static offline state is shared by every account license rather than held per instance.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using Newtonsoft.Json;

namespace ZenlaNia.Citavi.Licensing;

public class AccountLicense : CitaviLicense
{
   internal AccountLicense()
   {
   }

   /// <summary>
   /// Gets the AccountKey associated with this account.
   /// </summary>
   [JsonProperty("AccountKey")]
   public string AccountKey { get; private set; }

   [JsonProperty("Id")]
   public Guid Id { get; private set; }

   public AccountLicenseType AccountLicenseType
   {
      get
      {
         // A null or empty type code never reaches the switch, so it always yields Unknown.
         if (string.IsNullOrEmpty(this.LicenseTypeCode))
            return AccountLicenseType.Unknown;

         // "pur" and "sub" map pricing codes in exactly the same way; for example "sub" with "stu"
         // gives Home. Any other type code, or a pricing code that matches no case (including
         // null), ends up as Unknown.
         switch (this.LicenseTypeCode)
         {
            case "pur":
               switch (this.PricingCode)
               {
                  case "per":// Personal
                  case "ben":// Immediate family of Personal
                  case "stu":// Students Personal
                     return AccountLicenseType.Home;
                  case "aca":// Academic
                     return AccountLicenseType.Academic;
                  case "sta":// Business
                     return AccountLicenseType.Business;
                  case "non":// Campus
                     return AccountLicenseType.Campus;
               }

               // An unmatched pricing code breaks out to the final Unknown rather than falling
               // into the "sub" branch.
               break;
            case "sub":
               switch (this.PricingCode)
               {
                  case "per":// Personal
                  case "ben":// Immediate family of Personal
                  case "stu":// Students Personal
                     return AccountLicenseType.Home;
                  case "aca":// Academic
                     return AccountLicenseType.Academic;
                  case "sta":// Business
                     return AccountLicenseType.Business;
                  case "non":// Campus
                     return AccountLicenseType.Campus;
               }

               break;
         }

         return AccountLicenseType.Unknown;
      }
   }


   /// <summary>
   /// Gets CampusContractKey associated with this account.
   /// </summary>
   [JsonProperty("CampusContractKey")]
   public string CampusContractKey { get; private set; }

   [JsonProperty("CitaviKey")]
   public string CitaviKey { get; private set; }

   /// <summary>
   /// Gets ContactKey associated with this account.
   /// </summary>
   [JsonProperty("EndUserContactKey")]
   public string ContactKey { get; private set; }

   [JsonProperty("Key")]
   public string Key { get; private set; }

   [JsonProperty("Free")]
   public bool Free
   {
      get;
      private set;
   }

   /// <summary>
   /// The checks short-circuit in order, so the static login state and the contact key are compared
   /// only after the base version and expiry check passes.
   /// </summary>
   public override bool IsValid
   {
      // Account has to match CitaviAccount ContactKey.
      // User must be logged in.
      get
      {
         return base.IsValid &&
                CitaviAccount.IsLoggedIn &&
                CitaviAccount.ContactKey == this.ContactKey &&
                this.IsVerified;
      }
   }

   [JsonProperty("IsVerified")]
   public bool IsVerified { get; private set; }

   /// <summary>
   /// Static and excluded from JSON, so it is one process-wide flag shared by all instances and is
   /// never read from the server payload.
   /// </summary>
   [JsonIgnore]
   public static bool IsOffline { get; set; }

   [JsonProperty("IsOrganizationSettingsAdmin")]
   public bool IsOrganizationSettingsAdmin { get; internal set; }

   [JsonProperty("LicenseTypeCode")]
   public string LicenseTypeCode { get; private set; }

   /// <summary>
   /// Static, so every account license sees the same offline expiry.
   /// </summary>
   internal static OfflineLicenseExpiry OfflineExpiry { get; set; }

   [JsonProperty("OrderCategory")]
   public string OrderCategory { get; private set; }

   [JsonProperty("ProductId")]
   public string ProductId { get; set; }

   [JsonProperty("ProductName")]
   public string ProductName { get; private set; }

   [JsonProperty("PricingCode")]
   public string PricingCode { get; private set; }

   [JsonProperty("ReadOnly")]
   public bool ReadOnly { get; private set; }

   [JsonProperty("RssFeedUrl")]
   public string RssFeedUrl { get; private set; }

   /// <summary>
   /// Becomes the last segment of the base SupportCode, where "6K" marks a license without an
   /// expiry date and "6S" one with it.
   /// </summary>
   public override string SupportCodePrefix
   {
      get
      {
         if (this.ExpiryDate == null)
            return "6K";
         return "6S";
      }
   }

   /// <summary>
   /// Gets the username.
   /// </summary>
   [JsonProperty("EndUserContactName")]
   public string UserName { get; private set; }

   /// <summary>
   /// For example, a product name "Citavi" with a pricing code "aca" gives "Citavi - Academic".
   /// </summary>
   public override string GetLabel()
      => $"{this.ProductName} - {this.AccountLicenseType}";

   public bool GetIsHighestMajorVersion(IEnumerable<AccountLicense> licenses)
   {
      // True when this license ties for the highest version too. Max throws
      // InvalidOperationException when the sequence is empty.
      return this.MajorVersion >= licenses.Max(i => i.MajorVersion);
   }

   public override string ToString()
   {
      return "Account License (Version: {0}, Expirydate: {1}, Username: {2}".FormatSmart(this.MajorVersion, this.ExpiryDate, this.UserName);
   }
}
