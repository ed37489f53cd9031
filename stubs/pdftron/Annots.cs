// Stands in for the PDFNet SDK's annotation and outline classes that the program writes and reads: ColorPt,
// Point, QuadPoint, Bookmark (outline items) and pdftron.PDF.Annots (Markup, TextMarkup, Highlight), on the
// object tree of Sdf.cs. A highlight's appearance is drawn here (its quads filled in its colour, multiplied).
using System;
using System.Globalization;
using System.Linq;
using System.Text;
using pdftron.SDF;

namespace pdftron.PDF
{
	/// <summary>A colour's components (gray: x; RGB: x, y, z; CMYK: x, y, z, w).</summary>
	public class ColorPt
	{
		readonly double[] _c = new double[4];
		public ColorPt(double x = 0, double y = 0, double z = 0, double w = 0) { _c[0] = x; _c[1] = y; _c[2] = z; _c[3] = w; }
		public double Get(int index) => _c[index];
		public void Set(int index, double value) => _c[index] = value;
	}

	public class Point
	{
		public double x, y;
		public Point() { }
		public Point(double x, double y) { this.x = x; this.y = y; }
	}

	/// <summary>Four points of a quadrilateral, counterclockwise: p1 lower left, p2 lower right, p3 upper right, p4 upper left.</summary>
	public class QuadPoint
	{
		public Point p1, p2, p3, p4;
		public QuadPoint() { p1 = new Point(); p2 = new Point(); p3 = new Point(); p4 = new Point(); }
		public QuadPoint(Point p11, Point p12, Point p13, Point p14) { p1 = p11; p2 = p12; p3 = p13; p4 = p14; }
		public QuadPoint(Rect r) : this(new Point(r.x1, r.y1), new Point(r.x2, r.y1), new Point(r.x2, r.y2), new Point(r.x1, r.y2)) { }
	}

	/// <summary>An item of the document outline.</summary>
	public class Bookmark
	{
		readonly Obj _obj;
		public Bookmark(Obj obj) { _obj = obj; }

		public bool IsValid() => _obj != null && _obj.IsDict();
		public Obj GetSDFObj() => _obj;
		public string GetTitle() => _obj.FindObj("Title")?.GetAsPDFText() ?? string.Empty;
		public Bookmark GetNext() => new Bookmark(_obj.FindObj("Next"));
		public Bookmark GetFirstChild() => new Bookmark(_obj.FindObj("First"));
		public bool HasChildren() => _obj.FindObj("First")?.IsDict() == true;
	}
}

namespace pdftron.PDF.Annots
{
	public class Markup : Annot
	{
		public Markup(Obj d) : base(d) { }
		public Markup(Annot annot) : base(annot.GetSDFObj()) { }

		/// <summary>The author shown in the annotation's title bar (/T).</summary>
		public string GetTitle() => GetSDFObj().FindObj("T")?.GetAsPDFText() ?? string.Empty;
		public void SetTitle(string title) => GetSDFObj().PutString("T", title);
		public double GetOpacity() => GetSDFObj().FindObj("CA")?.GetNumber() ?? 1;
	}

	/// <summary>Highlight, underline, squiggly and strike-out: the text they mark is given as quads (/QuadPoints),
	/// stored upper left, upper right, lower left, lower right as PDF readers expect.</summary>
	public class TextMarkup : Markup
	{
		public TextMarkup(Obj d) : base(d) { }
		public TextMarkup(Annot annot) : base(annot.GetSDFObj()) { }

		public int GetQuadPointCount() => Numbers("QuadPoints").Length / 8;

		public QuadPoint GetQuadPoint(int index)
		{
			var n = Numbers("QuadPoints").Skip(8 * index).Take(8).ToArray();
			if (n.Length < 8) throw new ArgumentOutOfRangeException(nameof(index));
			return new QuadPoint(new Point(n[4], n[5]), new Point(n[6], n[7]), new Point(n[2], n[3]), new Point(n[0], n[1]));
		}

		/// <summary>Sets the quad at the index; an index past the end adds a quad.</summary>
		public void SetQuadPoint(int index, QuadPoint quad)
		{
			var quads = GetSDFObj().FindObj("QuadPoints");
			if (quads == null || !quads.IsArray()) quads = GetSDFObj().PutArray("QuadPoints");
			var values = new[] { quad.p4, quad.p3, quad.p1, quad.p2 }.SelectMany(p => new[] { p.x, p.y }).ToArray();
			for (int i = 0; i < 8; i++)
			{
				if (8 * index + i < quads.Size()) quads.GetAt(8 * index + i).Number = values[i];
				else quads.PushBackNumber(values[i]);
			}
			quads.Changed();
		}
	}

	public class Highlight : TextMarkup
	{
		public Highlight(Obj d) : base(d) { }
		public Highlight(Annot annot) : base(annot.GetSDFObj()) { }

		/// <summary>A new highlight annotation (an indirect object, not yet on a page) covering the rectangle.</summary>
		public static Highlight Create(SDFDoc doc, Rect pos)
		{
			var annot = doc.CreateIndirectDict();
			annot.PutName("Type", "Annot");
			annot.PutName("Subtype", "Highlight");
			annot.PutRect("Rect", Math.Min(pos.x1, pos.x2), Math.Min(pos.y1, pos.y2), Math.Max(pos.x1, pos.x2), Math.Max(pos.y1, pos.y2));
			annot.PutNumber("F", (int)Flag.e_print);
			annot.PutString("M", DateTime.UtcNow.ToString("'D:'yyyyMMddHHmmss'Z'", CultureInfo.InvariantCulture));
			return new Highlight(annot);
		}

		/// <summary>Writes the normal appearance: the quads (or, without quads, the rectangle) filled in the colour
		/// (yellow when none is set) with the Multiply blend mode, so the text below stays readable.</summary>
		public override void RefreshAppearance()
		{
			string Number(double value) => value.ToString("0.####", CultureInfo.InvariantCulture);
			var quads = Enumerable.Range(0, GetQuadPointCount()).Select(GetQuadPoint).ToList();
			if (quads.Count == 0) quads.Add(new QuadPoint(GetRect()));
			var points = quads.SelectMany(q => new[] { q.p1, q.p2, q.p3, q.p4 }).ToList();
			var color = GetColorCompNum() == 0 ? new ColorPt(1, 1, 0) : GetColorAsRGB();

			var content = new StringBuilder("/GS0 gs ");
			content.Append(Number(color.Get(0))).Append(' ').Append(Number(color.Get(1))).Append(' ').Append(Number(color.Get(2))).Append(" rg\n");
			foreach (var q in quads)
			{
				string Point(pdftron.PDF.Point p) => Number(p.x) + " " + Number(p.y);
				content.Append(Point(q.p1)).Append(" m ").Append(Point(q.p2)).Append(" l ").Append(Point(q.p3)).Append(" l ").Append(Point(q.p4)).Append(" l h\n");
			}
			content.Append("f\n");

			var form = GetSDFObj().File.AddIndirect(Obj.NewDict(GetSDFObj().File));
			form.Type = Obj.ObjType.e_stream;
			form.RawStream = Encoding.ASCII.GetBytes(content.ToString());
			form.PutName("Type", "XObject");
			form.PutName("Subtype", "Form");
			form.PutRect("BBox", points.Min(p => p.x), points.Min(p => p.y), points.Max(p => p.x), points.Max(p => p.y));
			var state = form.PutDict("Resources").PutDict("ExtGState").PutDict("GS0");
			state.PutName("Type", "ExtGState");
			state.PutName("BM", "Multiply");
			state.PutNumber("CA", GetOpacity());
			state.PutNumber("ca", GetOpacity());
			GetSDFObj().PutDict("AP").Put("N", form);
		}
	}
}
