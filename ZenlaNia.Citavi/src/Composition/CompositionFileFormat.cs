/*
 * Output formats with explicit values; Word is an alias of Doc, and both are 10.
 */
namespace ZenlaNia.Citavi.Composition
{
	public enum CompositionFileFormat
	{
		Doc = 10,
		Docm = 21,
		Docx = 20,
		Epub = 52,
		Html = 50,
		Odt = 60,
		Pdf = 40,
		Rtf = 30,
		Text = 70,
		Xps = 41,
		Word = Doc,
		WordFlatXml = 22
	}
}
