namespace ZenlaNia.Citavi
{
	/// <summary>
	/// Options for showing a composed document in a text editor (TextEditorDocumentExtensions.SetDocumentTextDirect).
	/// </summary>
	public class SetDocumentTextDirectSettings
	{
		public ApplyParagraphFormatType ApplyParagraphFormatType { get; set; }
	}
}
