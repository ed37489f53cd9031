/*
 * Pairs a list of account licenses with one offline expiry.
 */
using System.Collections.Generic;

namespace ZenlaNia.Citavi.Licensing;

public class AccountLicensesWithExpiry
{
   public List<AccountLicense> Licenses { get; set; }
   public OfflineLicenseExpiry OfflineExpiry { get; set; }
}
