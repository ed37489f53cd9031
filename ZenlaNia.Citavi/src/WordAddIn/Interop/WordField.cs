using Microsoft.Office.Interop.Word;

namespace ZenlaNia.Citavi.WordAddIn.Interop
{
	/// <summary>
	/// A Citavi field in a Word document as the add-in's macros report it: the Word field itself and the
	/// facts about it that the macros read in one pass (code, tag, story, positions, page, paragraph and
	/// character casing), so the engine need not ask Word again for each of them. Hyperlink updates pass
	/// it the other way, with the link text and target.
	/// </summary>
	public class WordField
	{
		#region Properties

		/// <summary>
		/// The field code, e.g. "ADDIN CitaviPlaceholder{…}".
		/// </summary>
		public string Code { get; set; }

		public Field Field { get; set; }

		public int FootnoteIndex { get; set; }

		/// <summary>
		/// The footnote's reference mark when it is not the plain footnote number.
		/// </summary>
		public string FootnoteReference { get; set; }

		/// <summary>
		/// The field's position in the document, by which placeholders are sorted; a hyperlink update
		/// uses it for the index of the placeholder entry the link belongs to.
		/// </summary>
		public double IndexForSorting { get; set; }

		/// <summary>
		/// True for the field of a bibliography, not of a placeholder.
		/// </summary>
		public bool IsBibliography { get; set; }

		public bool NeedsCharacterCasingForFootnoteCitation_Always { get; set; }

		public bool NeedsCharacterCasingForFootnoteCitation_StartOnly { get; set; }

		public bool NeedsCharacterCasingForInTextCitation { get; set; }

		public int PageNumber { get; set; }

		public int ParagraphRangeStart { get; set; }

		/// <summary>
		/// The end position of the field's result range.
		/// </summary>
		public int RangeEnd { get; set; }

		/// <summary>
		/// The field's result range in the document.
		/// </summary>
		public Range Result
		{
			get { return Field?.Result; }
		}

		public WdStoryType StoryType { get; set; }

		public string StyleName { get; set; }

		/// <summary>
		/// The tag the field shares with its content control ("CitaviPlaceholder#&lt;guid&gt;").
		/// </summary>
		public string Tag { get; set; }

		/// <summary>
		/// For hyperlink updates: the text shown for the link.
		/// </summary>
		public string Text { get; set; }

		/// <summary>
		/// For hyperlink updates: the link target ("#" and a bookmark id).
		/// </summary>
		public string Text2 { get; set; }

		#endregion
	}
}
