using System.Text.RegularExpressions;

namespace ZenlaNia.RegularExpressions
{
	/// <summary>
	/// Tag layout "AU: …": two letters or a letter and a digit, then a colon, at the start of a line.
	/// </summary>
	public class TextTransformerTagLayout2LettersDoubleDotRegex : Regex
	{
		public TextTransformerTagLayout2LettersDoubleDotRegex() : base(@"^[A-Z][A-Z0-9]:", RegexOptions.Multiline)
		{
		}
	}

	/// <summary>
	/// Tag layout "AU  - …" (RIS): two letters or a letter and a digit, two blanks, a hyphen and a blank, at the start of a line.
	/// </summary>
	public class TextTransformerTagLayout2LettersHyphenRegex : Regex
	{
		public TextTransformerTagLayout2LettersHyphenRegex() : base(@"^[A-Z][A-Z0-9]  - ", RegexOptions.Multiline)
		{
		}
	}

	/// <summary>
	/// Tag layout "Author: …": any number of letters, then a colon, at the start of a line.
	/// </summary>
	public class TextTransformerTagLayoutXLettersDoubleDotRegex : Regex
	{
		public TextTransformerTagLayoutXLettersDoubleDotRegex() : base(@"^[A-Za-z]+:", RegexOptions.Multiline)
		{
		}
	}

	/// <summary>
	/// Tag layout "100 …": digits, then whitespace, at the start of a line.
	/// </summary>
	public class TextTransformerTagLayoutXNumbersWhitespaceRegex : Regex
	{
		public TextTransformerTagLayoutXNumbersWhitespaceRegex() : base(@"^\d+[ \t]", RegexOptions.Multiline)
		{
		}
	}

	/// <summary>
	/// A plain check of an e-mail address: something, '@', a domain with a dot, no blanks.
	/// </summary>
	public class EMailValidationSimpleRegex : Regex
	{
		public EMailValidationSimpleRegex() : base(@"^[^@\s]+@[^@\s]+\.[^@\s]+$")
		{
		}
	}
}
