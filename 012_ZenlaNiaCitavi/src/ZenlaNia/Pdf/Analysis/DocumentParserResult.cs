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
		public string GetDocumentAsPlainText() => string.Join("\r\n\r\n", Pages.Values.Where(text => !string.IsNullOrEmpty(text)));
	}
}
