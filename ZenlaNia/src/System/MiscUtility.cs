using System.Globalization;
using System.IO;

namespace System
{
	/// <summary>
	/// Small conversions of numbers, times and bytes.
	/// </summary>
	public static class LongUtility
	{
		/// <summary>
		/// A byte count in megabytes (1024 × 1024 bytes).
		/// </summary>
		public static double BytesToMegabytes(this long bytes) => bytes / 1024d / 1024d;

		/// <summary>
		/// A size in megabytes in gigabytes (1024 MB).
		/// </summary>
		public static double MegabytesToGigabytes(this double megabytes) => megabytes / 1024d;

		/// <summary>
		/// A size in megabytes (1024 × 1024 bytes) in bytes.
		/// </summary>
		public static long MegabytesToBytes(this double megabytes) => (long)(megabytes * 1024 * 1024);

		public static long MegabytesToBytes(this long megabytes) => megabytes * 1024 * 1024;

		public static long MegabytesToBytes(this int megabytes) => megabytes * 1024L * 1024L;

		public static double MegabytesToGigabytes(this long megabytes) => megabytes / 1024d;
	}

	public static class TimeSpanUtility
	{
		/// <summary>
		/// The duration as "1 d 2 h 3 min 4 s", leaving out leading zero parts.
		/// </summary>
		public static string ToReadableString(this TimeSpan timeSpan)
		{
			if (timeSpan < TimeSpan.Zero) return "-" + ToReadableString(timeSpan.Negate());
			if (timeSpan.TotalSeconds < 1) return timeSpan.TotalMilliseconds.ToString("0", CultureInfo.CurrentCulture) + " ms";
			var text = string.Empty;
			if (timeSpan.Days > 0) text += timeSpan.Days + " d ";
			if (timeSpan.TotalHours >= 1) text += timeSpan.Hours + " h ";
			if (timeSpan.TotalMinutes >= 1) text += timeSpan.Minutes + " min ";
			return text + timeSpan.Seconds + " s";
		}
	}

	public static class CultureInfoUtility
	{
		/// <summary>
		/// The culture of a language code such as "de" or "en-US"; false for codes .NET does not know.
		/// </summary>
		public static bool TryGetCultureInfo(this string languageCode, out CultureInfo cultureInfo)
		{
			cultureInfo = null;
			if (string.IsNullOrWhiteSpace(languageCode)) return false;
			try
			{
				cultureInfo = CultureInfo.GetCultureInfo(languageCode.Trim());
				return true;
			}
			catch (CultureNotFoundException)
			{
				return false;
			}
		}

		/// <summary>
		/// Whether text in the culture's language is typed through an input method editor (Chinese, Japanese, Korean).
		/// </summary>
		public static bool HasImeInput(this CultureInfo culture)
		{
			var language = culture?.TwoLetterISOLanguageName;
			return language == "zh" || language == "ja" || language == "ko";
		}
	}

	public static class StreamUtility
	{
		/// <summary>
		/// A readable stream over the bytes.
		/// </summary>
		public static MemoryStream ToStream(this byte[] bytes) => new MemoryStream(bytes ?? new byte[0], false);

		public static void ZipToStream(this Stream source, Stream destination, System.IO.Compression.CompressionLevel level)
		{
			using (var zip = new System.IO.Compression.GZipStream(destination, level, true))
			{
				source.CopyTo(zip);
			}
		}

		public static void UnZipToStream(this Stream source, Stream destination)
		{
			using (var unzip = new System.IO.Compression.GZipStream(source, System.IO.Compression.CompressionMode.Decompress, true))
			{
				unzip.CopyTo(destination);
			}
		}

		/// <summary>
		/// Writes the rest of <paramref name="source"/> GZip-compressed to <paramref name="destination"/> (which stays open).
		/// </summary>
		public static async System.Threading.Tasks.Task ZipToStreamAsync(this Stream source, Stream destination, System.IO.Compression.CompressionLevel level)
		{
			using (var zip = new System.IO.Compression.GZipStream(destination, level, true))
			{
				await source.CopyToAsync(zip).ConfigureAwait(false);
			}
		}

		/// <summary>
		/// Writes the GZip-compressed rest of <paramref name="source"/> uncompressed to <paramref name="destination"/> (which stays open).
		/// </summary>
		public static async System.Threading.Tasks.Task UnZipToStreamAsync(this Stream source, Stream destination)
		{
			using (var unzip = new System.IO.Compression.GZipStream(source, System.IO.Compression.CompressionMode.Decompress, true))
			{
				await unzip.CopyToAsync(destination).ConfigureAwait(false);
			}
		}
	}
}
