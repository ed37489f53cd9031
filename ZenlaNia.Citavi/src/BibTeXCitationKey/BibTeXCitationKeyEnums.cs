/*
 * Options for building a BibTeX citation key from periodical names, person names and text; each
 * enum counts from 0 in declaration order.
 */
namespace ZenlaNia.Citavi.BibTeXCitationKey
{
	public enum PeriodicalFormatType
	{
		Abbreviation1,
		Abbreviation2,
		Abbreviation3,
		None
	}

	public enum PersonNameFormatType
	{
		FirstNameLastName,
		LastNameFirstName
	}

	public enum TextKeyFormatType
	{
		Abbreviate,
		FirstWord,
		None,
		NumberOfChars,
		NumberOfWords
	}
}
