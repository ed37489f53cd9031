using System;
using System.Collections.Generic;
using System.IO;
using System.IO.Compression;
using System.Linq;
using System.Net;
using System.Text;
using System.Text.RegularExpressions;
using System.Threading.Tasks;
using System.Xml;
using System.Xml.Linq;

namespace ZenlaNia.Epub
{
	/// <summary>
	/// The forms <see cref="Document.Save"/> gives the book's text in.
	/// </summary>
	public enum SaveFormat
	{
		Plain,
		Html
	}

	/// <summary>
	/// An entry of a book's table of contents.
	/// </summary>
	public class NavPoint
	{
		public string Title { get; internal set; }

		/// <summary>
		/// The content file (and anchor) the entry points to, relative to the package.
		/// </summary>
		public string Source { get; internal set; }

		public List<NavPoint> Children { get; } = new List<NavPoint>();

		public override string ToString() => Title;
	}

	/// <summary>
	/// An EPUB e-book read from its file: the text of its content documents in reading order and its table of contents.
	/// </summary>
	public class Document : IDisposable
	{
		#region Fields

		static readonly Regex BodyRegex = new Regex(@"<body[^>]*>(?<body>.*)</body>", RegexOptions.Singleline | RegexOptions.IgnoreCase | RegexOptions.Compiled);
		static readonly Regex BlockEndRegex = new Regex(@"</(p|div|h[1-6]|li|tr|blockquote|section|article)>|<br\s*/?>", RegexOptions.IgnoreCase | RegexOptions.Compiled);
		static readonly Regex TagRegex = new Regex(@"<[^>]*>", RegexOptions.Compiled);
		static readonly Regex ScriptRegex = new Regex(@"<(script|style)[^>]*>.*?</\1>", RegexOptions.Singleline | RegexOptions.IgnoreCase | RegexOptions.Compiled);

		readonly List<string> _contentBodies = new List<string>();

		#endregion

		#region Constructors

		Document()
		{
		}

		#endregion

		#region Properties

		public List<NavPoint> NavPoints { get; } = new List<NavPoint>();

		#endregion

		#region Open

		/// <summary>
		/// Reads the book at <paramref name="path"/>. Throws <see cref="InvalidEpubException"/> when the file is no readable EPUB,
		/// <see cref="DRMViolationException"/> when its content is encrypted (DRM; font obfuscation does not count).
		/// </summary>
		public static Document Open(string path)
		{
			try
			{
				return OpenCore(path);
			}
			catch (Exception exception) when (exception is InvalidDataException || exception is XmlException)
			{
				throw new InvalidEpubException("The file is no readable EPUB: " + path, exception);
			}
		}

		static Document OpenCore(string path)
		{
			var document = new Document();
			using (var archive = ZipFile.OpenRead(path))
			{
				CheckEncryption(archive);

				var container = LoadXml(archive, "META-INF/container.xml") ?? throw new InvalidEpubException("The file has no EPUB container: " + path);
				var packagePath = container.Descendants().FirstOrDefault(e => e.Name.LocalName == "rootfile")?.Attribute("full-path")?.Value
					?? throw new InvalidEpubException("The EPUB container names no package.");
				var package = LoadXml(archive, packagePath) ?? throw new InvalidEpubException("The EPUB package is missing: " + packagePath);
				var packageFolder = GetFolder(packagePath);

				var manifest = package.Descendants().Where(e => e.Name.LocalName == "item")
					.Select(e => new { Id = (string)e.Attribute("id"), Href = (string)e.Attribute("href"), MediaType = (string)e.Attribute("media-type"), Properties = (string)e.Attribute("properties") })
					.Where(item => item.Id != null && item.Href != null)
					.GroupBy(item => item.Id).ToDictionary(group => group.Key, group => group.First());

				foreach (var idref in package.Descendants().Where(e => e.Name.LocalName == "itemref").Select(e => (string)e.Attribute("idref")))
				{
					if (idref == null || !manifest.TryGetValue(idref, out var item)) continue;
					var content = ReadText(archive, Combine(packageFolder, item.Href));
					if (content == null) continue;
					var body = BodyRegex.Match(content);
					document._contentBodies.Add(body.Success ? body.Groups["body"].Value : content);
				}

				var ncx = manifest.Values.FirstOrDefault(item => item.MediaType == "application/x-dtbncx+xml");
				var nav = manifest.Values.FirstOrDefault(item => (item.Properties ?? string.Empty).Split(' ').Contains("nav"));
				if (ncx != null) document.ReadNcx(LoadXml(archive, Combine(packageFolder, ncx.Href)));
				else if (nav != null) document.ReadNav(LoadXml(archive, Combine(packageFolder, nav.Href)));
			}
			return document;
		}

		public static Task<Document> OpenAsync(string path) => Task.Run(() => Open(path));

		/// <summary>
		/// Font obfuscation algorithms (IDPF, Adobe); any other encryption of an entry is DRM.
		/// </summary>
		static readonly string[] FontObfuscationAlgorithms = { "http://www.idpf.org/2008/embedding", "http://ns.adobe.com/pdf/enc#RC" };

		static void CheckEncryption(ZipArchive archive)
		{
			if (archive.GetEntry("META-INF/rights.xml") != null) throw new DRMViolationException("The EPUB is protected by DRM (META-INF/rights.xml).");

			var encryption = LoadXml(archive, "META-INF/encryption.xml");
			if (encryption == null) return;
			foreach (var encryptedData in encryption.Descendants().Where(e => e.Name.LocalName == "EncryptedData"))
			{
				var algorithm = (string)encryptedData.Descendants().FirstOrDefault(e => e.Name.LocalName == "EncryptionMethod")?.Attribute("Algorithm");
				if (!FontObfuscationAlgorithms.Contains(algorithm, StringComparer.Ordinal))
				{
					throw new DRMViolationException("The EPUB content is encrypted (" + algorithm + ").");
				}
			}
		}

		void ReadNcx(XDocument ncx)
		{
			var navMap = ncx?.Descendants().FirstOrDefault(e => e.Name.LocalName == "navMap");
			if (navMap == null) return;

			void Read(XElement parent, List<NavPoint> target)
			{
				foreach (var element in parent.Elements().Where(e => e.Name.LocalName == "navPoint"))
				{
					var navPoint = new NavPoint
					{
						Title = element.Elements().FirstOrDefault(e => e.Name.LocalName == "navLabel")?.Elements().FirstOrDefault(e => e.Name.LocalName == "text")?.Value.Trim(),
						Source = (string)element.Elements().FirstOrDefault(e => e.Name.LocalName == "content")?.Attribute("src")
					};
					target.Add(navPoint);
					Read(element, navPoint.Children);
				}
			}

			Read(navMap, NavPoints);
		}

		void ReadNav(XDocument nav)
		{
			var toc = nav?.Descendants().FirstOrDefault(e => e.Name.LocalName == "nav" && e.Attributes().Any(a => a.Name.LocalName == "type" && a.Value == "toc"))
				?? nav?.Descendants().FirstOrDefault(e => e.Name.LocalName == "nav");
			var list = toc?.Elements().FirstOrDefault(e => e.Name.LocalName == "ol");
			if (list == null) return;

			void Read(XElement ol, List<NavPoint> target)
			{
				foreach (var li in ol.Elements().Where(e => e.Name.LocalName == "li"))
				{
					var link = li.Elements().FirstOrDefault(e => e.Name.LocalName == "a" || e.Name.LocalName == "span");
					var navPoint = new NavPoint { Title = link?.Value.Trim(), Source = (string)link?.Attribute("href") };
					target.Add(navPoint);
					var sublist = li.Elements().FirstOrDefault(e => e.Name.LocalName == "ol");
					if (sublist != null) Read(sublist, navPoint.Children);
				}
			}

			Read(list, NavPoints);
		}

		#endregion

		#region Save

		/// <summary>
		/// The book's text in reading order: as plain text (paragraphs on lines of their own) or as one HTML document.
		/// </summary>
		public string Save(SaveFormat format)
		{
			if (format == SaveFormat.Html)
			{
				var html = new StringBuilder("<!DOCTYPE html>\r\n<html><head><meta charset=\"utf-8\"></head><body>\r\n");
				foreach (var body in _contentBodies) html.Append(ScriptRegex.Replace(body, string.Empty)).Append("\r\n");
				return html.Append("</body></html>\r\n").ToString();
			}

			var text = new StringBuilder();
			foreach (var body in _contentBodies)
			{
				var withBreaks = BlockEndRegex.Replace(ScriptRegex.Replace(body, string.Empty), "\n");
				var plain = WebUtility.HtmlDecode(TagRegex.Replace(withBreaks, string.Empty));
				foreach (var line in plain.Split('\n').Select(l => Regex.Replace(l, @"\s+", " ").Trim()).Where(l => l.Length > 0)) text.AppendLine(line);
			}
			return text.ToString();
		}

		/// <summary>
		/// The table of contents as rich text, one indented paragraph per entry; empty when the book has none.
		/// </summary>
		public string GetTableOfContentAsRtf()
		{
			if (!NavPoints.Any()) return string.Empty;
			var rtf = new StringBuilder(@"{\rtf1\ansi\deff0{\fonttbl{\f0 Segoe UI;}}\f0\fs20 ");

			void Write(IEnumerable<NavPoint> navPoints, int level)
			{
				foreach (var navPoint in navPoints)
				{
					rtf.Append(@"\pard\li").Append(level * 360).Append(' ').Append(EscapeRtf(navPoint.Title ?? string.Empty)).Append(@"\par ");
					Write(navPoint.Children, level + 1);
				}
			}

			Write(NavPoints, 0);
			return rtf.Append('}').ToString();
		}

		static string EscapeRtf(string text)
		{
			var sb = new StringBuilder();
			foreach (var c in text)
			{
				if (c == '\\' || c == '{' || c == '}') sb.Append('\\').Append(c);
				else if (c > 127) sb.Append(@"\u").Append((short)c).Append('?');
				else sb.Append(c);
			}
			return sb.ToString();
		}

		#endregion

		#region Close

		public void Close()
		{
			_contentBodies.Clear();
			NavPoints.Clear();
		}

		public void Dispose() => Close();

		#endregion

		#region Helpers

		static string GetFolder(string path)
		{
			var index = path.LastIndexOf('/');
			return index < 0 ? string.Empty : path.Substring(0, index + 1);
		}

		static string Combine(string folder, string href)
		{
			var path = Uri.UnescapeDataString((href ?? string.Empty).Split('#')[0]);
			var parts = new List<string>((folder + path).Split('/'));
			for (var i = 0; i < parts.Count; i++)
			{
				if (parts[i] == "..") { parts.RemoveAt(i); if (i > 0) parts.RemoveAt(--i); i--; }
				else if (parts[i] == ".") { parts.RemoveAt(i); i--; }
			}
			return string.Join("/", parts);
		}

		static string ReadText(ZipArchive archive, string entryPath)
		{
			var entry = archive.GetEntry(entryPath) ?? archive.Entries.FirstOrDefault(e => string.Equals(e.FullName, entryPath, StringComparison.OrdinalIgnoreCase));
			if (entry == null) return null;
			using (var reader = new StreamReader(entry.Open(), Encoding.UTF8, true))
			{
				return reader.ReadToEnd();
			}
		}

		static XDocument LoadXml(ZipArchive archive, string entryPath)
		{
			var text = ReadText(archive, entryPath);
			if (text == null) return null;
			try
			{
				using (var reader = XmlReader.Create(new StringReader(text), new XmlReaderSettings { DtdProcessing = DtdProcessing.Ignore, XmlResolver = null }))
				{
					return XDocument.Load(reader);
				}
			}
			catch (XmlException)
			{
				return null;
			}
		}

		#endregion
	}
}
