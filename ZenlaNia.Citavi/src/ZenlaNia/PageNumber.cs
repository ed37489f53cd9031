using System;
using System.Globalization;
using System.Linq;

namespace ZenlaNia
{
	/// <summary>
	/// One page of a page range as entered ("154", "xii", "A3"), with its numeric value when it
	/// has one and the numeral system it is shown in. The default value is <see cref="Empty"/>.
	/// </summary>
	[Serializable]
	public struct PageNumber : IEquatable<PageNumber>, IComparable<PageNumber>
	{
		#region Constructors

		PageNumber(string originalString, int? number, NumeralSystem numeralSystem)
		{
			OriginalString = originalString;
			Number = number;
			NumeralSystem = numeralSystem;
		}

		#endregion

		#region Properties

		public static PageNumber Empty => default(PageNumber);

		/// <summary>
		/// True when the page as entered consists of digits only.
		/// </summary>
		public bool IsFullyNumeric => !string.IsNullOrEmpty(PrettyString) && PrettyString.All(c => c >= '0' && c <= '9');

		/// <summary>
		/// The page's value, read from Arabic or Roman digits; null for pages such as "A3".
		/// </summary>
		public int? Number { get; }

		public NumeralSystem NumeralSystem { get; }

		public string OriginalString { get; }

		/// <summary>
		/// The page as entered, trimmed.
		/// </summary>
		public string PrettyString => OriginalString?.Trim() ?? string.Empty;

		#endregion

		#region Methods

		/// <summary>
		/// Reads a single page. Roman numerals give their value and the matching numeral system,
		/// Arabic digits give Arabic, anything else keeps its text and has no number.
		/// </summary>
		public static PageNumber Parse(string text)
		{
			var trimmed = text?.Trim();
			if (string.IsNullOrEmpty(trimmed))
				return Empty;

			if (NumeralSystemConverter.IsArabicNumber(trimmed))
				return new PageNumber(trimmed, int.TryParse(trimmed, NumberStyles.None, CultureInfo.InvariantCulture, out var number) ? number : (int?)null, NumeralSystem.Arabic);

			if (NumeralSystemConverter.IsRomanNumber(trimmed))
			{
				var arabic = NumeralSystemConverter.ToArabicNumber(trimmed);
				var numeralSystem = NumeralSystemConverter.IsLowercaseRomanNumber(trimmed) ? NumeralSystem.RomanLower : NumeralSystem.RomanUpper;
				return new PageNumber(trimmed, int.TryParse(arabic, NumberStyles.None, CultureInfo.InvariantCulture, out var value) ? value : (int?)null, numeralSystem);
			}

			return new PageNumber(trimmed, null, NumeralSystem.None);
		}

		/// <summary>
		/// The same page shown in another numeral system; the text as entered is kept.
		/// </summary>
		public PageNumber Update(NumeralSystem numeralSystem) => new PageNumber(OriginalString, Number, numeralSystem);

		/// <summary>
		/// The same page with its value set, for pages whose number was read elsewhere.
		/// </summary>
		internal PageNumber Update(int number) => new PageNumber(OriginalString ?? number.ToString(CultureInfo.InvariantCulture), number, NumeralSystem == NumeralSystem.None ? NumeralSystem.Arabic : NumeralSystem);

		/// <summary>
		/// The value in the page's numeral system ("12", "xii", "L"); the text as entered when
		/// there is no value or the system is AsEntered.
		/// </summary>
		public override string ToString()
		{
			if (!Number.HasValue || NumeralSystem == NumeralSystem.AsEntered || NumeralSystem == NumeralSystem.None)
				return PrettyString;

			return NumeralSystemConverter.IntToString(Number.Value, NumeralSystem);
		}

		public int CompareTo(PageNumber other)
		{
			if (Number.HasValue && other.Number.HasValue)
				return Number.Value.CompareTo(other.Number.Value);
			if (Number.HasValue != other.Number.HasValue)
				return Number.HasValue ? -1 : 1;
			return string.Compare(PrettyString, other.PrettyString, StringComparison.CurrentCultureIgnoreCase);
		}

		public bool Equals(PageNumber other) => Number == other.Number && NumeralSystem == other.NumeralSystem && string.Equals(PrettyString, other.PrettyString, StringComparison.Ordinal);

		public override bool Equals(object obj) => obj is PageNumber other && Equals(other);

		public override int GetHashCode() => PrettyString.GetHashCode() ^ (Number ?? 0) ^ (int)NumeralSystem;

		public static bool operator ==(PageNumber left, PageNumber right) => left.Equals(right);

		public static bool operator !=(PageNumber left, PageNumber right) => !left.Equals(right);

		#endregion
	}
}
