using System;
using System.Runtime.Serialization;

namespace ZenlaNia.Citavi.BackOffice
{
	/// <summary>
	/// Data contract describing an add-on as listed by the back office, with status, download count
	/// and compatible version.
	/// </summary>
	[DataContract]
	public class AddOnInfo : CitaviResourceInfo
	{
		/// <summary>
		/// Date when the resource is created.
		/// </summary>
		[DataMember]
		public DateTime CreatedOn { get; set; }

		/// <summary>
		/// Date when the resource is modified lastly.
		/// </summary>
		[DataMember]
		public DateTime ModifiedOn { get; set; }

		/// <summary>
		/// The add-on's library icon (stored as a base64string in the JSON file).
		/// </summary>
		[DataMember]
		public string Icon { get; set; }

		/// <summary>
		/// The zip file provided as a download link.
		/// </summary>
		[DataMember]
		public string Url { get; set; }

		/// <summary>
		/// The add-on's author as declared in the plugin manifest.
		/// </summary>
		[DataMember]
		public string Author { get; set; }

		/// <summary>
		/// The associated description (is displayed in the BackOffice's detail section
		/// </summary>
		[DataMember]
		public string Description { get; set; }

		/// <summary>
		/// The add-on's summary according to the culture specified.
		/// </summary>
		[DataMember]
		public string Summary { get; set; }

		/// <summary>
		/// The Citavi version that is compatible with the respective add-on.
		/// </summary>
		[DataMember]
		public int CitaviVersion { get; set; }

		/// <summary>
		/// The API publishing status either Published of UnderReview.
		/// </summary>
		[DataMember]
		public BackOfficeEntityStatus Status { get; set; }

		/// <summary>
		/// Number of downloads of the respective add-on.
		/// </summary>
		[DataMember]
		public int Downloads { get; set; }

		/// <summary>
		/// The direct download link.
		/// </summary>
		[DataMember]
		public string DownloadLink { get; set; }
	}
}
