// Stands in for the PDF reading of the PDFNet SDK (pdftron): a small reader of the PDF file structure
// (objects, object streams, page tree, boxes, annotations, Flate streams; the object tree and the writing of changes are in Sdf.cs) and of the
// text operators in page content. It renders nothing: glyph widths and font encodings beyond
// single-byte text and ToUnicode-less two-byte text are not read, so text positions are estimates.
using System;
using System.Collections.Generic;
using System.Globalization;
using System.IO;
using System.IO.Compression;
using System.Linq;
using System.Text;
using System.Text.RegularExpressions;

namespace pdftron.PDF
{
	partial class PdfFile
	{
		static readonly Encoding Latin1 = Encoding.GetEncoding(28591);
		internal readonly byte[] Bytes;
		readonly Dictionary<int, string> _dicts = new Dictionary<int, string>();
		readonly Dictionary<int, byte[]> _streams = new Dictionary<int, byte[]>();
		readonly Dictionary<int, int> _generations = new Dictionary<int, int>();
		internal readonly List<int> Pages = new List<int>();
		internal readonly string Trailer;

		internal PdfFile(byte[] bytes)
		{
			Bytes = bytes;
			var text = Latin1.GetString(bytes);
			if (!text.StartsWith("%PDF", StringComparison.Ordinal) && text.IndexOf("%PDF", 0, Math.Min(text.Length, 1024), StringComparison.Ordinal) < 0)
				throw new Common.PDFNetException("The file is not a PDF document.");
			foreach (Match m in Regex.Matches(text, @"(\d+)\s+(\d+)\s+obj\b"))
			{
				int start = m.Index + m.Length, end = text.IndexOf("endobj", start, StringComparison.Ordinal);
				if (end < 0) end = text.Length;
				var body = text.Substring(start, end - start);
				int stream = body.IndexOf("stream", StringComparison.Ordinal);
				int number = int.Parse(m.Groups[1].Value, CultureInfo.InvariantCulture);
				_generations[number] = int.Parse(m.Groups[2].Value, CultureInfo.InvariantCulture);
				if (stream >= 0 && body.IndexOf("endstream", StringComparison.Ordinal) > stream)
				{
					int dataStart = stream + 6 + (body[stream + 6] == '\r' ? 2 : 1);
					int dataEnd = body.LastIndexOf("endstream", StringComparison.Ordinal);
					_dicts[number] = body.Substring(0, stream);
					int? length = Int(_dicts[number], "Length");
					var data = body.Substring(dataStart, Math.Max(0, dataEnd - dataStart));
					_streams[number] = Latin1.GetBytes(length <= data.Length && data.Substring(length.Value).Trim().Length == 0 ? data.Substring(0, length.Value) : data.TrimEnd('\r', '\n'));
				}
				else
					_dicts[number] = body;
			}
			int trailer = text.LastIndexOf("trailer", StringComparison.Ordinal);
			var lastXref = Regex.Matches(text, @"startxref\s+(\d+)").Cast<Match>().LastOrDefault();
			var xrefObject = lastXref != null && long.TryParse(lastXref.Groups[1].Value, out long offset) && offset < text.Length ? Regex.Match(text.Substring((int)offset, Math.Min(40, text.Length - (int)offset)), @"^\s*(\d+)\s+\d+\s+obj") : Match.Empty;
			var xrefDict = xrefObject.Success ? Dict(int.Parse(xrefObject.Groups[1].Value, CultureInfo.InvariantCulture)) : string.Empty;
			Trailer = Regex.IsMatch(xrefDict, @"/Type\s*/XRef") ? xrefDict : trailer >= 0 ? text.Substring(trailer) : _dicts.Values.LastOrDefault(d => Regex.IsMatch(d, @"/Type\s*/XRef")) ?? string.Empty;
			ReadStructure();
		}

		internal bool IsEncrypted => Regex.IsMatch(Trailer, @"/Encrypt\b");

		/// <summary>Reads the object streams and the page tree (of an encrypted file, once it is decrypted).</summary>
		void ReadStructure()
		{
			foreach (var number in _dicts.Keys.ToList())
				if ((!IsEncrypted || _security != null) && Regex.IsMatch(_dicts[number], @"/Type\s*/ObjStm"))
					ReadObjectStream(number);
			Pages.Clear();
			var root = Ref(Trailer, "Root");
			var pagesRoot = root.HasValue ? Ref(Dict(root.Value), "Pages") : null;
			if (pagesRoot.HasValue)
				CollectPages(pagesRoot.Value, 0);
			if (Pages.Count == 0)
				Pages.AddRange(_dicts.Where(d => Regex.IsMatch(d.Value, @"/Type\s*/Page(?![s\w])")).Select(d => d.Key).OrderBy(n => n));
		}

		void ReadObjectStream(int number)
		{
			var data = Latin1.GetString(Stream(number));
			int first = Int(_dicts[number], "First") ?? 0, count = Int(_dicts[number], "N") ?? 0;
			var header = data.Substring(0, Math.Min(first, data.Length)).Split((char[])null, StringSplitOptions.RemoveEmptyEntries).Select(s => int.Parse(s, CultureInfo.InvariantCulture)).ToArray();
			for (int i = 0; i < count && 2 * i + 1 < header.Length; i++)
			{
				int start = first + header[2 * i + 1], end = 2 * i + 3 < header.Length ? first + header[2 * i + 3] : data.Length;
				if (!_dicts.ContainsKey(header[2 * i]) && start <= data.Length)
				{
					_dicts[header[2 * i]] = data.Substring(start, Math.Min(end, data.Length) - start);
					_inObjectStream.Add(header[2 * i]);
				}
			}
		}

		void CollectPages(int number, int depth)
		{
			var dict = Dict(number);
			if (depth > 32) return;
			var kids = Regex.Match(dict, @"/Kids\s*\[([^\]]*)\]");
			if (Regex.IsMatch(dict, @"/Type\s*/Pages") || kids.Success)
				foreach (Match kid in Regex.Matches(kids.Groups[1].Value, @"(\d+)\s+\d+\s+R"))
					CollectPages(int.Parse(kid.Groups[1].Value, CultureInfo.InvariantCulture), depth + 1);
			else
				Pages.Add(number);
		}

		internal string Dict(int number) => _changed.Contains(number) ? GetObj(number).Serialize() : _dicts.TryGetValue(number, out var dict) ? dict : string.Empty;

		/// <summary>The stream of an object, with FlateDecode undone.</summary>
		internal byte[] Stream(int number)
		{
			var changed = _changed.Contains(number) ? GetObj(number) : null;
			var data = changed != null ? changed.RawStream : _streams.TryGetValue(number, out var raw) ? raw : null;
			if (data == null) return new byte[0];
			if (changed == null || changed.FromFile) data = DecryptStream(number, data);
			// FlateDecode is the only filter undone here, and it is undone without DecodeParms
			// predictors. A stream under any other standard filter, such as ASCII85Decode,
			// LZWDecode or RunLengthDecode, comes back still encoded. A filter chain that names
			// Flate alongside another filter is inflated directly, which gives the wrong bytes or,
			// on InvalidDataException, an empty array. The SDK decodes the standard PDF filters.
			if (!Regex.IsMatch(Dict(number), @"/FlateDecode")) return data;
			try
			{
				using (var input = new DeflateStream(new MemoryStream(data, 2, Math.Max(0, data.Length - 2)), CompressionMode.Decompress))
				using (var output = new MemoryStream())
				{
					input.CopyTo(output);
					return output.ToArray();
				}
			}
			catch (InvalidDataException) { return new byte[0]; }
		}

		internal static int? Ref(string dict, string key)
		{
			var m = Regex.Match(dict, "/" + key + @"\s+(\d+)\s+\d+\s+R");
			return m.Success ? int.Parse(m.Groups[1].Value, CultureInfo.InvariantCulture) : (int?)null;
		}

		internal static int? Int(string dict, string key)
		{
			var m = Regex.Match(dict, "/" + key + @"\s+(\d+)(?![\d.]|\s+\d+\s+R)");
			return m.Success ? int.Parse(m.Groups[1].Value, CultureInfo.InvariantCulture) : (int?)null;
		}

		/// <summary>A value of the page or, for inheritable keys, of its ancestors.</summary>
		internal string Inherited(int page, string pattern)
		{
			for (int number = page, depth = 0; depth < 32; depth++)
			{
				var m = Regex.Match(Dict(number), pattern);
				if (m.Success) return m.Groups[1].Value;
				var parent = Ref(Dict(number), "Parent");
				if (!parent.HasValue) break;
				number = parent.Value;
			}
			return null;
		}

		internal string InfoString(string key) => TrailerObj.FindObj("Info")?.FindObj(key)?.GetAsPDFText() ?? string.Empty;

		internal static string Unescape(string s)
		{
			var result = new StringBuilder();
			for (int i = 0; i < s.Length; i++)
			{
				if (s[i] != '\\' || i + 1 >= s.Length) { result.Append(s[i]); continue; }
				char c = s[++i];
				if (c >= '0' && c <= '7')
				{
					int value = 0, n = 0;
					while (n < 3 && i < s.Length && s[i] >= '0' && s[i] <= '7') { value = value * 8 + (s[i++] - '0'); n++; }
					i--;
					result.Append((char)value);
				}
				else result.Append(c == 'n' ? '\n' : c == 'r' ? '\r' : c == 't' ? '\t' : c == 'b' ? '\b' : c == 'f' ? '\f' : c == '\r' || c == '\n' ? '\0' : c);
			}
			return result.ToString().Replace("\0", string.Empty);
		}

		internal byte[] PageContent(int page)
		{
			var dict = Dict(page);
			var contents = Regex.Match(dict, @"/Contents\s*(\[[^\]]*\]|\d+\s+\d+\s+R)");
			if (!contents.Success) return new byte[0];
			var output = new MemoryStream();
			foreach (Match r in Regex.Matches(contents.Groups[1].Value, @"(\d+)\s+\d+\s+R"))
			{
				var data = Stream(int.Parse(r.Groups[1].Value, CultureInfo.InvariantCulture));
				output.Write(data, 0, data.Length);
				output.WriteByte((byte)'\n');
			}
			return output.ToArray();
		}

		/// <summary>Text pieces of a page in content order: string, x, y, font size.</summary>
		internal List<(string Text, double X, double Y, double Size)> PageText(int page)
		{
			var pieces = new List<(string, double, double, double)>();
			var content = Latin1.GetString(PageContent(page));
			var operands = new List<object>();
			double fontSize = 12, scale = 1, leading = 0, lineX = 0, lineY = 0, x = 0;
			for (int i = 0; i < content.Length;)
			{
				char c = content[i];
				if (char.IsWhiteSpace(c)) { i++; continue; }
				if (c == '%') { while (i < content.Length && content[i] != '\n' && content[i] != '\r') i++; continue; }
				if (c == '(')
				{
					int depth = 0, start = ++i;
					var literal = new StringBuilder();
					for (; i < content.Length; i++)
					{
						if (content[i] == '\\') { literal.Append(content[i]).Append(i + 1 < content.Length ? content[++i] : ' '); continue; }
						if (content[i] == '(') depth++;
						if (content[i] == ')' && depth-- == 0) break;
						literal.Append(content[i]);
					}
					i++;
					operands.Add(Unescape(literal.ToString()));
					continue;
				}
				if (c == '<' && i + 1 < content.Length && content[i + 1] != '<')
				{
					int end = content.IndexOf('>', i);
					if (end < 0) break;
					var hex = Regex.Replace(content.Substring(i + 1, end - i - 1), @"\s", string.Empty);
					if (hex.Length % 2 == 1) hex += "0";
					var raw = Enumerable.Range(0, hex.Length / 2).Select(k => Convert.ToByte(hex.Substring(2 * k, 2), 16)).ToArray();
					bool twoByte = raw.Length % 2 == 0 && raw.Length > 0 && Enumerable.Range(0, raw.Length / 2).All(k => raw[2 * k] == 0);
					operands.Add(twoByte ? Encoding.BigEndianUnicode.GetString(raw) : Latin1.GetString(raw));
					i = end + 1;
					continue;
				}
				if (c == '[' || c == ']' || c == '{' || c == '}' || c == '<' || c == '>') { operands.Add(c.ToString()); i += c == '<' || c == '>' ? 2 : 1; continue; }
				int tokenStart = i;
				while (i < content.Length && !char.IsWhiteSpace(content[i]) && "()<>[]{}/%".IndexOf(content[i]) < 0 || (i == tokenStart && content[i] == '/')) i++;
				var token = content.Substring(tokenStart, i - tokenStart);
				if (token.Length == 0) { i++; continue; }
				if (double.TryParse(token, NumberStyles.Float, CultureInfo.InvariantCulture, out double number)) { operands.Add(number); continue; }
				if (token[0] == '/') { operands.Add(token); continue; }
				double Num(int fromEnd) => operands.Count >= fromEnd && operands[operands.Count - fromEnd] is double d ? d : 0;
				double size = fontSize * scale;
				// Each character moves x on by half the font size, and the Tc, Tw, Tz and Ts text
				// state operators and the cm matrix are not applied. A piece's x and y are
				// therefore only offsets from the last BT, Td or Tm. The SDK's TextExtractor
				// measures glyph widths and gives positions in page space.
				void Show(string s) { if (s.Length == 0) return; pieces.Add((s, x, lineY, size)); x += s.Length * size * 0.5; }
				switch (token)
				{
					case "BT": lineX = lineY = x = 0; scale = 1; break;
					case "Tf": fontSize = Math.Abs(Num(1)) > 0 ? Math.Abs(Num(1)) : fontSize; break;
					case "TL": leading = Num(1); break;
					case "Td": lineX += Num(2); lineY += Num(1); x = lineX; break;
					case "TD": leading = -Num(1); lineX += Num(2); lineY += Num(1); x = lineX; break;
					case "Tm": lineX = Num(2); lineY = Num(1); scale = Math.Abs(Num(3)) > 0 ? Math.Abs(Num(3)) : 1; x = lineX; break;
					case "T*": lineY -= leading; x = lineX; break;
					case "Tj": if (operands.LastOrDefault() is string s1) Show(s1); break;
					case "'": case "\"": lineY -= leading; x = lineX; if (operands.LastOrDefault() is string s2) Show(s2); break;
					case "TJ":
						int open = operands.LastIndexOf("[");
						for (int k = open + 1; k >= 1 && k < operands.Count; k++)
						{
							if (operands[k] is string s3 && s3 != "]") Show(s3);
							else if (operands[k] is double kern) { if (kern < -200) Show(" "); else x -= kern / 1000 * size; }
						}
						break;
				}
				operands.Clear();
			}
			return pieces;
		}
	}
}
