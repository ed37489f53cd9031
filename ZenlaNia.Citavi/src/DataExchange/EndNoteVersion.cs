/*
 * Internal EndNote version kinds; Unknown is last at 7, not at 0.
 */
namespace ZenlaNia.Citavi.DataExchange
{
	internal enum EndNoteVersion
	{
		EndNote7,
		EndNote8,
		EndNoteX,
		EndNoteX1,
		EndNoteX2OrHigher,
		EndNoteX93,
		EndNoteXML,
		Unknown
	}
}
