/*
 * Builds an HTML fragment in a StringBuilder from plain text, raw HTML and runs of text units,
 * wrapping styled runs in span elements whose inline CSS comes from FontStyle flags.
 * Emit(IList<ITextUnit>) walks the units, works out each unit's effective style through the
 * private Emit overload, then calls Emit(FontStyle) and Emit(string). Emit(FontStyle) tracks the
 * last style and whether a span is open, and closes the old span before it opens a new one.
 * RawString closes any open span before returning the text, and Wrap places that text into a
 * resource template.
 */
using AngleSharp.Html.Parser;
using ZenlaNia.Citavi.Properties;
using ZenlaNia.Drawing;
using System;
using System.Collections.Generic;
using System.Text;
using System.Web;

namespace ZenlaNia.Citavi.Citations.Html
{
	public class HtmlBuilder
	{
		private StringBuilder _stringBuilder;
		/// <summary>
		/// Style of the current run. Emit(FontStyle) compares against it to skip repeated styles
		/// and to decide whether a span must be closed.
		/// </summary>
		private FontStyle _lastFontStyle;
		private bool _isSpanOpen;
		/// <summary>
		/// When true, paragraph text is HTML-encoded; the parameterless constructor keeps this
		/// default.
		/// </summary>
		private bool _encode = true;

		public HtmlBuilder()
		{
			_stringBuilder = new StringBuilder();
		}

		public HtmlBuilder(bool encode)
		{
			this._encode = encode;
			_stringBuilder = new StringBuilder();
		}

		public string RawString
		{
			get
			{
				// Closes any open span so the returned string has balanced span tags; because this
				// changes state, text emitted later falls outside that span.
				EndSpan();

				return _stringBuilder.ToString();
			}
		}

		private void BeginSpan(string attributes)
		{
			if (string.IsNullOrEmpty(attributes))
				_stringBuilder.Append("<span>");
			else
				_stringBuilder.Append(StringUtility.FormatString("<span {0}>", attributes));
			_isSpanOpen = true;
		}

		public void Emit(FontStyle fontStyle)
		{
			// The same style as before needs no new span. Styles that carry an alignment flag are
			// ignored here; Emit(IList) strips those flags before it calls this method.
			if (fontStyle == _lastFontStyle || fontStyle.HasFlag(FontStyle.Align_Left) || fontStyle.HasFlag(FontStyle.Align_Right))
				return;

			// Only a non-Regular style can have opened a span, so the span is closed only in that
			// case.
			if (_lastFontStyle != FontStyle.Regular)
				EndSpan();

			if (fontStyle != FontStyle.Regular)
			{
				var style = new StringBuilder();

				if (fontStyle.HasFlag(FontStyle.AllCaps)) style.Append("text-transform: uppercase; ");
				if (fontStyle.HasFlag(FontStyle.Bold)) style.Append("font-weight: bold; ");
				if (fontStyle.HasFlag(FontStyle.DoubleUnderline)) style.Append("border-bottom: 3px double; ");
				if (fontStyle.HasFlag(FontStyle.Italic)) style.Append("font-style: italic; ");
				if (fontStyle.HasFlag(FontStyle.OpenType_Special_Small_Caps)) style.Append("font-variant: small-caps; ");
				if (fontStyle.HasFlag(FontStyle.Strikeout)) style.Append("text-decoration: line-through; ");
				if (fontStyle.HasFlag(FontStyle.Subscript)) style.Append("font-size: 75%; position: relative; bottom: -0.2em; ");
				if (fontStyle.HasFlag(FontStyle.Superscript)) style.Append("font-size: 75%; position: relative; bottom: 0.4em; ");
				if (fontStyle.HasFlag(FontStyle.Underline)) style.Append("text-decoration: underline; ");

				// Drops the trailing space after the last declaration, so Bold|Italic gives
				// style="font-weight: bold; font-style: italic;".
				var attributes = StringUtility.FormatString("style=\"{0}\"", style.ToString(0, style.Length - 1));

				BeginSpan(attributes);
			}

			_lastFontStyle = fontStyle;
		}

		public void Emit(string text)
		{
			if (string.IsNullOrEmpty(text))
				return;

			// Normalizes CRLF to CR. Each CR then ends a paragraph, and each remaining LF becomes
			// a line break inside it. Example: "a\r\nb\nc" becomes "a</p>\r\nb</br>c".
			text = text.Replace("\r\n", "\r");
			var paragraphs = text.Split('\r');

			for (int i = 0; i < paragraphs.Length - 1; i++)
			{
				EmitParagraph(paragraphs[i]);
				_stringBuilder.Append("</p>");
				_stringBuilder.Append("\r\n");
			}

			// The last piece gets no closing tag; text that ends in a CR leaves an empty last
			// piece, which appends nothing.
			EmitParagraph(paragraphs[paragraphs.Length - 1]);
		}
		
		/// <summary>
		/// Inserts HTML that was previously rendered by another tool (from InTextCitation and Bibliography)
		/// </summary>
		/// <param name="html"></param>
		public void EmitRawHtml(string html)
		{
			// Appended as is, without closing an open span and without encoding.
			_stringBuilder.Append(html);
		}
		
		/// <summary>
		/// Inserts html that contains pure text and has the special characters like "&lt;" encoded
		/// </summary>
		/// <param name="html"></param>
		public void EmitEncodedHtml(string html)
		{
			_stringBuilder.Append(HttpUtility.HtmlEncode(html));
		}

		private void EmitParagraph(string paragraph)
		{
			var lines = paragraph.Split('\n');
			for (int i = 0; i < lines.Length - 1; i++)
			{
				var encodedLine = _encode ? HttpUtility.HtmlEncode(lines[i]) : lines[i];
				_stringBuilder.Append(encodedLine);
				_stringBuilder.Append("</br>");
			}

			var encodedLine2 = _encode ? HttpUtility.HtmlEncode(lines[lines.Length - 1]) : lines[lines.Length - 1]; 
			_stringBuilder.Append(encodedLine2);
		}

		public void Emit(IList<ITextUnit> textUnits)
		{
			// -2 means no look-ahead for Align_Right units has run yet; -1 is what
			// FindNextFontStyleIndex returns when no later styled unit exists.
			int nextFontStyleIndex = -2;

			for (int i = 0; i < textUnits.Count; i++)
			{
				string value = textUnits[i].Text;

				// Empty units are skipped entirely, so their font style never reaches the output.
				if (string.IsNullOrEmpty(value))
					continue;

				Emit(textUnits, i, ref nextFontStyleIndex);
				Emit(value);
			}
		}

		private void Emit(IList<ITextUnit> textUnits, int startIndex, ref int nextFontStyleIndex)
		{
			var textUnit = textUnits[startIndex];

			var fontStyle = textUnit.FontStyle;
			var hasTemporaryFontStyle = TextUnitCollectionUtility.HasTemporaryFontStyle(textUnit);

			// An alignment-only unit continues the previous run. Without a temporary style nothing
			// changes; with one, the temporary style is added to the last style.
			if (fontStyle == FontStyle.Align_Left)
			{
				if (!hasTemporaryFontStyle)
				{
					return;
				}

				var result = _lastFontStyle | textUnit.TemporaryFontStyle;
				Emit(result & ~FontStyle.Align_Left & ~FontStyle.Align_Right);
			}
			else if (fontStyle.HasFlag(FontStyle.Align_Left))
			{
				var result = _lastFontStyle | fontStyle;

				if (hasTemporaryFontStyle)
					result |= textUnit.TemporaryFontStyle;

				Emit(result & ~FontStyle.Align_Left & ~FontStyle.Align_Right);
			}
			else if (fontStyle == FontStyle.Align_Right)
			{
				// A cached look-ahead of -1, or one at or after this unit, means the next styled
				// unit is already known, so without a temporary style the current run continues.
				if (nextFontStyleIndex == -1 || nextFontStyleIndex >= startIndex)
				{
					if (!hasTemporaryFontStyle)
					{
						return;
					}
				}

				var result = FontStyle.Regular;

				// Otherwise the style of the next styled unit, plus any temporary style, becomes
				// this unit's style.
				nextFontStyleIndex = TextUnitCollectionUtility.FindNextFontStyleIndex(textUnits, startIndex);
				if (nextFontStyleIndex == -1)
				{
					if (!hasTemporaryFontStyle)
					{
						return;
					}

					result |= textUnit.TemporaryFontStyle;
				}
				else
				{
					if (hasTemporaryFontStyle)
						result |= textUnit.TemporaryFontStyle;

					var nextFontStyle = textUnits[nextFontStyleIndex].FontStyle;
					result |= nextFontStyle;
				}

				Emit(result & ~FontStyle.Align_Left & ~FontStyle.Align_Right);
			}
			else if (fontStyle.HasFlag(FontStyle.Align_Right))
			{
				FontStyle result = FontStyle.Regular;

				// While the cached look-ahead is still valid, the style merges with the last
				// style. Otherwise the code looks ahead again and merges with the next styled
				// unit's style, or with the last style if no styled unit follows.
				if (nextFontStyleIndex == -1 || nextFontStyleIndex >= startIndex)
				{
					result = _lastFontStyle | fontStyle;

					if (hasTemporaryFontStyle)
						result |= textUnit.TemporaryFontStyle;

					Emit(result & ~FontStyle.Align_Left & ~FontStyle.Align_Right);
				}
				else
				{
					nextFontStyleIndex = TextUnitCollectionUtility.FindNextFontStyleIndex(textUnits, startIndex);
					if (nextFontStyleIndex == -1)
					{
						result = _lastFontStyle | fontStyle;
						Emit(result & ~FontStyle.Align_Left & ~FontStyle.Align_Right);
					}
					else
					{
						result = textUnits[nextFontStyleIndex].FontStyle | fontStyle;
						Emit(result & ~FontStyle.Align_Left & ~FontStyle.Align_Right);
					}
				}
			}
			else
			{
				// A unit without alignment flags uses its own style plus any temporary style,
				// which replaces the previous style instead of merging with it.
				var result = fontStyle;

				if (hasTemporaryFontStyle)
					result |= textUnit.TemporaryFontStyle;

				Emit(result & ~FontStyle.Align_Left & ~FontStyle.Align_Right);
			}
		}

		internal void EndSpan()
		{
			if (_isSpanOpen)
			{
				_stringBuilder.Append("</span>");
				_isSpanOpen = false;
			}
		}

		public string Wrap()
		{
			// The resource template must contain a {body} placeholder, and every occurrence of it
			// is replaced.
			return Properties.Resources.HtmlComposerWrapper.Replace("{body}", RawString);
		}
	}
}
