using System;

namespace ZenlaNia.Pdf
{
	/// <summary>
	/// What the PDF preview shows of a document: whether it withholds a permission, and its table of contents as rich text.
	/// </summary>
	public partial class Document
	{
		public bool IsAnyPermissionDenied => DocumentPermissions != DocumentPermissions.All;

		/// <summary>
		/// The table of contents (see <see cref="GetTableOfContentAsPlainText"/>) as rich text, one entry a paragraph; empty when there is none.
		/// </summary>
		public string GetTableOfContentAsRtf()
		{
			var toc = GetTableOfContentAsPlainText();
			return string.IsNullOrEmpty(toc) ? string.Empty : toc.PlainTextToDocument().DocumentToRtf();
		}
	}
}
