// Stands in for the loading side of Aspose.Words: reads RTF, DOCX, ODT and plain text into the
// document tree (text, paragraphs, character formatting, alignment/indents, footnotes, fields' results).
// The binary Word 97 format is refused.
using System;
using System.Collections.Generic;
using System.Drawing;
using System.Globalization;
using System.IO;
using System.IO.Compression;
using System.Linq;
using System.Text;
using System.Xml.Linq;

namespace Aspose.Words
{
	static class DocumentReader
	{
		internal static void Read(Document doc, byte[] bytes, string extension)
		{
			// The format is chosen from the content alone and the extension argument is not used;
			// a binary Word 97-2003 file is refused here, whereas Aspose.Words loads that format.
			if (bytes.Length >= 5 && Encoding.ASCII.GetString(bytes, 0, 5) == @"{\rtf")
				new RtfReader(doc).Read(Encoding.GetEncoding(1252).GetString(bytes));
			else if (bytes.Length >= 2 && bytes[0] == 'P' && bytes[1] == 'K')
				ReadZip(doc, bytes);
			else if (bytes.Length >= 4 && bytes[0] == 0xD0 && bytes[1] == 0xCF && bytes[2] == 0x11 && bytes[3] == 0xE0)
				throw new UnsupportedFileFormatException("This stand-in for the document library does not read the binary Word format.");
			else
				ReadText(doc, bytes);
		}

		static void ReadText(Document doc, byte[] bytes)
		{
			string text;
			using (var reader = new StreamReader(new MemoryStream(bytes), Encoding.UTF8, true))
				text = reader.ReadToEnd();
			var builder = new DocumentBuilder(doc);
			builder.Write(text.TrimEnd('\r', '\n'));
		}

		static void ReadZip(Document doc, byte[] bytes)
		{
			using (var zip = new ZipArchive(new MemoryStream(bytes), ZipArchiveMode.Read))
			{
				var word = zip.GetEntry("word/document.xml");
				var odf = zip.GetEntry("content.xml");
				if (word == null && odf == null)
					throw new UnsupportedFileFormatException("The archive is neither a DOCX nor an ODT document.");
				XDocument xml;
				using (var stream = (word ?? odf).Open())
					xml = XDocument.Load(stream);
				var builder = new DocumentBuilder(doc);
				bool first = true;
				if (word != null)
				{
					XNamespace w = "http://schemas.openxmlformats.org/wordprocessingml/2006/main";
					// Every w:p that is not inside another w:p becomes a body paragraph, so
					// paragraphs in table cells come out as plain paragraphs, and headers, styles
					// and numbering are not read, unlike Aspose.Words, which rebuilds tables,
					// styles and lists from a DOCX.
					foreach (var p in xml.Descendants(w + "p").Where(p => !p.Ancestors(w + "p").Any()))
					{
						if (!first) builder.InsertParagraph();
						first = false;
						var jc = (string)p.Element(w + "pPr")?.Element(w + "jc")?.Attribute(w + "val");
						builder.ParagraphFormat.Alignment = jc == "center" ? ParagraphAlignment.Center : jc == "right" ? ParagraphAlignment.Right : jc == "both" ? ParagraphAlignment.Justify : ParagraphAlignment.Left;
						foreach (var r in p.Descendants(w + "r"))
						{
							var rPr = r.Element(w + "rPr");
							// Only bold, italic, a single underline and superscript or subscript
							// are carried over for each run, while other run properties such as
							// font name, size and colour are ignored, unlike Aspose.Words.
							builder.Font.ClearFormatting();
							builder.Font.Bold = On(rPr?.Element(w + "b"), w);
							builder.Font.Italic = On(rPr?.Element(w + "i"), w);
							builder.Font.Underline = rPr?.Element(w + "u") is XElement u && (string)u.Attribute(w + "val") != "none" ? Underline.Single : Underline.None;
							var vertAlign = (string)rPr?.Element(w + "vertAlign")?.Attribute(w + "val");
							builder.Font.Superscript = vertAlign == "superscript";
							builder.Font.Subscript = vertAlign == "subscript";
							foreach (var e in r.Elements())
								builder.Write(e.Name == w + "t" ? e.Value : e.Name == w + "tab" ? "\t" : e.Name == w + "br" ? ((string)e.Attribute(w + "type") == "page" ? "\f" : "\v") : string.Empty);
						}
					}
				}
				else
				{
					XNamespace t = "urn:oasis:names:tc:opendocument:xmlns:text:1.0";
					// ODT paragraphs and headings keep only their text; no formatting is read and
					// notes are dropped, while Aspose.Words keeps both.
					foreach (var p in xml.Descendants().Where(e => (e.Name == t + "p" || e.Name == t + "h") && !e.Ancestors(t + "p").Any()))
					{
						if (!first) builder.InsertParagraph();
						first = false;
						builder.Write(OdfText(p, t));
					}
				}
			}
		}

		static bool On(XElement element, XNamespace w) => element != null && !new[] { "0", "false", "off" }.Contains((string)element.Attribute(w + "val"));

		static string OdfText(XElement element, XNamespace t)
		{
			var text = new StringBuilder();
			foreach (var node in element.Nodes())
			{
				if (node is XText xText) text.Append(xText.Value);
				else if (node is XElement e)
				{
					if (e.Name == t + "tab") text.Append('\t');
					else if (e.Name == t + "line-break") text.Append('\v');
					else if (e.Name == t + "s") text.Append(' ', (int?)e.Attribute(t + "c") ?? 1);
					else if (e.Name != t + "note") text.Append(OdfText(e, t));
				}
			}
			return text.ToString();
		}
	}

	/// <summary>Reads RTF into the tree through a DocumentBuilder.</summary>
	class RtfReader
	{
		class State
		{
			public bool Bold, Italic, Strike, Super, Sub, SmallCaps, Caps, Hidden, Skip;
			public Underline Underline;
			public int Font = -1, Size = 24, Color, UnicodeSkip = 1;
			public string Destination;
			public State Clone() => (State)MemberwiseClone();
		}

		readonly Document _doc;
		readonly DocumentBuilder _builder;
		readonly Dictionary<int, string> _fonts = new Dictionary<int, string>();
		readonly List<Color> _colors = new List<Color>();
		DocumentBuilder _target;
		Encoding _encoding = Encoding.GetEncoding(1252);

		internal RtfReader(Document doc)
		{
			_doc = doc;
			_builder = _target = new DocumentBuilder(doc);
		}

		internal void Read(string rtf)
		{
			var stack = new Stack<State>();
			var state = new State();
			var text = new StringBuilder();
			var fontName = new StringBuilder();
			int fontNumber = 0, red = 0, green = 0, blue = 0, skip = 0, depth = 0, footnoteDepth = -1;
			var bytes = new List<byte>();
			Footnote footnote = null;

			void Flush()
			{
				if (bytes.Count > 0) { text.Append(_encoding.GetString(bytes.ToArray())); bytes.Clear(); }
				if (text.Length == 0) return;
				if (state.Destination == null && !state.Skip)
				{
					var font = _target.Font;
					font.ClearFormatting();
					font.Bold = state.Bold; font.Italic = state.Italic; font.StrikeThrough = state.Strike; font.Underline = state.Underline;
					font.Superscript = state.Super; font.Subscript = state.Sub; font.SmallCaps = state.SmallCaps; font.AllCaps = state.Caps; font.Hidden = state.Hidden;
					font.Size = state.Size / 2.0;
					if (_fonts.TryGetValue(state.Font, out var name)) font.Name = name;
					if (state.Color > 0 && state.Color < _colors.Count) font.Color = _colors[state.Color];
					_target.Write(text.ToString().Replace('\n', '\v'));
				}
				else if (state.Destination == "fonttbl")
					fontName.Append(text);
				text.Clear();
			}

			for (int i = 0; i < rtf.Length; i++)
			{
				char c = rtf[i];
				if (skip > 0 && c != '{' && c != '}')
				{
					if (c == '\\' && i + 1 < rtf.Length && rtf[i + 1] == '\'') i += 3;
					else if (c == '\\') { while (i + 1 < rtf.Length && char.IsLetterOrDigit(rtf[i + 1])) i++; if (i + 1 < rtf.Length && rtf[i + 1] == ' ') i++; }
					skip--;
					continue;
				}
				skip = 0;
				if (c == '{')
				{
					Flush();
					stack.Push(state);
					state = state.Clone();
					depth++;
				}
				else if (c == '}')
				{
					Flush();
					if (state.Destination == "fonttbl" && fontName.Length > 0)
					{
						_fonts[fontNumber] = fontName.ToString().TrimEnd(';').Trim();
						fontName.Clear();
					}
					if (footnote != null && depth == footnoteDepth)
					{
						_target = _builder;
						footnote = null;
						footnoteDepth = -1;
					}
					depth--;
					state = stack.Count > 0 ? stack.Pop() : new State();
				}
				else if (c == '\\' && i + 1 < rtf.Length)
				{
					char next = rtf[i + 1];
					if (next == '\'' && i + 3 < rtf.Length)
					{
						bytes.Add(byte.Parse(rtf.Substring(i + 2, 2), NumberStyles.HexNumber));
						i += 3;
						continue;
					}
					if (bytes.Count > 0) { text.Append(_encoding.GetString(bytes.ToArray())); bytes.Clear(); }
					if (!char.IsLetter(next))
					{
						i++;
						if (next == '*') { Flush(); state.Skip = true; state.Destination = state.Destination ?? "*"; }
						else if (next == '~') text.Append('\u00A0');
						else if (next == '_') text.Append('\u2011');
						else if (next == '\r' || next == '\n') { Flush(); _target.InsertParagraph(); }
						else if (next != '-') text.Append(next);
						continue;
					}
					int start = i + 1, j = start;
					while (j < rtf.Length && char.IsLetter(rtf[j])) j++;
					string word = rtf.Substring(start, j - start);
					int numberStart = j;
					if (j < rtf.Length && rtf[j] == '-') j++;
					while (j < rtf.Length && char.IsDigit(rtf[j])) j++;
					bool hasNumber = j > numberStart && !(j == numberStart + 1 && rtf[numberStart] == '-');
					int number = hasNumber ? int.Parse(rtf.Substring(numberStart, j - numberStart), CultureInfo.InvariantCulture) : 0;
					if (j < rtf.Length && rtf[j] == ' ') j++;
					i = j - 1;
					bool on = !hasNumber || number != 0;
					switch (word)
					{
						// These groups are skipped, apart from the font and colour tables, which
						// are read for run formatting, so pictures, headers, footers, lists and
						// styles are lost and fields keep only their result text, whereas
						// Aspose.Words imports them.
						case "fonttbl": case "colortbl": case "stylesheet": case "info": case "pict": case "header": case "footer": case "headerl": case "headerr": case "footerl": case "footerr": case "fldinst": case "listtable": case "listoverridetable": case "object": case "themedata": case "latentstyles":
							Flush();
							state.Destination = word;
							state.Skip = word != "fonttbl" && word != "colortbl";
							break;
						case "f": if (state.Destination == "fonttbl") { Flush(); fontNumber = number; fontName.Clear(); } else { Flush(); state.Font = number; } break;
						case "red": red = number; break;
						case "green": green = number; break;
						case "blue": blue = number; break;
						case "ansicpg": try { _encoding = Encoding.GetEncoding(number); } catch (ArgumentException) { } catch (NotSupportedException) { } break;
						case "uc": state.UnicodeSkip = number; break;
						case "u": Flush(); text.Append((char)(number < 0 ? number + 65536 : number)); skip = state.UnicodeSkip; break;
						case "par": Flush(); _target.InsertParagraph(); break;
						case "line": text.Append('\v'); break;
						// Table cells become tabs and rows become paragraph breaks, while
						// Aspose.Words builds a real table from them.
						case "tab": case "cell": text.Append('\t'); break;
						case "row": Flush(); _target.InsertParagraph(); break;
						case "page": text.Append('\f'); break;
						case "emdash": text.Append('\u2014'); break;
						case "endash": text.Append('\u2013'); break;
						case "bullet": text.Append('\u2022'); break;
						case "lquote": text.Append('\u2018'); break;
						case "rquote": text.Append('\u2019'); break;
						case "ldblquote": text.Append('\u201C'); break;
						case "rdblquote": text.Append('\u201D'); break;
						case "plain": Flush(); var keep = state; state = new State { Destination = keep.Destination, Skip = keep.Skip, UnicodeSkip = keep.UnicodeSkip }; break;
						case "b": Flush(); state.Bold = on; break;
						case "i": Flush(); state.Italic = on; break;
						case "strike": Flush(); state.Strike = on; break;
						case "ul": Flush(); state.Underline = on ? Underline.Single : Underline.None; break;
						case "uldb": Flush(); state.Underline = on ? Underline.Double : Underline.None; break;
						case "ulnone": Flush(); state.Underline = Underline.None; break;
						case "super": Flush(); state.Super = true; state.Sub = false; break;
						case "sub": Flush(); state.Sub = true; state.Super = false; break;
						case "nosupersub": Flush(); state.Super = state.Sub = false; break;
						case "scaps": Flush(); state.SmallCaps = on; break;
						case "caps": Flush(); state.Caps = on; break;
						case "v": Flush(); state.Hidden = on; break;
						case "fs": Flush(); state.Size = number; break;
						case "cf": Flush(); state.Color = number; break;
						case "pard": Flush(); _target.ParagraphFormat.ClearFormatting(); break;
						case "ql": _target.ParagraphFormat.Alignment = ParagraphAlignment.Left; break;
						case "qc": _target.ParagraphFormat.Alignment = ParagraphAlignment.Center; break;
						case "qr": _target.ParagraphFormat.Alignment = ParagraphAlignment.Right; break;
						case "qj": _target.ParagraphFormat.Alignment = ParagraphAlignment.Justify; break;
						case "li": _target.ParagraphFormat.LeftIndent = number / 20.0; break;
						case "ri": _target.ParagraphFormat.RightIndent = number / 20.0; break;
						case "fi": _target.ParagraphFormat.FirstLineIndent = number / 20.0; break;
						case "sb": _target.ParagraphFormat.SpaceBefore = number / 20.0; break;
						case "sa": _target.ParagraphFormat.SpaceAfter = number / 20.0; break;
						case "keepn": _target.ParagraphFormat.KeepWithNext = true; break;
						case "pagebb": _target.ParagraphFormat.PageBreakBefore = true; break;
						case "chftn": break;
						case "footnote":
							Flush();
							if (footnote == null && _target == _builder)
							{
								footnote = _builder.InsertFootnote(FootnoteType.Footnote, string.Empty);
								footnote.FirstParagraph.RemoveAllChildren();
								_target = new DocumentBuilder(_doc);
								_target.MoveTo(footnote.FirstParagraph);
								footnoteDepth = depth;
							}
							break;
					}
				}
				else if (c == ';' && state.Destination == "colortbl")
				{
					_colors.Add(Color.FromArgb(red, green, blue));
					red = green = blue = 0;
				}
				else if (c != '\r' && c != '\n')
				{
					if (bytes.Count > 0) { text.Append(_encoding.GetString(bytes.ToArray())); bytes.Clear(); }
					text.Append(c);
				}
			}
			Flush();
			// The last \par ends the last paragraph; it does not open another one.
			var body = _doc.LastSection.Body;
			if (body.Paragraphs.Count > 1 && !body.LastParagraph.HasChildNodes)
				body.LastParagraph.Remove();
		}
	}
}
