namespace ZenlaNia.Citavi.Citations
{
	/// <summary>
	/// Indicates the kind of Section bibliography used in the document.
	/// </summary>
	public enum WordSectionBibliographyType
   {
		/// <summary>
		/// Pre-Citavi 4.5: Reference is within a Word bookmark without a heading.
		/// </summary>
		Bookmark,

		/// <summary>
		/// Citavi 4.5 and later: Reference is within a Word bookmark and has a custom heading ahead of it.
		/// </summary>
		Heading
   }
} 
