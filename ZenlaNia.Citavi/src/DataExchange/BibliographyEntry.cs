using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Linq;
using System.Text.RegularExpressions;

namespace ZenlaNia.Citavi.DataExchange
{
	/// <summary>
	/// One entry of a pasted or imported bibliography, as free text. The identifiers and data the
	/// text contains (ISBN, DOI, PubMed ID, URL, year, volume, pages) are read from it, so the
	/// importer can search the catalogues by the most specific one first and check a hit against
	/// the entry. The importer asks for the searches one after the other: the first comes from
	/// CreateDataExchangeProperty, each further one from GetNextDataExchangeProperty.
	/// </summary>
	public class BibliographyEntry
	{
		#region Fields

		static readonly Regex _urlRegex = new Regex(@"(?<URL>(https?|ftp)://[^\s<>""]+)", RegexOptions.IgnoreCase | RegexOptions.CultureInvariant);
		static readonly Regex _pubMedIdRegex = new Regex(@"\bPMID\s*:?\s*(?<PMID>\d{1,9})\b", RegexOptions.IgnoreCase | RegexOptions.CultureInvariant);
		static readonly Regex _yearRegex = new Regex(@"(?<![\d/.-])(?<YEAR>1[5-9]\d\d|20\d\d)(?![\d/-])", RegexOptions.CultureInvariant);
		static readonly Regex _volumeRegex = new Regex(@"\b(vol\.?|volume|bd\.?|band|jg\.?|jahrgang)\s*(?<VOLUME>\d+)\b", RegexOptions.IgnoreCase | RegexOptions.CultureInvariant);
		static readonly Regex _journalVolumeRegex = new Regex(@"\b(?<VOLUME>\d{1,4})\s*\(\s*\d{1,4}([/-]\d{1,4})?\s*\)", RegexOptions.CultureInvariant);
		static readonly Regex _pagesRegex = new Regex(@"\b(pp?\.|s\.|pages?)\s*(?<PAGES>\d+\s*[-–—]\s*\d+|\d+)|(?<![\d.])(?<PAGES>\d{1,5}\s*[-–—]\s*\d{1,5})(?![\d.])", RegexOptions.IgnoreCase | RegexOptions.CultureInvariant);
		static readonly Regex _wordRegex = new Regex(@"\w{4,}", RegexOptions.CultureInvariant);

		bool _checked;
		bool _parsed;
		string _doi;
		string _isbn;
		string _pageRange;
		string _pubMedId;
		string _url;
		string _volume;
		string _year;

		Queue<SearchTerm> _pendingSearches;
		SearchTerm _currentSearch;

		#endregion

		#region Events

		public event EventHandler Changed;

		#endregion

		#region Properties

		/// <summary>
		/// Whether the entry is to be imported. Raises Changed when it changes.
		/// </summary>
		public bool Checked
		{
			get { return _checked; }
			set
			{
				if (_checked == value)
					return;

				_checked = value;
				Changed?.Invoke(this, EventArgs.Empty);
			}
		}

		/// <summary>
		/// The text of the entry. Setting it reads the identifiers again.
		/// </summary>
		public string Content
		{
			get { return _content; }
			set
			{
				_content = value;
				_parsed = false;
				_pendingSearches = null;
				_currentSearch = null;
			}
		}
		string _content;

		[Browsable(false)]
		public string Doi { get { Parse(); return _doi; } }

		/// <summary>
		/// Whether a catalogue found the entry; false when the importer had to build the reference
		/// from the entry's own data.
		/// </summary>
		[Browsable(false)]
		public bool Found { get; set; }

		/// <summary>
		/// Position of the entry in the text of its bibliography.
		/// </summary>
		[Browsable(false)]
		public int Index { get; set; }

		[Browsable(false)]
		public string Isbn { get { Parse(); return _isbn; } }

		[Browsable(false)]
		public int Length { get; set; }

		[Browsable(false)]
		public string PageRange { get { Parse(); return _pageRange; } }

		[Browsable(false)]
		public string PubMedId { get { Parse(); return _pubMedId; } }

		[Browsable(false)]
		public string Url { get { Parse(); return _url; } }

		[Browsable(false)]
		public string Volume { get { Parse(); return _volume; } }

		[Browsable(false)]
		public string Year { get { Parse(); return _year; } }

		#endregion

		#region Methods

		void Parse()
		{
			if (_parsed)
				return;

			_parsed = true;
			_doi = _isbn = _pageRange = _pubMedId = _url = _volume = _year = null;

			var text = _content ?? string.Empty;
			if (text.Length == 0)
				return;

			var urlMatch = _urlRegex.Match(text);
			if (urlMatch.Success)
				_url = urlMatch.Groups["URL"].Value.TrimEnd('.', ',', ';', ')');

			var doiMatch = ReferenceIdentifierSupport.DoiNumberImportRegex.Match(text);
			if (doiMatch.Success)
				_doi = doiMatch.Groups["DOI"].Value.TrimEnd('.', ',', ';');

			// The URL and DOI are taken out first, so their digits are not read as ISBN, year or pages.
			var rest = text;
			if (_url != null)
				rest = rest.Replace(_url, " ");
			if (_doi != null)
				rest = rest.Replace(_doi, " ");

			foreach (Match isbnMatch in ReferenceIdentifierSupport.IsbnRegex.Matches(rest))
			{
				var candidate = new Citavi.Isbn(isbnMatch.Groups["ISBN"].Value);
				if (candidate.IsValid)
				{
					_isbn = isbnMatch.Groups["ISBN"].Value.Trim();
					rest = rest.Replace(isbnMatch.Value, " ");
					break;
				}
			}

			var pubMedMatch = _pubMedIdRegex.Match(rest);
			if (pubMedMatch.Success)
			{
				_pubMedId = pubMedMatch.Groups["PMID"].Value;
				rest = rest.Replace(pubMedMatch.Value, " ");
			}

			var yearMatch = _yearRegex.Match(rest);
			if (yearMatch.Success)
				_year = yearMatch.Groups["YEAR"].Value;

			var volumeMatch = _volumeRegex.Match(rest);
			if (!volumeMatch.Success)
				volumeMatch = _journalVolumeRegex.Match(rest);
			if (volumeMatch.Success)
				_volume = volumeMatch.Groups["VOLUME"].Value;

			foreach (Match pagesMatch in _pagesRegex.Matches(rest))
			{
				var pages = pagesMatch.Groups["PAGES"].Value;
				// A range of years ("1990-1995") is no page range.
				if (_year != null && pages.Contains(_year))
					continue;

				_pageRange = Regex.Replace(pages, @"\s+", string.Empty);
				break;
			}
		}

		/// <summary>
		/// The searches for this entry, most specific first: by ISBN, PubMed ID, DOI, and last by
		/// the text of the entry without its identifiers.
		/// </summary>
		Queue<SearchTerm> CreateSearches()
		{
			var searches = new Queue<SearchTerm>();

			if (!string.IsNullOrEmpty(Isbn))
				searches.Enqueue(new SearchTerm(Isbn, SearchAttributeType.ISBN));
			if (!string.IsNullOrEmpty(PubMedId))
				searches.Enqueue(new SearchTerm(PubMedId, SearchAttributeType.PubMedId));
			if (!string.IsNullOrEmpty(Doi))
				searches.Enqueue(new SearchTerm(Doi, SearchAttributeType.Doi));

			var freeText = _content ?? string.Empty;
			foreach (var identifier in new[] { Url, Doi, Isbn })
			{
				if (!string.IsNullOrEmpty(identifier))
					freeText = freeText.Replace(identifier, " ");
			}
			freeText = Regex.Replace(freeText, @"\b(doi|isbn|pmid|url)\s*:?", " ", RegexOptions.IgnoreCase);
			freeText = Regex.Replace(freeText, @"\s+", " ").Trim();
			if (freeText.Length > 0)
				searches.Enqueue(new SearchTerm(freeText, SearchAttributeType.AnyField));

			return searches;
		}

		/// <summary>
		/// The first search for this entry; later ones come from GetNextDataExchangeProperty.
		/// </summary>
		public DataExchangeProperty CreateDataExchangeProperty(CitaviEngine engine)
		{
			_pendingSearches = CreateSearches();
			return GetNextDataExchangeProperty();
		}

		/// <summary>
		/// The next search for this entry, or null when all have been tried.
		/// </summary>
		public DataExchangeProperty GetNextDataExchangeProperty()
		{
			if (_pendingSearches == null)
				_pendingSearches = CreateSearches();

			if (_pendingSearches.Count == 0)
			{
				_currentSearch = null;
				return null;
			}

			_currentSearch = _pendingSearches.Dequeue();

			var property = new OnlineImportDataExchangeProperty();
			property.BibliographyEntry = this;
			property.SearchTerms.Add(new SearchTerm(_currentSearch.Text, _currentSearch.SearchAttributeType));
			return property;
		}

		/// <summary>
		/// Whether a reference found in a catalogue is this entry. A hit by identifier must carry
		/// the same identifier where it has one; a hit by text must share the year (when both
		/// have one) and at least half of the longer words of its title with the entry.
		/// </summary>
		public bool Validate(Reference reference)
		{
			if (reference == null)
				return false;

			var searchType = _currentSearch?.SearchAttributeType ?? SearchAttributeType.AnyField;

			switch (searchType)
			{
				case SearchAttributeType.ISBN:
					return string.IsNullOrEmpty(reference.Isbn) || IsSameIsbn(reference.Isbn, Isbn);

				case SearchAttributeType.Doi:
					return string.IsNullOrEmpty(reference.Doi) || string.Equals(reference.Doi.Trim(), Doi, StringComparison.OrdinalIgnoreCase);

				case SearchAttributeType.PubMedId:
					return string.IsNullOrEmpty(reference.PubMedId) || string.Equals(reference.PubMedId.Trim(), PubMedId, StringComparison.OrdinalIgnoreCase);
			}

			if (!string.IsNullOrEmpty(Year) && !string.IsNullOrEmpty(reference.Year) && !reference.Year.Contains(Year))
				return false;

			var content = (_content ?? string.Empty).ToLowerInvariant();
			var titleWords = _wordRegex.Matches(reference.Title ?? string.Empty).Cast<Match>().Select(match => match.Value.ToLowerInvariant()).Distinct().ToList();
			if (titleWords.Count == 0)
				return false;

			var found = titleWords.Count(word => content.Contains(word));
			return found * 2 >= titleWords.Count;
		}

		static bool IsSameIsbn(string x, string y)
		{
			if (string.IsNullOrEmpty(y))
				return true;

			var isbnX = new Citavi.Isbn(x);
			var isbnY = new Citavi.Isbn(y);
			if (isbnX.IsValid && isbnY.IsValid)
				return string.Equals(isbnX.Isbn13, isbnY.Isbn13, StringComparison.OrdinalIgnoreCase);

			return string.Equals(Regex.Replace(x, @"[^\dxX]", string.Empty), Regex.Replace(y, @"[^\dxX]", string.Empty), StringComparison.OrdinalIgnoreCase);
		}

		public override string ToString() => _content ?? string.Empty;

		#endregion
	}
}
