/*
 * Query types whose BuildQueryString overrides turn their properties into a URL query string; the
 * shared base holds area, culture and name filters.
 */
using System;
using System.Net.Http;
using System.Runtime.Serialization.Json;
using System.Text;

namespace ZenlaNia.Citavi.BackOffice
{
	public abstract class CitaviResourceInfoQuery : ServiceInfoQuery
	{
		#region Properties

		public ConcentrationArea ConcentrationArea { get; set; }
		public string Culture { get; set; }
		public string Name { get; set; }

		#endregion
	}

	public class HunterInfoQuery : CitaviResourceInfoQuery
	{
		#region Properties

		internal int RecordVersion { get; set; }

		#endregion

		#region Methods

		internal override string BuildQueryString()
		{
			StringBuilder sb = new StringBuilder();
			// Only the record version is sent; the inherited filters are not added.
			sb.AppendFormat("recordVersion={0}", this.RecordVersion);
			return sb.ToString();
		}

		#endregion
	}

	public class CitaviSetupInfoQuery : CitaviResourceInfoQuery
	{
		#region Properties

		public BuildType SetupType { get; set; }

		#endregion

		#region Methods

		internal override string BuildQueryString()
		{
			StringBuilder sb = new StringBuilder();
			// The setup type goes as its integer value, and TrimEnd drops the trailing '&'.
			sb.AppendFormat("SetupType={0}&", ((int)this.SetupType).ToString());
			return sb.ToString().TrimEnd('&');
		}

		#endregion
	}
}
