using System;
using System.Runtime.Serialization;

namespace ZenlaNia.Citavi.BackOffice
{
	/// <summary>
	/// Back-office entry for a single citation style element. Type drives folder and file
	/// filtering.
	/// </summary>
	[DataContract]
	public class CitationStyleElementInfo : CitaviResourceInfo
    {
		/// <summary>
		/// Gets the link to download the element.
		/// </summary>
		/// <value>
		/// The link to download the element.
		/// </value>
		[DataMember]
		public string DownloadLink { get; set; }

		/// <summary>
		/// Gets the description, which is shown in the backoffice / installer.
		/// </summary>
		[DataMember]
		public string Description { get; set; }

		/// <summary>
		/// Gets the type of the element (language/style/option/views) to determine the category to use for folder and file filtering.
		/// </summary>
		[DataMember]
		public CitationStyleElementType Type { get; set; }

		/// <summary>
		/// The language of the element.
		/// </summary>
		[DataMember]
		public string Language { get; set; }
	}
}
