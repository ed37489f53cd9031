/*
 * One run of formatted output text: the text with its font name, size, style, highlight color and
 * a temporary style, plus the template, component part, element and attribute it came from.
 */
using ZenlaNia.Drawing;
using Color = System.Drawing.Color;

namespace ZenlaNia.Citavi.Citations
{
	/// <summary>
	/// ITextUnit interface
	/// </summary>
	public interface ITextUnit : IHasFontStyle
	{
		string FontName { get; set; }
		float FontSize { get; set; }
		string Text { get; set; }

		ITextUnit Clone();

		Color HighlightColor { get; set; }
		Template OriginTemplate { get; set; }
		ComponentPart OriginComponentPart { get; set; }
		IElement OriginIElement { get; set; }
		string OriginAttribute { get; set; }
		FontStyle TemporaryFontStyle { get; set; }
	}
}
