// Part of the PDF viewer control's stand-in (see PdfViewControl.cs): a type of its events and state.
namespace ZenlaNia.Citavi.Controls.Wpf
{
	/// <summary>
	/// How a tool of the PDF viewer marks what it selects.
	/// </summary>
	public enum ToolSettings
	{
		Default,
		Selection,
		IndentationRed,
		IndentationYellow
	}
}
