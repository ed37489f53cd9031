using System;
using System.Collections.Generic;
using System.Drawing;
using System.Linq;
using pdftron.PDF;
using pdftron.PDF.Annots;
using ZenlaNia.Pdf.Analysis;

namespace ZenlaNia.Pdf
{
	/// <summary>
	/// Turns a PDF's text markup annotations (highlight, underline, strike-out, squiggly) into the
	/// engine's <see cref="Markup"/>.
	/// </summary>
	public static class MarkupConverter
	{
		/// <summary>
		/// The markup of a text markup annotation on the page with the given number (1 = first
		/// page): one quad per quad point, its RGB color, id and author. Null for other
		/// annotations and for one without quads.
		/// </summary>
		public static Markup ToMarkup(Annot annot, Page page, int pageNumber)
		{
			if (annot == null || !annot.IsValid())
				return null;

			switch (annot.GetType())
			{
				case Annot.Type.e_Highlight:
				case Annot.Type.e_Underline:
				case Annot.Type.e_StrikeOut:
				case Annot.Type.e_Squiggly:
					break;

				default:
					return null;
			}

			var textMarkup = new TextMarkup(annot.GetSDFObj());
			var quads = new List<Quad>();
			for (var index = 0; index < textMarkup.GetQuadPointCount(); index++)
			{
				var quadPoint = textMarkup.GetQuadPoint(index);
				var xs = new[] { quadPoint.p1.x, quadPoint.p2.x, quadPoint.p3.x, quadPoint.p4.x };
				var ys = new[] { quadPoint.p1.y, quadPoint.p2.y, quadPoint.p3.y, quadPoint.p4.y };
				quads.Add(new Quad { PageIndex = pageNumber, MinX = xs.Min(), MaxX = xs.Max(), MinY = ys.Min(), MaxY = ys.Max() });
			}

			if (quads.Count == 0)
				return null;

			var color = Color.Yellow;
			if (annot.GetColorCompNum() > 0)
			{
				var rgb = annot.GetColorAsRGB();
				color = Color.FromArgb(ToByte(rgb.Get(0)), ToByte(rgb.Get(1)), ToByte(rgb.Get(2)));
			}

			return new Markup
			{
				Quads = quads,
				Color = color,
				Id = annot.GetUniqueID(),
				Author = textMarkup.GetTitle()
			};
		}

		static int ToByte(double component) => (int)Math.Round(Math.Max(0, Math.Min(1, component)) * 255);
	}
}
