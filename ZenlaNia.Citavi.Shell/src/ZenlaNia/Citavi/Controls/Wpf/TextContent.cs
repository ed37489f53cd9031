// Part of the PDF viewer control's stand-in (see PdfViewControl.cs): a type of its events and state.
using System.Collections.Generic;

namespace ZenlaNia.Citavi.Controls.Wpf
{
	/// <summary>
	/// A text selection: its plain text and its rich text.
	/// </summary>
	public class TextContent : Content
	{
		public TextContent(ContentType contentType, Annotation annotation, IEnumerable<Annotation> sources, string pageRange, string text, string rtf)
			: base(contentType, annotation, sources, pageRange)
		{
			Text = text;
			Rtf = rtf;
		}

		#region Properties

		public string Rtf { get; }

		public string Text { get; }

		#endregion
	}
}
