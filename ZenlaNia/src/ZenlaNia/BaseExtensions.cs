/*
 * Gathers extension methods for strings, numbers, file system entries, collections, XmlDocument
 * and SplitContainer. Each is a one-line pass-through to a static helper class, so behaviour, null
 * handling and exceptions are those of the helper.
 */
using System;
using System.Collections.Generic;
using System.Globalization;
using System.IO;
using System.Security.AccessControl;
using System.Security.Principal;

namespace ZenlaNia
{
	/// <summary>
	/// The base extension methods that files of the ZenlaNia namespaces call without importing System, System.IO or
	/// System.Collections.Generic (where the helpers live). Each passes the call on.
	/// </summary>
	public static class BaseExtensions
	{
		#region Strings

		public static string FormatSmart(this string format, params object[] args) => StringUtility.FormatSmart(format, args);

		public static string AsLink(this string text, string linkTarget) => StringUtility.AsLink(text, linkTarget);

		public static string Truncate(this string value, int maxLength) => StringUtility.Truncate(value, maxLength);

		public static string Truncate(this string value, int maxLength, bool appendEllipsis) => StringUtility.Truncate(value, maxLength, appendEllipsis);

		public static string FlattenHyperlinks(this string text) => StringUtility.FlattenHyperlinks(text);

		public static string EscapeCurlyBraces(this string text) => StringUtility.EscapeCurlyBraces(text);

		public static bool HasImeInput(this CultureInfo culture) => CultureInfoUtility.HasImeInput(culture);

		public static string TrimStartWithChecks(this string value, params char[] trimChars) => StringUtility.TrimStartWithChecks(value, trimChars);

		public static string TrimEndWithChecks(this string value, params char[] trimChars) => StringUtility.TrimEndWithChecks(value, trimChars);

		#endregion

		#region Numbers

		public static double MegabytesToGigabytes(this long megabytes) => LongUtility.MegabytesToGigabytes(megabytes);

		public static double MegabytesToGigabytes(this double megabytes) => LongUtility.MegabytesToGigabytes(megabytes);

		#endregion

		#region Files

		public static bool IsBelowFolder(this DirectoryInfo directory, string folder) => Path2.IsBelowFolder(directory, folder);

		public static bool IsBelowFolder(this FileInfo file, string folder) => Path2.IsBelowFolder(file, folder);

		public static bool CheckAccess(this FileSystemInfo fileOrFolder, WindowsIdentity identity, FileSystemRights rights) => Path2.CheckAccess(fileOrFolder, identity, rights);

		#endregion

		#region Collections

		/// <summary>
		/// For a receiver typed List&lt;T&gt;, the instance method List&lt;T&gt;.ForEach wins over
		/// this extension; this one is used for other sequences.
		/// </summary>
		public static void ForEach<T>(this IEnumerable<T> items, Action<T> action) => CollectionUtility.ForEach(items, action);

		public static int FindFirstIndex<T>(this IEnumerable<T> items, Func<T, bool> match) => CollectionUtility.FindFirstIndex(items, match);

		public static void RemoveFromCount<T>(this IList<T> list, int count) => CollectionUtility.RemoveFromCount(list, count);

		public static void AddIfNotNull<T>(this ICollection<T> collection, T item) => CollectionUtility.AddIfNotNull(collection, item);

		/// <summary>
		/// For a receiver typed List&lt;T&gt;, List&lt;T&gt;.RemoveAll is chosen instead; this
		/// extension serves other ICollection&lt;T&gt; types.
		/// </summary>
		public static int RemoveAll<T>(this ICollection<T> collection, Predicate<T> match) => CollectionUtility.RemoveAll(collection, match);

		#endregion

		#region Xml and forms

		/// <summary>
		/// Null, or a document without child nodes, gives null; otherwise the document's OuterXml.
		/// </summary>
		public static string SaveToString(this System.Xml.XmlDocument document) => System.Xml.XmlReaderUtility.SaveToString(document);

		/// <summary>
		/// A null container is ignored. The distance is clamped between Panel1MinSize and the size
		/// minus Panel2MinSize and the splitter width: with a vertical width of 500, Panel2MinSize
		/// 100 and a splitter of 4, it is at most 396. When that maximum is below Panel1MinSize,
		/// nothing is set.
		/// </summary>
		public static void SetSplitterDistance(this System.Windows.Forms.SplitContainer splitContainer, int splitterDistance) => System.Windows.Forms.FormUtility.SetSplitterDistance(splitContainer, splitterDistance);

		#endregion
	}
}
