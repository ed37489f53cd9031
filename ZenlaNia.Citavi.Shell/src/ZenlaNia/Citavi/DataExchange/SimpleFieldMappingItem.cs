

namespace ZenlaNia.Citavi.DataExchange
{
	/// <summary>
	/// Represents a simple mapping between a single tag, like '245$a', and a field.
	/// </summary>
	public struct SimpleFieldMappingItem
	{
		/// <summary>
		/// A tag such as '245$a' names a source field and subfield.
		/// </summary>
		public string TagName;
		public string FieldName;
	}
}
