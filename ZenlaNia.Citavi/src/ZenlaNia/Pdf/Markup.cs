using System.Collections.Generic;
using System.Drawing;
using ZenlaNia.Pdf.Analysis;

namespace ZenlaNia.Pdf
{
	/// <summary>
	/// A highlight on a PDF page: the quads it covers, its color, an id (Citavi's own start with
	/// "Citavi-") and the author shown in PDF readers.
	/// </summary>
	public class Markup
	{
		public string Author { get; set; }

		public Color Color { get; set; }

		public string Id { get; set; }

		public IEnumerable<Quad> Quads { get; set; } = new List<Quad>();
	}
}
