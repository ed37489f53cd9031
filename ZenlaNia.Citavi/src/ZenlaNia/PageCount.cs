using System;
using System.Globalization;
using System.IO;
using System.Text.RegularExpressions;
using System.Xml;

namespace ZenlaNia
{
	/// <summary>
	/// The extent of a reference as entered ("350", "XII, 350 S.", "xiv"), with the number of
	/// pages read from it and the numeral system it is shown in. A value never changes. The
	/// default value is <see cref="Empty"/>.
	/// </summary>
	[Serializable]
	public struct PageCount : IEquatable<PageCount>, IComparable<PageCount>, IComparable
	{
		#region Fields

		static readonly Regex _numberRegex = new Regex(@"\d+", RegexOptions.Compiled);

		#endregion

		#region Constructors

		public PageCount(string text) : this(text, DetectNumeralSystem(text))
		{
		}

		PageCount(string text, NumeralSystem numeralSystem)
		{
			OriginalString = string.IsNullOrWhiteSpace(text) ? null : text.Trim();
			NumeralSystem = OriginalString == null ? NumeralSystem.None : numeralSystem;
		}

		#endregion

		#region Properties

		public static PageCount Empty => default(PageCount);

		/// <summary>
		/// The number of pages: the last Arabic number in the text ("XII, 350 S." gives 350), or
		/// the value of a text that is a Roman numeral only; null when the text holds no number.
		/// </summary>
		public int? Count
		{
			get
			{
				if (string.IsNullOrEmpty(OriginalString))
					return null;

				var matches = _numberRegex.Matches(OriginalString);
				if (matches.Count > 0 && int.TryParse(matches[matches.Count - 1].Value, NumberStyles.None, CultureInfo.InvariantCulture, out var count))
					return count;

				if (NumeralSystemConverter.IsRomanNumber(OriginalString) && int.TryParse(NumeralSystemConverter.ToArabicNumber(OriginalString), NumberStyles.None, CultureInfo.InvariantCulture, out var romanCount))
					return romanCount;

				return null;
			}
		}

		public NumeralSystem NumeralSystem { get; }

		public string OriginalString { get; }

		#endregion

		#region Methods

		static NumeralSystem DetectNumeralSystem(string text)
		{
			if (string.IsNullOrWhiteSpace(text))
				return NumeralSystem.None;

			var trimmed = text.Trim();
			if (NumeralSystemConverter.IsRomanNumber(trimmed))
				return NumeralSystemConverter.IsLowercaseRomanNumber(trimmed) ? NumeralSystem.RomanLower : NumeralSystem.RomanUpper;

			return _numberRegex.IsMatch(trimmed) ? NumeralSystem.Arabic : NumeralSystem.AsEntered;
		}

		/// <summary>
		/// The page count shown in another numeral system: a text that is a plain number is
		/// rewritten ("12" becomes "XII"); any other text keeps its wording.
		/// </summary>
		public PageCount Convert(NumeralSystem numeralSystem)
		{
			if (string.IsNullOrEmpty(OriginalString))
				return Empty;

			var trimmed = OriginalString;
			int? value = null;
			if (NumeralSystemConverter.IsArabicNumber(trimmed) && int.TryParse(trimmed, NumberStyles.None, CultureInfo.InvariantCulture, out var arabic))
				value = arabic;
			else if (NumeralSystemConverter.IsRomanNumber(trimmed) && int.TryParse(NumeralSystemConverter.ToArabicNumber(trimmed), NumberStyles.None, CultureInfo.InvariantCulture, out var roman))
				value = roman;

			if (value.HasValue && numeralSystem != NumeralSystem.AsEntered && numeralSystem != NumeralSystem.None)
				return new PageCount(NumeralSystemConverter.IntToString(value.Value, numeralSystem), numeralSystem);

			return new PageCount(OriginalString, numeralSystem);
		}

		public override string ToString() => OriginalString ?? string.Empty;

		public string ToXml()
		{
			if (string.IsNullOrEmpty(OriginalString))
				return null;

			using (var stringWriter = new StringWriter())
			{
				using (var writer = XmlWriter.Create(stringWriter, new XmlWriterSettings { OmitXmlDeclaration = true }))
				{
					writer.WriteStartElement("PageCount");
					writer.WriteElementString("NumeralSystem", NumeralSystem.ToString());
					writer.WriteElementString("OriginalString", OriginalString);
					writer.WriteEndElement();
				}
				return stringWriter.ToString();
			}
		}

		/// <summary>
		/// Reads what <see cref="ToXml"/> wrote; text that is no XML is taken as entered.
		/// </summary>
		public static PageCount FromXml(string xml)
		{
			if (string.IsNullOrWhiteSpace(xml))
				return Empty;

			if (!xml.TrimStart().StartsWith("<", StringComparison.Ordinal))
				return new PageCount(xml);

			var numeralSystem = NumeralSystem.None;
			string originalString = null;

			using (var reader = XmlReader.Create(new StringReader(xml)))
			{
				while (reader.Read())
				{
					if (reader.NodeType != XmlNodeType.Element)
						continue;

					switch (reader.Name)
					{
						case "NumeralSystem":
							Enum.TryParse(reader.ReadString(), out numeralSystem);
							break;

						case "OriginalString":
							originalString = reader.ReadString();
							break;
					}
				}
			}

			return new PageCount(originalString, numeralSystem == NumeralSystem.None ? DetectNumeralSystem(originalString) : numeralSystem);
		}

		public static implicit operator PageCount(string text) => new PageCount(text);

		public static explicit operator string(PageCount pageCount) => pageCount.OriginalString;

		#endregion

		#region Equality and order

		public bool Equals(PageCount other) => NumeralSystem == other.NumeralSystem && string.Equals(OriginalString, other.OriginalString, StringComparison.Ordinal);

		public override bool Equals(object obj) => obj is PageCount other && Equals(other);

		public override int GetHashCode() => (OriginalString?.GetHashCode() ?? 0) ^ (int)NumeralSystem;

		public static bool operator ==(PageCount left, PageCount right) => left.Equals(right);

		public static bool operator !=(PageCount left, PageCount right) => !left.Equals(right);

		/// <summary>
		/// Orders by the number of pages; a page count without a number comes last.
		/// </summary>
		public int CompareTo(PageCount other)
		{
			var count = Count;
			var otherCount = other.Count;
			if (count.HasValue && otherCount.HasValue)
				return count.Value.CompareTo(otherCount.Value);
			if (count.HasValue != otherCount.HasValue)
				return count.HasValue ? -1 : 1;
			return string.Compare(OriginalString, other.OriginalString, StringComparison.CurrentCultureIgnoreCase);
		}

		int IComparable.CompareTo(object obj) => obj is PageCount other ? CompareTo(other) : 1;

		#endregion
	}
}
