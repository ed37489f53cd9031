using System.Collections.Generic;
using System.Linq;
using System.Text.RegularExpressions;

namespace System
{
	/// <summary>
	/// Pieces of text found by regular expressions.
	/// </summary>
	public static class RegexUtility
	{
		static readonly Regex EmailSeparatorRegex = new Regex(@"[,;\r\n]+", RegexOptions.Compiled);
		static readonly Regex AngleBracketAddressRegex = new Regex(@"<([^<>]*)>", RegexOptions.Compiled);

		/// <summary>
		/// The addresses in a list separated by commas, semicolons or line breaks, as typed: "Name &lt;address&gt;" gives
		/// the address in the brackets. The addresses are not validated; empty entries are dropped.
		/// </summary>
		public static IEnumerable<string> GetEmailsFromString(string text)
		{
			if (string.IsNullOrWhiteSpace(text)) return Enumerable.Empty<string>();

			return EmailSeparatorRegex.Split(text)
				.Select(part => AngleBracketAddressRegex.Match(part) is var match && match.Success ? match.Groups[1].Value : part)
				.Select(part => part.Trim().Trim('"', '\''))
				.Where(part => part.Length > 0)
				.ToList();
		}
	}
}
