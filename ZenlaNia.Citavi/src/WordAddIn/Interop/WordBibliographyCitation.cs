using Microsoft.Office.Interop.Word;

namespace ZenlaNia.Citavi.WordAddIn.Interop
{
	/// <summary>
	/// A whole bibliography as handed to the add-in's macros: the heading's text units, one
	/// <see cref="WordPlaceholderCitation"/> per entry, and the Word field the bibliography is written into.
	/// </summary>
	public class WordBibliographyCitation
	{
		#region Properties

		public WordTextUnit[] BibliographyHeading { get; set; }

		public int BibliographyHeadingTextUnitsCount
		{
			get { return BibliographyHeading?.Length ?? 0; }
		}

		public Field Field { get; set; }

		public WordPlaceholderCitation[] PlaceholderCitations { get; set; }

		/// <summary>
		/// The number of entries (placeholder citations) in the bibliography.
		/// </summary>
		public int PlaceholderCitationsTextUnitsCount
		{
			get { return PlaceholderCitations?.Length ?? 0; }
		}

		#endregion

		#region Methods

		public WordTextUnit GetBibliographyHeadingTextUnit(int index)
		{
			return BibliographyHeading[index];
		}

		public WordPlaceholderCitation GetWordPlaceholderCitation(int index)
		{
			return PlaceholderCitations[index];
		}

		#endregion
	}
}
