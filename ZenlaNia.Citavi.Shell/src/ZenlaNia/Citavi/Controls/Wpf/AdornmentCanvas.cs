// Part of the PDF viewer control's stand-in (see PdfViewControl.cs): a type of its events and state.
namespace ZenlaNia.Citavi.Controls.Wpf
{
	/// <summary>
	/// An annotation drawn over the document; a higher ZIndex lies in front.
	/// </summary>
	public class AdornmentCanvas
	{
		public AdornmentCanvas(Annotation annotation, int zIndex)
		{
			Annotation = annotation;
			ZIndex = zIndex;
		}

		public Annotation Annotation { get; }

		public int ZIndex { get; }
	}
}
