using System;
using System.Security.Cryptography;
using System.Text;
using Newtonsoft.Json;
using ZenlaNia.ApplicationInsights;

namespace ZenlaNia.Citavi.Licensing;

/// <summary>
/// Base for account, server and site-wide licences; subclasses supply the support code prefix and
/// the display label.
/// </summary>
public abstract class CitaviLicense
{
   private System.Version _version;

   internal CitaviLicense()
   {
   }

   /// <summary>
   /// Gets or sets Major version of the license, e.g. 3.
   /// </summary>
   [JsonProperty("CitaviMajorVersion")]
   public int MajorVersion { get; internal set; }

   [JsonIgnore]
   public System.Version Version
   {
      // Built once from MajorVersion and cached, so a later change to MajorVersion is not
      // reflected here.
      get { return _version ?? (_version = new Version(MajorVersion, 0)); }
   }

   /// <summary>
   /// Gets or sets value indicating the expirydate of this license if any or null if there is no expirydate.
   /// </summary>
   [JsonProperty("ExpiryDate")]
   public DateTime? ExpiryDate { get; internal set; }

   [JsonIgnore]
   public virtual bool IsValid
   {
      get
      {
         // Major version 0 matches any program version; demo and beta builds also accept a licence
         // one major version ahead, e.g. licence 7 on program 6.
         if (MajorVersion == 0 || MajorVersion == Environment.InformationalVersion.Major ||
             (Environment.Build == BuildType.Demo || Environment.Build == BuildType.Beta) && MajorVersion - 1 == Environment.InformationalVersion.Major)
            if (ExpiryDate != null)
               return ExpiryDate > DateTime.Today;
            else
               return true;

         // A licence for any other major version is invalid whatever its expiry date.
         return false;
      }
   }

   /// <summary>
   /// Gets a value indicating whether this license will expire in less than 30 days.
   /// </summary>
   /// <value>
   /// <c>true</c> if license expires in less than 30 days; otherwise, <c>false</c>.
   /// </value>
   public bool ExpiresInLessThan30Days
   {
      get
      {
         if (ExpiryDate == null)
            return false;

         // More than 30 days -> return false.
         if (DateTime.Today.AddDays(30) < ExpiryDate.Value)
            return false;

         // Includes dates already past, so an expired licence also reports true here.
         return true;
      }
   }

   /// <summary>
   /// Gets a value indicating whether this license expires in less than 5 days.
   /// </summary>
   /// <value>
   /// 	<c>true</c> if license expires in less than 5 days; otherwise, <c>false</c>.
   /// </value>
   public bool ExpiresInLessThan5Days
   {
      get
      {
         if (ExpiryDate == null)
            return false;

         // More than 5 days -> return false.
         if (DateTime.Today.AddDays(5) < ExpiryDate.Value)
            return false;

         // As with the 30-day check, an already expired licence reports true.
         return true;
      }
   }

   /// <summary>
   /// Gets organization name this license was issued to.
   /// </summary>
   [JsonProperty("OrganizationName")]
   public string Organization { get; internal set; }

   private string _supportCode;

   /// <summary>
   /// Gets the support code for technical support.
   /// </summary>
   public string SupportCode
   {
      get
      {
         // Computed once per licence; the support key is shared across licences through
         // LicenseManager, so all codes carry the same key.
         if (string.IsNullOrEmpty(_supportCode))
         {
            // Version 6.3.1 becomes "631"; OS version 10.0 becomes "100".
            string major = Environment.InformationalVersion.ToString(3).Replace(".", string.Empty);
            string os = System.Environment.OSVersion.Version.ToString(2).Replace(".", String.Empty);

            if (string.IsNullOrEmpty(LicenseManager.SupportKey))
               LicenseManager.SupportKey = GenerateSupportKey();

            _supportCode = string.Format("{0}-{1}-{2}-{3}", major, os, LicenseManager.SupportKey, this.SupportCodePrefix);
         }

         return _supportCode;
      }
   }

   public abstract string SupportCodePrefix { get; }
   public abstract string GetLabel();

   private string GenerateSupportKey()
   {
      var sb       = new StringBuilder();

      try
      {
         var random   = new Random();
         // The three letter values total at most 75, so the trailing number stays between 25 and
         // 97.
         int sum      = 100;
         for (int i = 0; i < 4; i++)
         {
            if (i < 3)
            {
               var value = random.Next(1, 26); // 1-25
               // Values 1 to 25 map to the letters 'A' to 'Y'; 'Z' is never produced.
               sb.Append((char)(value + 64)); // 65-90
               sum -= value;
            }
            else
            {
               sb.Append(sum);
            }
         }
      }
      catch (Exception ex)
      {
         Telemetry.TrackException(ex);
         // Fallback key used when generation throws.
         return "00000";
      }

      return sb.ToString();
   }
   
   public override string ToString()
   {
      return "Pro";
   }

}
