namespace ZenlaNia.Citavi.Shell
{
	/// <summary>
	/// A text search in the PDF preview: the text and its options. The main window keeps the last one
	/// so that a new preview window can repeat it.
	/// </summary>
	public class PdfSearchInfo
	{
		public PdfSearchInfo(string text, bool matchCase, bool matchWholeWord)
		{
			Text = text;
			MatchCase = matchCase;
			MatchWholeWord = matchWholeWord;
		}

		#region Properties

		public bool MatchCase { get; }

		public bool MatchWholeWord { get; }

		public string Text { get; }

		#endregion

		#region Methods

		public PdfSearchInfo Clone() => new PdfSearchInfo(Text, MatchCase, MatchWholeWord);

		#endregion
	}
}
