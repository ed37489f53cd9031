// Part of the PDF viewer control's stand-in (see PdfViewControl.cs): a type of its events and state.
namespace ZenlaNia.Citavi.Controls.Wpf
{
	/// <summary>
	/// What is selected in the PDF viewer, or which kind of selection a caller asks for.
	/// </summary>
	public enum ContentType
	{
		None,
		Unknown,
		Text,
		Image,
		TextOrImage,
		Object,
		Form,
		TextFormField,
		Field,
		Annotation,
		Notes,
		Screenshot
	}
}
