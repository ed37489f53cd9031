// Stands in for IFilterTextReader.FilterReader, which reads the text of a document through the
// Windows IFilter handlers. Those handlers are not here, so the reader extracts the text itself:
// the XML text of Office Open XML and OpenDocument files, RTF without its control words, HTML/XML
// without tags, and anything else as plain text.
using System;
using System.IO;
using System.IO.Compression;
using System.Linq;
using System.Net;
using System.Text;
using System.Text.RegularExpressions;
using System.Xml.Linq;

namespace IFilterTextReader
{
	public class FilterReader : TextReader
	{
		readonly StringReader _reader;

		public FilterReader(string fileName)
		{
			_reader = new StringReader(Extract(fileName));
		}

		static string Extract(string fileName)
		{
			var bytes = File.ReadAllBytes(fileName);
			if (bytes.Length > 1 && bytes[0] == 'P' && bytes[1] == 'K')
				return ZipText(bytes);
			string text;
			using (var reader = new StreamReader(new MemoryStream(bytes), Encoding.Default, true))
				text = reader.ReadToEnd();
			if (text.StartsWith(@"{\rtf", StringComparison.Ordinal))
				return RtfText(text);
			var extension = Path.GetExtension(fileName).ToLowerInvariant();
			if (extension == ".htm" || extension == ".html" || extension == ".xml" || extension == ".xhtml")
				return WebUtility.HtmlDecode(Regex.Replace(Regex.Replace(text, @"<(script|style)[\s\S]*?</\1>", " ", RegexOptions.IgnoreCase), "<[^>]+>", " "));
			return text;
		}

		/// <summary>The text nodes of the document parts of an OOXML or ODF package, a paragraph per line.</summary>
		static string ZipText(byte[] bytes)
		{
			var text = new StringBuilder();
			using (var zip = new ZipArchive(new MemoryStream(bytes), ZipArchiveMode.Read))
			{
				var parts = zip.Entries.Where(e => e.FullName == "word/document.xml" || e.FullName == "content.xml" || e.FullName == "xl/sharedStrings.xml"
					|| Regex.IsMatch(e.FullName, @"^ppt/slides/slide\d+\.xml$") || Regex.IsMatch(e.FullName, @"^word/(footnotes|endnotes)\.xml$"));
				foreach (var part in parts)
				{
					XDocument xml;
					using (var stream = part.Open())
						xml = XDocument.Load(stream);
					foreach (var paragraph in xml.Descendants().Where(e => e.Name.LocalName == "p" || e.Name.LocalName == "h" || e.Name.LocalName == "si"))
						if (!paragraph.Ancestors().Any(a => a.Name.LocalName == "p"))
							text.AppendLine(string.Concat(paragraph.DescendantNodes().OfType<XText>().Select(t => t.Value)));
				}
			}
			return text.ToString();
		}

		static string RtfText(string rtf)
		{
			var text = Regex.Replace(rtf, @"\{\\\*[^{}]*(\{[^{}]*\}[^{}]*)*\}|\{\\(fonttbl|colortbl|stylesheet|info|pict)[^{}]*(\{[^{}]*\}[^{}]*)*\}", string.Empty);
			text = Regex.Replace(text, @"\\(par|line)\b ?", "\n");
			text = Regex.Replace(text, @"\\'([0-9a-fA-F]{2})", m => ((char)Convert.ToByte(m.Groups[1].Value, 16)).ToString());
			text = Regex.Replace(text, @"\\u(-?\d+)\??", m => ((char)(int.Parse(m.Groups[1].Value) & 0xFFFF)).ToString());
			text = Regex.Replace(text, @"\\[a-zA-Z]+-?\d* ?|[{}]", string.Empty);
			return text.Replace(@"\\", @"\");
		}

		public override int Peek() => _reader.Peek();
		public override int Read() => _reader.Read();
		public override int Read(char[] buffer, int index, int count) => _reader.Read(buffer, index, count);
		public override string ReadToEnd() => _reader.ReadToEnd();
		public override string ReadLine() => _reader.ReadLine();

		protected override void Dispose(bool disposing)
		{
			if (disposing) _reader.Dispose();
			base.Dispose(disposing);
		}
	}
}
