using System.Collections.Generic;
using System.Linq;

namespace ZenlaNia.Pdf.Analysis
{
	/// <summary>
	/// What a <see cref="DocumentParser"/> read: the text of each parsed page and the
	/// identifiers found in it.
	/// </summary>
	public class DocumentParserResult
	{
		public List<DocumentIdentifierResult> Identifiers { get; } = new List<DocumentIdentifierResult>();

		/// <summary>
		/// The text of the parsed pages by page number.
		/// </summary>
		public SortedDictionary<int, string> Pages { get; } = new SortedDictionary<int, string>();

		/// <summary>
		/// The text of all parsed pages in page order, separated by blank lines.
		/// </summary>
		/// <summary>
		/// The text of one parsed page (1-based). For a page that was not parsed, or 0 (an
		/// identifier not found on a page), the text of all parsed pages.
		/// </summary>
		public DocumentPageText GetDocumentTextFromPage(int pageNumber)
		{
			if (Pages.TryGetValue(pageNumber, out var text))
				return new DocumentPageText(pageNumber, text);

			return new DocumentPageText(0, GetDocumentAsPlainText());
		}

		public string GetDocumentAsPlainText() => string.Join("\r\n\r\n", Pages.Values.Where(text => !string.IsNullOrEmpty(text)));
	}

	/// <summary>
	/// The text of a parsed page (<see cref="PageNumber"/> 0: of the whole parsed document).
	/// </summary>
	public class DocumentPageText
	{
		public DocumentPageText(int pageNumber, string contentAsPlainText)
		{
			PageNumber = pageNumber;
			ContentAsPlainText = contentAsPlainText ?? string.Empty;
		}

		public int PageNumber { get; }

		public string ContentAsPlainText { get; }

		public override string ToString() => ContentAsPlainText;
	}
}
