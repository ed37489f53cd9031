using Newtonsoft.Json.Linq;
using System.Collections.Generic;
using System.Runtime.Serialization;

namespace ZenlaNia.Citavi.BackOffice
{
	/// <summary>
	/// Settings for full-text lookup, as received from the back office.
	/// </summary>
	[DataContract]
	public class LookupFullTextInfo
	{
		/// <summary>
		/// Gets download links that should be block as they have to be handled by a specific provider (i.e. residual issues due to changed referrer-property in outbound request).
		/// </summary>
		[DataMember]
		public List<FulltextProviderBlacklistInfo> Blacklist { get; set; }

		/// <summary>
		/// Links that matched any of the patterns must be handled by one of our providers.
		/// </summary>
		[DataMember]
		public List<FulltextProviderBlacklistInfo> Providers { get; set; }

		/// <summary>
		/// Gets or sets the maximum degree of parallelism.
		/// </summary>
		[DataMember]
		public int MaxDegreeOfParallelism { get; set; }

		/// <summary>
		/// Gets or sets the supported reference types to look for.
		/// </summary>
		[DataMember]
		public List<string> SupportedReferenceTypes { get; set; }

		/// <summary>
		/// Gets the default.
		/// </summary>
		/// <value>
		/// The default.
		/// </value>
		public static LookupFullTextInfo Default
		{
			// Builds a new instance on every call, so callers can change the lists freely.
			get
			{
				LookupFullTextInfo result;
				result = new LookupFullTextInfo
				{
					Blacklist = new List<FulltextProviderBlacklistInfo>
					{
						"acs.org",
						"aps.org",
						"apsnet.org",
						"reference-global.com|reference-global|degruyter",
						"euppublishing.com",
						"informahealthcare.com",
						"liebertpub.com",
						"mitpressjournals"
					},
					Providers = new List<FulltextProviderBlacklistInfo>(),
					MaxDegreeOfParallelism = 1,
					SupportedReferenceTypes = new List<string>
					{
						ReferenceTypeId.Contribution.ToString(),
						ReferenceType.JournalArticle.ToString(),
						ReferenceType.NewspaperArticle.ToString()
					}
				};

				// The implicit string conversion leaves Blacklisted false, so every default entry
				// is marked here.
				foreach (var blacklistInfo in result.Blacklist)
					blacklistInfo.Blacklisted = true;

				return result;
			}
		}
	}
}
