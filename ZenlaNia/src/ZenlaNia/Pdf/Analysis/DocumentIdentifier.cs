using System;

namespace ZenlaNia.Pdf.Analysis
{
	/// <summary>
	/// Kinds of identifiers looked for in a document's text.
	/// </summary>
	[Flags]
	public enum DocumentIdentifierType
	{
		None = 0,
		Doi = 1,
		ISBN = 2,
		PubMedId = 4,
		PubMedCentralId = 8,
		Url = 16,
		ORCID = 32,
		OpenLibraryIdentifier = 64,
		Title = 128
	}

	/// <summary>
	/// An identifier found in a document: its kind and its value.
	/// </summary>
	public class DocumentIdentifierResult
	{
		public DocumentIdentifierType Type { get; set; }

		public string Key { get; set; }

		/// <summary>
		/// The page (1-based) the identifier was found on; 0 when it does not come from a page (e.g. from the document's metadata).
		/// </summary>
		public int PageNumber { get; set; }

		public override string ToString() => Type + ": " + Key;
	}

	/// <summary>
	/// How much of a document's text a parser reads.
	/// </summary>
	public enum ParseType
	{
		/// <summary>The first pages only, where identifiers usually stand.</summary>
		FirstPages,

		/// <summary>All text of the pages asked for.</summary>
		AllText
	}
}
