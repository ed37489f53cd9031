/*
 * Selects a translation type: LaTeX, the zero default, or Unicode.
 */
using ZenlaNia.Citavi.BackOffice;

namespace ZenlaNia.Citavi.DataExchange
{
	public enum TranslationType
	{
		LaTeX,

		Unicode
	}
}
