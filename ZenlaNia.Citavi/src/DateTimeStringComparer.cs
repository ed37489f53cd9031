using System;
using System.Collections.Generic;

namespace ZenlaNia.Citavi
{
	/// <summary>
	/// Compares texts that hold dates ("2019-05-03", "3.5.2019", "May 2019") by the dates they
	/// name. Texts that hold no date sort after those that do, among themselves by their text.
	/// </summary>
	public class DateTimeStringComparer : IComparer<string>, System.Collections.IComparer
	{
		public static DateTimeStringComparer Default { get; } = new DateTimeStringComparer();

		int System.Collections.IComparer.Compare(object x, object y) => Compare(x?.ToString(), y?.ToString());

		public int Compare(string x, string y)
		{
			var xIsDate = TryGetDate(x, out var xDate);
			var yIsDate = TryGetDate(y, out var yDate);

			if (xIsDate && yIsDate)
			{
				var result = xDate.CompareTo(yDate);
				if (result != 0)
					return result;
			}
			else if (xIsDate != yIsDate)
			{
				return xIsDate ? -1 : 1;
			}

			return string.Compare(x ?? string.Empty, y ?? string.Empty, StringComparison.CurrentCultureIgnoreCase);
		}

		static bool TryGetDate(string text, out DateTime date)
		{
			date = default(DateTime);
			return !string.IsNullOrWhiteSpace(text) && DateTimeInformation.TryParse(text.Trim(), out date);
		}
	}
}
