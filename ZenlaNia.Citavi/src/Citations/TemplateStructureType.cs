namespace ZenlaNia.Citavi.Citations
{
	//TemplateStructureHelperTypes (one of the following)
	public enum TemplateStructureType //dependent on fields and literals.
	{
		/// <summary>
		/// Unknown is the default value 0.
		/// </summary>
		Unknown,
		Other,	//person may be included, but no year.

		CitationKey,
		IndexInBibliography,

		PersonYear,										//(Doe, Miller 2001;)
		PersonYearInParentheses,						//(Doe, Miller (2001); 
		PersonYearQuotationPageRangeOutsideParentheses	//(Doe, Miller (2001, 3); 
	}
}
