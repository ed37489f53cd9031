// Stands in for the GdPicture imaging toolkit (GdPicture.GdPictureImaging, GdViewer and their enums):
// images are loaded, converted and saved with System.Drawing, and the viewer is a plain WinForms control
// that draws the image. PDF pages are not rendered (the toolkit's PDF renderer is not here). The
// stand-in has no licensing.
using System;
using System.Collections.Generic;
using System.Drawing;
using System.Drawing.Imaging;
using System.Globalization;
using System.IO;
using System.Runtime.InteropServices;
using System.Text;
using System.Windows.Forms;

namespace GdPicture
{
	public enum GdPictureStatus { OK = 0, GenericError = 1, InvalidParameter = 2, FileNotFound = 10, UnsupportedImageFormat = 13 }
	public enum DocumentFormat { DocumentFormatUNKNOWN = 0, DocumentFormatPDF = 1, DocumentFormatBMP = 2, DocumentFormatJPEG = 3, DocumentFormatPNG = 4, DocumentFormatGIF = 5, DocumentFormatTIFF = 6 }
	public enum TiffCompression { TiffCompressionAUTO = -1, TiffCompressionNONE = 1, TiffCompressionLZW = 5 }
	public enum ViewerZoomMode { ZoomMode100 = 0, ZoomModeFitToViewer = 1, ZoomModeWidthViewer = 2, ZoomModeHeightViewer = 3, ZoomModeCustom = 4 }
	public enum ViewerDocumentAlignment { DocumentAlignmentTopLeft = 0, DocumentAlignmentMiddleCenter = 4 }
	public enum ViewerDocumentPosition { DocumentPositionTopLeft = 0, DocumentPositionMiddleCenter = 4 }
	public enum DisplayQuality { DisplayQualityLow = 0, DisplayQualityHigh = 1, DisplayQualityAutomatic = 2 }

	public delegate void AfterZoomChangeEventHandler();

	static class FileFormats
	{
		internal static DocumentFormat Detect(string path)
		{
			var head = new byte[8];
			try
			{
				using (var stream = File.OpenRead(path))
					stream.Read(head, 0, head.Length);
			}
			catch (IOException) { return DocumentFormat.DocumentFormatUNKNOWN; }
			catch (UnauthorizedAccessException) { return DocumentFormat.DocumentFormatUNKNOWN; }
			if (head[0] == '%' && head[1] == 'P' && head[2] == 'D' && head[3] == 'F') return DocumentFormat.DocumentFormatPDF;
			if (head[0] == 0x89 && head[1] == 'P' && head[2] == 'N' && head[3] == 'G') return DocumentFormat.DocumentFormatPNG;
			if (head[0] == 0xFF && head[1] == 0xD8) return DocumentFormat.DocumentFormatJPEG;
			if (head[0] == 'G' && head[1] == 'I' && head[2] == 'F') return DocumentFormat.DocumentFormatGIF;
			if (head[0] == 'B' && head[1] == 'M') return DocumentFormat.DocumentFormatBMP;
			if ((head[0] == 'I' && head[1] == 'I' && head[2] == 42) || (head[0] == 'M' && head[1] == 'M' && head[3] == 42)) return DocumentFormat.DocumentFormatTIFF;
			// Only these six formats are recognized. Any other file, and any file that cannot be
			// opened, gives DocumentFormatUNKNOWN, whereas GdPicture identifies many more document
			// and image formats.
			return DocumentFormat.DocumentFormatUNKNOWN;
		}

		/// <summary>Loads an image without keeping its file open.</summary>
		internal static Bitmap Load(string path)
		{
			using (var stream = new MemoryStream(File.ReadAllBytes(path)))
			using (var image = Image.FromStream(stream))
				return new Bitmap(image);
		}
	}

	/// <summary>Images kept under integer ids, as the toolkit hands them out.</summary>
	public class GdPictureImaging : IDisposable
	{
		readonly Dictionary<int, Bitmap> _images = new Dictionary<int, Bitmap>();
		static int _lastId;

		public DocumentFormat GetDocumentFormatFromFile(string filePath) => FileFormats.Detect(filePath);

		public int CreateGdPictureImageFromFile(string filePath)
		{
			try { return Add(FileFormats.Load(filePath)); }
			catch (Exception e) when (e is IOException || e is ArgumentException || e is UnauthorizedAccessException) { return 0; }
		}

		public int CreateGdPictureImageFromClipboard()
		{
			var image = Clipboard.GetImage();
			if (image == null) { return 0; }
			return Add(new Bitmap(image));
		}

		int Add(Bitmap bitmap)
		{
			int id = System.Threading.Interlocked.Increment(ref _lastId);
			_images[id] = bitmap;
			return id;
		}

		public int GetHeight(int imageId) => _images[imageId].Height;

		public GdPictureStatus ReleaseGdPictureImage(int imageId)
		{
			if (!_images.TryGetValue(imageId, out var bitmap)) return GdPictureStatus.InvalidParameter;
			bitmap.Dispose();
			_images.Remove(imageId);
			return GdPictureStatus.OK;
		}

		GdPictureStatus Save(int imageId, string path, ImageFormat format)
		{
			if (!_images.TryGetValue(imageId, out var bitmap)) return GdPictureStatus.InvalidParameter;
			try { bitmap.Save(path, format); return GdPictureStatus.OK; }
			catch (Exception e) when (e is IOException || e is ExternalException || e is UnauthorizedAccessException) { return GdPictureStatus.GenericError; }
		}

		public GdPictureStatus SaveAsBMP(int imageId, string filePath) => Save(imageId, filePath, ImageFormat.Bmp);
		public GdPictureStatus SaveAsGIF(int imageId, string filePath) => Save(imageId, filePath, ImageFormat.Gif);
		public GdPictureStatus SaveAsPNG(int imageId, string filePath) => Save(imageId, filePath, ImageFormat.Png);
		public GdPictureStatus SaveAsJPEG(int imageId, string filePath) => Save(imageId, filePath, ImageFormat.Jpeg);
		/// <summary>
		/// The compression argument is ignored, so the TIFF is written with the default settings of
		/// the System.Drawing encoder, whereas GdPicture applies the compression asked for.
		/// </summary>
		public GdPictureStatus SaveAsTIFF(int imageId, string filePath, TiffCompression compression) => Save(imageId, filePath, ImageFormat.Tiff);

		/// <summary>Writes a one-page PDF that shows the image (JPEG-compressed) at 72 dpi.</summary>
		public GdPictureStatus SaveAsPDF(int imageId, string filePath, bool pdfA, string title, string creator, string author, string subject, string keywords)
		{
			// The pdfA flag is ignored, so the file is a plain PDF 1.4 even when PDF/A is asked
			// for, unlike GdPicture, which then writes a PDF/A document.
			if (!_images.TryGetValue(imageId, out var bitmap)) return GdPictureStatus.InvalidParameter;
			byte[] jpeg;
			using (var memory = new MemoryStream())
			{
				bitmap.Save(memory, ImageFormat.Jpeg);
				jpeg = memory.ToArray();
			}
			int w = bitmap.Width, h = bitmap.Height;
			string content = string.Format(CultureInfo.InvariantCulture, "q {0} 0 0 {1} 0 0 cm /Im0 Do Q", w, h);
			var offsets = new List<long>();
			using (var pdf = File.Create(filePath))
			{
				void Write(string s) { var b = Encoding.ASCII.GetBytes(s); pdf.Write(b, 0, b.Length); }
				void Obj(string s) { offsets.Add(pdf.Position); Write((offsets.Count) + " 0 obj\n" + s + "\nendobj\n"); }
				Write("%PDF-1.4\n");
				Obj("<< /Type /Catalog /Pages 2 0 R >>");
				Obj("<< /Type /Pages /Kids [3 0 R] /Count 1 >>");
				Obj(string.Format(CultureInfo.InvariantCulture, "<< /Type /Page /Parent 2 0 R /MediaBox [0 0 {0} {1}] /Resources << /XObject << /Im0 4 0 R >> >> /Contents 5 0 R >>", w, h));
				offsets.Add(pdf.Position);
				Write(string.Format(CultureInfo.InvariantCulture, "4 0 obj\n<< /Type /XObject /Subtype /Image /Width {0} /Height {1} /ColorSpace /DeviceRGB /BitsPerComponent 8 /Filter /DCTDecode /Length {2} >>\nstream\n", w, h, jpeg.Length));
				pdf.Write(jpeg, 0, jpeg.Length);
				Write("\nendstream\nendobj\n");
				Obj("<< /Length " + content.Length + " >>\nstream\n" + content + "\nendstream");
				Obj("<< /Title (" + PdfText(title) + ") /Creator (" + PdfText(creator) + ") /Author (" + PdfText(author) + ") /Subject (" + PdfText(subject) + ") /Keywords (" + PdfText(keywords) + ") >>");
				long xref = pdf.Position;
				var table = new StringBuilder("xref\n0 " + (offsets.Count + 1) + "\n0000000000 65535 f \n");
				foreach (var offset in offsets)
					table.Append(offset.ToString("D10", CultureInfo.InvariantCulture)).Append(" 00000 n \n");
				Write(table + "trailer\n<< /Size " + (offsets.Count + 1) + " /Root 1 0 R /Info " + offsets.Count + " 0 R >>\nstartxref\n" + xref + "\n%%EOF\n");
			}
			return GdPictureStatus.OK;
		}

		static string PdfText(string text) => (text ?? string.Empty).Replace("\\", "\\\\").Replace("(", "\\(").Replace(")", "\\)");

		public void Dispose()
		{
			foreach (var bitmap in _images.Values)
				bitmap.Dispose();
			_images.Clear();
		}
	}

	/// <summary>The toolkit's document viewer: here a control that draws a loaded image, zoomed.</summary>
	public class GdViewer : UserControl
	{
		Bitmap _image;
		double _zoom = 1;
		ViewerZoomMode _zoomMode = ViewerZoomMode.ZoomMode100;

		public GdViewer()
		{
			DoubleBuffered = true;
			SetStyle(ControlStyles.ResizeRedraw, true);
		}

		public event AfterZoomChangeEventHandler AfterZoomChange;

		public DisplayQuality DisplayQuality { get; set; } = DisplayQuality.DisplayQualityAutomatic;
		public ViewerDocumentAlignment DocumentAlignment { get; set; }
		public ViewerDocumentPosition DocumentPosition { get; set; }
		public bool ForceTemporaryModeForImage { get; set; }
		public bool ForceTemporaryModeForPDF { get; set; }
		public bool PDFShowDialogForPassword { get; set; } = true;
		public bool RegionsAreEditable { get; set; }
		/// <summary>
		/// ScrollBars, DocumentPosition, SilentMode, RegionsAreEditable and the temporary-mode and
		/// password settings are stored but never read. No scroll bars are drawn, so an image
		/// larger than the viewer is cut off at its right and bottom edges, where the GdPicture
		/// viewer lets the user scroll to it.
		/// </summary>
		public bool ScrollBars { get; set; } = true;
		public bool SilentMode { get; set; }
		public int PageWidth => _image?.Width ?? 0;
		public int PageHeight => _image?.Height ?? 0;

		public ViewerZoomMode ZoomMode
		{
			get => _zoomMode;
			set { _zoomMode = value; ApplyZoomMode(); }
		}

		public double Zoom
		{
			get => _zoom;
			set
			{
				if (value <= 0) return;
				_zoom = value;
				_zoomMode = ViewerZoomMode.ZoomModeCustom;
				Invalidate();
				AfterZoomChange?.Invoke();
			}
		}

		/// <summary>Shows an image file; PDF and unknown formats are refused.</summary>
		public GdPictureStatus DisplayFromFile(string filePath)
		{
			var format = FileFormats.Detect(filePath);
			if (format == DocumentFormat.DocumentFormatUNKNOWN || format == DocumentFormat.DocumentFormatPDF)
				return GdPictureStatus.UnsupportedImageFormat;
			Bitmap image;
			try { image = FileFormats.Load(filePath); }
			catch (Exception e) when (e is IOException || e is ArgumentException || e is UnauthorizedAccessException) { return GdPictureStatus.GenericError; }
			CloseDocument();
			_image = image;
			ApplyZoomMode();
			Invalidate();
			return GdPictureStatus.OK;
		}

		public void CloseDocument()
		{
			_image?.Dispose();
			_image = null;
			Invalidate();
		}

		public void Clear() => CloseDocument();

		public GdPictureStatus CopyToClipboard()
		{
			if (_image == null) return GdPictureStatus.GenericError;
			Clipboard.SetImage(_image);
			return GdPictureStatus.OK;
		}

		void ApplyZoomMode()
		{
			if (_image == null || ClientSize.Width == 0 || ClientSize.Height == 0) return;
			double fitWidth = (double)ClientSize.Width / _image.Width, fitHeight = (double)ClientSize.Height / _image.Height;
			double zoom = _zoomMode == ViewerZoomMode.ZoomModeFitToViewer ? Math.Min(fitWidth, fitHeight)
				: _zoomMode == ViewerZoomMode.ZoomModeWidthViewer ? fitWidth
				: _zoomMode == ViewerZoomMode.ZoomModeHeightViewer ? fitHeight
				: _zoomMode == ViewerZoomMode.ZoomMode100 ? 1 : _zoom;
			if (Math.Abs(zoom - _zoom) > 1e-9)
			{
				_zoom = zoom;
				AfterZoomChange?.Invoke();
			}
		}

		protected override void OnResize(EventArgs e)
		{
			base.OnResize(e);
			ApplyZoomMode();
		}

		protected override void OnPaint(PaintEventArgs e)
		{
			base.OnPaint(e);
			if (_image == null) return;
			int w = (int)(_image.Width * _zoom), h = (int)(_image.Height * _zoom);
			bool center = DocumentAlignment == ViewerDocumentAlignment.DocumentAlignmentMiddleCenter;
			int x = center ? Math.Max(0, (ClientSize.Width - w) / 2) : 0, y = center ? Math.Max(0, (ClientSize.Height - h) / 2) : 0;
			e.Graphics.InterpolationMode = DisplayQuality == DisplayQuality.DisplayQualityLow ? System.Drawing.Drawing2D.InterpolationMode.NearestNeighbor : System.Drawing.Drawing2D.InterpolationMode.HighQualityBicubic;
			e.Graphics.DrawImage(_image, x, y, w, h);
		}

		protected override void Dispose(bool disposing)
		{
			if (disposing) CloseDocument();
			base.Dispose(disposing);
		}
	}
}

namespace GdPicture14
{
	/// <summary>The toolkit's version-14 namespace, which the program imports; its types are those of GdPicture.</summary>
	public static class GdPictureVersion
	{
		public const int Major = 14;
	}
}
