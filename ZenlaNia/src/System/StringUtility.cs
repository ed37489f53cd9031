using System.Collections.Generic;
using System.Globalization;
using System.Linq;
using System.Text;
using System.Text.RegularExpressions;

namespace System
{
	/// <summary>
	/// String helpers, callable as static methods or as extension methods.
	/// </summary>
	public static class StringUtility
	{
		#region Settings

		/// <summary>
		/// Character groups that the callers configure once for all cleaning of their fields.
		/// </summary>
		public static class Settings
		{
			public static IllegalCharacters IllegalCharactersLocalized { get; set; } = IllegalCharacters.NameFields;
		}

		/// <summary>
		/// Characters cleaned from values that come from an original source (imports).
		/// </summary>
		public static IllegalCharacters IllegalCharactersOriginalSource = IllegalCharacters.ControlCharacters | IllegalCharacters.Delete | IllegalCharacters.FormFeed | IllegalCharacters.LeadingOrTrailingWhiteSpace;

		/// <summary>
		/// What <see cref="Clean(string)"/> removes: control characters, and line breaks and tabs (which become blanks). Leading and trailing
		/// blanks stay: the citation text units (separators such as ", ") are cleaned with it.
		/// </summary>
		const IllegalCharacters DefaultIllegalCharacters = IllegalCharacters.ControlCharacters | IllegalCharacters.Delete | IllegalCharacters.FormFeed | IllegalCharacters.InvalidText
			| IllegalCharacters.LineBreaks | IllegalCharacters.Tabs;

		/// <summary>
		/// What <see cref="Clean(string, bool)"/> without blanks for line breaks removes: control characters only; line breaks, tabs and
		/// leading or trailing blanks stay (for multi-line texts and affixes).
		/// </summary>
		const IllegalCharacters ControlOnlyIllegalCharacters = IllegalCharacters.ControlCharacters | IllegalCharacters.Delete | IllegalCharacters.FormFeed | IllegalCharacters.InvalidText;

		#endregion

		#region Format

		/// <summary>
		/// Formats with the current culture; a null or empty format gives an empty string.
		/// </summary>
		public static string FormatString(this string format, params object[] args)
		{
			if (string.IsNullOrEmpty(format)) return string.Empty;
			if (args == null || args.Length == 0) return format;
			return string.Format(CultureInfo.CurrentCulture, format, args);
		}

		/// <summary>
		/// Like <see cref="FormatString"/>, but a format that does not fit the arguments gives the format itself.
		/// </summary>
		public static string FormatStringSafe(this string format, params object[] args)
		{
			try
			{
				return FormatString(format, args);
			}
			catch (FormatException)
			{
				return format ?? string.Empty;
			}
		}

		static readonly Regex SmartPlaceholderRegex = new Regex(@"\{(?<index>\d+):(?<forms>(?:[^{}]|\{\})*\|(?:[^{}]|\{\})*)\}", RegexOptions.Compiled);

		/// <summary>
		/// Formats a text that may hold number-dependent forms: <c>{0:one|many}</c> or <c>{0:none|one|many}</c>.
		/// The form is picked by the numeric value of the argument; "{}" inside a form stands for that value.
		/// </summary>
		public static string FormatSmart(this string format, params object[] args)
		{
			if (string.IsNullOrEmpty(format)) return string.Empty;
			args = args ?? new object[0];
			var resolved = SmartPlaceholderRegex.Replace(format, match =>
			{
				var index = int.Parse(match.Groups["index"].Value, CultureInfo.InvariantCulture);
				var forms = match.Groups["forms"].Value.Split('|');
				if (index >= args.Length) return match.Value;

				decimal number;
				try { number = Convert.ToDecimal(args[index], CultureInfo.InvariantCulture); }
				catch (Exception) { return match.Value; }

				string form;
				if (forms.Length == 2) form = number == 1 ? forms[0] : forms[1];
				else form = number == 0 ? forms[0] : number == 1 ? forms[1] : forms[forms.Length - 1];
				return form.Replace("{}", "{" + index.ToString(CultureInfo.InvariantCulture) + "}");
			});
			return FormatString(resolved, args);
		}

		/// <summary>
		/// Makes leading, trailing and special whitespace visible, e.g. for separators shown in a label.
		/// </summary>
		public static string MakeReadable(this string text, CultureInfo culture = null, bool quote = true)
		{
			if (text == null) return string.Empty;
			var sb = new StringBuilder();
			foreach (var c in text)
			{
				switch (c)
				{
					case ' ': sb.Append('\u00B7'); break;
					case '\u00A0': sb.Append('\u00B0'); break;
					case '\t': sb.Append('\u2192'); break;
					case '\r': break;
					case '\n': sb.Append('\u00B6'); break;
					default: sb.Append(c); break;
				}
			}
			return quote ? "\u201E" + sb + "\u201C" : sb.ToString();
		}

		#endregion

		#region Clean

		public static string Clean(this string value) => Clean(value, DefaultIllegalCharacters, true, null);

		public static string Clean(this string value, bool replaceLineBreaksWithSpace) => replaceLineBreaksWithSpace ? Clean(value) : Clean(value, ControlOnlyIllegalCharacters, false, null);

		public static string Clean(this string value, IllegalCharacters illegalCharacters) => Clean(value, illegalCharacters, true, null);

		/// <summary>
		/// Removes the characters of the given groups (and <paramref name="additionalCharacters"/>). Line breaks and tabs of the groups
		/// become a blank when <paramref name="replaceLineBreaksWithSpace"/> is set (a CR LF pair one blank), else they are removed.
		/// </summary>
		public static string Clean(this string value, IllegalCharacters illegalCharacters, bool replaceLineBreaksWithSpace, params char[] additionalCharacters)
		{
			if (string.IsNullOrEmpty(value)) return value;

			var sb = new StringBuilder(value.Length);
			var replaced = false;
			foreach (var c in value)
			{
				if (additionalCharacters != null && Array.IndexOf(additionalCharacters, c) >= 0)
				{
					continue;
				}
				if (IsIllegal(c, illegalCharacters))
				{
					if (replaceLineBreaksWithSpace && (c == '\r' || c == '\n' || c == '\t' || c == '\u2028' || c == '\u2029'))
					{
						if (c == '\n' && sb.Length > 0 && sb[sb.Length - 1] == ' ' && value.IndexOf('\r') >= 0) continue;
						sb.Append(' ');
						replaced = true;
					}
					continue;
				}
				if (illegalCharacters.HasFlag(IllegalCharacters.ExtendedWhitespace) && char.IsWhiteSpace(c) && c != '\r' && c != '\n' && c != '\t')
				{
					sb.Append(' ');
					replaced = true;
					continue;
				}
				sb.Append(c);
			}

			var result = sb.ToString();
			if (replaced || illegalCharacters.HasFlag(IllegalCharacters.Whitespace))
			{
				result = Regex.Replace(result, " {2,}", " ");
			}
			if (illegalCharacters.HasFlag(IllegalCharacters.LeadingOrTrailingWhiteSpace) || illegalCharacters.HasFlag(IllegalCharacters.Whitespace))
			{
				result = result.Trim();
			}
			return result;
		}

		static bool IsIllegal(char c, IllegalCharacters illegal)
		{
			switch (c)
			{
				case '\t': return illegal.HasFlag(IllegalCharacters.Tabs);
				case '\n': return illegal.HasFlag(IllegalCharacters.LineFeed);
				case '\r': return illegal.HasFlag(IllegalCharacters.ReturnCarriage);
				case '\f': return illegal.HasFlag(IllegalCharacters.FormFeed) || illegal.HasFlag(IllegalCharacters.ControlCharacters);
				case '\u007F': return illegal.HasFlag(IllegalCharacters.Delete);
				case '\u2028':
				case '\u2029':
				case '\u0085': return illegal.HasFlag(IllegalCharacters.Line);
				case '\\': return illegal.HasFlag(IllegalCharacters.BackSlash);
				case '/': return illegal.HasFlag(IllegalCharacters.ForwardSlash);
				case ',':
				case ';': return illegal.HasFlag(IllegalCharacters.CommaList);
				case '{':
				case '}': return illegal.HasFlag(IllegalCharacters.RtfChars);
				case '\u0013':
				case '\u0014':
				case '\u0015': return illegal.HasFlag(IllegalCharacters.FormField) || illegal.HasFlag(IllegalCharacters.ControlCharacters);
				case '\uFFFD':
				case '\uFEFF': return illegal.HasFlag(IllegalCharacters.InvalidText);
			}
			if (char.IsControl(c)) return illegal.HasFlag(IllegalCharacters.ControlCharacters);
			if (illegal.HasFlag(IllegalCharacters.SpecialCharacters) && !char.IsLetterOrDigit(c) && !char.IsWhiteSpace(c) && !char.IsPunctuation(c)) return true;
			return false;
		}

		/// <summary>
		/// Line breaks (CR LF, CR, LF) unified to <see cref="Environment.NewLine"/>.
		/// </summary>
		public static string CleanNewlines(this string value)
		{
			if (string.IsNullOrEmpty(value)) return value;
			return Regex.Replace(value, "\r\n|\r|\n", Environment.NewLine);
		}

		#endregion

		#region Enums

		public static T ParseEnum<T>(this string value) where T : struct => TryParseEnum(value, out T exact, false) ? exact : (T)Enum.Parse(typeof(T), value.Trim(), true);

		public static T ParseEnum<T>(this string value, T defaultValue) where T : struct => TryParseEnum(value, out T result) ? result : defaultValue;

		public static bool TryParseEnum<T>(this string value, out T result) where T : struct => TryParseEnum(value, out result, true);

		public static bool TryParseEnum<T>(this string value, out T result, bool ignoreCase) where T : struct
		{
			result = default(T);
			if (string.IsNullOrWhiteSpace(value)) return false;
			// A name that differs only in case from another (DOI, Doi) is taken as written.
			if (!Enum.TryParse(value.Trim(), false, out T parsed) && !Enum.TryParse(value.Trim(), ignoreCase, out parsed)) return false;
			if (!typeof(T).IsDefined(typeof(FlagsAttribute), false) && !Enum.IsDefined(typeof(T), parsed)) return false;
			result = parsed;
			return true;
		}

		#endregion

		#region Compare

		/// <summary>
		/// The form of a text used for sorting and comparing: without diacritics and leading non-alphanumerics, lower case.
		/// </summary>
		public static string GetCompareValue(this string value)
		{
			if (string.IsNullOrEmpty(value)) return string.Empty;

			var decomposed = value.Normalize(NormalizationForm.FormD);
			var sb = new StringBuilder(decomposed.Length);
			foreach (var c in decomposed)
			{
				var category = CharUnicodeInfo.GetUnicodeCategory(c);
				if (category == UnicodeCategory.NonSpacingMark) continue;
				switch (c)
				{
					case 'ß': sb.Append("ss"); continue;
					case 'æ': case 'Æ': sb.Append("ae"); continue;
					case 'œ': case 'Œ': sb.Append("oe"); continue;
					case 'ø': case 'Ø': sb.Append('o'); continue;
					case 'ł': case 'Ł': sb.Append('l'); continue;
				}
				sb.Append(char.ToLowerInvariant(c));
			}

			var result = sb.ToString().Normalize(NormalizationForm.FormC);
			var start = 0;
			while (start < result.Length && !char.IsLetterOrDigit(result[start])) start++;
			return result.Substring(start).Trim();
		}

		/// <summary>
		/// Similarity of two texts from 0 (nothing in common) to 1 (equal), derived from their Levenshtein distance.
		/// </summary>
		public static double GetLevenshteinDistance(this string x, string y)
		{
			x = x ?? string.Empty;
			y = y ?? string.Empty;
			if (x.Length == 0 && y.Length == 0) return 1;

			var previous = new int[y.Length + 1];
			var current = new int[y.Length + 1];
			for (var j = 0; j <= y.Length; j++) previous[j] = j;
			for (var i = 1; i <= x.Length; i++)
			{
				current[0] = i;
				for (var j = 1; j <= y.Length; j++)
				{
					var cost = x[i - 1] == y[j - 1] ? 0 : 1;
					current[j] = Math.Min(Math.Min(current[j - 1] + 1, previous[j] + 1), previous[j - 1] + cost);
				}
				var swap = previous; previous = current; current = swap;
			}
			return 1.0 - (double)previous[y.Length] / Math.Max(x.Length, y.Length);
		}

		public static bool Contains(this string value, string part, StringComparison comparison)
		{
			if (value == null || part == null) return false;
			return value.IndexOf(part, comparison) >= 0;
		}

		public static bool IsNumeric(this string value) => !string.IsNullOrWhiteSpace(value) && value.Trim().All(char.IsDigit);

		public static bool IsValidEmail(this string value)
		{
			if (string.IsNullOrWhiteSpace(value)) return false;
			return Regex.IsMatch(value.Trim(), @"^[^@\s]+@[^@\s]+\.[^@\s]+$");
		}

		static readonly Regex InPrintRegex = new Regex(@"\b(in\s*print|in\s*press|im\s*druck|forthcoming|accepted)\b", RegexOptions.IgnoreCase | RegexOptions.Compiled);

		/// <summary>
		/// Whether a date text says "in print" (or the like) instead of a date.
		/// </summary>
		public static bool ContainsInPrintInformation(this string value) => !string.IsNullOrEmpty(value) && InPrintRegex.IsMatch(value);

		static readonly Regex HtmlNeedRegex = new Regex(@"(https?://|www\.)|[<>&]|\r|\n", RegexOptions.IgnoreCase | RegexOptions.Compiled);

		/// <summary>
		/// Whether plain text holds something (links, markup characters, line breaks) that must be encoded when shown as HTML.
		/// </summary>
		public static bool PlainTextNeedsHtmlConversion(this string value) => !string.IsNullOrEmpty(value) && HtmlNeedRegex.IsMatch(value);

		static readonly Regex HtmlTagRegex = new Regex(@"<[^>]*>", RegexOptions.Compiled);

		/// <summary>
		/// Whether HTML text shows anything: text left after removing tags, entities and whitespace, or an image.
		/// </summary>
		public static bool HasHtmlContent(this string html)
		{
			if (string.IsNullOrWhiteSpace(html)) return false;
			if (Regex.IsMatch(html, @"<img\b", RegexOptions.IgnoreCase)) return true;
			var text = System.Net.WebUtility.HtmlDecode(HtmlTagRegex.Replace(html, " "));
			return !string.IsNullOrWhiteSpace(text.Replace('\u00A0', ' '));
		}

		/// <summary>
		/// Whether the text is a JSON object or array.
		/// </summary>
		public static bool IsValidJson(this string text)
		{
			if (string.IsNullOrWhiteSpace(text)) return false;
			var trimmed = text.Trim();
			if (!(trimmed.StartsWith("{", StringComparison.Ordinal) && trimmed.EndsWith("}", StringComparison.Ordinal)) &&
				!(trimmed.StartsWith("[", StringComparison.Ordinal) && trimmed.EndsWith("]", StringComparison.Ordinal))) return false;
			try
			{
				Newtonsoft.Json.Linq.JToken.Parse(trimmed);
				return true;
			}
			catch (Newtonsoft.Json.JsonReaderException)
			{
				return false;
			}
		}

		#endregion

		#region Trim and cut

		public static string Truncate(this string value, int maxLength) => Truncate(value, maxLength, false);

		/// <summary>
		/// Cuts the text to <paramref name="maxLength"/> characters, the ellipsis included when <paramref name="appendEllipsis"/> is set.
		/// </summary>
		public static string Truncate(this string value, int maxLength, bool appendEllipsis)
		{
			if (value == null || maxLength < 0 || value.Length <= maxLength) return value;
			if (!appendEllipsis || maxLength < 1) return value.Substring(0, maxLength);
			return value.Substring(0, maxLength - 1) + "\u2026";
		}

		public static string TrimWithChecks(this string value, params char[] trimChars) => value?.Trim(trimChars);

		public static string TrimStartWithChecks(this string value, params char[] trimChars) => value?.TrimStart(trimChars);

		public static string TrimEndWithChecks(this string value, params char[] trimChars) => value?.TrimEnd(trimChars);

		public static string TrimParenthesesPair(this string value) => TrimPair(value, '(', ')');

		public static string TrimBracketsPair(this string value) => TrimPair(value, '[', ']');

		static string TrimPair(string value, char open, char close)
		{
			if (string.IsNullOrEmpty(value)) return value;
			var trimmed = value.Trim();
			if (trimmed.Length >= 2 && trimmed[0] == open && trimmed[trimmed.Length - 1] == close) return trimmed.Substring(1, trimmed.Length - 2);
			return value;
		}

		public static string ReplaceStringFirstOccurrence(this string value, string oldValue, string newValue)
		{
			if (string.IsNullOrEmpty(value) || string.IsNullOrEmpty(oldValue)) return value;
			var index = value.IndexOf(oldValue, StringComparison.Ordinal);
			if (index < 0) return value;
			return value.Substring(0, index) + newValue + value.Substring(index + oldValue.Length);
		}

		public static char FirstChar(this string value) => string.IsNullOrEmpty(value) ? '\0' : value[0];

		public static bool IsNullOrEmpty(this string value) => string.IsNullOrEmpty(value);

		public static bool IsLastCharDigit(this string value) => !string.IsNullOrEmpty(value) && char.IsDigit(value[value.Length - 1]);

		public static bool IsLastCharUpperCase(this string value) => !string.IsNullOrEmpty(value) && char.IsUpper(value[value.Length - 1]);

		/// <summary>
		/// True when the text is exactly one of <paramref name="characters"/>.
		/// </summary>
		public static bool EqualsAny(this string value, char[] characters) => value != null && value.Length == 1 && characters != null && Array.IndexOf(characters, value[0]) >= 0;

		public static bool EqualsAny(this string value, params string[] values) => values != null && values.Contains(value);

		static readonly Regex EtAlRegex = new Regex(@"\bet\.?\s*al\b\.?", RegexOptions.IgnoreCase | RegexOptions.Compiled);

		/// <summary>
		/// Whether the text holds "et al" (or "et al.") as a word.
		/// </summary>
		public static bool ContainsEtAl(this string value) => !string.IsNullOrEmpty(value) && EtAlRegex.IsMatch(value);

		/// <summary>
		/// Cuts the text to at most <paramref name="maxLength"/> characters at the last word boundary before the limit
		/// (at the limit when the first word is longer); "…" is appended within the limit when <paramref name="addEllipsis"/>.
		/// </summary>
		public static string TruncateAtWordBoundary(this string value, int maxLength, bool addEllipsis)
		{
			if (value == null || value.Length <= maxLength) return value;
			var limit = addEllipsis ? Math.Max(0, maxLength - 1) : maxLength;
			var cut = value.LastIndexOf(' ', Math.Min(limit, value.Length - 1));
			var result = (cut > 0 ? value.Substring(0, cut) : value.Substring(0, limit)).TrimEnd();
			return addEllipsis ? result + "\u2026" : result;
		}

		public static char LastChar(this string value) => string.IsNullOrEmpty(value) ? '\0' : value[value.Length - 1];

		/// <summary>
		/// The text with its first letter in upper case.
		/// </summary>
		public static string ToInitialUpper(this string value) => string.IsNullOrEmpty(value) ? value : char.ToUpper(value[0], CultureInfo.CurrentCulture) + value.Substring(1);

		#endregion

		#region Split and join

		/// <summary>
		/// The number of characters from <paramref name="start"/> up to <paramref name="end"/> (exclusive; -1 = the end of the string) that fulfil the predicate.
		/// </summary>
		public static int Count(this string value, Func<char, bool> predicate, int start = 0, int end = -1)
		{
			if (string.IsNullOrEmpty(value)) return 0;
			start = Math.Max(0, start);
			end = end < 0 ? value.Length : Math.Min(value.Length, end);
			var count = 0;
			for (var i = start; i < end; i++)
			{
				if (predicate(value[i])) count++;
			}
			return count;
		}

		public static string Join(IEnumerable<string> values) => Join(values, string.Empty);

		public static string Join(IEnumerable<string> values, string separator) => values == null ? string.Empty : string.Join(separator ?? string.Empty, values.Where(v => !string.IsNullOrEmpty(v)));

		public static string Join(IEnumerable<string> values, char separator) => Join(values, separator.ToString());

		public static IEnumerable<string> GetLines(this string value)
		{
			if (string.IsNullOrEmpty(value)) yield break;
			using (var reader = new IO.StringReader(value))
			{
				string line;
				while ((line = reader.ReadLine()) != null) yield return line;
			}
		}

		/// <summary>
		/// Splits at the separators and keeps each separator as a part of its own.
		/// </summary>
		public static string[] SplitAndKeepSeparators(this string value, char[] separators, StringSplitOptions options)
		{
			if (value == null) return new string[0];
			var parts = new List<string>();
			var sb = new StringBuilder();
			foreach (var c in value)
			{
				if (Array.IndexOf(separators, c) >= 0)
				{
					parts.Add(sb.ToString());
					sb.Clear();
					parts.Add(c.ToString());
				}
				else sb.Append(c);
			}
			parts.Add(sb.ToString());
			return options == StringSplitOptions.RemoveEmptyEntries ? parts.Where(p => p.Length > 0).ToArray() : parts.ToArray();
		}

		/// <summary>
		/// The text split into words and separators, each separating character (punctuation, separator or whitespace) a part of its own:
		/// "J.-P. Sartre" gives "J", ".", "-", "P", ".", " ", "Sartre".
		/// </summary>
		public static string[] SeparateWordsKeepSeparator(this string value)
		{
			var parts = new List<string>();
			if (string.IsNullOrEmpty(value)) return parts.ToArray();
			var word = new StringBuilder();
			foreach (var c in value)
			{
				if (char.IsPunctuation(c) || char.IsSeparator(c) || char.IsWhiteSpace(c))
				{
					if (word.Length > 0) { parts.Add(word.ToString()); word.Clear(); }
					parts.Add(c.ToString());
				}
				else word.Append(c);
			}
			if (word.Length > 0) parts.Add(word.ToString());
			return parts.ToArray();
		}

		public static IEnumerable<char> Reverse(this string value, bool ignoreWhitespace)
		{
			if (value == null) return Enumerable.Empty<char>();
			var chars = ignoreWhitespace ? value.Where(c => !char.IsWhiteSpace(c)) : value;
			return chars.Reverse();
		}

		/// <summary>
		/// <paramref name="name"/> itself, or with " (2)", " (3)" … appended, so that it is none of the existing names.
		/// </summary>
		public static string GetUniqueName(string name, Func<IEnumerable<string>> existingNames)
		{
			var existing = new HashSet<string>(existingNames?.Invoke() ?? Enumerable.Empty<string>(), StringComparer.CurrentCultureIgnoreCase);
			if (!existing.Contains(name)) return name;
			for (var i = 2; ; i++)
			{
				var candidate = string.Format(CultureInfo.CurrentCulture, "{0} ({1})", name, i);
				if (!existing.Contains(candidate)) return candidate;
			}
		}

		#endregion

		#region Links and braces

		/// <summary>
		/// The text as a link of a formatted-text label that raises <paramref name="linkTarget"/> when clicked; empty for no text.
		/// </summary>
		public static string AsLink(this string text, string linkTarget)
		{
			if (string.IsNullOrEmpty(text)) return string.Empty;
			return "<a href=\"" + System.Security.SecurityElement.Escape(linkTarget ?? string.Empty) + "\">" + System.Security.SecurityElement.Escape(text) + "</a>";
		}

		static readonly Regex HtmlLinkRegex = new Regex(@"<a\b[^>]*>(?<text>.*?)</a\s*>", RegexOptions.IgnoreCase | RegexOptions.Singleline | RegexOptions.Compiled);
		static readonly Regex RtfLinkRegex = new Regex(@"\{\\field\s*\{\\\*\\fldinst\s*\{?[^{}]*HYPERLINK[^{}]*\}?\}\s*\{\\fldrslt\s*(?<text>(?:[^{}]|\{[^{}]*\})*)\}\s*\}", RegexOptions.IgnoreCase | RegexOptions.Compiled);

		/// <summary>
		/// Hyperlinks (HTML anchors and RTF HYPERLINK fields) replaced by their text.
		/// </summary>
		public static string FlattenHyperlinks(this string text)
		{
			if (string.IsNullOrEmpty(text)) return text;
			text = HtmlLinkRegex.Replace(text, match => match.Groups["text"].Value);
			return RtfLinkRegex.Replace(text, match => match.Groups["text"].Value);
		}

		/// <summary>
		/// The text with curly braces doubled, so that it can stand in a format string.
		/// </summary>
		public static string EscapeCurlyBraces(this string text) => text?.Replace("{", "{{").Replace("}", "}}");

		#endregion

		#region Encoding

		public static string EncodeToBase64(this string value) => value == null ? null : Convert.ToBase64String(Encoding.UTF8.GetBytes(value));

		public static string DecodeFrom64(this string value) => string.IsNullOrEmpty(value) ? value : Encoding.UTF8.GetString(Convert.FromBase64String(value));

		public static string GetUnicodeEscapeSequence(char c) => "\\u" + ((int)c).ToString("X4", CultureInfo.InvariantCulture);

		#endregion
	}
}
