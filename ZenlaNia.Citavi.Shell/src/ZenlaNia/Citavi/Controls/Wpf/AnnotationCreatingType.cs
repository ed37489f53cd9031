// Part of the PDF viewer control's stand-in (see PdfViewControl.cs): a type of its events and state.
namespace ZenlaNia.Citavi.Controls.Wpf
{
	/// <summary>
	/// What the user asked the PDF viewer to create from a selection.
	/// </summary>
	public enum AnnotationCreatingType
	{
		QuotationCreating,
		SourceHighlightCreating,
		TaskCreating,
		ToCCreating,
		KeywordsCreating,
		HighlightCreated
	}
}
