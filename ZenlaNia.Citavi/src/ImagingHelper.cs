/*
 * FileInfo extension methods that sort a file by the document format GdPicture reports for it, and
 * that produce an image from a PDF file.
 */
using System;
using System.Drawing;
using System.IO;
using GdPicture;
using ZenlaNia.ApplicationInsights;
using ZenlaNia.Drawing;
using ZenlaNia.Pdf;

namespace ZenlaNia.Citavi
{
	public static class ImagingHelper
	{
		public static bool IsImage(this FileInfo fileInfo)
		{
			var docManager = new GdPictureImaging();
			var documentFormat = docManager.GetDocumentFormatFromFile(fileInfo.FullName);

			// Any recognised format except PDF counts as an image, so both unknown files and PDFs
			// return false.
			if (documentFormat == GdPicture.DocumentFormat.DocumentFormatUNKNOWN || documentFormat == GdPicture.DocumentFormat.DocumentFormatPDF)
				return false;

			return true;
		}

		public static bool IsPdf(this FileInfo fileInfo)
		{
			var docManager = new GdPictureImaging();
			var documentFormat = docManager.GetDocumentFormatFromFile(fileInfo.FullName);

			return documentFormat == GdPicture.DocumentFormat.DocumentFormatPDF;
		}

		public static Image GetImageFromPdf(this FileInfo fileInfo)
		{
			// Returns null when the document cannot be enabled or when any step throws; exceptions
			// are tracked, not rethrown.
			try
			{
				var pdfDocument = new Pdf.Document(fileInfo.FullName);
				if (pdfDocument.Enable())
					return pdfDocument.GetImage(1);
			}
			catch (Exception ex)
			{
				ex.TrackException();
			}
			return null;
		}
	}
}
