using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Linq;

namespace ZenlaNia.Citavi.Citations
{
	/// <summary>
	/// A publication made of manuscript files (RTF, DOCX, ODT) whose citations are written as text
	/// placeholders such as "{Smith 2010 #12: 45}". The placeholders are matched to the project's
	/// references, and formatting writes a copy of each file with the citations and, at the end of
	/// the last file, the bibliography.
	/// </summary>
	public class RawFileFormatPublication : Publication, IDisposable
	{
		#region Constructors

		public RawFileFormatPublication(CitaviEngine engine)
			: base(engine)
		{
			RawFileFormatCitationDocuments = new RawFileFormatCitationDocumentCollection();
		}

		#endregion

		#region Properties

		/// <summary>
		/// True once the citation manager holds at least one citation.
		/// </summary>
		public bool HasCitations => CitationManager != null && (CitationManager.InTextCitations.Any() || CitationManager.FootnoteCitations.Any() || CitationManager.BibliographyCitations.Any());

		/// <summary>
		/// When set, the number after "#" in a placeholder is not used to find its reference; only
		/// the short title is compared.
		/// </summary>
		public bool IgnoreSequenceNumbers { get; set; }

		public RawFileFormatCitationDocumentCollection RawFileFormatCitationDocuments { get; private set; }

		#endregion

		#region Methods

		public void Dispose()
		{
			foreach (var document in RawFileFormatCitationDocuments)
				document.Dispose();
		}

		/// <summary>
		/// Writes every document to its SaveAsPath; the bibliography goes to the end of the last
		/// document.
		/// </summary>
		public override void Format(BackgroundWorker backgroundWorker = null)
		{
			RefreshCitationManagerInternal();

			for (var i = 0; i < RawFileFormatCitationDocuments.Count; i++)
			{
				RawFileFormatCitationDocuments[i].Format(i == RawFileFormatCitationDocuments.Count - 1);
				backgroundWorker?.ReportProgressSafe((i + 1) * 100 / RawFileFormatCitationDocuments.Count, RawFileFormatCitationDocuments[i].FileName);
			}
		}

		internal override IEnumerable<CitationDocument> GetCitationDocuments() => RawFileFormatCitationDocuments.Cast<CitationDocument>();

		public void RefreshCitationManager(BackgroundWorker backgroundWorker = null) => RefreshCitationManagerInternal(backgroundWorker);

		/// <summary>
		/// Matches every placeholder entry again against the given references, for example after
		/// the project's references changed.
		/// </summary>
		public void RefreshReferenceMatches(IEnumerable<Reference> references)
		{
			var list = references.ToList();
			foreach (var entry in RawFileFormatCitationDocuments.SelectMany(document => document.RawFileFormatPlaceholders).SelectMany(placeholder => placeholder.RawFileFormatEntries))
				entry.RefreshReferenceMatches(list);
		}

		#endregion
	}
}
