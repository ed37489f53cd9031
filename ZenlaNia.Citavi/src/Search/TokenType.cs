namespace ZenlaNia.Citavi.Search
{
	/// <summary>
	/// The kinds of token the query parser reads.
	/// </summary>
	public enum TokenType
	{
		Eof,
		And,
		Or,
		Not,
		Plus,
		Minus,
		Colon,
		LeftParenthesis,
		RightParenthesis,
		Quoted,
		TextTerm,
		NumberTerm,
		DateTimeTerm,
		NullTerm,
		ExistsTerm,
		KeywordName,
		TagName,
		Guid,
		Isbn,
		Internal
	}
}
