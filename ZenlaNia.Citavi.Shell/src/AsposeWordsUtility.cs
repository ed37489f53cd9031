using Aspose.Words;
using Range = Microsoft.Office.Interop.Word.Range;

namespace ZenlaNia.Citavi.Shell
{
	/// <summary>
	/// Fits documents made with Aspose.Words to a running Word before they are handed to it.
	/// </summary>
	internal static class AsposeWordsUtility
	{
		/// <summary>
		/// Gives every run of the document the font name and size found at <paramref name="range"/>, so that text
		/// dropped into Word looks like the text around it. A range with mixed fonts (no single name or size) leaves
		/// that part unchanged.
		/// </summary>
		public static void MatchToWord(Document document, Range range)
		{
			var font = range?.Font;
			if (document == null || font == null) return;

			var name = font.Name;
			var size = font.Size;

			foreach (Run run in document.GetChildNodes(NodeType.Run, true))
			{
				if (!string.IsNullOrEmpty(name)) run.Font.Name = name;
				if (size > 0 && size < 1638) run.Font.Size = size;
			}
		}

		/// <summary>
		/// Matches the document to the selection of the given Word application.
		/// </summary>
		public static void MatchToWord(Document document, object wordApplication)
		{
			if (wordApplication == null) return;

			dynamic word = wordApplication;
			MatchToWord(document, word.Selection?.Range as Range);
		}
	}
}
