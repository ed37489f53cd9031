namespace ZenlaNia.Citavi.Licensing;

using System;
using System.IO;

using ZenlaNia.ApplicationInsights;

using Environment = ZenlaNia.Environment;

// What the desktop program's licence dialog reads from and does with the licence.
public partial class License
{
    /// <summary>
    /// Only licences with a term (campus, online) carry an expiry date.
    /// </summary>
    public bool HasExpiryDate => ExpiryDate != Environment.NullDate;

    /// <summary>
    /// The key entered is one of the retired version 2 keys: recognised, but it licenses nothing.
    /// </summary>
    public bool IsCitavi2Key => ValidationResult == LicenseValidationResult.Deprecated && LicenseVersion == CitaviLicenseVersion.C2;

    /// <summary>
    /// Removes the licence file and turns this licence into the free one. False when the file could not be removed.
    /// </summary>
    public bool Delete()
    {
        var path = _licensePath;
        try
        {
            if (!string.IsNullOrEmpty(path) && File.Exists(path))
                File.Delete(path);
        }
        catch (Exception ex)
        {
            Telemetry.TrackException(ex);
            return false;
        }

        Reset(false);
        return true;
    }
}
