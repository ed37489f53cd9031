using System.Runtime.Serialization;

namespace ZenlaNia.Citavi.BackOffice
{
	/// <summary>
	/// Manifest for a citation style element. It adds a culture name to the base manifest fields.
	/// </summary>
	[DataContract]
	public class CitationStyleElementManifest : CitaviResourceManifest
    {
		/// <summary>
		/// The culture name of the citation style element.
		/// </summary>
		[DataMember]
		public string Language { get; set; }
	}
}
