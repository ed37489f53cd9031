/*
 * Unknown is the last value, 7; a default-initialized value is AsposeWords, 0.
 */
namespace ZenlaNia.Citavi.Citations
{
	public enum DocumentFileFormat
	{
		AsposeWords,
		Cloud,
		Doc,
		Docx,
		Odt,
		Rtf,
		Word,
		Unknown
	}
}
