// Part of the PDF viewer control's stand-in (see PdfViewControl.cs): a type of its events and state.
using System.Collections.Generic;
using System.Drawing;

namespace ZenlaNia.Citavi.Controls.Wpf
{
	/// <summary>
	/// An image selection: the picture of the selected area (null when only the quads were asked for).
	/// </summary>
	public class ImageContent : Content
	{
		public ImageContent(Annotation annotation, IEnumerable<Annotation> sources, string pageRange, Image image)
			: base(ContentType.Image, annotation, sources, pageRange)
		{
			Image = image;
		}

		public Image Image { get; }
	}
}
