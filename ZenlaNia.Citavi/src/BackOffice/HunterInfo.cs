using System.Runtime.Serialization;

namespace ZenlaNia.Citavi.BackOffice
{
	/// <summary>
	/// Back-office entry for a data gatherer. RecordVersion gives the uniqueness that Id lacks.
	/// </summary>
	[DataContract]
	public class HunterInfo : CitaviResourceInfo
    {
		/// <summary>
		/// Gets the the resource URL pattern.
		/// </summary>
		/// <value>
		/// The element's URL.
		/// </value>
		[DataMember]
		public string Url { get; set; }

		/// <summary>
		/// Gets the the file name after parsing. This property is optional and may result in empty values.
		/// </summary>
		/// <value>
		/// The file name if it is available, <c>null</c> otherwise.
		/// </value>
		[DataMember]
		public string FileName { get; set; }

		/// <summary>
		/// Gets the the ID property. This ID is provided as this required 'Id' is not handled to be unique (but it had to be because of the binary resource ID).
		/// Unique IDs are required for analytics.
		/// </summary>
		[DataMember]
		public int RecordVersion { get; set; }

		/// <summary>
		/// The <see cref="BackOfficeEntityStatus"/> of the datagatherer.
		/// </summary>
		/// <value>
		/// The status of the datagatherer.
		/// </value>
		public BackOfficeEntityStatus Status
		{
			// Status is serialized as an integer under "Status". Zero is omitted because
			// EmitDefaultValue is false.
			get => (BackOfficeEntityStatus)StatusInt;
			set => StatusInt = (int)value;
		}

		[System.ComponentModel.EditorBrowsable(System.ComponentModel.EditorBrowsableState.Never)]
		[DataMember(Name = "Status", EmitDefaultValue = false)]
		public int StatusInt { get; set; }
	}
}
