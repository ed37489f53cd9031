/*
 * Describes a full-text provider rule keyed by a URL pattern, with flags and link settings for
 * handling matching links.
 */
using System.Runtime.Serialization;

namespace ZenlaNia.Citavi.BackOffice
{
	[DataContract]
	public class FulltextProviderBlacklistInfo : CitaviResourceInfo
	{
		/// <summary>
		/// Gets or sets a value indicating whether this instance is blacklisted.
		/// </summary>
		[DataMember]
		public bool Blacklisted { get; set; }

		[DataMember]
		public string DownloadLinkPattern { get; set; }

		[DataMember]
		public bool IsDirectLink { get; set; }
		
		[DataMember]
		public bool EmbeddedPdf { get; set; }

		[DataMember]
		public string UrlReplacement { get; set; }

		[DataMember]
		public string UrlPattern { get; set; }

		/// <summary>
		/// Lets a bare pattern string stand for an entry, as in collection initializers; only
		/// UrlPattern is set and Blacklisted stays false.
		/// </summary>
		public static implicit operator FulltextProviderBlacklistInfo(string pattern) => new FulltextProviderBlacklistInfo { UrlPattern = pattern };
	}
}
