/*
 * Selects the basis a record delimiter works from; Element is the zero default.
 */
using ZenlaNia.Citavi.BackOffice;

namespace ZenlaNia.Citavi.DataExchange
{
	public enum RecordDelimiterType
	{
		Element,

		FieldTyp,

		Text
	}
}
