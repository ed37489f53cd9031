/*
 * Holds three shared compiled patterns: web-style links separated by whitespace or semicolons,
 * text inside double quotes (group 1), and anchor tags where group 1 is the attribute, group 2 the
 * target and group 3 the link text.
 */
using System.Text.RegularExpressions;

namespace ZenlaNia.Installer.Controls
{
	internal class CompiledRegex
	{
		public CompiledRegex()
		{ }

		internal static readonly Regex Url = new Regex("(^|(?<=;)|(?<=\\s))(((https?|ftp|mailto)://|(www[0-9]*)\\.|urn:|doi:).+?)((?=\\s)|(?=;\\s)|(?=;$)|(?=;https?://)|(?=;ftp://)|(?=;mailto://)|(?=;doi:)|(?=;urn:)|$)", RegexOptions.Compiled | RegexOptions.CultureInvariant | RegexOptions.IgnoreCase);
		internal static readonly Regex PathInQuotationMarks = new Regex("\\\"(.+?)\\\"", RegexOptions.Compiled | RegexOptions.CultureInvariant);
		internal static readonly Regex TaggedLinks = new Regex("<a (helpref|href|fref) *= *\"(.*?)\" *>(.*?)</a>", RegexOptions.Compiled | RegexOptions.CultureInvariant | RegexOptions.IgnoreCase);
	}
}
