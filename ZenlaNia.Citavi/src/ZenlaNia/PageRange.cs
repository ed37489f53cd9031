using System;
using System.IO;
using System.Xml;
using ZenlaNia.Citavi;

namespace ZenlaNia
{
	/// <summary>
	/// A page range as entered for a reference or knowledge item ("154-58", "xii–xv", "A3"),
	/// read into start and end page, with the kind of numbering (pages, columns, margin numbers,
	/// paragraphs) and the numeral system it is shown in. A value never changes; the Update
	/// methods return a new one. The default value is <see cref="Empty"/>.
	/// </summary>
	[Serializable]
	public struct PageRange : IEquatable<PageRange>, IComparable<PageRange>, IComparable
	{
		#region Constructors

		PageRange(string originalString, PageNumber startPage, PageNumber endPage, NumberingType numberingType, NumeralSystem numeralSystem)
		{
			OriginalString = originalString;
			StartPage = startPage;
			EndPage = endPage;
			NumberingType = numberingType;
			NumeralSystem = numeralSystem;
		}

		#endregion

		#region Properties

		public static PageRange Empty => default(PageRange);

		/// <summary>
		/// The number of pages from start to end page; 1 for a single page, null when the start
		/// page has no value.
		/// </summary>
		public int? Count
		{
			get
			{
				if (!StartPage.Number.HasValue)
					return null;

				if (!EndPage.Number.HasValue)
					return 1;

				return Math.Abs(EndPage.Number.Value - StartPage.Number.Value) + 1;
			}
		}

		public PageNumber EndPage { get; }

		public NumberingType NumberingType { get; }

		public NumeralSystem NumeralSystem { get; }

		/// <summary>
		/// The text the range was read from.
		/// </summary>
		public string OriginalString { get; }

		/// <summary>
		/// Start and end page as entered, joined by an en dash.
		/// </summary>
		public string PrettyString
		{
			get
			{
				if (EndPage == PageNumber.Empty)
					return StartPage.PrettyString;

				return StartPage.PrettyString + "–" + EndPage.PrettyString;
			}
		}

		public PageNumber StartPage { get; }

		#endregion

		#region Methods

		/// <summary>
		/// Reads the range from <paramref name="text"/> (see <see cref="PageRangeParser"/>); the
		/// numbering type is kept. Roman numerals set the numeral system to Roman, Arabic digits
		/// to Arabic unless the range is shown as entered; other text keeps the numeral system.
		/// </summary>
		public PageRange Update(string text)
		{
			if (string.IsNullOrWhiteSpace(text))
				return new PageRange(null, PageNumber.Empty, PageNumber.Empty, NumberingType, NumeralSystem.None);

			var parser = new PageRangeParser();
			parser.Split(text);

			PageNumber startPage;
			PageNumber endPage;
			NumeralSystem numeralSystem;

			if (parser.IsNumber)
			{
				var parsedSystem = parser.NumeralSystem == NumeralSystem.None ? NumeralSystem.Arabic : parser.NumeralSystem;
				startPage = PageNumber.Parse(parser.StartPage).Update(parsedSystem);
				endPage = string.IsNullOrEmpty(parser.EndPage) ? PageNumber.Empty : PageNumber.Parse(parser.EndPage).Update(parsedSystem);
				numeralSystem = parsedSystem == NumeralSystem.Arabic && NumeralSystem == NumeralSystem.AsEntered ? NumeralSystem.AsEntered : parsedSystem;
			}
			else
			{
				startPage = PageNumber.Parse(text);
				endPage = PageNumber.Empty;
				numeralSystem = NumeralSystem == NumeralSystem.None ? startPage.NumeralSystem : NumeralSystem;
			}

			return new PageRange(text.Trim(), startPage, endPage, NumberingType, numeralSystem);
		}

		public PageRange Update(NumberingType numberingType) => new PageRange(OriginalString, StartPage, EndPage, numberingType, NumeralSystem);

		public PageRange Update(NumeralSystem numeralSystem)
		{
			var startPage = StartPage == PageNumber.Empty ? StartPage : StartPage.Update(numeralSystem);
			var endPage = EndPage == PageNumber.Empty ? EndPage : EndPage.Update(numeralSystem);
			return new PageRange(OriginalString, startPage, endPage, NumberingType, numeralSystem);
		}

		/// <summary>
		/// Sets the values of start and end page where they could not be read from the text;
		/// a null argument leaves that page as it is.
		/// </summary>
		public PageRange CorrectPageCount(int? startPage, int? endPage)
		{
			var start = startPage.HasValue ? StartPage.Update(startPage.Value) : StartPage;
			var end = endPage.HasValue ? EndPage.Update(endPage.Value) : EndPage;
			return new PageRange(OriginalString, start, end, NumberingType, NumeralSystem);
		}

		/// <summary>
		/// The range in its numeral system, start and end page joined by an en dash.
		/// </summary>
		public override string ToString()
		{
			if (EndPage == PageNumber.Empty)
				return StartPage.ToString();

			return StartPage.ToString() + "–" + EndPage.ToString();
		}

		#endregion

		#region Xml

		/// <summary>
		/// Stores the range as &lt;PageRange&gt; with its numbering type, numeral system and the
		/// text it was read from.
		/// </summary>
		public string ToXml()
		{
			using (var stringWriter = new StringWriter())
			{
				using (var writer = XmlWriter.Create(stringWriter, new XmlWriterSettings { OmitXmlDeclaration = true }))
				{
					writer.WriteStartElement("PageRange");
					writer.WriteElementString("NumberingType", NumberingType.ToString());
					writer.WriteElementString("NumeralSystem", NumeralSystem.ToString());
					writer.WriteElementString("OriginalString", OriginalString ?? string.Empty);
					if (StartPage.Number.HasValue && !PageNumber.Parse(StartPage.OriginalString).Number.HasValue)
						writer.WriteElementString("StartPageNumber", StartPage.Number.Value.ToString());
					if (EndPage.Number.HasValue && !PageNumber.Parse(EndPage.OriginalString).Number.HasValue)
						writer.WriteElementString("EndPageNumber", EndPage.Number.Value.ToString());
					writer.WriteEndElement();
				}
				return stringWriter.ToString();
			}
		}

		/// <summary>
		/// Reads what <see cref="ToXml"/> wrote. Text that is no XML is read as a plain page range.
		/// </summary>
		public static PageRange FromXml(string xml)
		{
			if (string.IsNullOrWhiteSpace(xml))
				return Empty;

			if (!xml.TrimStart().StartsWith("<", StringComparison.Ordinal))
				return Empty.Update(xml);

			var numberingType = NumberingType.Page;
			var numeralSystem = NumeralSystem.None;
			string originalString = null;
			int? startPageNumber = null;
			int? endPageNumber = null;

			using (var reader = XmlReader.Create(new StringReader(xml)))
			{
				while (reader.Read())
				{
					if (reader.NodeType != XmlNodeType.Element)
						continue;

					switch (reader.Name)
					{
						case "NumberingType":
							if (Enum.TryParse(reader.ReadString(), out NumberingType parsedNumberingType))
								numberingType = parsedNumberingType;
							break;

						case "NumeralSystem":
							if (Enum.TryParse(reader.ReadString(), out NumeralSystem parsedNumeralSystem))
								numeralSystem = parsedNumeralSystem;
							break;

						case "OriginalString":
							originalString = reader.ReadString();
							break;

						case "StartPageNumber":
							startPageNumber = XmlConvert.ToInt32(reader.ReadString());
							break;

						case "EndPageNumber":
							endPageNumber = XmlConvert.ToInt32(reader.ReadString());
							break;
					}
				}
			}

			var pageRange = Empty.Update(numberingType).Update(originalString);
			if (numeralSystem != NumeralSystem.None)
				pageRange = pageRange.Update(numeralSystem);
			if (startPageNumber.HasValue || endPageNumber.HasValue)
				pageRange = pageRange.CorrectPageCount(startPageNumber, endPageNumber);
			return pageRange;
		}

		public static explicit operator PageRange(string text) => Empty.Update(text);

		#endregion

		#region Equality and order

		public bool Equals(PageRange other) =>
			NumberingType == other.NumberingType &&
			NumeralSystem == other.NumeralSystem &&
			StartPage.Equals(other.StartPage) &&
			EndPage.Equals(other.EndPage);

		public override bool Equals(object obj) => obj is PageRange other && Equals(other);

		public override int GetHashCode() => StartPage.GetHashCode() ^ (EndPage.GetHashCode() * 31) ^ ((int)NumberingType << 8) ^ (int)NumeralSystem;

		public static bool operator ==(PageRange left, PageRange right) => left.Equals(right);

		public static bool operator !=(PageRange left, PageRange right) => !left.Equals(right);

		/// <summary>
		/// Orders by start page, then end page; an empty range comes last.
		/// </summary>
		public int CompareTo(PageRange other)
		{
			if (this == Empty || other == Empty)
				return (this == Empty ? 1 : 0) - (other == Empty ? 1 : 0);

			var result = StartPage.CompareTo(other.StartPage);
			return result != 0 ? result : EndPage.CompareTo(other.EndPage);
		}

		int IComparable.CompareTo(object obj) => obj is PageRange other ? CompareTo(other) : 1;

		#endregion
	}
}
