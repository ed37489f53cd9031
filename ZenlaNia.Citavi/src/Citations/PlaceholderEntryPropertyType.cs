/*
 * Properties a placeholder entry can carry, with Unknown at 0. The rest are listed alphabetically,
 * so inserting one renumbers every member after it.
 */
namespace ZenlaNia.Citavi.Citations
{
	public enum PlaceholderEntryPropertyType
	{
		Unknown,

		BibOnly,
		NoBib,
		NoPar,
		Option1,
		Option2,
		Option3,
		Options,
		PageRange,
		PersonOnly,
		Prefix,
		Quotation,
		QuotationType,
		Reference,
		RuleSetOverride,
		Suffix,
		UseNumberingTypeOfParentDocument,
		UseStandardPrefix,
		UseStandardSuffix,
		YearOnly
	}
}
