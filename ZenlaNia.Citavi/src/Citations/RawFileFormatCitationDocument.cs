using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.IO;
using System.Linq;
using System.Text.RegularExpressions;
using Aspose.Words;

namespace ZenlaNia.Citavi.Citations
{
	/// <summary>
	/// One manuscript file of a <see cref="RawFileFormatPublication"/> with the citation
	/// placeholders found in its text and footnotes.
	/// </summary>
	public class RawFileFormatCitationDocument : CitationDocument, IDisposable
	{
		#region Fields

		/// <summary>
		/// A placeholder is text in braces holding a "#", such as "{Smith 2010 #12}" or
		/// "{Smith 2010 #12: 45; Miller 2012 #3}".
		/// </summary>
		static readonly Regex _placeholderRegex = new Regex(@"\{[^{}]*#[^{}]*\}", RegexOptions.Compiled);
		string _saveAsPath;

		#endregion

		#region Constructors

		public RawFileFormatCitationDocument(RawFileFormatPublication publication, string fileName)
		{
			RawFileFormatPublication = publication;
			FileName = fileName;
			RawFileFormatPlaceholders = new List<RawFileFormatPlaceholder>();
		}

		#endregion

		#region Properties

		public override DocumentFileFormat FileFormat
		{
			get
			{
				switch (Path.GetExtension(FileName).ToLowerInvariant())
				{
					case ".doc": return DocumentFileFormat.Doc;
					case ".docx":
					case ".docm": return DocumentFileFormat.Docx;
					case ".odt": return DocumentFileFormat.Odt;
					case ".rtf": return DocumentFileFormat.Rtf;
					default: return DocumentFileFormat.Unknown;
				}
			}
		}

		public string FileName { get; private set; }

		/// <summary>
		/// The position of the document in the publication.
		/// </summary>
		public int Index => RawFileFormatPublication.RawFileFormatCitationDocuments.IndexOf(this);

		public override Publication Publication => RawFileFormatPublication;

		public RawFileFormatPublication RawFileFormatPublication { get; private set; }

		public List<RawFileFormatPlaceholder> RawFileFormatPlaceholders { get; private set; }

		/// <summary>
		/// Where the formatted copy is written. Until set, beside the manuscript with the citation
		/// style's name added, for example "Thesis (APA).docx".
		/// </summary>
		public string SaveAsPath
		{
			get
			{
				if (_saveAsPath != null) return _saveAsPath;

				var styleName = string.Concat(Publication.CitationStyle.Name.Split(Path.GetInvalidFileNameChars()));
				return Path.Combine(Path.GetDirectoryName(FileName), $"{Path.GetFileNameWithoutExtension(FileName)} ({styleName}){Path.GetExtension(FileName)}");
			}
			set { _saveAsPath = value; }
		}

		#endregion

		#region Methods

		public void Dispose()
		{
			RawFileFormatPlaceholders.Clear();
		}

		/// <summary>
		/// Reads the file and collects its placeholders, each matched against the references. Stops
		/// early when the worker is asked to cancel.
		/// </summary>
		public void FindPlaceholders(IEnumerable<Reference> references, BackgroundWorker backgroundWorker = null)
		{
			RawFileFormatPlaceholders.Clear();
			if (backgroundWorker != null)
			{
				backgroundWorker.WorkerReportsProgress = true;
				backgroundWorker.WorkerSupportsCancellation = true;
			}

			var referenceList = references.ToList();
			var paragraphs = GetParagraphs(new Document(FileName));
			var progress = -1;

			for (var i = 0; i < paragraphs.Count; i++)
			{
				if (backgroundWorker != null)
				{
					if (backgroundWorker.CancellationPending) return;
					if (i * 100 / paragraphs.Count != progress)
					{
						progress = i * 100 / paragraphs.Count;
						backgroundWorker.ReportProgressSafe(progress);
					}
				}

				var text = GetText(paragraphs[i]);
				foreach (Match match in _placeholderRegex.Matches(text))
					RawFileFormatPlaceholders.Add(new RawFileFormatPlaceholder(this, paragraphs[i], i, match.Index, match.Value, text, referenceList));
			}
		}

		/// <summary>
		/// Writes the file again to SaveAsPath with each ready placeholder replaced by its
		/// citation, and with the bibliography at the end when asked.
		/// </summary>
		internal void Format(bool appendBibliography)
		{
			var document = new Document(FileName);
			var builder = new DocumentBuilder(document);
			var paragraphs = GetParagraphs(document);

			// Back to front, so the offsets of the placeholders before stay valid.
			foreach (var placeholder in Enumerable.Reverse(RawFileFormatPlaceholders))
			{
				placeholder.DocumentBuilder = builder;
				placeholder.Paragraph = paragraphs[placeholder.ParagraphIndex];
				placeholder.Emit();
			}

			if (appendBibliography && CitationManager.BibliographyCitations.Any())
				AsposeWordsPublication.ComposeBibliography(builder, CitationManager);

			document.Save(SaveAsPath);
		}

		internal override IEnumerable<Placeholder> GetPlaceholders() => RawFileFormatPlaceholders.Cast<Placeholder>();

		/// <summary>
		/// All paragraphs in document order, those of footnotes included.
		/// </summary>
		static List<Paragraph> GetParagraphs(Document document) => document.GetChildNodes(NodeType.Paragraph, true).Cast<Paragraph>().ToList();

		/// <summary>
		/// The text of the paragraph's runs; placeholder offsets count in it.
		/// </summary>
		internal static string GetText(Paragraph paragraph) => string.Concat(paragraph.Runs.ToArray().Select(run => run.Text));

		#endregion
	}
}
