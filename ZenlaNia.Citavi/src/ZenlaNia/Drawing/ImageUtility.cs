using System.Drawing;
using System;
using System.IO;
using System.Drawing.Imaging;
using System.Linq;
using System.Runtime.InteropServices;

namespace ZenlaNia.Drawing;

/// <summary>
/// Provides helper methods for images.
/// </summary>
public static class ImageUtility
{
	#region Methods

	/// <summary>
	/// Saves this image in a format other than its current format.
	/// </summary>
	/// <param name="sourceFilePath">The source file path.</param>
	/// <param name="targetFilePath">The target file path.</param>
	/// <param name="format">The format.</param>
	public static void SaveAs(string sourceFilePath, string targetFilePath, ImageFormat format)
	{
		GdPicture.GdPictureImaging imaging = new();
		int imageId = 0;
		try
		{
			// imageId stays 0 if loading throws, so the finally block releases only a loaded
			// image.
			imageId = imaging.CreateGdPictureImageFromFile(sourceFilePath);
			switch (format)
			{
				case ImageFormat.BMP:
					imaging.SaveAsBMP(imageId, targetFilePath);
					break;
				case ImageFormat.GIF:
					imaging.SaveAsGIF(imageId, targetFilePath);
					break;
				case ImageFormat.PDF:
					imaging.SaveAsPDF(imageId, targetFilePath, false, string.Empty, string.Empty, string.Empty, string.Empty, string.Empty);
					break;
				case ImageFormat.PNG:
					imaging.SaveAsPNG(imageId, targetFilePath);
					break;
				case ImageFormat.TIF:
					imaging.SaveAsTIFF(imageId, targetFilePath, GdPicture.TiffCompression.TiffCompressionNONE);
					break;
				// Any format not listed, JPEG included, is saved as JPEG.
				default:
					imaging.SaveAsJPEG(imageId, targetFilePath);
					break;
			}
		}
		finally
		{
			if (imageId != 0)
				imaging.ReleaseGdPictureImage(imageId);
		}
	}
	#endregion

	#region ContentType
	/// <summary>
	/// Gets the file extension from content type.
	/// </summary>
	/// <param name="contentType">Type of the content.</param>
	/// <returns></returns>
	public static string GetFileExtensionFromContentType(string contentType)
	{
		// A null or unknown content type yields ".png". Matching ignores case, and "image/jpg" and
		// "image/jpeg" both map to ".jpg".
		return contentType?.ToLowerInvariant() switch
		{
			"image/png" => ".png",
			"image/jpg" or "image/jpeg" => ".jpg",
			"image/gif" => ".gif",
			"image/bmp" => ".bmp",
			"image/tiff" => ".tiff",
			"image/webp" => ".webp",
			_ => ".png",// default or for unknown
		};
	}
	#endregion

	#region Resize
	/// <summary>
	/// Height follows the width ratio and is truncated; e.g. 400x300 at width 200 gives 200x150,
	/// 300x400 at width 200 gives 200x266.
	/// </summary>
	public static Bitmap ResizeProportionally(this Bitmap bitmap, int newWidth)
	{
		float width = bitmap.Width;
		float height = bitmap.Height;

		if (width == height)
		{
			width = newWidth;
			height = newWidth;
		}
		else
		{
			height *= newWidth / width;
			width = newWidth;
		}

		return new Bitmap(bitmap, new Size((int)width, (int)height));
	}

	/// <summary>
	/// Resizes the bitmap proportionally.
	/// </summary>
	/// <param name="bitmap">The bitmap.</param>
	/// <param name="newWidth">The new width.</param>
	/// <param name="newHeight">The new height.</param>
	public static Bitmap ResizeProportionally(this Bitmap bitmap, int newWidth, int newHeight)
	{
		float width = bitmap.Width;
		float height = bitmap.Height;

		// Square input takes both targets as given, even when they differ, so its aspect is not
		// kept.
		if (width == height)
		{
			width = newWidth;
			height = newHeight;
		}
		else if (width > height)
		{
			// Landscape images are fitted by width and portrait by height; the other target is
			// ignored, so the result may exceed it. E.g. 800x600 to 400x100 gives 400x300.
			height *= newWidth / width;
			width = newWidth;
		}
		else if (height > width)
		{
			width *= newHeight / height;
			height = newHeight;
		}

		return new Bitmap(bitmap, new Size((int)width, (int)height));
	}
	#endregion

	#region JPEG Compression

	private static ImageCodecInfo GetEncoderInfo(string mimeType)
	{
		ImageCodecInfo[] encoders = ImageCodecInfo.GetImageEncoders();
		for (int i = 0; i < encoders.Length; i++)
		{
			// Exact, case-sensitive match against the registered GDI+ encoder MIME types.
			if (encoders[i].MimeType == mimeType)
				return encoders[i];
		}

		return null;
	}

	/// <summary>
	/// Shrinks the image step by step, each step to scaleStep of the width before, until it takes
	/// at most maxBytes in its own format; fails once the width would fall below minScale of the
	/// original. An image that is small enough already is returned as it is.
	/// </summary>
	public static bool TryResizeImage(byte[] imageData, double scaleStep, double minScale, long maxBytes, out byte[] resizedImageData)
	{
		resizedImageData = null;

		if (imageData == null || imageData.Length == 0)
			return false;

		if (imageData.Length <= maxBytes)
		{
			resizedImageData = imageData;
			return true;
		}

		using (var originalStream = new MemoryStream(imageData))
		using (var original = new Bitmap(originalStream))
		{
			var format = original.RawFormat.Equals(System.Drawing.Imaging.ImageFormat.MemoryBmp) ? System.Drawing.Imaging.ImageFormat.Png : original.RawFormat;

			for (var scale = scaleStep; scale >= minScale; scale *= scaleStep)
			{
				var width = Math.Max(1, (int)(original.Width * scale));

				using (var resized = original.ResizeProportionally(width))
				using (var resizedStream = new MemoryStream())
				{
					resized.Save(resizedStream, format);

					if (resizedStream.Length <= maxBytes)
					{
						resizedImageData = resizedStream.ToArray();
						return true;
					}
				}
			}
		}

		return false;
	}

	/// <summary>
	/// Compresses an image using JPEG quality adjustment to meet a target file size.
	/// </summary>
	/// <param name="imageBytes">The original image bytes.</param>
	/// <param name="targetSizeBytes">Target file size in bytes.</param>
	/// <returns>Compressed image bytes, or null if compression failed.</returns>
	public static byte[] CompressImageWithJpegQuality(byte[] imageBytes, int targetSizeBytes)
	{
		if (imageBytes == null || imageBytes.Length == 0)
			throw new ArgumentException(Resources.Strings.ImageUtility_CannotCompressImageWithNoData, nameof(imageBytes));

		try
		{
			// Quality levels to try, in order of preference
			int[] qualityLevels = [85, 70, 55, 40, 25];

			using (var originalStream = new MemoryStream(imageBytes))
			using (var originalImage = Image.FromStream(originalStream))
			{
				var encoderInfo = GetEncoderInfo("image/jpeg");
				if (encoderInfo == null)
					return null;

				// If no level fits, the smallest attempt is returned, which may still exceed
				// targetSizeBytes.
				byte[] smallestResult = null;

				// Try each quality level
				foreach (var quality in qualityLevels)
				{
					using (var compressedStream = new MemoryStream())
					{
						var encoderParams = new EncoderParameters(1);
						encoderParams.Param[0] = new EncoderParameter(System.Drawing.Imaging.Encoder.Quality, quality);

						originalImage.Save(compressedStream, encoderInfo, encoderParams);
						var compressedBytes = compressedStream.ToArray();

						// If we meet the target size, return this result
						if (compressedBytes.Length <= targetSizeBytes)
							return compressedBytes;

						// Keep track of the smallest result so far
						if (smallestResult == null || compressedBytes.Length < smallestResult.Length)
							smallestResult = compressedBytes;
					}
				}

				// If we couldn't meet the target size, return the smallest result we achieved
				return smallestResult;
			}
		}
		catch
		{
			return null;
		}
	}

	#endregion
}
