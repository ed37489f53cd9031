namespace ZenlaNia.Citavi.Citations
{
	/// <summary>
	/// Indicates the kind of bracketing a template has
	/// </summary>
	public enum TemplateBracketingType
	{
		/// <summary>
		/// Undefined.
		/// </summary>
		Unknown = 0,

		/// <summary>
		/// Template has no opening or closing literal.
		/// </summary>
		None = 1,

		#region Balanced

		/// <summary>
		/// Template has opening or closing parenthesis.
		/// </summary>
		OpeningAndClosingParentheses = 2,

		/// <summary>
		/// Template has opening or closing square brackets.
		/// </summary>
		OpeningAndClosingSquareBrackets = 3,
		
		/// <summary>
		/// Template has opening or closing curly brackets.
		/// </summary>
		OpeningAndClosingCurlyBrackets = 4,
		
		/// <summary>
		/// Template has opening or closing corner brackets.
		/// </summary>
		OpeningAndClosingCornerBrackets = 5,

		/// <summary>
		/// Template has opening or closing verical lines.
		/// </summary>
		OpeningAndClosingVerticalLines = 6,

		/// <summary>
		/// Template has opening or closing slashes.
		/// </summary>
		OpeningAndClosingSlashes = 7,

		/// <summary>
		/// Template has opening or closing other literals.
		/// </summary>
		OpeningAndClosingOtherLiterals = 8,

		#endregion

		#region Unbalanced: Opening

		/// <summary>
		/// Template has an opening parenthesis.
		/// </summary>
		OpeningSingleParenthesis = 9,

		/// <summary>
		/// Template has an opening other literal.
		/// </summary>
		OpeningSingleOtherLiteral = 10,

		#endregion

		#region Unbalanced: Closing

		/// <summary>
		/// Template has a closing parenthesis.
		/// </summary>
		ClosingSingleParenthesis = 11,

		/// <summary>
		/// Template has a closing other literal.
		/// </summary>
		ClosingSingleOtherLiteral = 12,

		#endregion
		NotSet = Unknown,
	}
}
