namespace ZenlaNia.Citavi.DataExchange
{
	/// <summary>
	/// Defines to use either the table or the view
	/// </summary>
	public enum AccessImportType
	{
		/// <summary>
		/// Table is the default value 0.
		/// </summary>
		Table,
		View
	}
}
