namespace ZenlaNia.Citavi.WordAddIn.Interop
{
	/// <summary>
	/// The document properties the add-in keeps in a Word document. Title is Word's own (built-in) title;
	/// the others are custom document properties of the add-in.
	/// </summary>
	public enum DocumentPropertyType
	{
		AsTravelingLibrary,
		BibliographyHasHeading,
		BibliographyTitle,
		CitaviVersion,
		SuppressBibliography,
		Title,
		UpdateCitationStyleProperties,
		WordHyperlinks,
		WordTitlePropertyWasSet
	}
}
