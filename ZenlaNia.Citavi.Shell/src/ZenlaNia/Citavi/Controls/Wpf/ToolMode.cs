// Part of the PDF viewer control's stand-in (see PdfViewControl.cs): a type of its events and state.
namespace ZenlaNia.Citavi.Controls.Wpf
{
	/// <summary>
	/// Whether a tool of the PDF viewer stays active after use (Persistent) or edits what it created (Edit).
	/// </summary>
	public enum ToolMode
	{
		Persistent,
		Edit
	}
}
