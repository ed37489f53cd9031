// Stands in for pdftron.PDF.TextExtractor (with its Line and Word), TextSearch and Highlights of the
// PDFNet SDK, on the text pieces that PdfFile reads from page content. Line order and word positions
// are estimates from the text matrix (glyph widths are not read).
using System;
using System.Collections.Generic;
using System.Linq;
using System.Text;
using System.Text.RegularExpressions;

namespace pdftron.PDF
{
	public class TextExtractor : IDisposable
	{
		[Flags]
		public enum ProcessingFlags { e_no_ligature_exp = 1, e_no_dup_remove = 2, e_punct_break = 4, e_remove_hidden_text = 8, e_no_invisible_text = 16 }

		internal readonly List<LineData> Lines = new List<LineData>();

		internal class LineData
		{
			public string Text;
			public double X, Y, Size;
			public int Paragraph;
			public List<(string Text, double X)> Words = new List<(string, double)>();
		}

		/// <summary>
		/// flags are ignored here; PDFNet applies them, for example leaving ligatures unexpanded or
		/// removing hidden text.
		/// </summary>
		public void Begin(Page page, Rect clip = null, ProcessingFlags flags = 0)
		{
			Lines.Clear();
			if (page == null) return;
			var pieces = page.Doc.File.PageText(page.ObjectNumber).Where(p => clip == null || clip.Contains(p.X, p.Y));
			foreach (var group in pieces.GroupBy(p => Math.Round(p.Y / Math.Max(1, p.Size * 0.5))).OrderByDescending(g => g.First().Y))
			{
				var line = new LineData { X = group.Min(p => p.X), Y = group.First().Y, Size = group.Max(p => p.Size) };
				var text = new StringBuilder();
				var charX = new List<double>();
				foreach (var piece in group.OrderBy(p => p.X))
				{
					if (text.Length > 0 && piece.X - (charX.Last() + piece.Size * 0.5) > piece.Size * 0.3 && text[text.Length - 1] != ' ')
					{ text.Append(' '); charX.Add(charX.Last() + piece.Size * 0.5); }
					// Each character is put half the font size after the one before (12-point text
					// at x 100 has its third character at 112); PDFNet uses the font's glyph
					// widths.
					for (int i = 0; i < piece.Text.Length; i++) { text.Append(piece.Text[i]); charX.Add(piece.X + i * piece.Size * 0.5); }
				}
				line.Text = text.ToString();
				foreach (Match word in Regex.Matches(line.Text, @"\S+"))
					line.Words.Add((word.Value, charX[word.Index]));
				if (line.Words.Count == 0) continue;
				var previous = Lines.LastOrDefault();
				line.Paragraph = previous == null ? 0 : previous.Y - line.Y > previous.Size * 1.8 ? previous.Paragraph + 1 : previous.Paragraph;
				Lines.Add(line);
			}
		}

		/// <summary>
		/// dehyphen is ignored here, so a word split by a hyphen at a line end stays split; PDFNet
		/// joins it when dehyphen is true.
		/// </summary>
		public string GetAsText(bool dehyphen = false) => string.Join("\n", Lines.Select(l => string.Join(" ", l.Words.Select(w => w.Text))));
		public Line GetFirstLine() => new Line(this, 0);
		public void Dispose() => Lines.Clear();

		internal static double[] Quad(double x1, double x2, double y, double size) => new[] { x1, y - size * 0.2, x2, y - size * 0.2, x2, y + size * 0.8, x1, y + size * 0.8 };

		public class Line
		{
			readonly TextExtractor _owner;
			readonly int _index;
			internal Line(TextExtractor owner, int index) { _owner = owner; _index = index; }
			LineData Data => _owner.Lines[_index];

			public bool IsValid() => _index >= 0 && _index < _owner.Lines.Count;
			public Line GetNextLine() => new Line(_owner, _index + 1);
			public Word GetFirstWord() => new Word(this, IsValid() ? Data : null, 0);
			public int GetParagraphID() => Data.Paragraph;
			public bool EndsWithHyphen() => Data.Text.TrimEnd().EndsWith("-", StringComparison.Ordinal);
			public double[] GetQuad() => Quad(Data.X, Data.X + Data.Text.Length * Data.Size * 0.5, Data.Y, Data.Size);
			public Rect GetBBox() { var q = GetQuad(); return new Rect(q[0], q[1], q[2], q[5]); }
		}

		public class Word
		{
			readonly Line _line;
			readonly LineData _data;
			readonly int _index;
			internal Word(Line line, LineData data, int index) { _line = line; _data = data; _index = index; }

			public bool IsValid() => _data != null && _index < _data.Words.Count;
			public Word GetNextWord() => new Word(_line, _data, _index + 1);
			public string GetString() => _data.Words[_index].Text;
			public int GetStringLen() => GetString().Length;
			public int GetNumGlyphs() => GetStringLen();
			public double[] GetGlyphQuad(int glyphIndex) { double x = _data.Words[_index].X + glyphIndex * _data.Size * 0.5; return Quad(x, x + _data.Size * 0.5, _data.Y, _data.Size); }
			public double[] GetQuad() { double x = _data.Words[_index].X; return Quad(x, x + GetStringLen() * _data.Size * 0.5, _data.Y, _data.Size); }
			public Rect GetBBox() { var q = GetQuad(); return new Rect(q[0], q[1], q[2], q[5]); }
		}
	}

	/// <summary>Found passages; the stand-in records the page of each.</summary>
	public class Highlights : IDisposable
	{
		internal readonly List<int> Pages = new List<int>();
		public void Dispose() => Pages.Clear();
	}

	public class TextSearch : IDisposable
	{
		public enum ResultCode { e_done = 0, e_page = 1, e_found = 2 }
		[Flags]
		public enum SearchMode { e_reg_expression = 1, e_case_sensitive = 2, e_whole_word = 4, e_search_up = 8, e_page_stop = 16, e_highlight = 32, e_ambient_string = 64 }

		PDFDoc _doc;
		Regex _regex;
		int _page, _end, _position;
		string _pageText;

		public bool Begin(PDFDoc doc, string pattern, int mode, int startPage = -1, int endPage = -1)
		{
			var searchMode = (SearchMode)mode;
			string expression = searchMode.HasFlag(SearchMode.e_reg_expression) ? pattern : Regex.Escape(pattern);
			if (searchMode.HasFlag(SearchMode.e_whole_word)) expression = @"\b" + expression + @"\b";
			try { _regex = new Regex(expression, searchMode.HasFlag(SearchMode.e_case_sensitive) ? RegexOptions.None : RegexOptions.IgnoreCase); }
			catch (ArgumentException) { return false; }
			_doc = doc;
			_page = startPage < 1 ? 1 : startPage;
			_end = endPage < 1 ? doc.GetPageCount() : Math.Min(endPage, doc.GetPageCount());
			_pageText = null;
			return _page <= _end;
		}

		/// <summary>
		/// Never returns e_page, unlike PDFNet under e_page_stop, and fills ambientString even
		/// without e_ambient_string; e_search_up is ignored too.
		/// </summary>
		public ResultCode Run(ref int pageNumber, ref string resultString, ref string ambientString, Highlights highlights)
		{
			for (; _doc != null && _page <= _end; _page++, _pageText = null, _position = 0)
			{
				if (_pageText == null)
					using (var extractor = new TextExtractor())
					{
						extractor.Begin(_doc.GetPage(_page));
						_pageText = extractor.GetAsText();
					}
				var match = _regex.Match(_pageText, Math.Min(_position, _pageText.Length));
				if (!match.Success) continue;
				_position = match.Index + Math.Max(1, match.Length);
				pageNumber = _page;
				resultString = match.Value;
				ambientString = _pageText.Substring(Math.Max(0, match.Index - 30), Math.Min(_pageText.Length, match.Index + match.Length + 30) - Math.Max(0, match.Index - 30));
				highlights?.Pages.Add(_page);
				return ResultCode.e_found;
			}
			return ResultCode.e_done;
		}

		public void Dispose() { _doc = null; }
	}
}

namespace PdfNet.Windows.Forms
{
	/// <summary>The SDK's WinForms namespace, which the program imports; the stand-in's viewer is the WPF one of the program.</summary>
	public enum PagePresentationMode { SinglePage = 1, SingleContinuous = 2, Facing = 3, FacingContinuous = 4 }
}
