/*
 * Data-contract resource info carrying a culture, a URL and an EzProxy URL, each serialized under
 * its property name.
 */
using System.Runtime.Serialization;
using System.Runtime.Serialization.Json;

namespace ZenlaNia.Citavi.BackOffice
{
	[DataContract]
	public class OpenUrlInfo : CitaviResourceInfo
	{
		#region Properties

		[DataMember]
		public string Culture { get; set; }

		[DataMember]
		public string EzProxyUrl { get; set; }

		[DataMember]
		public string Url { get; set; }

		#endregion
	}
}
