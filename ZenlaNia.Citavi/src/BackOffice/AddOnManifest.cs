using System.Collections.Generic;
using System.Runtime.Serialization;

namespace ZenlaNia.Citavi.BackOffice
{
	/// <summary>
	/// Manifest of an add-on. Localized summaries are serialized under "summary_localized" and
	/// keyed by culture name.
	/// </summary>
	[DataContract]
	public class AddOnManifest : CitaviResourceManifest
	{
		/// <summary>
		/// The add-on's author.
		/// </summary>
		[DataMember]
		public string Author { get; set; }

		/// <summary>
		/// The add-on's entry point.
		/// </summary>
		[DataMember]
		public string EntryPoint { get; set; }

		/// <summary>
		/// The add-on's icon.
		/// </summary>
		[DataMember]
		public string Icon { get; set; }

		/// <summary>
		/// The add-on's summary.
		/// </summary>
		[DataMember]
		public string Summary { get; set; }

		/// <summary>
		/// The add-on's summary per culture name.
		/// </summary>
		[DataMember(Name = "summary_localized")]
		public Dictionary<string, string> SummaryLocalized { get; set; }

		/// <summary>
		/// The add-on's URL.
		/// </summary>
		[DataMember]
		public string Url { get; set; }
	}
}
