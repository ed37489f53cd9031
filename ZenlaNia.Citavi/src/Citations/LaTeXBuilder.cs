/*
 * Turns formatted text (an Aspose.Words Document, RTF, or tagged text converted to a Document)
 * into a LaTeX string. Prepare walks the runs of the first section, and AppendFormat writes each
 * run's text into the shared StringBuilder with numbered $100x$ tokens marking where formatting
 * groups open and close. The Build methods then optionally escape special characters and only
 * afterwards replace each token with its LaTeX command. The builder, last style and colour are
 * instance state, which each Build call resets first.
 */
using Aspose.Words;
using ZenlaNia.Citavi.DataExchange;
using System;
using System.Drawing;
using System.Text;
using System.Text.RegularExpressions;
using System.Windows.Forms;
using ZenlaNia.WordProcessing;
using ZenlaNia.Citavi.Shell;
using System.Globalization;

namespace ZenlaNia.Citavi.Citations
{
	class LaTeXBuilder
	{
		#region Properties

		StringBuilder _builder = new StringBuilder();
		/// <summary>
		/// Comma-joined style string of the previous run; AppendFormat compares it with the next
		/// run's style to decide whether groups must be closed and reopened.
		/// </summary>
		string _lastFontStyle = string.Empty;
		/// <summary>
		/// Set by Prepare before AppendFormat and read only when the style contains a Color token.
		/// </summary>
		Color _selectionColor = Color.Black;
		TeXEncoding _texEncoding;

		const int CF_ENHMETAFILE = 14;

		string TeXFolderPath { get; set; }
		TeXEncoding TeXEncoding { get { if (_texEncoding == null) _texEncoding = new TeXEncoding(); return _texEncoding; } }

		#endregion

		#region Constructor

		internal LaTeXBuilder() { }
		internal LaTeXBuilder(string teXFolderPath)
		{
			TeXFolderPath = teXFolderPath;
		}

		#endregion

		#region Methods

		/// <summary>
		/// When the style equals the previous run's style, the text joins the open groups.
		/// Otherwise every group of the previous style is closed and one is opened per Bold,
		/// Underline, Italic, Super, Sub or Color token. Example: "Default Paragraph Font, Bold,
		/// Italic" followed by "Default Paragraph Font" appends two closing tokens and opens none.
		/// </summary>
		void AppendFormat(string style, string c)
		{
			if (_lastFontStyle == style)
			{
				// Inside an unchanged style a lone newline becomes only a line-break token; after
				// a style change, further down, it also gets a CRLF.
				if (c == "\n")
					c = "$1000$";
				_builder.Append(c);
				return;
			}

			// Closes one group per formatting token of the previous run. The style name, such as
			// "Default Paragraph Font", opened no group, so it closes none; the same rule must hold
			// at the end of Prepare.
			if (_builder.ToString().Length > 0)
				foreach (var button in _lastFontStyle.Split(new char[] { ',' }))
				{
					// OpensGroup trims each token, so " Bold" with its leading space from Prepare
					// still counts.
					if (OpensGroup(button))
						if (button.Length > 0)
							_builder.Append("$1001$");
				}

			_lastFontStyle = style;
			foreach (var button in style.Split(new char[] { ',' }))
			{
				if (button.Trim() == "Bold")
					_builder.Append("$1002$");

				if (button.Trim() == "Underline")
					_builder.Append("$1003$");

				if (button.Trim() == "Italic")
					_builder.Append("$1004$");

				if (button.Trim() == "Super")
					_builder.Append("$1005$");

				if (button.Trim() == "Sub")
					_builder.Append("$1006$");


				if (button.Trim() == "Color")
				{
					// Each channel is scaled to the 0 to 1 range and rounded to one decimal in the
					// invariant culture, so the separator is always a dot. Example: R=128 gives
					// 0.50196, written as "0.5"; R=255 gives "1".
					var r = Convert.ToDouble(_selectionColor.R) / 255;
					var red = System.Math.Round(r, 1).ToString(CultureInfo.InvariantCulture);
					var g = Convert.ToDouble(_selectionColor.G, CultureInfo.InvariantCulture) / 255;
					var green = System.Math.Round(g, 1).ToString(CultureInfo.InvariantCulture);
					var b = Convert.ToDouble(_selectionColor.B, CultureInfo.InvariantCulture) / 255;
					var blue = System.Math.Round(b, 1).ToString(CultureInfo.InvariantCulture);
					// The $1001$ closes the rgb argument at once and the $1008$ opens the text
					// argument. That text group is the one group counted for Color when the style
					// later changes.
					_builder.Append("$1007$" + string.Format("{0},{1},{2}", red, green, blue) + "$1001$" + "$1008$");
				}
			}

			if (c == "\n")
				c = "$1000$\r\n";

			_builder.Append(c);
		}

		void Prepare(Document document, bool useLaTeXPackage)
		{
			// Reads only the first section of the document.
			var count = document.Sections[0].Body.Paragraphs.Count;
			for (var i = 0; i < count; i++)
			{
				var document1 = document;
				var paragraph = document1.Sections[0].Body.Paragraphs[i];

				foreach (Node node in paragraph.ChildNodes)
					if (node is Run)
					{
						var run = node as Run;
						// Builds the style string as the style name plus one suffix per active
						// format, e.g. "Default Paragraph Font, Italic, Bold".
						var input = run.Font.StyleName;
						if (run.Font.Superscript)
							input += ", Super";
						if (run.Font.Subscript)
							input += ", Sub";
						if (run.Font.Italic)
							input += ", Italic";
						if (run.Font.Bold)
							input += ", Bold";
						if (run.Font.Underline != Underline.None)
							input += ", Underline";

						// Colour names "0" and "ff000000" add no Color token, so text in those
						// colours gets no \textcolor wrapper.
						if (run.Font.Color.Name != "0")
							if (run.Font.Color.Name != "ff000000")
							{
								input += ", Color";
								_selectionColor = run.Font.Color;
							}

						var c = run.GetText();
						// Line-break characters inside a run become line-break tokens, the same as
						// paragraph ends.
						c = c.Replace("\v", "$1000$");

						AppendFormat(input, c);
					}
				// Paragraph breaks go only between paragraphs, so the output does not end with
				// one.
				if (i < count - 1)
					_builder.Append("$1000$");
			}
			// Closes the groups still open from the last run, using the same rule as AppendFormat.
			foreach (var button in _lastFontStyle.Split(new char[] { ',' }))
			{
				if (OpensGroup(button))
					if (button.Length > 0)
						_builder.Append("$1001$");
			}

		}

		static bool OpensGroup(string button)
		{
			var t = button.Trim();
			return t == "Bold" || t == "Underline" || t == "Italic" || t == "Super" || t == "Sub" || t == "Color";
		}
		/// <summary>
		/// Resets all builder state, so the style comparison never reaches back into an earlier
		/// build. Unlike BuildTeXFromRtf, it applies no default character escaping when
		/// useLaTeXPackage is false.
		/// </summary>
		internal string BuildTeXFromDocument(Document doc, bool useLaTeXPackage)
		{
			_builder = new StringBuilder();
			_lastFontStyle = string.Empty;
			_selectionColor = Color.Black;

			_builder = new StringBuilder();
			Prepare(doc, useLaTeXPackage);

			var texString = _builder.ToString();
			texString = texString.Trim();

			if (useLaTeXPackage)
				texString = TeXEncoding.GetTeXString(texString);

			texString = texString.Replace("$1000$", "\r\n\r\n"); // Linebreak
			texString = texString.Replace("$1001$", "}"); // Close {
			texString = texString.Replace("$1002$", "\\textbf{"); // Bold Start
			texString = texString.Replace("$1003$", "\\underline{"); // Underline Start
			texString = texString.Replace("$1004$", "\\textit{"); // Italic Start
			texString = texString.Replace("$1005$", "\\textsuperscript{"); // Super Start
			texString = texString.Replace("$1006$", "\\textsubscript{"); // Subscript Start
			texString = texString.Replace("$1007$", "\\textcolor[rgb]{"); // Color Start
			texString = texString.Replace("$1008$", "{"); // Color mid
			texString = texString.Replace("$1009$", "\\includegraphics{"); // Image Start
			texString = texString.Replace("$1010$", string.Empty); // Image End

			return texString;
		}
		/// <summary>
		/// Follows the same path as BuildTeXFromDocument but starts from RTF converted by
		/// RtfUtility. When no package encoding is used, it applies ReplaceDefaultTeXChars before
		/// the tokens are expanded.
		/// </summary>
		internal string BuildTeXFromRtf(string rtf, bool useLaTeXPackage)
		{
			_builder = new StringBuilder();
			_lastFontStyle = string.Empty;
			_selectionColor = Color.Black;

			_builder = new StringBuilder();
			Prepare(RtfUtility.RtfToDocument(rtf), useLaTeXPackage);

			var texString = _builder.ToString();
			texString = texString.Trim();

			if (useLaTeXPackage)
				texString = TeXEncoding.GetTeXString(texString);
			else
				ReplaceDefaultTeXChars(ref texString);
				
			texString = texString.Replace("$1000$", "\r\n\r\n"); // Linebreak
			texString = texString.Replace("$1001$", "}"); // Close {
			texString = texString.Replace("$1002$", "\\textbf{"); // Bold Start
			texString = texString.Replace("$1003$", "\\underline{"); // Underline Start
			texString = texString.Replace("$1004$", "\\textit{"); // Italic Start
			texString = texString.Replace("$1005$", "\\textsuperscript{"); // Super Start
			texString = texString.Replace("$1006$", "\\textsubscript{"); // Subscript Start
			texString = texString.Replace("$1007$", "\\textcolor[rgb]{"); // Color Start
			texString = texString.Replace("$1008$", "{"); // Color mid
			texString = texString.Replace("$1009$", "\\includegraphics{"); // Image Start
			texString = texString.Replace("$1010$", string.Empty); // Image End

			return texString;
		}

		/// <summary>
		/// Escapes LaTeX special characters in place. Straight double quotes are replaced only when
		/// HasTags returns false. "~" is escaped before non-breaking spaces are turned into "~", so
		/// the ties added for them stay unescaped.
		/// </summary>
		void ReplaceDefaultTeXChars(ref string teXString)
		{
			if (!teXString.HasTags())
				teXString = Regex.Replace(teXString, "\"", "{\\textquotedbl}"); // " -> {\textquotedbl}
			teXString = teXString.Replace("^", "{\\^{}}");
			teXString = teXString.Replace("%", "{\\%}");
			teXString = teXString.Replace("&", "{\\&}");
			teXString = teXString.Replace("_", "{\\_}");
			teXString = teXString.Replace("#", "{\\#}");
			teXString = teXString.Replace("~", "{\\~{}}");
			teXString = teXString.Replace('‑'.ToString(), "{\\hbox{-}}"); // non-breaking hyphen, so that it is not hyphenated
			teXString = teXString.Replace('\u00A0'.ToString(), "~"); // the LaTeX hard blank is ~
			// Changes only a backslash standing alone between spaces; backslashes inside words are
			// left as they are.
			teXString = teXString.Replace(" \\ ", " $\\backslash$ ");
		}

		/// <summary>
		/// Converts the tagged text to a Document first, so it takes the Document path, including
		/// no default escaping when useLaTeXPackage is false.
		/// </summary>
		internal string BuildTeXFromTaggedText(string taggedText, bool useLaTeXPackage)
		{
			return BuildTeXFromDocument(TaggedTextUtility.TaggedTextToDocument(taggedText), useLaTeXPackage);
		}
		#endregion
	}
}
