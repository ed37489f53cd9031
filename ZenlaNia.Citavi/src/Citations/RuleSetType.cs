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

	/// <summary>
	/// BibliographyItemStart and Placeholder share their values with Bibliography and InTextCitation, so ToString()
	/// may give either name; style files and resources know the first names only.
	/// </summary>
	static class RuleSetTypeUtility
	{
		internal static string GetName(this RuleSetType ruleSetType) => ruleSetType switch
		{
			RuleSetType.Bibliography => nameof(RuleSetType.Bibliography),
			RuleSetType.InTextCitation => nameof(RuleSetType.InTextCitation),
			_ => ruleSetType.ToString()
		};
	}
}
