using System.Drawing;
using System.IO;
using System.Linq;
using System.Runtime.InteropServices;
using System.Text;
using System.Text.RegularExpressions;

namespace System
{
	/// <summary>
	/// Helpers for addresses of attachments and web pages.
	/// </summary>
	public static class UriUtility
	{
		#region Regexes

		public static readonly Regex DoiRegex = new Regex(@"(?<DOI>10\.\d{4,9}/[^\s""<>]+)", RegexOptions.Compiled | RegexOptions.IgnoreCase);

		public static readonly Regex PmcIdRegex = new Regex(@"^\s*(PMC)?\d{5,9}\s*$|ncbi\.nlm\.nih\.gov/pmc/articles/PMC\d+", RegexOptions.Compiled | RegexOptions.IgnoreCase);

		public static readonly Regex ArxivRegex = new Regex(@"arxiv\.org/(abs|pdf)/|^\s*(arxiv:)?\d{4}\.\d{4,5}(v\d+)?\s*$", RegexOptions.Compiled | RegexOptions.IgnoreCase);

		#endregion

		#region Create and escape

		/// <summary>
		/// An absolute address for text that is one, a file address for a rooted path, else a relative address.
		/// </summary>
		/// <summary>
		/// Like <see cref="CreateUri(string)"/>; text that makes no address gives null, or throws when <paramref name="throwOnError"/>.
		/// </summary>
		public static Uri CreateUri(this string text, bool throwOnError)
		{
			try
			{
				return CreateUri(text);
			}
			catch (UriFormatException) when (!throwOnError)
			{
				return null;
			}
		}

		public static Uri CreateUri(string text)
		{
			text = (text ?? string.Empty).Trim();
			if (Uri.TryCreate(text, UriKind.Absolute, out var absolute)) return absolute;
			if (text.Length > 0 && Path.IsPathRooted(text) && Uri.TryCreate(Path.GetFullPath(text), UriKind.Absolute, out var file)) return file;
			return new Uri(text, UriKind.RelativeOrAbsolute);
		}

		public static string UnescapeDataString(string text)
		{
			if (string.IsNullOrEmpty(text)) return text;
			try
			{
				return Uri.UnescapeDataString(text.Replace('+', ' '));
			}
			catch (UriFormatException)
			{
				return text;
			}
		}

		public static Uri Unescape(this Uri uri, UriKind kind) => uri == null ? null : new Uri(UnescapeDataString(uri.OriginalString), kind);

		#endregion

		#region Referrers

		const string ReferrerParameter = "referrer";
		const string ReferrerValue = "Citavi";

		/// <summary>
		/// The address with the program named as referrer in its query (web addresses only).
		/// </summary>
		public static Uri AddReferrers(this Uri uri)
		{
			if (uri == null || !uri.IsAbsoluteUri || (uri.Scheme != Uri.UriSchemeHttp && uri.Scheme != Uri.UriSchemeHttps)) return uri;
			if (Regex.IsMatch(uri.Query, "[?&]" + ReferrerParameter + "=", RegexOptions.IgnoreCase)) return uri;
			var builder = new UriBuilder(uri);
			var query = builder.Query.TrimStart('?');
			builder.Query = (query.Length > 0 ? query + "&" : string.Empty) + ReferrerParameter + "=" + ReferrerValue;
			return builder.Uri;
		}

		/// <summary>
		/// The address without the referrer that <see cref="AddReferrers"/> puts in.
		/// </summary>
		public static Uri RemoveReferrers(this Uri uri)
		{
			if (uri == null || !uri.IsAbsoluteUri || uri.Query.Length == 0) return uri;
			var parts = uri.Query.TrimStart('?').Split('&').Where(part => !part.StartsWith(ReferrerParameter + "=", StringComparison.OrdinalIgnoreCase)).ToArray();
			var builder = new UriBuilder(uri) { Query = string.Join("&", parts) };
			return builder.Uri;
		}

		#endregion

		#region Files

		/// <summary>
		/// The local path of a file address; the original text of any other address; null for null.
		/// Not an extension, so that files with 'using static System.UriUtility' can call it by its name; the extension is <see cref="UriExtensions.GetLocalPathSafe"/>.
		/// </summary>
		public static string GetLocalPathSafe(Uri uri)
		{
			if (uri == null) return null;
			try
			{
				return uri.IsAbsoluteUri && uri.IsFile ? uri.LocalPath : UnescapeDataString(uri.OriginalString);
			}
			catch (InvalidOperationException)
			{
				return uri.OriginalString;
			}
		}

		/// <summary>
		/// The file of a file address; null for other addresses.
		/// </summary>
		public static FileInfo GetFileInfo(this Uri uri)
		{
			if (uri == null || !uri.IsAbsoluteUri || !uri.IsFile) return null;
			try
			{
				return new FileInfo(uri.LocalPath);
			}
			catch (Exception exception) when (exception is ArgumentException || exception is PathTooLongException || exception is NotSupportedException)
			{
				return null;
			}
		}

		public static bool IsExistingFile(this Uri uri) => GetFileInfo(uri)?.Exists == true;

		/// <summary>
		/// The folder of a file address; null for other addresses.
		/// </summary>
		public static DirectoryInfo GetDirectoryInfo(this Uri uri) => uri != null && uri.IsAbsoluteUri && uri.IsFile ? new DirectoryInfo(uri.LocalPath) : null;

		public static bool IsExistingDirectory(this Uri uri) => GetDirectoryInfo(uri)?.Exists == true;

		#endregion

		#region Icons and programs

		public enum IconSize
		{
			Small,
			Large
		}

		/// <summary>
		/// The icon of the file's type (the system's document icon for other addresses) as an image of the size asked for.
		/// </summary>
		public static Image GetIcon(this Uri uri, IconSize size = IconSize.Small)
		{
			var pixels = size == IconSize.Small ? 16 : 32;
			Icon icon = null;
			var file = GetFileInfo(uri);
			if (file != null && file.Exists)
			{
				try
				{
					icon = Icon.ExtractAssociatedIcon(file.FullName);
				}
				catch (Exception exception) when (exception is ArgumentException || exception is IOException || exception is ExternalException)
				{
					icon = null;
				}
			}
			using (var source = (icon ?? SystemIcons.WinLogo).ToBitmap())
			{
				return new Bitmap(source, new Size(pixels, pixels));
			}
		}

		/// <summary>
		/// The name of the program that opens the file (e.g. "Adobe Acrobat"); for web addresses the browser's; empty where it cannot be found.
		/// </summary>
		public static string GetExecutablesFriendlyName(this Uri uri)
		{
			if (uri == null) return string.Empty;
			var association = uri.IsAbsoluteUri && !uri.IsFile ? uri.Scheme : Path.GetExtension(GetLocalPathSafe(uri));
			if (string.IsNullOrEmpty(association)) return string.Empty;
			try
			{
				uint length = 0;
				AssocQueryString(0, AssocStrFriendlyAppName, association, null, null, ref length);
				if (length == 0) return string.Empty;
				var sb = new StringBuilder((int)length);
				return AssocQueryString(0, AssocStrFriendlyAppName, association, null, sb, ref length) == 0 ? sb.ToString() : string.Empty;
			}
			catch (Exception exception) when (exception is DllNotFoundException || exception is EntryPointNotFoundException)
			{
				return string.Empty;
			}
		}

		const int AssocStrFriendlyAppName = 4;

		[DllImport("shlwapi.dll", CharSet = CharSet.Unicode)]
		static extern uint AssocQueryString(int flags, int str, string association, string extra, StringBuilder output, ref uint outputLength);

		#endregion

		#region ToString

		/// <summary>
		/// The address written in <paramref name="style"/>.
		/// </summary>
		public static string ToString(this Uri uri, UriFormatStyle style)
		{
			if (uri == null) return string.Empty;
			if (!uri.IsAbsoluteUri) return style <= UriFormatStyle.AbsoluteUriNoQueryOrFragment ? uri.OriginalString : UnescapeDataString(uri.OriginalString);

			switch (style)
			{
				case UriFormatStyle.Default:
				case UriFormatStyle.Absolute:
				case UriFormatStyle.AbsoluteUri:
				case UriFormatStyle.Escaped:
				case UriFormatStyle.Intranet:
				case UriFormatStyle.PathAndQuery:
				case UriFormatStyle.ResourceIdentifier:
					return uri.AbsoluteUri;

				case UriFormatStyle.AbsoluteUriNoQueryOrFragment:
					return uri.GetLeftPart(UriPartial.Path);

				case UriFormatStyle.ShowPath:
				case UriFormatStyle.ExactSubfolder:
					return uri.IsFile ? uri.LocalPath : UnescapeDataString(uri.Host + uri.PathAndQuery);

				case UriFormatStyle.Compact:
				case UriFormatStyle.Minimal:
				case UriFormatStyle.ShortRelative:
				case UriFormatStyle.ToTitleString:
					if (uri.IsFile) return Path.GetFileName(uri.LocalPath);
					var lastSegment = UnescapeDataString(uri.Segments.LastOrDefault()?.Trim('/') ?? string.Empty);
					return lastSegment.Length == 0 ? uri.Host : uri.Host + "/\u2026/" + lastSegment;

				default:
					return uri.IsFile ? uri.LocalPath : UnescapeDataString(uri.AbsoluteUri);
			}
		}

		#endregion
	}
}
