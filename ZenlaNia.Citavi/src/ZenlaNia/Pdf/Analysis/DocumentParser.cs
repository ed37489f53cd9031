using System;
using System.Collections.Generic;
using System.Linq;
using System.Text;
using System.Text.RegularExpressions;
using System.Threading;
using pdftron.PDF;
using ZenlaNia.Citavi.DataExchange;

namespace ZenlaNia.Pdf.Analysis
{
	/// <summary>
	/// Reads the text of a PDF and finds the identifiers in it (DOI, ISBN, PubMed and PMC ids,
	/// ORCID, Open Library ids, links) and the title on the first page.
	/// </summary>
	public class DocumentParser
	{
		#region Fields

		const int FirstPagesCount = 3;

		static readonly Regex _pubMedIdRegex = new Regex(@"\bPMID\s*:?\s*(?<ID>\d{1,9})\b", RegexOptions.IgnoreCase | RegexOptions.Compiled);
		static readonly Regex _pmcIdRegex = new Regex(@"\b(?<ID>PMC\d{4,9})\b", RegexOptions.IgnoreCase | RegexOptions.Compiled);
		static readonly Regex _orcidRegex = new Regex(@"\b(?<ID>\d{4}-\d{4}-\d{4}-\d{3}[\dX])\b", RegexOptions.Compiled);
		static readonly Regex _openLibraryRegex = new Regex(@"\b(?<ID>OL\d+[MW])\b", RegexOptions.Compiled);
		static readonly Regex _urlRegex = new Regex(@"(?<ID>https?://[^\s<>""]+)", RegexOptions.IgnoreCase | RegexOptions.Compiled);

		readonly Document _document;

		#endregion

		#region Constructors

		public DocumentParser(Document document)
		{
			_document = document ?? throw new ArgumentNullException(nameof(document));
		}

		#endregion

		#region Properties

		/// <summary>
		/// The kinds of identifier looked for; all when None.
		/// </summary>
		public DocumentIdentifierType DocumentIdentifierTyp { get; set; }

		public bool ExtractIdentifier { get; set; }

		/// <summary>
		/// How many of the parsed pages are searched for identifiers, in page order; all when 0.
		/// </summary>
		public int MaxSearchIteration { get; set; }

		/// <summary>
		/// FirstPages reads the first three pages when no pages are given, AllText all of them.
		/// </summary>
		public ParseType ParseType { get; set; } = ParseType.FirstPages;

		#endregion

		#region Methods

		/// <summary>
		/// Reads the given pages (counted from 1; pages the document lacks are skipped), or the
		/// pages ParseType selects when none are given.
		/// </summary>
		public DocumentParserResult Run(CancellationToken token, params int[] pages)
		{
			var result = new DocumentParserResult();
			var pageCount = _document.GetPageCount();

			IEnumerable<int> pageNumbers = pages != null && pages.Length > 0
				? pages
				: Enumerable.Range(1, ParseType == ParseType.AllText ? pageCount : Math.Min(FirstPagesCount, pageCount));

			string title = null;
			foreach (var pageNumber in pageNumbers.Where(number => number >= 1 && number <= pageCount).Distinct().OrderBy(number => number))
			{
				token.ThrowIfCancellationRequested();

				var page = _document.GetPage(pageNumber);
				if (page == null || !page.IsValid())
					continue;

				using (var extractor = new TextExtractor())
				{
					extractor.Begin(page);
					result.Pages[pageNumber] = ReadText(extractor);
					if (title == null && pageNumber == 1)
						title = FindTitle(extractor);
				}
			}

			if (ExtractIdentifier)
			{
				var searchedPages = MaxSearchIteration > 0 ? result.Pages.Take(MaxSearchIteration) : result.Pages;
				foreach (var page in searchedPages)
				{
					token.ThrowIfCancellationRequested();
					_currentPageNumber = page.Key;
					AddIdentifiers(result, page.Value);
				}
				_currentPageNumber = 1;

				if (IsWanted(DocumentIdentifierType.Title) && !string.IsNullOrEmpty(title))
					Add(result, DocumentIdentifierType.Title, title);
			}

			return result;
		}

		static string ReadText(TextExtractor extractor)
		{
			var text = new StringBuilder();
			for (var line = extractor.GetFirstLine(); line.IsValid(); line = line.GetNextLine())
			{
				var words = new List<string>();
				for (var word = line.GetFirstWord(); word.IsValid(); word = word.GetNextWord())
					words.Add(word.GetString());

				text.Append(string.Join(" ", words)).Append("\r\n");
			}
			return text.ToString();
		}

		/// <summary>
		/// The title: the lines set in the largest type in the upper half of the first page,
		/// when that type is larger than the body text.
		/// </summary>
		static string FindTitle(TextExtractor extractor)
		{
			var lines = new List<(string Text, double Size, double Top)>();
			for (var line = extractor.GetFirstLine(); line.IsValid(); line = line.GetNextLine())
			{
				var words = new List<string>();
				for (var word = line.GetFirstWord(); word.IsValid(); word = word.GetNextWord())
					words.Add(word.GetString());

				var box = line.GetBBox();
				var quad = line.GetQuad();
				var height = Math.Abs(quad[5] - quad[1]);
				lines.Add((string.Join(" ", words).Trim(), height, Math.Max(box.y1, box.y2)));
			}

			lines = lines.Where(line => line.Text.Length > 3).ToList();
			if (lines.Count < 2)
				return null;

			var bodySize = lines.GroupBy(line => Math.Round(line.Size)).OrderByDescending(group => group.Count()).First().Key;
			var maxSize = lines.Max(line => line.Size);
			if (maxSize <= bodySize * 1.15)
				return null;

			var pageTop = lines.Max(line => line.Top);
			var pageBottom = lines.Min(line => line.Top);
			var titleLines = lines.Where(line => Math.Abs(line.Size - maxSize) < 0.5 && line.Top >= (pageTop + pageBottom) / 2).Select(line => line.Text).ToList();

			var title = string.Join(" ", titleLines).Trim();
			return title.Length > 3 ? title : null;
		}

		bool IsWanted(DocumentIdentifierType type) => DocumentIdentifierTyp == DocumentIdentifierType.None || (DocumentIdentifierTyp & type) == type;

		void AddIdentifiers(DocumentParserResult result, string text)
		{
			if (string.IsNullOrEmpty(text))
				return;

			if (IsWanted(DocumentIdentifierType.Doi))
			{
				foreach (Match match in ReferenceIdentifierSupport.DoiNumberImportRegex.Matches(text))
					Add(result, DocumentIdentifierType.Doi, match.Groups["DOI"].Value.TrimEnd('.', ',', ';', ')'));
			}

			if (IsWanted(DocumentIdentifierType.ISBN))
			{
				foreach (Match match in ReferenceIdentifierSupport.IsbnRegex.Matches(text.Replace("\r", "$").Replace("\n", "$")))
				{
					var isbn = match.Groups["ISBN"].Value.Trim();
					if (new ZenlaNia.Citavi.Isbn(isbn).IsValid)
						Add(result, DocumentIdentifierType.ISBN, isbn);
				}
			}

			AddMatches(result, DocumentIdentifierType.PubMedId, _pubMedIdRegex, text);
			AddMatches(result, DocumentIdentifierType.PubMedCentralId, _pmcIdRegex, text);
			AddMatches(result, DocumentIdentifierType.ORCID, _orcidRegex, text);
			AddMatches(result, DocumentIdentifierType.OpenLibraryIdentifier, _openLibraryRegex, text);

			if (IsWanted(DocumentIdentifierType.Url))
			{
				foreach (Match match in _urlRegex.Matches(text))
				{
					var url = match.Groups["ID"].Value.TrimEnd('.', ',', ';', ')');
					// A DOI link is found as DOI already.
					if (!Regex.IsMatch(url, @"doi\.org/", RegexOptions.IgnoreCase))
						Add(result, DocumentIdentifierType.Url, url);
				}
			}
		}

		void AddMatches(DocumentParserResult result, DocumentIdentifierType type, Regex regex, string text)
		{
			if (!IsWanted(type))
				return;

			foreach (Match match in regex.Matches(text))
				Add(result, type, match.Groups["ID"].Value);
		}

		/// <summary>
		/// The page whose text is being searched; identifiers found are recorded with it.
		/// </summary>
		int _currentPageNumber;

		void Add(DocumentParserResult result, DocumentIdentifierType type, string key)
		{
			if (string.IsNullOrWhiteSpace(key))
				return;

			if (result.Identifiers.Any(identifier => identifier.Type == type && string.Equals(identifier.Key, key, StringComparison.OrdinalIgnoreCase)))
				return;

			result.Identifiers.Add(new DocumentIdentifierResult { Type = type, Key = key, PageNumber = _currentPageNumber });
		}

		#endregion
	}
}
