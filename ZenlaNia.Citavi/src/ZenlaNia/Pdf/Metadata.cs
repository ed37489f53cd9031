using System.Collections.Generic;
using System.Linq;
using System.Security;
using System.Text;
using System.Text.RegularExpressions;

namespace ZenlaNia.Pdf
{
	/// <summary>
	/// The bibliographic data of a PDF: title, subject, authors and keywords from its document
	/// information, and the reference as RIS, which Citavi writes into the XMP metadata.
	/// </summary>
	public class Metadata
	{
		#region Fields

		const string CitaviNamespace = "http://www.citavi.com/xmp/1.0/";

		#endregion

		#region Properties

		public List<string> Authors { get; set; } = new List<string>();

		public List<string> Keywords { get; set; } = new List<string>();

		public string Ris { get; set; }

		public string Subject { get; set; }

		public string Title { get; set; }

		#endregion

		#region Methods

		/// <summary>
		/// Reads the document information; authors and keywords are split at semicolons (and
		/// keywords at commas), the RIS is taken from an XMP packet of <paramref name="pdfBytes"/>.
		/// </summary>
		internal static Metadata Read(pdftron.PDF.PDFDocInfo info, byte[] pdfBytes)
		{
			var metadata = new Metadata
			{
				Title = NullIfEmpty(info?.GetTitle()),
				Subject = NullIfEmpty(info?.GetSubject()),
				Authors = Split(info?.GetAuthor(), ';'),
				Keywords = Split(info?.GetKeywords(), ';', ',')
			};

			if (pdfBytes != null)
			{
				var text = Encoding.UTF8.GetString(pdfBytes);
				var ris = Regex.Match(text, @"<citavi:Ris>(?<RIS>.*?)</citavi:Ris>", RegexOptions.Singleline);
				if (ris.Success)
					metadata.Ris = System.Net.WebUtility.HtmlDecode(ris.Groups["RIS"].Value);
			}

			return metadata;
		}

		static string NullIfEmpty(string value) => string.IsNullOrWhiteSpace(value) ? null : value.Trim();

		static List<string> Split(string value, params char[] separators)
		{
			if (string.IsNullOrWhiteSpace(value))
				return new List<string>();

			return value.Split(separators).Select(item => item.Trim()).Where(item => item.Length > 0).ToList();
		}

		/// <summary>
		/// The metadata as an XMP packet: title, authors and keywords in Dublin Core, the RIS in
		/// Citavi's own namespace.
		/// </summary>
		public string ToXmp()
		{
			var xmp = new StringBuilder();
			xmp.Append("<?xpacket begin=\"\uFEFF\" id=\"W5M0MpCehiHzreSzNTczkc9d\"?>");
			xmp.Append("<x:xmpmeta xmlns:x=\"adobe:ns:meta/\"><rdf:RDF xmlns:rdf=\"http://www.w3.org/1999/02/22-rdf-syntax-ns#\">");
			xmp.Append("<rdf:Description rdf:about=\"\" xmlns:dc=\"http://purl.org/dc/elements/1.1/\" xmlns:pdf=\"http://ns.adobe.com/pdf/1.3/\" xmlns:citavi=\"" + CitaviNamespace + "\">");

			if (!string.IsNullOrEmpty(Title))
				xmp.Append("<dc:title><rdf:Alt><rdf:li xml:lang=\"x-default\">" + SecurityElement.Escape(Title) + "</rdf:li></rdf:Alt></dc:title>");

			if (Authors.Count > 0)
				xmp.Append("<dc:creator><rdf:Seq>" + string.Concat(Authors.Select(author => "<rdf:li>" + SecurityElement.Escape(author) + "</rdf:li>")) + "</rdf:Seq></dc:creator>");

			if (Keywords.Count > 0)
			{
				xmp.Append("<dc:subject><rdf:Bag>" + string.Concat(Keywords.Select(keyword => "<rdf:li>" + SecurityElement.Escape(keyword) + "</rdf:li>")) + "</rdf:Bag></dc:subject>");
				xmp.Append("<pdf:Keywords>" + SecurityElement.Escape(string.Join("; ", Keywords)) + "</pdf:Keywords>");
			}

			if (!string.IsNullOrEmpty(Ris))
				xmp.Append("<citavi:Ris>" + SecurityElement.Escape(Ris) + "</citavi:Ris>");

			xmp.Append("</rdf:Description></rdf:RDF></x:xmpmeta><?xpacket end=\"w\"?>");
			return xmp.ToString();
		}

		#endregion
	}
}
