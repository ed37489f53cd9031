// Part of the PDF viewer control's stand-in (see PdfViewControl.cs): a type of its events and state.
namespace ZenlaNia.Citavi.Controls.Wpf
{
	/// <summary>
	/// The tools of the PDF viewer.
	/// </summary>
	public enum ToolType
	{
		PanAndZoom,
		Pan,
		Text,
		TextCopy,
		Selection,
		Marquee,
		Highlight,
		Highlighting,
		Marker,
		Screenshot,
		Entity
	}
}
