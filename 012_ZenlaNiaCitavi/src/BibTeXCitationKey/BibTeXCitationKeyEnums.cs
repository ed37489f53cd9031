namespace ZenlaNia.Citavi.BibTeXCitationKey
{
	public enum PeriodicalFormatType
	{
		Abbreviation1,
		Abbreviation2,
		Abbreviation3,
		None,
		StandardAbbreviation = Abbreviation1,
	}

	public enum PersonNameFormatType
	{
		FirstNameLastName,
		LastNameFirstName,
		FirstNamesLastName = FirstNameLastName,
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
