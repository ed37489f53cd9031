/*
 * Names the kinds of PDF annotation as implicitly numbered values, starting with Text at zero.
 */
namespace ZenlaNia.Pdf
{
	/// <summary>
	/// The subtypes of PDF annotations (PDF 1.7, 12.5.6).
	/// </summary>
	public enum AnnotType
	{
		Text,
		Link,
		FreeText,
		Line,
		Square,
		Circle,
		Polygon,
		Polyline,
		Highlight,
		/// <summary>
		/// The alias shares Highlight's value 8, so Underline still follows as 9.
		/// </summary>
		Annot_Highlight = Highlight,
		Underline,
		Squiggly,
		StrikeOut,
		Stamp,
		Caret,
		Ink,
		Popup,
		FileAttachment,
		Sound,
		Movie,
		Widget,
		Screen,
		PrinterMark,
		TrapNet,
		Watermark,
		ThreeD,
		Redact,
		Projection,
		RichMedia,
		Unknown
	}
}
