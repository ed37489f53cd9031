// Stands in for Aspose.Words.SaveFormat, Aspose.Words.Saving (SaveOptions, RtfSaveOptions) and the
// library's writers: the document tree is written as RTF, DOCX (WordprocessingML), HTML or plain text.
// Formats that need a page layout engine (PDF, XPS, images) or the binary Word 97 format are refused.
using System;
using System.Collections.Generic;
using System.Drawing;
using System.Drawing.Imaging;
using System.Globalization;
using System.IO;
using System.IO.Compression;
using System.Linq;
using System.Net;
using System.Text;
using System.Xml;
using Aspose.Words.Drawing;
using Aspose.Words.Saving;
using Aspose.Words.Tables;

namespace Aspose.Words
{
	/// <summary>
	/// Document.Save and ToString route the tree through DocumentWriter, which takes the format
	/// from the file extension or the SaveFormat and hands the document to RtfWriter, HtmlWriter,
	/// DocxWriter or TextOf. Each writer walks every Body in document order, paragraphs and tables
	/// alike, and recurses into table cells. The text, HTML and DOCX writers gather footnotes in a
	/// list, numbered from 1 in the order met, and write them after the main text. RtfWriter builds
	/// its font and colour tables from the fonts met while writing the body, so the body is written
	/// before the header that holds those tables.
	/// </summary>
	public enum SaveFormat
	{
		Unknown = 0, Doc = 10, Dot = 11, Docx = 20, Docm = 21, Dotx = 22, Dotm = 23, FlatOpc = 24, Rtf = 30, WordML = 31,
		Pdf = 40, Xps = 41, Html = 50, Mhtml = 51, Epub = 52, Odt = 60, Ott = 61, Text = 70, Markdown = 73, Png = 101
	}

	public class UnsupportedFileFormatException : Exception
	{
		public UnsupportedFileFormatException(string message) : base(message) { }
	}

	static class DocumentWriter
	{
		internal static SaveFormat FormatFromExtension(string extension)
		{
			switch ((extension ?? string.Empty).ToLowerInvariant())
			{
				case ".rtf": return SaveFormat.Rtf;
				case ".docx": return SaveFormat.Docx;
				case ".docm": return SaveFormat.Docm;
				case ".htm": case ".html": return SaveFormat.Html;
				case ".txt": return SaveFormat.Text;
				case ".doc": return SaveFormat.Doc;
				case ".odt": return SaveFormat.Odt;
				case ".pdf": return SaveFormat.Pdf;
				case ".xps": return SaveFormat.Xps;
				// Extensions the library saves to, such as .dotx, .md, .epub, .mhtml or .png,
				// throw here. The extensions .doc, .odt, .pdf and .xps map to a format that Write
				// then refuses.
				default: throw new UnsupportedFileFormatException("Unknown file extension: " + extension);
			}
		}

		internal static void Write(Document doc, Stream stream, SaveFormat format)
		{
			switch (format)
			{
				case SaveFormat.Rtf:
					Bytes(stream, Encoding.ASCII.GetBytes(new RtfWriter(doc).Write()));
					break;
				case SaveFormat.Text:
					Bytes(stream, Encoding.UTF8.GetPreamble().Concat(Encoding.UTF8.GetBytes(TextOf(doc))).ToArray());
					break;
				case SaveFormat.Html:
					Bytes(stream, new UTF8Encoding(false).GetBytes(HtmlWriter.Write(doc)));
					break;
				case SaveFormat.Docx:
				case SaveFormat.Docm:
					DocxWriter.Write(doc, stream);
					break;
				// Besides DOC and the layout formats, ODT, EPUB, MHTML, Markdown, WordML, FlatOpc
				// and the template formats also end here, and the library can save all of them.
				default:
					throw new NotSupportedException("This stand-in for the document library writes RTF, DOCX, HTML and text only, not " + format + ".");
			}
		}

		static void Bytes(Stream stream, byte[] bytes) => stream.Write(bytes, 0, bytes.Length);

		/// <summary>Plain text: paragraphs end with CR LF, table cells with a tab, footnotes follow the text.</summary>
		internal static string TextOf(Document doc)
		{
			var text = new StringBuilder();
			var notes = new List<string>();
			foreach (var body in doc.GetChildNodes(NodeType.Body, true).Cast<Body>())
				Blocks(body, text, notes);
			for (int i = 0; i < notes.Count; i++)
				text.Append(i == 0 ? "\r\n" : string.Empty).Append('[').Append(i + 1).Append("] ").Append(notes[i]).Append("\r\n");
			return text.ToString();
		}

		static void Blocks(CompositeNode container, StringBuilder text, List<string> notes)
		{
			foreach (var block in container.Children)
			{
				if (block is Paragraph paragraph)
				{
					foreach (var inline in paragraph.Children)
					{
						if (inline is Footnote footnote)
						{
							notes.Add(string.Join(" ", footnote.Paragraphs.Cast<Paragraph>().Select(p => Inline(p))));
							text.Append('[').Append(notes.Count).Append(']');
						}
						else
							text.Append(Inline(inline));
					}
					text.Append("\r\n");
				}
				else if (block is Table table)
					foreach (var row in table.Rows.Cast<Row>())
						text.Append(string.Join("\t", row.Cells.Cast<Cell>().Select(c => string.Join(" ", c.Paragraphs.Cast<Paragraph>().Select(p => Inline(p)))))).Append("\r\n");
			}
		}

		static string Inline(Node node) => node is CompositeNode composite && !(node is Shape) ? string.Concat(composite.Children.Where(c => !(c is Footnote)).Select(Inline)) : node.GetText().Replace('\v', '\n').Replace("\f", string.Empty);

		/// <summary>The image as PNG or JPEG bytes, with its RTF blip keyword.</summary>
		internal static byte[] WebImage(byte[] bytes, out string kind)
		{
			if (bytes.Length > 3 && bytes[0] == 0x89 && bytes[1] == 'P') { kind = "png"; return bytes; }
			if (bytes.Length > 2 && bytes[0] == 0xFF && bytes[1] == 0xD8) { kind = "jpeg"; return bytes; }
			using (var image = Image.FromStream(new MemoryStream(bytes)))
			using (var png = new MemoryStream())
			{
				image.Save(png, ImageFormat.Png);
				kind = "png";
				return png.ToArray();
			}
		}
	}

	class RtfWriter
	{
		readonly Document _doc;
		readonly List<string> _fonts = new List<string>();
		readonly List<Color> _colors = new List<Color>();
		readonly StringBuilder _body = new StringBuilder();

		internal RtfWriter(Document doc) { _doc = doc; }

		internal string Write()
		{
			// No section properties are written: section breaks, page size and margins are dropped
			// and all bodies run on as one flow. The library writes them per section.
			foreach (var body in _doc.GetChildNodes(NodeType.Body, true).Cast<Body>())
				Blocks(body, false);
			var rtf = new StringBuilder(@"{\rtf1\ansi\ansicpg1252\deff0{\fonttbl");
			for (int i = 0; i < Math.Max(1, _fonts.Count); i++)
				rtf.Append(@"{\f").Append(i).Append(@"\fnil ").Append(Escape(_fonts.Count == 0 ? "Times New Roman" : _fonts[i])).Append(";}");
			rtf.Append(@"}{\colortbl ;");
			foreach (var color in _colors)
				rtf.AppendFormat(@"\red{0}\green{1}\blue{2};", color.R, color.G, color.B);
			rtf.Append("}\r\n").Append(_body).Append('}');
			return rtf.ToString();
		}

		static int Twips(double points) => (int)Math.Round(points * 20);

		void Blocks(CompositeNode container, bool inTable)
		{
			var blocks = container.Children.ToList();
			for (int b = 0; b < blocks.Count; b++)
			{
				if (blocks[b] is Paragraph paragraph)
				{
					Paragraph(paragraph, inTable);
					_body.Append(inTable && b == blocks.Count - 1 ? @"\cell" : @"\par").Append("\r\n");
				}
				else if (blocks[b] is Table table)
					Table(table);
			}
		}

		void Paragraph(Paragraph paragraph, bool inTable)
		{
			var pf = paragraph.ParagraphFormat;
			_body.Append(@"\pard\plain");
			if (inTable) _body.Append(@"\intbl");
			_body.Append(pf.Alignment == ParagraphAlignment.Center ? @"\qc" : pf.Alignment == ParagraphAlignment.Right ? @"\qr" : pf.Alignment == ParagraphAlignment.Justify ? @"\qj" : @"\ql");
			_body.AppendFormat(@"\li{0}\ri{1}\fi{2}\sb{3}\sa{4}", Twips(pf.LeftIndent), Twips(pf.RightIndent), Twips(pf.FirstLineIndent), Twips(pf.SpaceBefore), Twips(pf.SpaceAfter));
			_body.AppendFormat(pf.LineSpacingRule == LineSpacingRule.Multiple ? @"\sl{0}\slmult1" : pf.LineSpacingRule == LineSpacingRule.Exactly ? @"\sl-{0}\slmult0" : @"\sl{0}\slmult0", pf.LineSpacingRule == LineSpacingRule.Multiple ? (int)Math.Round(pf.LineSpacing * 20) : Twips(pf.LineSpacing));
			if (pf.KeepWithNext) _body.Append(@"\keepn");
			if (pf.KeepTogether) _body.Append(@"\keep");
			if (pf.PageBreakBefore) _body.Append(@"\pagebb");
			if (pf.Bidi) _body.Append(@"\rtlpar");
			foreach (var tab in pf.TabStops)
				_body.Append(tab.Alignment == TabAlignment.Right ? @"\tqr" : tab.Alignment == TabAlignment.Center ? @"\tqc" : string.Empty).Append(@"\tx").Append(Twips(tab.Position));
			_body.Append(' ');
			foreach (var inline in paragraph.Children)
				Inline(inline);
		}

		void Inline(Node inline)
		{
			switch (inline)
			{
				case Run run:
					Text(run.Font, run.Text);
					break;
				case FieldStart field:
					_body.Append(@"{\field{\*\fldinst ").Append(Escape(field.FieldCode)).Append(@"}{\fldrslt ");
					Text(field.Font, field.Result);
					_body.Append("}}");
					break;
				case Footnote footnote:
					_body.Append(@"{\super\chftn}{\footnote").Append(footnote.FootnoteType == FootnoteType.Endnote ? @"\ftnalt" : string.Empty).Append(@"\pard\plain{\super\chftn} ");
					var paragraphs = footnote.Paragraphs.Cast<Paragraph>().ToList();
					for (int i = 0; i < paragraphs.Count; i++)
					{
						if (i > 0) _body.Append(@"\par ");
						foreach (var child in paragraphs[i].Children)
							Inline(child);
					}
					_body.Append('}');
					break;
				case Shape shape when shape.HasImage:
					var bytes = DocumentWriter.WebImage(shape.ImageData.ImageBytes, out string kind);
					_body.Append(@"{\pict\").Append(kind).Append("blip").Append(@"\picwgoal").Append(Twips(shape.Width)).Append(@"\pichgoal").Append(Twips(shape.Height)).Append("\r\n");
					_body.Append(string.Concat(bytes.Select(x => x.ToString("x2")))).Append('}');
					break;
			}
		}

		void Text(Font font, string text)
		{
			_body.Append(@"{\f").Append(Index(_fonts, font.Name)).Append(@"\fs").Append((int)Math.Round(font.Size * 2));
			if (font.Bold) _body.Append(@"\b");
			if (font.Italic) _body.Append(@"\i");
			if (font.Underline != Underline.None) _body.Append(font.Underline == Underline.Double ? @"\uldb" : @"\ul");
			if (font.StrikeThrough) _body.Append(@"\strike");
			if (font.Superscript) _body.Append(@"\super");
			if (font.Subscript) _body.Append(@"\sub");
			if (font.SmallCaps) _body.Append(@"\scaps");
			if (font.AllCaps) _body.Append(@"\caps");
			if (font.Hidden) _body.Append(@"\v");
			if (!font.Color.IsEmpty) _body.Append(@"\cf").Append(Index(_colors, font.Color) + 1);
			if (!font.HighlightColor.IsEmpty) _body.Append(@"\highlight").Append(Index(_colors, font.HighlightColor) + 1);
			_body.Append(' ').Append(Escape(text)).Append('}');
		}

		static int Index<T>(List<T> list, T item)
		{
			int index = list.IndexOf(item);
			if (index < 0) { list.Add(item); index = list.Count - 1; }
			return index;
		}

		void Table(Table table)
		{
			foreach (var row in table.Rows.Cast<Row>())
			{
				_body.Append(@"\trowd\trgaph108");
				if (row.RowFormat.HeadingFormat) _body.Append(@"\trhdr");
				double right = 0;
				foreach (var cell in row.Cells.Cast<Cell>())
				{
					var cf = cell.CellFormat;
					if (cf.HorizontalMerge == CellMerge.First) _body.Append(@"\clmgf");
					if (cf.HorizontalMerge == CellMerge.Previous) _body.Append(@"\clmrg");
					if (cf.VerticalAlignment == CellVerticalAlignment.Center) _body.Append(@"\clvertalc");
					foreach (var (border, name) in new[] { (cf.Borders.Top, "t"), (cf.Borders.Left, "l"), (cf.Borders.Bottom, "b"), (cf.Borders.Right, "r") })
						if (border.IsVisible)
							_body.Append(@"\clbrdr").Append(name).Append(border.LineStyle == LineStyle.Double ? @"\brdrdb" : @"\brdrs").Append(@"\brdrw").Append(Math.Max(1, Twips(border.LineWidth)));
					if (!cf.Shading.BackgroundPatternColor.IsEmpty) _body.Append(@"\clcbpat").Append(Index(_colors, cf.Shading.BackgroundPatternColor) + 1);
					right += cf.Width > 0 ? cf.Width : 100;
					_body.Append(@"\cellx").Append(Twips(right));
				}
				_body.Append("\r\n");
				foreach (var cell in row.Cells.Cast<Cell>())
					Blocks(cell, true);
				_body.Append(@"\row").Append("\r\n");
			}
		}

		internal static string Escape(string text)
		{
			var result = new StringBuilder();
			foreach (char c in text ?? string.Empty)
			{
				switch (c)
				{
					case '\\': case '{': case '}': result.Append('\\').Append(c); break;
					case '\t': result.Append(@"\tab "); break;
					case '\v': case '\n': result.Append(@"\line "); break;
					case '\f': result.Append(@"\page "); break;
					case '\u00A0': result.Append(@"\~"); break;
					case '\r': break;
					default:
						if (c < 0x20) break;
						if (c < 0x80) result.Append(c);
						else result.Append(@"\u").Append((short)c).Append('?');
						break;
				}
			}
			return result.ToString();
		}
	}

	static class HtmlWriter
	{
		internal static string Write(Document doc)
		{
			var html = new StringBuilder("<!DOCTYPE html>\r\n<html><head><meta charset=\"utf-8\"></head><body>\r\n");
			var notes = new List<string>();
			foreach (var body in doc.GetChildNodes(NodeType.Body, true).Cast<Body>())
				Blocks(body, html, notes);
			if (notes.Count > 0)
				html.Append("<hr><ol>").Append(string.Concat(notes.Select(n => "<li>" + n + "</li>"))).Append("</ol>\r\n");
			return html.Append("</body></html>").ToString();
		}

		static void Blocks(CompositeNode container, StringBuilder html, List<string> notes)
		{
			foreach (var block in container.Children)
			{
				if (block is Paragraph p)
				{
					var pf = p.ParagraphFormat;
					html.AppendFormat(CultureInfo.InvariantCulture, "<p style=\"text-align:{0};margin:{1}pt {2}pt {3}pt {4}pt;text-indent:{5}pt\">",
						pf.Alignment.ToString().ToLowerInvariant(), pf.SpaceBefore, pf.RightIndent, pf.SpaceAfter, pf.LeftIndent, pf.FirstLineIndent);
					html.Append(Inlines(p, notes)).Append("</p>\r\n");
				}
				else if (block is Table table)
				{
					html.Append("<table>");
					foreach (var row in table.Rows.Cast<Row>())
					{
						html.Append("<tr>");
						foreach (var cell in row.Cells.Cast<Cell>().Where(c => c.CellFormat.HorizontalMerge != CellMerge.Previous))
						{
							html.AppendFormat(CultureInfo.InvariantCulture, "<td style=\"width:{0}pt\">", cell.CellFormat.Width);
							Blocks(cell, html, notes);
							html.Append("</td>");
						}
						html.Append("</tr>\r\n");
					}
					html.Append("</table>\r\n");
				}
			}
		}

		static string Inlines(CompositeNode paragraph, List<string> notes)
		{
			var html = new StringBuilder();
			foreach (var inline in paragraph.Children)
			{
				switch (inline)
				{
					case Run run:
						html.Append(Span(run.Font, run.Text));
						break;
					case FieldStart field:
						var code = field.FieldCode ?? string.Empty;
						int quote = code.IndexOf('"');
						html.Append(code.TrimStart().StartsWith("HYPERLINK", StringComparison.OrdinalIgnoreCase) && quote >= 0
							? "<a href=\"" + WebUtility.HtmlEncode(code.Substring(quote + 1).TrimEnd().TrimEnd('"')) + "\">" + Span(field.Font, field.Result) + "</a>"
							: Span(field.Font, field.Result));
						break;
					case Footnote footnote:
						notes.Add(string.Join("<br>", footnote.Paragraphs.Cast<Paragraph>().Select(p => Inlines(p, notes))));
						html.Append("<sup>").Append(notes.Count).Append("</sup>");
						break;
					case Shape shape when shape.HasImage:
						var bytes = DocumentWriter.WebImage(shape.ImageData.ImageBytes, out string kind);
						html.AppendFormat(CultureInfo.InvariantCulture, "<img width=\"{0}\" height=\"{1}\" src=\"data:image/{2};base64,{3}\">", Math.Round(shape.Width * 96 / 72), Math.Round(shape.Height * 96 / 72), kind, Convert.ToBase64String(bytes));
						break;
				}
			}
			return html.ToString();
		}

		static string Span(Font font, string text)
		{
			var style = new StringBuilder();
			style.AppendFormat(CultureInfo.InvariantCulture, "font-family:'{0}';font-size:{1}pt", font.Name, font.Size);
			if (font.Bold) style.Append(";font-weight:bold");
			if (font.Italic) style.Append(";font-style:italic");
			if (font.Underline != Underline.None || font.StrikeThrough) style.Append(";text-decoration:").Append(font.Underline != Underline.None ? "underline " : string.Empty).Append(font.StrikeThrough ? "line-through" : string.Empty);
			if (font.Superscript || font.Subscript) style.Append(";vertical-align:").Append(font.Superscript ? "super" : "sub");
			if (font.SmallCaps) style.Append(";font-variant:small-caps");
			if (font.AllCaps) style.Append(";text-transform:uppercase");
			if (!font.Color.IsEmpty) style.AppendFormat(";color:#{0:x2}{1:x2}{2:x2}", font.Color.R, font.Color.G, font.Color.B);
			var encoded = WebUtility.HtmlEncode(text ?? string.Empty).Replace("\v", "<br>").Replace("\n", "<br>").Replace("\f", "<br>");
			return "<span style=\"" + style + "\">" + encoded + "</span>";
		}
	}

	static class DocxWriter
	{
		const string W = "http://schemas.openxmlformats.org/wordprocessingml/2006/main";

		internal static void Write(Document doc, Stream stream)
		{
			var notes = new List<Footnote>();
			using (var zip = new ZipArchive(stream, ZipArchiveMode.Create, true))
			{
				Part(zip, "word/document.xml", w =>
				{
					w.WriteStartElement("w", "document", W);
					w.WriteStartElement("w", "body", W);
					// No sectPr, styles or numbering part is written, so page setup, style links
					// and list numbering are lost. The library writes all of these.
					foreach (var body in doc.GetChildNodes(NodeType.Body, true).Cast<Body>())
						Blocks(w, body, notes);
					w.WriteEndElement();
					w.WriteEndElement();
				});
				Part(zip, "word/footnotes.xml", w =>
				{
					w.WriteStartElement("w", "footnotes", W);
					for (int i = 0; i < notes.Count; i++)
					{
						w.WriteStartElement("w", "footnote", W);
						w.WriteAttributeString("w", "id", W, (i + 1).ToString(CultureInfo.InvariantCulture));
						Blocks(w, notes[i], notes);
						w.WriteEndElement();
					}
					w.WriteEndElement();
				});
				Text(zip, "[Content_Types].xml", "<?xml version=\"1.0\" encoding=\"UTF-8\"?><Types xmlns=\"http://schemas.openxmlformats.org/package/2006/content-types\"><Default Extension=\"rels\" ContentType=\"application/vnd.openxmlformats-package.relationships+xml\"/><Default Extension=\"xml\" ContentType=\"application/xml\"/><Override PartName=\"/word/document.xml\" ContentType=\"application/vnd.openxmlformats-officedocument.wordprocessingml.document.main+xml\"/><Override PartName=\"/word/footnotes.xml\" ContentType=\"application/vnd.openxmlformats-officedocument.wordprocessingml.footnotes+xml\"/></Types>");
				Text(zip, "_rels/.rels", "<?xml version=\"1.0\" encoding=\"UTF-8\"?><Relationships xmlns=\"http://schemas.openxmlformats.org/package/2006/relationships\"><Relationship Id=\"rId1\" Type=\"http://schemas.openxmlformats.org/officeDocument/2006/relationships/officeDocument\" Target=\"word/document.xml\"/></Relationships>");
				Text(zip, "word/_rels/document.xml.rels", "<?xml version=\"1.0\" encoding=\"UTF-8\"?><Relationships xmlns=\"http://schemas.openxmlformats.org/package/2006/relationships\"><Relationship Id=\"rId1\" Type=\"http://schemas.openxmlformats.org/officeDocument/2006/relationships/footnotes\" Target=\"footnotes.xml\"/></Relationships>");
			}
		}

		static void Text(ZipArchive zip, string name, string content)
		{
			using (var writer = new StreamWriter(zip.CreateEntry(name).Open(), new UTF8Encoding(false)))
				writer.Write(content);
		}

		static void Part(ZipArchive zip, string name, Action<XmlWriter> write)
		{
			using (var w = XmlWriter.Create(zip.CreateEntry(name).Open(), new XmlWriterSettings { Encoding = new UTF8Encoding(false), CloseOutput = true }))
				write(w);
		}

		static void Val(XmlWriter w, string element, string value)
		{
			w.WriteStartElement("w", element, W);
			if (value != null) w.WriteAttributeString("w", "val", W, value);
			w.WriteEndElement();
		}

		static string Twips(double points) => ((int)Math.Round(points * 20)).ToString(CultureInfo.InvariantCulture);

		static void Blocks(XmlWriter w, CompositeNode container, List<Footnote> notes)
		{
			foreach (var block in container.Children)
			{
				if (block is Paragraph p)
				{
					var pf = p.ParagraphFormat;
					w.WriteStartElement("w", "p", W);
					w.WriteStartElement("w", "pPr", W);
					if (pf.KeepWithNext) Val(w, "keepNext", null);
					if (pf.PageBreakBefore) Val(w, "pageBreakBefore", null);
					w.WriteStartElement("w", "spacing", W);
					w.WriteAttributeString("w", "before", W, Twips(pf.SpaceBefore));
					w.WriteAttributeString("w", "after", W, Twips(pf.SpaceAfter));
					w.WriteEndElement();
					w.WriteStartElement("w", "ind", W);
					w.WriteAttributeString("w", "left", W, Twips(pf.LeftIndent));
					w.WriteAttributeString("w", "right", W, Twips(pf.RightIndent));
					w.WriteAttributeString("w", pf.FirstLineIndent < 0 ? "hanging" : "firstLine", W, Twips(Math.Abs(pf.FirstLineIndent)));
					w.WriteEndElement();
					Val(w, "jc", pf.Alignment == ParagraphAlignment.Justify ? "both" : pf.Alignment.ToString().ToLowerInvariant());
					w.WriteEndElement();
					// Only runs, fields and footnotes go into DOCX. Shapes with images, which the
					// RTF and HTML writers embed, are dropped here, whereas the library keeps
					// them.
					foreach (var inline in p.Children)
					{
						if (inline is Run run)
							Run(w, run.Font, run.Text);
						else if (inline is FieldStart field)
						{
							w.WriteStartElement("w", "fldSimple", W);
							w.WriteAttributeString("w", "instr", W, field.FieldCode ?? string.Empty);
							Run(w, field.Font, field.Result);
							w.WriteEndElement();
						}
						else if (inline is Footnote footnote)
						{
							// Endnotes are also written as footnotes into footnotes.xml, since
							// FootnoteType is not read. The library puts endnotes in their own
							// part.
							notes.Add(footnote);
							w.WriteStartElement("w", "r", W);
							w.WriteStartElement("w", "rPr", W);
							Val(w, "vertAlign", "superscript");
							w.WriteEndElement();
							w.WriteStartElement("w", "footnoteReference", W);
							w.WriteAttributeString("w", "id", W, notes.Count.ToString(CultureInfo.InvariantCulture));
							w.WriteEndElement();
							w.WriteEndElement();
						}
					}
					w.WriteEndElement();
				}
				else if (block is Table table)
				{
					w.WriteStartElement("w", "tbl", W);
					foreach (var row in table.Rows.Cast<Row>())
					{
						w.WriteStartElement("w", "tr", W);
						foreach (var cell in row.Cells.Cast<Cell>())
						{
							w.WriteStartElement("w", "tc", W);
							w.WriteStartElement("w", "tcPr", W);
							w.WriteStartElement("w", "tcW", W);
							w.WriteAttributeString("w", "w", W, Twips(cell.CellFormat.Width));
							w.WriteAttributeString("w", "type", W, "dxa");
							w.WriteEndElement();
							if (cell.CellFormat.HorizontalMerge != CellMerge.None)
								Val(w, "hMerge", cell.CellFormat.HorizontalMerge == CellMerge.First ? "restart" : "continue");
							w.WriteEndElement();
							Blocks(w, cell, notes);
							w.WriteEndElement();
						}
						w.WriteEndElement();
					}
					w.WriteEndElement();
				}
			}
		}

		static void Run(XmlWriter w, Font font, string text)
		{
			w.WriteStartElement("w", "r", W);
			w.WriteStartElement("w", "rPr", W);
			w.WriteStartElement("w", "rFonts", W);
			w.WriteAttributeString("w", "ascii", W, font.Name);
			w.WriteAttributeString("w", "hAnsi", W, font.Name);
			w.WriteEndElement();
			if (font.Bold) Val(w, "b", null);
			if (font.Italic) Val(w, "i", null);
			if (font.AllCaps) Val(w, "caps", null);
			if (font.SmallCaps) Val(w, "smallCaps", null);
			if (font.StrikeThrough) Val(w, "strike", null);
			if (!font.Color.IsEmpty) Val(w, "color", string.Format("{0:X2}{1:X2}{2:X2}", font.Color.R, font.Color.G, font.Color.B));
			Val(w, "sz", ((int)Math.Round(font.Size * 2)).ToString(CultureInfo.InvariantCulture));
			if (font.Underline != Underline.None) Val(w, "u", font.Underline == Underline.Double ? "double" : "single");
			if (font.Superscript || font.Subscript) Val(w, "vertAlign", font.Superscript ? "superscript" : "subscript");
			w.WriteEndElement();
			var piece = new StringBuilder();
			foreach (char c in (text ?? string.Empty) + "\0")
			{
				if (c != '\0' && c != '\t' && c != '\v' && c != '\n' && c != '\f') { piece.Append(c); continue; }
				if (piece.Length > 0)
				{
					w.WriteStartElement("w", "t", W);
					w.WriteAttributeString("xml", "space", null, "preserve");
					w.WriteString(piece.ToString());
					w.WriteEndElement();
					piece.Clear();
				}
				if (c == '\t') Val(w, "tab", null);
				else if (c == '\v' || c == '\n') Val(w, "br", null);
				else if (c == '\f') { w.WriteStartElement("w", "br", W); w.WriteAttributeString("w", "type", W, "page"); w.WriteEndElement(); }
			}
			w.WriteEndElement();
		}
	}
}

namespace Aspose.Words.Saving
{
	public class SaveOptions
	{
		protected SaveOptions(SaveFormat saveFormat) { SaveFormat = saveFormat; }
		public SaveFormat SaveFormat { get; set; }
	}

	public class RtfSaveOptions : SaveOptions
	{
		public RtfSaveOptions() : base(SaveFormat.Rtf) { }
	}
}
