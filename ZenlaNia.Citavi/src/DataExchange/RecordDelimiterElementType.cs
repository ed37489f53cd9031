/*
 * Selects which of three element kinds a record delimiter uses, numbered 0 to 2.
 */
namespace ZenlaNia.Citavi.DataExchange
{
	public enum RecordDelimiterElementType
	{
		AppendLine,
		Count,
		Position
	}
}
