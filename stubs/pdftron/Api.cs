// Stands in for the PDFNet SDK classes the program calls (PDFNetLoader, PDFDoc, Page, PageIterator,
// TextExtractor, TextSearch, Annot, PDFDraw, Rect, Matrix2D, PDFDocInfo, SDFDoc.SaveOptions, PDFNetException,
// Filter, PDFViewWPF.PageViewMode), on top of the small reader in PdfFile.cs (objects and saving in Sdf.cs, passwords in Security.cs). The SDK's renderer is not
// here: PDFDraw gives a blank page-sized bitmap. The stand-in has no licensing.
using System;
using System.Collections.Generic;
using System.Drawing;
using System.IO;
using System.Linq;
using System.Text.RegularExpressions;
using System.Threading;
using pdftron.PDF;

/// <summary>Loads the SDK's native libraries; the stand-in has none to load.</summary>
public sealed class PDFNetLoader
{
	static readonly PDFNetLoader _instance = new PDFNetLoader();
	PDFNetLoader() { }
	public static PDFNetLoader Instance() => _instance;
}

namespace pdftron
{
	public static class PDFNet
	{
		public static void Initialize(string licenseKey = null) { }
	}
}

namespace pdftron.Common
{
	public class PDFNetException : Exception
	{
		public PDFNetException() { }
		public PDFNetException(string message) : base(message) { }
	}
}

namespace pdftron.Filters
{
	/// <summary>A stream of bytes the SDK reads from or writes to.</summary>
	public class Filter : IDisposable
	{
		public Filter(Stream stream) { Stream = stream; }
		public Stream Stream { get; }
		public void Dispose() => Stream?.Dispose();
	}
}

namespace pdftron.SDF
{
	public partial class SDFDoc
	{
		[Flags]
		public enum SaveOptions { e_incremental = 1, e_remove_unused = 2, e_hex_strings = 4, e_omit_xref = 8, e_linearized = 16, e_compatibility = 32 }
	}
}

namespace pdftron.PDF.PDFViewWPF
{
	public enum PageViewMode { e_fit_page = 1, e_fit_width = 2, e_fit_height = 3, e_zoom = 4 }
}

namespace pdftron.PDF
{
	public class Rect
	{
		public double x1, y1, x2, y2;
		public Rect() { }
		public Rect(double x1, double y1, double x2, double y2) { this.x1 = x1; this.y1 = y1; this.x2 = x2; this.y2 = y2; }
		public double Width() => Math.Abs(x2 - x1);
		public double Height() => Math.Abs(y2 - y1);
		public bool Contains(double x, double y) => x >= Math.Min(x1, x2) && x <= Math.Max(x1, x2) && y >= Math.Min(y1, y2) && y <= Math.Max(y1, y2);
	}

	public class Matrix2D
	{
		public double m_a = 1, m_b, m_c, m_d = 1, m_h, m_v;
		public Matrix2D() { }
		public Matrix2D(double a, double b, double c, double d, double h, double v) { m_a = a; m_b = b; m_c = c; m_d = d; m_h = h; m_v = v; }

		public void Mult(ref double x, ref double y)
		{
			double nx = m_a * x + m_c * y + m_h;
			y = m_b * x + m_d * y + m_v;
			x = nx;
		}
	}

	public class PDFDocInfo
	{
		readonly PdfFile _file;
		internal PDFDocInfo(PdfFile file) { _file = file; }
		public string GetTitle() => _file.InfoString("Title");
		public string GetSubject() => _file.InfoString("Subject");
		public string GetAuthor() => _file.InfoString("Author");
		public string GetKeywords() => _file.InfoString("Keywords");
	}

	public class PDFDoc : IDisposable
	{
		internal readonly PdfFile File;
		readonly ReaderWriterLockSlim _lock = new ReaderWriterLockSlim(LockRecursionPolicy.SupportsRecursion);

		public PDFDoc(string filePath) : this(System.IO.File.ReadAllBytes(filePath)) { }
		public PDFDoc(byte[] buffer, int bufferSize) : this(buffer.Take(bufferSize).ToArray()) { }
		public PDFDoc(Stream stream) : this(ReadAll(stream)) { }
		PDFDoc(byte[] bytes) { File = new PdfFile(bytes); }
		SDF.SDFDoc _sdfDoc;

		static byte[] ReadAll(Stream stream)
		{
			using (var memory = new MemoryStream()) { stream.CopyTo(memory); return memory.ToArray(); }
		}

		public bool IsEncrypted() => Regex.IsMatch(File.Trailer, @"/Encrypt\b");

		/// <summary>True when the document is readable: unencrypted, or encrypted with an empty user password.</summary>
		public bool InitSecurityHandler() => File.Unlock(string.Empty);

		/// <summary>True when the password (user or owner) opens the document (an unencrypted document opens with any).</summary>
		public bool InitStdSecurityHandler(string password) => File.Unlock(password);

		public SDF.SDFDoc GetSDFDoc() => _sdfDoc ?? (_sdfDoc = new SDF.SDFDoc(File));
		public SDF.Obj GetTrailer() => File.TrailerObj;
		public SDF.Obj GetRoot() => File.TrailerObj.FindObj("Root");
		public SDF.Obj CreateIndirectDict() => GetSDFDoc().CreateIndirectDict();
		public SDF.Obj CreateIndirectArray() => GetSDFDoc().CreateIndirectArray();
		public SDF.Obj CreateIndirectStream(byte[] data, Filters.Filter filterChain = null) => GetSDFDoc().CreateIndirectStream(data, filterChain);

		/// <summary>The first top-level item of the outline (invalid when the document has none).</summary>
		public Bookmark GetFirstBookmark() => new Bookmark(GetRoot()?.FindObj("Outlines")?.FindObj("First"));

		public int GetPageCount() => File.Pages.Count;
		public Page GetPage(int pageNumber) => pageNumber >= 1 && pageNumber <= File.Pages.Count ? new Page(this, pageNumber) : null;
		public PageIterator GetPageIterator() => new PageIterator(this, 1);
		public PDFDocInfo GetDocInfo() => new PDFDocInfo(File);

		/// <summary>Saves the document: the bytes as read, with the changes made since appended as an incremental update
		/// (whatever the options ask; the stand-in writes no full rewrite).</summary>
		public byte[] Save(SDF.SDFDoc.SaveOptions flags) => File.WriteIncrementalUpdate();

		public void Lock() => _lock.EnterWriteLock();
		public void Unlock() => _lock.ExitWriteLock();
		public void Close() { }
		public virtual void Dispose() => _lock.Dispose();
	}

	public class Page
	{
		public enum Box { e_media = 0, e_crop = 1, e_bleed = 2, e_trim = 3, e_art = 4 }

		readonly PDFDoc _doc;
		internal Page(PDFDoc doc, int index) { _doc = doc; Index = index; }
		internal int Index { get; }
		internal int ObjectNumber => _doc.File.Pages[Index - 1];

		public bool IsValid() => Index >= 1 && Index <= _doc.GetPageCount();

		public Rect GetBox(Box type)
		{
			string box = type == Box.e_media ? null : _doc.File.Inherited(ObjectNumber, "/" + (type == Box.e_crop ? "CropBox" : type == Box.e_bleed ? "BleedBox" : type == Box.e_trim ? "TrimBox" : "ArtBox") + @"\s*\[([^\]]*)\]");
			box = box ?? _doc.File.Inherited(ObjectNumber, @"/MediaBox\s*\[([^\]]*)\]");
			var n = box?.Split((char[])null, StringSplitOptions.RemoveEmptyEntries).Select(s => double.Parse(s, System.Globalization.CultureInfo.InvariantCulture)).ToArray();
			return n != null && n.Length == 4 ? new Rect(n[0], n[1], n[2], n[3]) : new Rect(0, 0, 612, 792);
		}

		public Rect GetCropBox() => GetBox(Box.e_crop);
		public int GetRotation() => int.TryParse(_doc.File.Inherited(ObjectNumber, @"/Rotate\s+(-?\d+)"), out int r) ? ((r % 360) + 360) % 360 / 90 : 0;
		public double GetPageWidth(Box box = Box.e_crop) => GetRotation() % 2 == 0 ? GetBox(box).Width() : GetBox(box).Height();
		public double GetPageHeight(Box box = Box.e_crop) => GetRotation() % 2 == 0 ? GetBox(box).Height() : GetBox(box).Width();

		/// <summary>Maps page space to a top-left origin, unrotated view of the crop box.</summary>
		public Matrix2D GetDefaultMatrix()
		{
			var box = GetCropBox();
			return new Matrix2D(1, 0, 0, -1, -Math.Min(box.x1, box.x2), Math.Max(box.y1, box.y2));
		}

		public SDF.Obj GetSDFObj() => _doc.File.GetObj(ObjectNumber);
		SDF.Obj Annots() { var annots = GetSDFObj().FindObj("Annots"); return annots != null && annots.IsArray() ? annots : null; }
		public int GetNumAnnots() => Annots()?.Size() ?? 0;
		public Annot GetAnnot(int index) => new Annot(Annots().GetAt(index));

		/// <summary>Adds the annotation to the end of the page's annotations (and makes the page its /P).</summary>
		public void AnnotPushBack(Annot annot)
		{
			var annots = Annots() ?? GetSDFObj().PutArray("Annots");
			annots.PushBack(annot.GetSDFObj());
			if (annot.GetSDFObj().FindObj("P") == null) annot.GetSDFObj().Put("P", GetSDFObj());
		}

		public void AnnotRemove(int index) => Annots()?.Erase(index);

		internal PDFDoc Doc => _doc;
	}

	public class PageIterator
	{
		readonly PDFDoc _doc;
		int _index;
		internal PageIterator(PDFDoc doc, int index) { _doc = doc; _index = index; }
		public bool HasNext() => _index <= _doc.GetPageCount();
		public void Next() => _index++;
		public Page Current() => _doc.GetPage(_index);
	}

	public class Annot
	{
		public new enum Type { e_Text = 0, e_Link = 1, e_FreeText = 2, e_Line = 3, e_Square = 4, e_Circle = 5, e_Polygon = 6, e_Polyline = 7, e_Highlight = 8, e_Underline = 9, e_Squiggly = 10, e_StrikeOut = 11, e_Stamp = 12, e_Caret = 13, e_Ink = 14, e_Popup = 15, e_FileAttachment = 16, e_Unknown = 28 }
		[Flags]
		public enum Flag { e_invisible = 1, e_hidden = 2, e_print = 4, e_no_zoom = 8, e_no_rotate = 16, e_no_view = 32, e_read_only = 64, e_locked = 128 }

		readonly SDF.Obj _obj;
		public Annot(SDF.Obj d) { _obj = d; }
		public SDF.Obj GetSDFObj() => _obj;

		public new Type GetType()
		{
			var subtype = _obj?.FindObj("Subtype")?.GetName();
			return subtype != null && Enum.TryParse("e_" + subtype, out Type type) ? type : Type.e_Unknown;
		}

		public bool IsValid() => _obj != null && _obj.IsDict();
		public bool IsMarkup() { var t = GetType(); return t != Type.e_Link && t != Type.e_Popup && t != Type.e_Unknown; }
		public bool GetFlag(Flag flag) => ((Flag)(int)(_obj.FindObj("F")?.GetNumber() ?? 0)).HasFlag(flag);

		/// <summary>The annotation's name (/NM), unique among the page's annotations.</summary>
		public string GetUniqueID() => _obj.FindObj("NM")?.GetAsPDFText() ?? string.Empty;
		public void SetUniqueID(string id) => _obj.PutString("NM", id);

		public Rect GetRect()
		{
			var n = Numbers("Rect");
			return n.Length == 4 ? new Rect(n[0], n[1], n[2], n[3]) : new Rect();
		}

		public void SetRect(Rect rect) => _obj.PutRect("Rect", rect.x1, rect.y1, rect.x2, rect.y2);

		/// <summary>The number of components of the colour (/C): 0 (transparent), 1 (gray), 3 (RGB) or 4 (CMYK).</summary>
		public int GetColorCompNum() => Numbers("C").Length;

		/// <summary>The colour (/C) as RGB components from 0 to 1; gray and CMYK are converted.</summary>
		public ColorPt GetColorAsRGB()
		{
			var c = Numbers("C");
			switch (c.Length)
			{
				case 1: return new ColorPt(c[0], c[0], c[0]);
				case 3: return new ColorPt(c[0], c[1], c[2]);
				case 4: return new ColorPt((1 - c[0]) * (1 - c[3]), (1 - c[1]) * (1 - c[3]), (1 - c[2]) * (1 - c[3]));
				default: return new ColorPt(0, 0, 0);
			}
		}

		/// <summary>Sets the colour (/C) from the first components of the colour; 0 components removes it (transparent).</summary>
		public void SetColor(ColorPt color, int componentCount = 3)
		{
			if (componentCount <= 0) { _obj.Erase("C"); return; }
			var array = SDF.Obj.NewArray(_obj.File);
			for (int i = 0; i < componentCount; i++) array.PushBackNumber(color.Get(i));
			_obj.Put("C", array);
		}

		/// <summary>Writes the normal appearance (/AP /N) from the annotation's properties; annotation types without a
		/// generator here keep the appearance they have.</summary>
		public virtual void RefreshAppearance() { }

		internal double[] Numbers(string key)
		{
			var array = _obj?.FindObj(key);
			return array != null && array.IsArray() ? Enumerable.Range(0, array.Size()).Select(i => array.GetAt(i).GetNumber()).ToArray() : new double[0];
		}
	}

	/// <summary>Draws pages. The SDK's renderer is not here, so a page comes out as a blank bitmap of its size.</summary>
	public class PDFDraw : IDisposable
	{
		double _dpi;
		public PDFDraw() : this(92) { }
		public PDFDraw(double dpi) { _dpi = dpi; }

		public Bitmap GetBitmap(Page page)
		{
			var bitmap = new Bitmap(Math.Max(1, (int)(page.GetPageWidth() * _dpi / 72)), Math.Max(1, (int)(page.GetPageHeight() * _dpi / 72)));
			using (var graphics = Graphics.FromImage(bitmap))
				graphics.Clear(Color.White);
			return bitmap;
		}

		public void Dispose() { }
	}
}
