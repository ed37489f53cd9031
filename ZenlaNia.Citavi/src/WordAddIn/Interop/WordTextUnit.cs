using Microsoft.Office.Interop.Word;

namespace ZenlaNia.Citavi.WordAddIn.Interop
{
	/// <summary>
	/// One run of formatted text that the add-in's macros write into a Word placeholder or bibliography:
	/// the text, its font and font style, its reading order, an optional hyperlink target and whether a
	/// paragraph follows it.
	/// </summary>
	public class WordTextUnit
	{
		#region Properties

		public string FontName { get; set; }

		public double FontSize { get; set; }

		/// <summary>
		/// Never null on a new unit, so callers can set single flags right away.
		/// </summary>
		public WordTextUnitFontStyle FontStyle { get; set; } = new WordTextUnitFontStyle();

		/// <summary>
		/// The bookmark id the run links to; null or empty for no hyperlink.
		/// </summary>
		public string HyperlinkId { get; set; }

		public bool InsertParagraphAfter { get; set; }

		public WdReadingOrder ReadingOrder { get; set; } = WdReadingOrder.wdReadingOrderLtr;

		public string Text { get; set; }

		#endregion

		#region Methods

		public override string ToString()
		{
			return Text ?? string.Empty;
		}

		#endregion
	}
}
