/*
 * Packs a Version into one integer and back, with major scaled by 100000000, minor by 1000000 and
 * build by 1000.
 */
using System;
using System.Runtime.Serialization.Json;
using ZenlaNia.Citavi.Metadata;
using System.Security.Cryptography.X509Certificates;
using System.Net.Http;
using System.Net.Http.Headers;
using System.Web;
using ZenlaNia.Citavi.DataExchange;

namespace ZenlaNia.Citavi.BackOffice
{
	public static class VersionConverter
	{
		#region Methods
		public static System.Version ConvertIntegerToVersion(this int versionInt)
		{
			if (versionInt == 0)
				return new System.Version("1.0.0.0");

			int major = (int)(versionInt / 100000000);
			versionInt -= (int)(major * 100000000);

			int minor = (int)(versionInt / 1000 / 1000);
			versionInt -= (int)(minor * 1000000);

			int build = (int)(versionInt / 1000);
			// Example: 502001003 gives major 5, minor 2, build 1, revision 3.
			int revision = (int)(versionInt -= build * 1000);
			return new System.Version(major, minor, build, revision);
		}
		public static int ConvertVersionToInteger(System.Version version)
		{
			if (version == null)
				return 0;
			// An undefined build or revision (-1) is counted as 0.
			return (int)((version.Major * 100000000) + (version.Minor * 1000000) + (Math.Max(0, version.Build) * 1000) + Math.Max(0, version.Revision));
		}
		#endregion Methods
	}
}
