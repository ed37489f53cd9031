using System.ComponentModel;
using System.IO.Compression;
using System.Runtime.Serialization;

namespace ZenlaNia.Citavi.BackOffice
{
	/// <summary>
	/// The data transfer object that represents the Citavi DTO for a single citation style.
	/// </summary>
	[DataContract]
	public class CitationStyleInfo : CitaviResourceInfo
	{
        /// <summary>
        ///  Gets or sets the CitationSystem that is needed for the cite element in Word (CT_CitationSystem).
        /// </summary>
        /// <value>
        /// The <see cref="CitationSystem"/>.
        /// </value>
        public CitationSystem CitationSystem
		{
			// The enum is stored through CitationSystemInt, so only the integer goes over the
			// wire, under the name "CitationSystem".
			get { return (CitationSystem) CitationSystemInt; }
			set { CitationSystemInt = (int) value; }
		}

		/// <summary>
		/// Gets or sets the integer value of the <see cref="CitationSystem"/> enum.
        /// This property is hiding when serialized to JSON to avoid confusion (its for internal use only)
		/// </summary>
		/// <value>
		/// The value as an <c>integer</c>.
		/// </value>
		[EditorBrowsable(EditorBrowsableState.Never)]
		[DataMember(Name = "CitationSystem", EmitDefaultValue = false)]
		public int CitationSystemInt { get; set; }

		/// <summary>
		/// Gets or sets the file name of the citation style.
		/// </summary>
		/// <value>
		/// The file name.
		/// </value>
		[DataMember]
		public string FileName { get; set; }
	}
}
