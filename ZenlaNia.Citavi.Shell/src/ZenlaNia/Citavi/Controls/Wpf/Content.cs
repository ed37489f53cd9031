// Part of the PDF viewer control's stand-in (see PdfViewControl.cs): a type of its events and state.
using System.Collections.Generic;

namespace ZenlaNia.Citavi.Controls.Wpf
{
	/// <summary>
	/// A selection taken from the PDF viewer: the annotation that covers it, the existing annotations it
	/// replaces (its sources) and the page range it spans.
	/// </summary>
	public class Content
	{
		public Content(ContentType contentType, Annotation annotation, IEnumerable<Annotation> sources, string pageRange)
		{
			ContentType = contentType;
			Annotation = annotation;
			Sources = sources;
			PageRange = pageRange;
		}

		#region Properties

		public Annotation Annotation { get; }

		public ContentType ContentType { get; }

		public string PageRange { get; }

		public IEnumerable<Annotation> Sources { get; }

		#endregion
	}
}
