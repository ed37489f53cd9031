using System.Drawing;
using System.Globalization;
using System.IO;
using System.Linq;
using System.Text;
using System.Text.RegularExpressions;
using AngleSharp.Dom;
using AngleSharp.Html.Parser;
using Aspose.Words;
using Aspose.Words.Saving;
using ZenlaNia.WordProcessing;
using Document = Aspose.Words.Document;
using Node = Aspose.Words.Node;
using NodeType = Aspose.Words.NodeType;
using FontStyle = ZenlaNia.Drawing.FontStyle;

namespace System
{
	/// <summary>
	/// Converts the engine's rich text between RTF, HTML, plain text and Aspose.Words documents,
	/// and answers questions about it (is it RTF, has it content, how complex is it).
	/// </summary>
	public static class RtfUtility
	{
		#region Fields

		static readonly Regex _htmlTagRegex = new Regex(@"<\s*(html|body|p|div|br|span|b|i|u|em|strong|sub|sup|a|ul|ol|li|h[1-6]|table)\b[^>]*>", RegexOptions.IgnoreCase | RegexOptions.Compiled);

		#endregion

		#region Properties

		/// <summary>
		/// The language new documents are written in; the spell-check language of the program.
		/// </summary>
		public static CultureInfo DefaultCulture { get; set; } = CultureInfo.CurrentUICulture;

		#endregion

		#region Documents

		/// <summary>
		/// A blank document. With <paramref name="clearFormatting"/> the Normal style carries no
		/// spacing, so text laid into it looks as in a text box.
		/// </summary>
		public static Document CreateDocument(bool clearFormatting = true)
		{
			var document = new Document();
			if (clearFormatting)
			{
				var normal = document.Styles[StyleIdentifier.Normal];
				normal.ParagraphFormat.SpaceBefore = 0;
				normal.ParagraphFormat.SpaceAfter = 0;
			}
			return document;
		}

		/// <summary>
		/// A blank document for composed output (bibliographies, compilations). With
		/// <paramref name="numberHeadings"/> the heading styles are numbered as an outline
		/// ("1", "1.1", …), as a category classification shows them.
		/// </summary>
		public static Document CreateOutputDocument(bool numberHeadings = false)
		{
			var document = CreateDocument(false);
			if (numberHeadings)
			{
				var list = document.Lists.Add(Aspose.Words.Lists.ListTemplate.OutlineNumbers);
				for (int level = 1; level <= 9; level++)
				{
					var heading = document.Styles[GetHeadingStyleIdentifier(level)];
					heading.ListFormat.List = list;
					heading.ListFormat.ListLevelNumber = level - 1;
				}
			}
			return document;
		}

		public static StyleIdentifier GetHeadingStyleIdentifier(int level)
		{
			if (level < 1) level = 1;
			if (level > 9) level = 9;
			return (StyleIdentifier)((int)StyleIdentifier.Heading1 + level - 1);
		}

		public static Document PlainTextToDocument(this string text) => PlainTextToDocument(text, true);

		/// <summary>
		/// Writes <paramref name="text"/> into a new document; with
		/// <paramref name="linesAsParagraphs"/> each line becomes a paragraph, otherwise lines
		/// are joined by line breaks within one paragraph.
		/// </summary>
		public static Document PlainTextToDocument(this string text, bool linesAsParagraphs)
		{
			var document = CreateDocument();
			if (string.IsNullOrEmpty(text))
				return document;

			var builder = new DocumentBuilder(document);
			var lines = text.Replace("\r\n", "\n").Replace('\r', '\n').Split('\n');
			for (int i = 0; i < lines.Length; i++)
			{
				if (i > 0)
				{
					if (linesAsParagraphs)
						builder.InsertParagraph();
					else
						builder.InsertBreak(BreakType.LineBreak);
				}
				if (lines[i].Length > 0)
					builder.Write(lines[i]);
			}
			return document;
		}

		/// <summary>
		/// Reads RTF; text that is no RTF is read as plain text.
		/// </summary>
		public static Document RtfToDocument(this string rtf) => RtfToDocument(rtf, null);

		/// <summary>
		/// Reads RTF with the characters of the string written in <paramref name="encoding"/>
		/// (UTF-8 when null) before they are parsed.
		/// </summary>
		public static Document RtfToDocument(this string rtf, Encoding encoding)
		{
			if (string.IsNullOrEmpty(rtf))
				return CreateDocument();

			if (!IsRtf(rtf))
				return PlainTextToDocument(rtf);

			using (var stream = new MemoryStream((encoding ?? Encoding.UTF8).GetBytes(rtf)))
				return new Document(stream);
		}

		/// <summary>
		/// Reads HTML: paragraphs, line breaks, headings, list items and the character formats
		/// (bold, italic, underline, strike-through, sub- and superscript, small caps). Script and
		/// style content is left out.
		/// </summary>
		public static Document HtmlToDocument(this string html, bool isCitaviHtml = true)
		{
			var document = CreateDocument(isCitaviHtml);
			if (string.IsNullOrWhiteSpace(html))
				return document;

			var htmlDocument = new HtmlParser().ParseDocument(html);
			var builder = new DocumentBuilder(document);
			var state = new HtmlWriteState();
			WriteHtmlNodes(builder, htmlDocument.Body?.ChildNodes ?? htmlDocument.ChildNodes, state);
			return document;
		}

		sealed class HtmlWriteState
		{
			public bool ParagraphHasContent;
			public bool IsFirstParagraph = true;
		}

		static void WriteHtmlNodes(DocumentBuilder builder, INodeList nodes, HtmlWriteState state)
		{
			foreach (var node in nodes)
			{
				if (node is IText textNode)
				{
					var text = Regex.Replace(textNode.Data, @"\s+", " ");
					if (!state.ParagraphHasContent)
						text = text.TrimStart();
					if (text.Length > 0)
					{
						builder.Write(text);
						state.ParagraphHasContent = true;
					}
					continue;
				}

				if (!(node is IElement element))
					continue;

				var tag = element.LocalName.ToLowerInvariant();
				switch (tag)
				{
					case "script":
					case "style":
					case "head":
						continue;

					case "br":
						builder.InsertBreak(BreakType.LineBreak);
						continue;

					case "p":
					case "div":
					case "li":
					case "h1":
					case "h2":
					case "h3":
					case "h4":
					case "h5":
					case "h6":
						StartParagraph(builder, state);
						if (tag[0] == 'h')
							builder.ParagraphFormat.StyleIdentifier = GetHeadingStyleIdentifier(tag[1] - '0');
						if (tag == "li")
							builder.Write("• ");
						WriteHtmlNodes(builder, element.ChildNodes, state);
						builder.ParagraphFormat.StyleIdentifier = StyleIdentifier.Normal;
						state.IsFirstParagraph = false;
						continue;
				}

				var font = builder.Font;
				bool bold = font.Bold, italic = font.Italic, strike = font.StrikeThrough, sub = font.Subscript, sup = font.Superscript, smallCaps = font.SmallCaps;
				var underline = font.Underline;

				switch (tag)
				{
					case "b":
					case "strong":
						font.Bold = true;
						break;
					case "i":
					case "em":
					case "cite":
						font.Italic = true;
						break;
					case "u":
						font.Underline = Underline.Single;
						break;
					case "s":
					case "strike":
					case "del":
						font.StrikeThrough = true;
						break;
					case "sub":
						font.Subscript = true;
						break;
					case "sup":
						font.Superscript = true;
						break;
				}

				var style = element.GetAttribute("style") ?? string.Empty;
				if (Regex.IsMatch(style, @"font-weight\s*:\s*(bold|[6-9]00)", RegexOptions.IgnoreCase)) font.Bold = true;
				if (Regex.IsMatch(style, @"font-style\s*:\s*italic", RegexOptions.IgnoreCase)) font.Italic = true;
				if (Regex.IsMatch(style, @"text-decoration\s*:[^;]*underline", RegexOptions.IgnoreCase)) font.Underline = Underline.Single;
				if (Regex.IsMatch(style, @"font-variant\s*:\s*small-caps", RegexOptions.IgnoreCase)) font.SmallCaps = true;

				WriteHtmlNodes(builder, element.ChildNodes, state);

				font.Bold = bold;
				font.Italic = italic;
				font.Underline = underline;
				font.StrikeThrough = strike;
				font.Subscript = sub;
				font.Superscript = sup;
				font.SmallCaps = smallCaps;
			}
		}

		static void StartParagraph(DocumentBuilder builder, HtmlWriteState state)
		{
			if (!state.IsFirstParagraph || state.ParagraphHasContent)
				builder.InsertParagraph();
			state.ParagraphHasContent = false;
		}

		/// <summary>
		/// Adds a picture of the file at <paramref name="fileName"/>, scaled so that its longer side
		/// measures <paramref name="size"/> pixels.
		/// </summary>
		public static Aspose.Words.Drawing.Shape InsertThumbnail(this DocumentBuilder builder, string fileName, int size)
		{
			using (var image = Image.FromFile(fileName))
			{
				var scale = (double)size / Math.Max(image.Width, image.Height);
				return builder.InsertImage(fileName, image.Width * scale * 72 / image.HorizontalResolution, image.Height * scale * 72 / image.VerticalResolution);
			}
		}

		/// <summary>
		/// Writes the text of <paramref name="rtf"/> at the builder's position, paragraph by
		/// paragraph, keeping the character formats of each run.
		/// </summary>
		public static void InsertRtf(this DocumentBuilder builder, string rtf)
		{
			if (string.IsNullOrEmpty(rtf))
				return;

			var source = RtfToDocument(rtf);
			TrimBlankParagraphs(source);

			var paragraphs = source.GetChildNodes(NodeType.Paragraph, true).Cast<Paragraph>().ToList();
			for (int i = 0; i < paragraphs.Count; i++)
			{
				if (i > 0)
					builder.InsertParagraph();

				foreach (var run in paragraphs[i].Runs)
				{
					var font = builder.Font;
					bool bold = font.Bold, italic = font.Italic, strike = font.StrikeThrough, sub = font.Subscript, sup = font.Superscript, smallCaps = font.SmallCaps, allCaps = font.AllCaps;
					var underline = font.Underline;

					font.Bold = run.Font.Bold;
					font.Italic = run.Font.Italic;
					font.Underline = run.Font.Underline;
					font.StrikeThrough = run.Font.StrikeThrough;
					font.Subscript = run.Font.Subscript;
					font.Superscript = run.Font.Superscript;
					font.SmallCaps = run.Font.SmallCaps;
					font.AllCaps = run.Font.AllCaps;

					builder.Write(run.Text);

					font.Bold = bold;
					font.Italic = italic;
					font.Underline = underline;
					font.StrikeThrough = strike;
					font.Subscript = sub;
					font.Superscript = sup;
					font.SmallCaps = smallCaps;
					font.AllCaps = allCaps;
				}
			}
		}

		#endregion

		#region Output

		public static string DocumentToRtf(this Document document) => DocumentToRtf(document, null);

		public static string DocumentToRtf(this Document document, RtfSaveOptions saveOptions)
		{
			using (var stream = new MemoryStream())
			{
				document.Save(stream, (SaveOptions)saveOptions ?? new RtfSaveOptions());
				return Encoding.UTF8.GetString(stream.ToArray());
			}
		}

		public static string ToRtf(Document document) => DocumentToRtf(document);

		public static string DocumentToHtml(this Document document) => document.ToString(SaveFormat.Html);

		public static string DocumentToPlainText(this Document document) => DocumentToPlainText(document, null);

		/// <summary>
		/// The text of the document, paragraphs separated by line breaks, without the last one.
		/// </summary>
		public static string DocumentToPlainText(this Document document, SaveOptions saveOptions)
		{
			if (document == null)
				return string.Empty;

			return document.ToString(SaveFormat.Text).TrimEnd('\r', '\n');
		}

		public static string RtfToPlainText(this string rtf)
		{
			if (string.IsNullOrEmpty(rtf) || !IsRtf(rtf))
				return rtf;

			return DocumentToPlainText(RtfToDocument(rtf));
		}

		/// <summary>
		/// Sort order of two rich texts: by their plain text, in the current culture and ignoring
		/// case; empty texts come first.
		/// </summary>
		public static int CompareRtf(this string x, string y)
		{
			if (string.Equals(x, y, StringComparison.Ordinal))
				return 0;

			var xText = RtfToPlainText(x) ?? string.Empty;
			var yText = RtfToPlainText(y) ?? string.Empty;
			return string.Compare(xText, yText, CultureInfo.CurrentCulture, CompareOptions.IgnoreCase);
		}

		/// <summary>
		/// The text of an HTML fragment. <paramref name="keepStructure"/> keeps paragraphs and line
		/// breaks as new lines, <paramref name="keepFormatting"/> keeps the character markup
		/// (bold, italic, …) as tags.
		/// </summary>
		public static string HtmlToPlainTextNUglify(string html, bool keepStructure = true, bool keepFormatting = false)
		{
			if (string.IsNullOrEmpty(html))
				return html;

			var options = NUglify.Html.HtmlToTextOptions.None;
			if (keepStructure) options |= NUglify.Html.HtmlToTextOptions.KeepStructure;
			if (keepFormatting) options |= NUglify.Html.HtmlToTextOptions.KeepFormatting;

			var result = NUglify.Uglify.HtmlToText(html, options);
			return result.HasErrors ? Regex.Replace(html, "<[^>]*>", string.Empty) : result.Code;
		}

		public static string GetEmptyRtf() => DocumentToRtf(CreateDocument());

		#endregion

		#region Tests

		public static bool IsRtf(this string text) => !string.IsNullOrEmpty(text) && text.TrimStart().StartsWith(@"{\rtf", StringComparison.Ordinal);

		public static bool IsHtml(this string text) => !string.IsNullOrEmpty(text) && _htmlTagRegex.IsMatch(text);

		/// <summary>
		/// Whether the RTF shows anything: text other than white space, or a picture or table.
		/// </summary>
		public static bool HasRtfContent(this string rtf)
		{
			if (string.IsNullOrWhiteSpace(rtf))
				return false;

			if (!IsRtf(rtf))
				return true;

			return HasContent(RtfToDocument(rtf));
		}

		public static bool HasContent(this Document document)
		{
			if (document == null)
				return false;

			if (!string.IsNullOrWhiteSpace(document.GetText()))
				return true;

			return document.GetChildNodes(NodeType.Shape, true).Count > 0 || document.GetChildNodes(NodeType.Table, true).Count > 0;
		}

		/// <summary>
		/// Whether two rich texts show the same: same text with the same formatting.
		/// </summary>
		public static bool HasEqualRtfContent(string x, string y)
		{
			if (string.Equals(x, y, StringComparison.Ordinal))
				return true;

			if (!HasRtfContent(x) || !HasRtfContent(y))
				return !HasRtfContent(x) && !HasRtfContent(y);

			return string.Equals(DocumentToHtml(RtfToDocument(x)), DocumentToHtml(RtfToDocument(y)), StringComparison.Ordinal);
		}

		/// <summary>
		/// Makes sure <paramref name="text"/> is RTF: plain text is converted. Returns whether the
		/// text holds anything to show.
		/// </summary>
		public static bool CheckRtf(ref string text)
		{
			if (string.IsNullOrEmpty(text))
				return false;

			if (!IsRtf(text))
				text = DocumentToRtf(PlainTextToDocument(text));

			return HasRtfContent(text);
		}

		public static bool IsBlankParagraph(Paragraph paragraph)
		{
			if (paragraph == null)
				return true;

			return string.IsNullOrWhiteSpace(paragraph.GetText()) && !paragraph.GetChildNodes(NodeType.Shape, true).Cast<Node>().Any();
		}

		/// <summary>
		/// How much of the document's formatting a plain text would lose: Simple when it is plain
		/// text in the Normal style (no character formats, lists, tables or pictures), None when
		/// it carries formatting that must be kept.
		/// </summary>
		public static ComplexityLevel GetComplexityLevel(this Document document)
		{
			if (document == null)
				return ComplexityLevel.Simple;

			if (document.GetChildNodes(NodeType.Shape, true).Count > 0 || document.GetChildNodes(NodeType.Table, true).Count > 0)
				return ComplexityLevel.None;

			foreach (Paragraph paragraph in document.GetChildNodes(NodeType.Paragraph, true))
			{
				if (paragraph.IsListItem || paragraph.ParagraphFormat.StyleIdentifier != StyleIdentifier.Normal)
					return ComplexityLevel.None;

				foreach (var run in paragraph.Runs)
				{
					if (string.IsNullOrWhiteSpace(run.Text))
						continue;

					if (TranslateFontStyle(run.Font) != FontStyle.Regular)
						return ComplexityLevel.None;
				}
			}

			return ComplexityLevel.Simple;
		}

		#endregion

		#region Editing

		public static FontStyle GetFontStyle(this Run run) => TranslateFontStyle(run?.Font);

		public static FontStyle TranslateFontStyle(Aspose.Words.Font font)
		{
			var fontStyle = FontStyle.Regular;
			if (font == null)
				return fontStyle;

			if (font.Bold) fontStyle |= FontStyle.Bold;
			if (font.Italic) fontStyle |= FontStyle.Italic;
			if (font.Underline == Underline.Double) fontStyle |= FontStyle.DoubleUnderline;
			else if (font.Underline != Underline.None) fontStyle |= FontStyle.Underline;
			if (font.StrikeThrough) fontStyle |= FontStyle.StrikeThrough;
			if (font.Subscript) fontStyle |= FontStyle.Subscript;
			if (font.Superscript) fontStyle |= FontStyle.Superscript;
			if (font.SmallCaps) fontStyle |= FontStyle.SmallCaps;
			if (font.AllCaps) fontStyle |= FontStyle.AllCaps;
			return fontStyle;
		}

		/// <summary>
		/// The rich text without the empty paragraphs at its start and end (plain text is returned
		/// unchanged).
		/// </summary>
		public static string TrimBlankParagraphs(string rtf)
		{
			if (!IsRtf(rtf))
				return rtf;

			return DocumentToRtf(TrimBlankParagraphs(RtfToDocument(rtf)));
		}

		/// <summary>
		/// Removes the empty paragraphs at the start and the end of the document; one paragraph is
		/// always kept. Returns the document.
		/// </summary>
		public static Document TrimBlankParagraphs(this Document document)
		{
			if (document == null)
				return null;

			var paragraphs = document.GetChildNodes(NodeType.Paragraph, true).Cast<Paragraph>().ToList();

			while (paragraphs.Count > 1 && IsBlankParagraph(paragraphs[paragraphs.Count - 1]))
			{
				paragraphs[paragraphs.Count - 1].Remove();
				paragraphs.RemoveAt(paragraphs.Count - 1);
			}

			while (paragraphs.Count > 1 && IsBlankParagraph(paragraphs[0]))
			{
				paragraphs[0].Remove();
				paragraphs.RemoveAt(0);
			}

			return document;
		}

		/// <summary>
		/// Prepares the footnotes of a composed document for saving: the footnote text gets no
		/// indent of its own, and the blank or tab the composer puts after each footnote mark is
		/// adjusted to the target format (Word/RTF: one blank; ODT, whose footnotes bring their
		/// own spacing: none).
		/// </summary>
		public static void CleanupFootnotes(this Document document, CleanupFootnotesOption option)
		{
			if (document == null)
				return;

			var footnoteStyle = document.Styles[StyleIdentifier.FootnoteText];
			if (footnoteStyle != null)
			{
				footnoteStyle.ParagraphFormat.LeftIndent = 0;
				footnoteStyle.ParagraphFormat.FirstLineIndent = 0;
			}

			foreach (var footnote in document.GetChildNodes(NodeType.Footnote, true).Cast<Footnote>().ToList())
			{
				var paragraph = footnote.FirstParagraph;
				if (paragraph == null)
					continue;

				paragraph.ParagraphFormat.LeftIndent = 0;
				paragraph.ParagraphFormat.FirstLineIndent = 0;

				var firstRun = paragraph.Runs.Cast<Run>().FirstOrDefault(run => !string.IsNullOrEmpty(run.Text));
				if (firstRun == null)
					continue;

				var text = firstRun.Text.TrimStart(' ', '\t');
				var hadLeadingSpace = text.Length != firstRun.Text.Length;
				switch (option)
				{
					case CleanupFootnotesOption.Odt:
						firstRun.Text = text;
						break;

					case CleanupFootnotesOption.Rtf:
						if (hadLeadingSpace)
							firstRun.Text = " " + text;
						break;
				}
			}
		}

		/// <summary>
		/// Removes what a pasted text brings along that the engine does not keep: hidden text,
		/// empty runs and blank paragraphs at start and end.
		/// </summary>
		public static void Clean(Document document)
		{
			if (document == null)
				return;

			foreach (Run run in document.GetChildNodes(NodeType.Run, true).Cast<Run>().ToList())
			{
				if (run.Font.Hidden || string.IsNullOrEmpty(run.Text))
					run.Remove();
			}

			TrimBlankParagraphs(document);
		}

		/// <summary>
		/// Marks the whole text for spell checking again, in the default language.
		/// </summary>
		public static void ResetLangauge(Document document)
		{
			if (document == null)
				return;

			foreach (Run run in document.GetChildNodes(NodeType.Run, true))
				run.Font.NoProofing = false;
		}

		/// <summary>
		/// The rich text without its formatting: the rich text of its plain text. Text that is not rich text is returned as it is.
		/// </summary>
		public static string StripRtf(this string rtf) => IsRtf(rtf) ? DocumentToRtf(PlainTextToDocument(RtfToPlainText(rtf))) : rtf;

		/// <summary>
		/// Appends the second rich text to the first, separated by <paramref name="separator"/>
		/// (a new paragraph when null). Either may be plain text.
		/// </summary>
		public static string MergeRtf(this string rtf, string rtfToAppend, string separator = null)
		{
			if (!HasRtfContent(rtf))
				return IsRtf(rtfToAppend) || string.IsNullOrEmpty(rtfToAppend) ? rtfToAppend : DocumentToRtf(PlainTextToDocument(rtfToAppend));
			if (!HasRtfContent(rtfToAppend))
				return IsRtf(rtf) ? rtf : DocumentToRtf(PlainTextToDocument(rtf));

			var document = RtfToDocument(rtf);
			TrimBlankParagraphs(document);

			var builder = new DocumentBuilder(document);
			builder.MoveToDocumentEnd();

			if (separator == null)
			{
				builder.InsertParagraph();
			}
			else
			{
				var parts = separator.Replace("\r\n", "\n").Split('\n');
				for (int i = 0; i < parts.Length; i++)
				{
					if (i > 0) builder.InsertParagraph();
					if (parts[i].Length > 0) builder.Write(parts[i]);
				}
			}

			builder.InsertRtf(rtfToAppend);
			return DocumentToRtf(document);
		}

		#endregion
	}
}
