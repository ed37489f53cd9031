using System;
using System.Collections.Generic;
using System.Globalization;
using System.Linq;
using System.Text.RegularExpressions;

namespace ZenlaNia
{
	/// <summary>
	/// A date found in a text, and how precise it is (year, month or day).
	/// </summary>
	public class DateTimeMatch
	{
		internal DateTimeMatch(Match match, DateTime dateTime, bool hasMonth, bool hasDay)
		{
			Match = match;
			DateTime = dateTime;
			HasMonth = hasMonth;
			HasDay = hasDay;
		}

		/// <summary>
		/// Where the date stands in the text.
		/// </summary>
		public Match Match { get; }

		public DateTime DateTime { get; }

		public bool HasMonth { get; }

		public bool HasDay { get; }

		/// <summary>
		/// True when the text gave no day or no month and the first day (of the first month) was taken for it.
		/// </summary>
		public bool MissingInformationWasAutoCompleted => !HasDay || !HasMonth;

		/// <summary>
		/// Whether the date is precise enough for <paramref name="format"/>: a format that shows the day needs a day, one that shows the month a month.
		/// </summary>
		public bool MatchesFormat(string format)
		{
			if (string.IsNullOrEmpty(format)) return false;
			var withoutLiterals = Regex.Replace(format, "'[^']*'|\"[^\"]*\"|\\\\.", string.Empty);
			if (withoutLiterals.IndexOf('d') >= 0 && !HasDay) return false;
			if (withoutLiterals.IndexOf('M') >= 0 && !HasMonth) return false;
			return true;
		}

		public override string ToString() => Match.Value;
	}

	/// <summary>
	/// Finds and reads dates in free text: ISO dates, day.month.year, month/day/year, dates with month names and bare years.
	/// </summary>
	public static class DateTimeInformation
	{
		#region Fields

		const string Year = @"(?<year>1\d{3}|2\d{3})";
		static readonly Regex IsoRegex = new Regex(@"\b" + Year + @"-(?<month>0?[1-9]|1[0-2])-(?<day>0?[1-9]|[12]\d|3[01])(?:[T ](?<time>\d{1,2}:\d{2}(?::\d{2})?))?", RegexOptions.Compiled);
		static readonly Regex DottedRegex = new Regex(@"\b(?<day>0?[1-9]|[12]\d|3[01])\.\s?(?<month>0?[1-9]|1[0-2])\.\s?" + Year + @"\b", RegexOptions.Compiled);
		static readonly Regex SlashedRegex = new Regex(@"\b(?<month>0?[1-9]|1[0-2])/(?<day>0?[1-9]|[12]\d|3[01])/" + Year + @"\b", RegexOptions.Compiled);
		static readonly Regex MonthYearRegex = new Regex(@"\b(?<month>0?[1-9]|1[0-2])[/.]" + Year + @"\b", RegexOptions.Compiled);
		static readonly Regex BareYearRegex = new Regex(@"(?<![\d.])" + Year + @"(?!\d|\.\d)", RegexOptions.Compiled);

		static readonly CultureInfo[] NameCultures = { CultureInfo.InvariantCulture, new CultureInfo("de-DE"), new CultureInfo("fr-FR"), new CultureInfo("es-ES"), new CultureInfo("it-IT") };

		#endregion

		#region Properties

		/// <summary>
		/// The format <see cref="TryParseExact"/> tries first (set from the user's settings).
		/// </summary>
		public static string DefaultFormat { get; set; } = "yyyy-MM-dd";

		#endregion

		#region Methods

		/// <summary>
		/// All dates in <paramref name="text"/>, in the order they stand; a text part belongs to one date only.
		/// </summary>
		public static List<DateTimeMatch> Matches(string text)
		{
			var result = new List<DateTimeMatch>();
			if (string.IsNullOrEmpty(text)) return result;

			void AddAll(Regex regex, bool hasMonth, bool hasDay)
			{
				foreach (Match match in regex.Matches(text))
				{
					if (result.Any(found => match.Index < found.Match.Index + found.Match.Length && found.Match.Index < match.Index + match.Length)) continue;
					var matchHasDay = hasDay || match.Groups["day"].Success || match.Groups["day2"].Success;
					if (TryCreate(match, hasMonth, out var dateTime)) result.Add(new DateTimeMatch(match, dateTime, hasMonth, matchHasDay));
				}
			}

			AddAll(IsoRegex, true, true);
			AddAll(DottedRegex, true, true);
			AddAll(SlashedRegex, true, true);
			AddAll(MonthNameRegex, true, false);
			AddAll(MonthYearRegex, true, false);
			AddAll(BareYearRegex, false, false);
			return result.OrderBy(found => found.Match.Index).ToList();
		}

		/// <summary>
		/// Reads a text that is one date (a bare year gives the 1 January of that year).
		/// </summary>
		public static bool TryParse(string text, out DateTime dateTime)
		{
			dateTime = DateTime.MinValue;
			if (string.IsNullOrWhiteSpace(text)) return false;
			var trimmed = text.Trim();
			var match = Matches(trimmed).FirstOrDefault(found => found.Match.Index == 0 && found.Match.Length == trimmed.Length);
			if (match != null)
			{
				dateTime = match.DateTime;
				return true;
			}
			return DateTime.TryParse(trimmed, CultureInfo.CurrentCulture, DateTimeStyles.AllowWhiteSpaces, out dateTime)
				|| DateTime.TryParse(trimmed, CultureInfo.InvariantCulture, DateTimeStyles.AllowWhiteSpaces, out dateTime);
		}

		/// <summary>
		/// Reads a date written in <see cref="DefaultFormat"/> or in ISO form.
		/// </summary>
		public static bool TryParseExact(string text, out DateTime dateTime)
		{
			dateTime = DateTime.MinValue;
			if (string.IsNullOrWhiteSpace(text)) return false;
			var formats = new[] { DefaultFormat, "yyyy-MM-dd", "yyyy-MM-ddTHH:mm:ss", "yyyy-MM-dd HH:mm:ss", "yyyy" }.Where(format => !string.IsNullOrEmpty(format)).ToArray();
			return DateTime.TryParseExact(text.Trim(), formats, CultureInfo.CurrentCulture, DateTimeStyles.AllowWhiteSpaces, out dateTime)
				|| DateTime.TryParseExact(text.Trim(), formats, CultureInfo.InvariantCulture, DateTimeStyles.AllowWhiteSpaces, out dateTime);
		}

		#endregion

		#region Helpers

		static Regex _monthNameRegex;

		/// <summary>
		/// "12 March 2004", "March 12, 2004", "März 2004", "12. März 2004" and abbreviated month names.
		/// </summary>
		static Regex MonthNameRegex => _monthNameRegex ?? (_monthNameRegex = new Regex(
			@"\b(?:(?<day>0?[1-9]|[12]\d|3[01])\.?\s+)?(?<monthName>" + string.Join("|", MonthNames().Keys.OrderByDescending(name => name.Length).Select(Regex.Escape)) + @")\.?\s+(?:(?<day2>0?[1-9]|[12]\d|3[01]),?\s+)?" + Year + @"\b",
			RegexOptions.Compiled | RegexOptions.IgnoreCase));

		static Dictionary<string, int> _monthNames;

		static Dictionary<string, int> MonthNames()
		{
			if (_monthNames != null) return _monthNames;
			var names = new Dictionary<string, int>(StringComparer.OrdinalIgnoreCase);
			foreach (var culture in NameCultures.Concat(new[] { CultureInfo.CurrentCulture }))
			{
				for (var month = 1; month <= 12; month++)
				{
					foreach (var name in new[] { culture.DateTimeFormat.GetMonthName(month), culture.DateTimeFormat.GetAbbreviatedMonthName(month) })
					{
						var clean = name?.Trim('.', ' ');
						if (!string.IsNullOrEmpty(clean) && !names.ContainsKey(clean)) names.Add(clean, month);
					}
				}
			}
			return _monthNames = names;
		}

		static bool TryCreate(Match match, bool hasMonth, out DateTime dateTime)
		{
			dateTime = DateTime.MinValue;
			var year = int.Parse(match.Groups["year"].Value, CultureInfo.InvariantCulture);
			var month = 1;
			var day = 1;
			if (match.Groups["monthName"].Success) month = MonthNames()[match.Groups["monthName"].Value.Trim('.')];
			else if (hasMonth) month = int.Parse(match.Groups["month"].Value, CultureInfo.InvariantCulture);
			var dayGroup = match.Groups["day"].Success ? match.Groups["day"] : match.Groups["day2"];
			if (dayGroup.Success) day = int.Parse(dayGroup.Value, CultureInfo.InvariantCulture);
			if (day > DateTime.DaysInMonth(year, month)) return false;
			dateTime = new DateTime(year, month, day);
			if (match.Groups["time"].Success && TimeSpan.TryParse(match.Groups["time"].Value, CultureInfo.InvariantCulture, out var time)) dateTime = dateTime.Add(time);
			return true;
		}

		#endregion
	}
}
