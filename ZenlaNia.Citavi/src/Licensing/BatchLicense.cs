/*
 * Loads a machine-wide license from signed XML files in the directory of the executing assembly.
 * Files matching *.dat7 are scanned before *.dat6, each one's signature is checked against the
 * public key of an embedded certificate, and the first file that passes becomes the license.
 * Validity depends only on the expiry date, and the support code prefix shows whether one is set.
 */
using System;
using System.Globalization;
using System.IO;
using System.Reflection;
using System.Security.Cryptography;
using System.Security.Cryptography.X509Certificates;
using System.Xml;
using System.Xml.XPath;
using Newtonsoft.Json;
using ZenlaNia.ApplicationInsights;
using ZenlaNia.Citavi.Properties;
using ZenlaNia.Security;

namespace ZenlaNia.Citavi.Licensing;

public class BatchLicense : CitaviLicense
{
   private const string LicenseFileName = "common.dat6";

   /// <summary>
   /// Private, so TryLoad is the only way to create an instance.
   /// </summary>
   private BatchLicense()
   {
   }

   /// <summary>
   /// Gets the AccountKey associated with this account.
   /// </summary>
   public string AccountKey { get; private set; }

   public override string SupportCodePrefix
   {
      get
      {
         if (this.ExpiryDate == null)
            return "6BK";
         return "6BS";
      }
   }

   [JsonIgnore]
   public override bool IsValid
   {
      get
      {
         // Skips the base major-version comparison. With no expiry the license is always valid; an
         // expiry equal to today already counts as invalid.
         if (ExpiryDate != null)
            return ExpiryDate > DateTime.Today;
         return true;
      }
   }

   /// <summary>
   /// Returns true at the first verified file. Returns false with a null license when no file
   /// verifies or when enumerating the directory fails.
   /// </summary>
   internal static bool TryLoad(out BatchLicense batchLicense)
   {
      batchLicense   = null;

      try
      { 
         string dir     = Path.GetDirectoryName(Assembly.GetExecutingAssembly().Location);

         // find the license files
         foreach(var filter in new [] { "*.dat7", "*.dat6"} )
         {
            foreach (var fileName in Directory.GetFiles(dir, filter))
            {
               string name = Path.GetFileName(fileName);
               try
               {
                  using (FileStream fs = File.OpenRead(fileName))
                  {
                     var doc = new XmlDocument();
                     doc.LoadXmlSafe(fs);
                     var cert = new X509Certificate2();
                     cert.Import(Properties.Resources.CitaviLicense);
                     RSACryptoServiceProvider pubKey = (RSACryptoServiceProvider)cert.PublicKey.Key;
                     // Files whose signature does not verify are skipped silently and the scan
                     // moves on.
                     if (SecurityUtility.CheckSignature(doc, pubKey))
                     {
                        // A missing attribute makes SelectSingleNode return null and throws inside
                        // this block. A non-numeric version throws in int.Parse. The general catch
                        // below then moves to the next file.
                        batchLicense = new BatchLicense
                        {
                           MajorVersion = int.Parse(doc.SelectSingleNode("//License/@version").Value),
                           Organization = doc.SelectSingleNode("//Organization/@name").Value,
                           AccountKey   = doc.SelectSingleNode("//Organization/@accountKey").Value,
                        };


                        // The expiry element is optional, and without it ExpiryDate stays null,
                        // meaning the license never expires.
                        var node_expiryDate = doc.SelectSingleNode("//ExpiryDate/@value");
                        if (node_expiryDate != null)
                        {
                           var batch_expiryDate = DateTime.Parse(node_expiryDate.Value, DateTimeFormatInfo.InvariantInfo);
                           // MinValue and Environment.NullDate are treated as no expiry, so
                           // ExpiryDate stays null.
                           if (batch_expiryDate != DateTime.MinValue && batch_expiryDate != Environment.NullDate)
                           {
                              batchLicense.ExpiryDate = batch_expiryDate;
                           }
                        }

                        // found one!
                        return true;
                     }
                  }
               }
               catch (XmlException)
               {
                  // invalid XML, try next license file
                  continue;
               }
               catch (XPathException)
               {
                  // invalid XML, try next license file
                  continue;
               }
               catch (Exception)
               {
                  // Any other failure while reading a single file only skips that file.
                  continue;
               }
            }
         }
      }
      catch (Exception ex)
      {
         // Reached only for errors outside the per-file handling, such as enumerating the
         // directory, and then the method returns false.
         Telemetry.TrackException(ex);
      }

      return false;
   }

   /// <summary>
   /// For example, a MajorVersion of 7 gives "Citavi 7 for Windows".
   /// </summary>
   public override string GetLabel()
      => $"Citavi {this.MajorVersion} for Windows";

   public override string ToString()
   {
      return "Batch License (Version: {0}, Expirydate: {1}".FormatSmart(MajorVersion, this.ExpiryDate);
   }
}
