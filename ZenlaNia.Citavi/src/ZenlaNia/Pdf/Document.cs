using System;
using System.Drawing;
using System.IO;
using System.Text;
using pdftron.PDF;
using pdftron.SDF;

namespace ZenlaNia.Pdf
{
	/// <summary>
	/// A PDF file as the engine works with it: opening it (Enable), its permissions, a picture of
	/// a page for covers and thumbnails, its metadata and its outline.
	/// </summary>
	public partial class Document : PDFDoc
	{
		#region Constructors

		public Document(string path) : base(path)
		{
		}

		public Document(Stream stream) : base(stream)
		{
		}

		#endregion

		#region Properties

		/// <summary>
		/// What the document allows once it is enabled: everything for a document that opens
		/// without a password, nothing for one that does not open.
		/// </summary>
		public DocumentPermissions DocumentPermissions => InitSecurityHandler() ? DocumentPermissions.All : DocumentPermissions.None;

		public bool PermissionExtractContent => (DocumentPermissions & DocumentPermissions.ExtractContent) == DocumentPermissions.ExtractContent;

		#endregion

		#region Methods

		/// <summary>
		/// Opens the document for reading: an encrypted document through its standard security
		/// handler with <paramref name="password"/>. False when it does not open.
		/// </summary>
		public bool Enable(string password = null) => string.IsNullOrEmpty(password) ? InitSecurityHandler() : InitStdSecurityHandler(password);

		public static bool IsPasswordValid(string path, string password)
		{
			using (var document = new Document(path))
				return document.Enable(password);
		}

		public static bool IsPasswordValid(Stream stream, string password)
		{
			using (var document = new Document(stream))
				return document.Enable(password);
		}

		public static DocumentPermissions GetDocumentPermissions(string path, string password)
		{
			using (var document = new Document(path))
				return document.Enable(password) ? document.DocumentPermissions : DocumentPermissions.None;
		}

		public static DocumentPermissions GetDocumentPermissions(Stream stream, string password)
		{
			using (var document = new Document(stream))
				return document.Enable(password) ? document.DocumentPermissions : DocumentPermissions.None;
		}

		/// <summary>
		/// A picture of the page (counted from 1) at 96 dpi, or null when there is no such page.
		/// </summary>
		public Bitmap GetImage(int pageNumber)
		{
			var page = GetPage(pageNumber);
			if (page == null || !page.IsValid())
				return null;

			using (var draw = new PDFDraw(96))
				return draw.GetBitmap(page);
		}

		/// <summary>
		/// Title, subject, authors and keywords of the document information, and the RIS Citavi
		/// stored in the XMP metadata.
		/// </summary>
		public Metadata GetMetadata() => Metadata.Read(GetDocInfo(), Save(SDFDoc.SaveOptions.e_compatibility));

		/// <summary>
		/// The table of contents: the document's outline (bookmarks), one title a line, indented by
		/// level; without an outline, on the first of the first ten pages that has a "Contents"
		/// heading (or a translation of it), the lines after that heading; empty when there is none.
		/// </summary>
		public string GetTableOfContentAsPlainText()
		{
			var outline = new StringBuilder();
			AppendOutline(outline, GetFirstBookmark(), 0);
			if (outline.Length > 0)
				return outline.ToString().TrimEnd();

			var pageCount = Math.Min(GetPageCount(), 10);
			for (int pageNumber = 1; pageNumber <= pageCount; pageNumber++)
			{
				var page = GetPage(pageNumber);
				if (page == null)
					continue;

				using (var extractor = new TextExtractor())
				{
					extractor.Begin(page);
					var text = extractor.GetAsText();
					var lines = text.Split('\n');
					var start = Array.FindIndex(lines, line => System.Text.RegularExpressions.Regex.IsMatch(line.Trim(), @"^(table of )?contents$|^inhalt(sverzeichnis)?$|^sommaire$|^table des matières$|^indice$|^índice$", System.Text.RegularExpressions.RegexOptions.IgnoreCase));
					if (start < 0)
						continue;

					var toc = new StringBuilder();
					for (int i = start + 1; i < lines.Length; i++)
					{
						if (lines[i].Trim().Length > 0)
							toc.AppendLine(lines[i].Trim());
					}
					return toc.ToString().TrimEnd();
				}
			}
			return string.Empty;
		}

		static void AppendOutline(StringBuilder outline, Bookmark bookmark, int level)
		{
			// The depth limit guards against outlines that point back to themselves.
			for (var count = 0; bookmark != null && bookmark.IsValid() && level < 20 && count < 10000; bookmark = bookmark.GetNext(), count++)
			{
				var title = bookmark.GetTitle()?.Trim();
				if (!string.IsNullOrEmpty(title))
					outline.Append(new string('\t', level)).AppendLine(title);

				if (bookmark.HasChildren())
					AppendOutline(outline, bookmark.GetFirstChild(), level + 1);
			}
		}

		#endregion
	}
}
