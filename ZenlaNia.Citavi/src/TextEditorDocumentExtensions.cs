using System;
using Aspose.Words;
using ZenlaNia.Controls;

namespace ZenlaNia.Citavi
{
	/// <summary>
	/// Shows a composed document (a formatted reference preview) in the program's text editor.
	/// </summary>
	public static class TextEditorDocumentExtensions
	{
		/// <summary>
		/// Replaces the editor's text with the formatted document. Without settings every paragraph keeps
		/// its own format; DocumentFirstSectionFirstParagraph gives the whole text the indents and
		/// alignment of the first paragraph.
		/// </summary>
		public static void SetDocumentTextDirect(this TextEditor textEditor, Document document, SetDocumentTextDirectSettings settings = null)
		{
			if (document == null)
			{
				textEditor.ResetText();
				return;
			}

			textEditor.Rtf = document.DocumentToRtf();

			if (settings?.ApplyParagraphFormatType == ApplyParagraphFormatType.DocumentFirstSectionFirstParagraph)
			{
				textEditor.Select(0, 0);
				var indent = textEditor.SelectionIndent;
				var rightIndent = textEditor.SelectionRightIndent;
				var hangingIndent = textEditor.SelectionHangingIndent;
				var alignment = textEditor.SelectionAlignment;

				textEditor.SelectAll();
				textEditor.SelectionIndent = indent;
				textEditor.SelectionRightIndent = rightIndent;
				textEditor.SelectionHangingIndent = hangingIndent;
				textEditor.SelectionAlignment = alignment;
				textEditor.Select(0, 0);
			}
		}
	}
}
