namespace ZenlaNia.Citavi.Citations
{
	/// <summary>
	/// Values are powers of two, so they can be combined bitwise, but there is no Flags attribute
	/// and no zero member.
	/// </summary>
	public enum RuleSetType
	{
		Bibliography = 1,
		Footnote = 2,
		InTextCitation = 4,
		/// <summary>
		/// Rule sets of actions, which no citation uses as its own.
		/// </summary>
		Actions = 8,
		BibliographyItemStart = Bibliography,
		Placeholder = InTextCitation
	}
}
