/*
 * Maps a project's licensing type to a display label and a support code. It does so by taking the
 * first valid license of the matching kind from the engine's license manager. When no such license
 * exists, it falls back to "Free" with no support code.
 */
using System;
using System.Linq;

namespace ZenlaNia.Citavi.Licensing;

public static class Extensions
{
   public static (string label, string supportCode) GetLabelAndSupportCode(this ProjectLicensingType self)
   {
      switch (self)
      {
         case ProjectLicensingType.Account:
            {
               // The order of the manager's license list decides which license is used when
               // several valid ones exist.
               var result = CitaviEngine.LicenseManager.Licenses
                                        .OfType<AccountLicense>()
                                        .FirstOrDefault(i => i.IsValid);
               if (result == null)
                  return ("Free", null);
               return (result.GetLabel(), result.SupportCode);
            }
         // All three database server types share one lookup, so they report the same label.
         case ProjectLicensingType.DbServerPerSeat:
         case ProjectLicensingType.DbServerConcurrent:
         case ProjectLicensingType.DbServerConcurrentRead:
            {
               var result = CitaviEngine.LicenseManager.Licenses
                                        .OfType<DbServerLicense>()
                                        .FirstOrDefault(i => i.IsValid);
               if (result == null)
                  return ("Free", null);
               return (result.GetLabel(), result.SupportCode);
            }
         // No license lookup happens here; the label comes only from where the offline date
         // originated, and the support code is always null.
         case ProjectLicensingType.OfflineExpiryDate:
            {
               switch (CitaviEngine.LicenseManager.OfflineExpiryDateOrigin)
               {
                  case OfflineDateOrigin.Account:
                     return ("Offline Date - Account", null);
                  case OfflineDateOrigin.DbServer:
                     return ("Offline Date - DBServer", null);
               }
               throw new NotImplementedException();
            }
         case ProjectLicensingType.Batch:
            {
               var result = CitaviEngine.LicenseManager.Licenses
                                        .OfType<BatchLicense>()
                                        .FirstOrDefault(i => i.IsValid);
               if (result == null)
                  return ("Free", null);
               return (result.GetLabel(), result.SupportCode);
            }
         default:
            // Any licensing type not listed above is reported as "Free".
            return ("Free", null);
      }
   }
}
