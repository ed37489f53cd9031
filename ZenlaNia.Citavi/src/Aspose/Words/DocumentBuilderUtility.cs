/*
 * Writes lists of citation text units into an Aspose.Words document through a DocumentBuilder.
 * Each unit's font style, font name, size, highlight and bidi flag become builder font settings
 * before its text is written. The public list overload drives the work: for each unit, the private
 * overload merges the unit's style, its temporary style, the builder's current style or a later
 * unit's style. It then hands the result to the FontStyle overload. That overload can clear and
 * rebuild the builder font, so the unit's other font settings must be applied after it.
 */
using ZenlaNia.Citavi.Citations;
using System;
using System.Collections.Generic;
using System.Linq;
using System.Drawing;
using ZenlaNia.Drawing;
using FontStyle = ZenlaNia.Drawing.FontStyle;

namespace Aspose.Words
{
	static class DocumentBuilderUtility
	{
		/// <summary>
		/// Resolves the style for textUnits[startIndex] and applies it. nextFontStyleIndex carries
		/// the last FindNextFontStyleIndex result across the units of one pass, with -1 read as no
		/// later style found. NoBuild and Indicator are always stripped before applying, since they
		/// only steer this choice.
		/// </summary>
		static void Emit(this DocumentBuilder builder, IList<ITextUnit> textUnits, int startIndex, ref int nextFontStyleIndex)
		{
			ITextUnit textUnit = textUnits[startIndex];
			FontStyle fontStyle = textUnit.FontStyle;
			bool hasTemporaryFontStyle = textUnit.HasTemporaryFontStyle();
			// A bare NoBuild unit keeps the builder's current style and only adds a temporary
			// style if there is one.
			if (fontStyle == FontStyle.NoBuild)
			{
				#region NoBuild Content

				if (!hasTemporaryFontStyle)
					return;

				FontStyle fs = (RtfUtility.TranslateFontStyle(builder.Font) | textUnit.TemporaryFontStyle);
				Emit(builder, fs & ~FontStyle.NoBuild & ~FontStyle.Indicator);

				#endregion
			}
			else if ((fontStyle & FontStyle.NoBuild) == FontStyle.NoBuild)
			{
				#region Contains NoBuild

				// NoBuild mixed with other flags adds them on top of the current builder style
				// instead of replacing it.
				FontStyle fs = (RtfUtility.TranslateFontStyle(builder.Font) | fontStyle);
				if (hasTemporaryFontStyle)
					fs |= textUnit.TemporaryFontStyle;

				Emit(builder, fs & ~FontStyle.NoBuild & ~FontStyle.Indicator);

				#endregion
			}
			else if (fontStyle == FontStyle.Indicator)
			{
				#region Indicator

				// A stored index of -1, or one at or after this unit, means the last lookup still
				// stands, so nothing changes without a temporary style. The initial -2 passes
				// neither test, so the first Indicator unit of a pass always looks ahead.
				if (nextFontStyleIndex == -1 || nextFontStyleIndex >= startIndex)
				{
					if (!hasTemporaryFontStyle)
						return;
				}

				// Starting from zero means the builder's current flags are replaced by the
				// looked-up style plus any temporary style.
				FontStyle fs = 0;
				nextFontStyleIndex = textUnits.FindNextFontStyleIndex(startIndex);

				if (nextFontStyleIndex == -1)
				{
					if (!hasTemporaryFontStyle)
						return;

					fs |= textUnit.TemporaryFontStyle;
				}
				else
				{
					if (hasTemporaryFontStyle)
						fs |= textUnit.TemporaryFontStyle;

					FontStyle fontstyle = textUnits[nextFontStyleIndex].FontStyle;
					fs |= fontstyle;
				}

				Emit(builder, fs & ~FontStyle.NoBuild & ~FontStyle.Indicator);

				#endregion
			}
			else if ((fontStyle & FontStyle.Indicator) == FontStyle.Indicator)
			{
				#region Contains Indicator

				FontStyle fs = 0;
				// Without a fresh lookup, the unit's own flags and any temporary style are added
				// to the current builder style.
				if (nextFontStyleIndex == -1 || nextFontStyleIndex >= startIndex)
				{
					fs = (RtfUtility.TranslateFontStyle(builder.Font) | fontStyle);
					if (hasTemporaryFontStyle)
						fs |= textUnit.TemporaryFontStyle;

					Emit(builder, fs & ~FontStyle.NoBuild & ~FontStyle.Indicator);
					return;
				}

				nextFontStyleIndex = textUnits.FindNextFontStyleIndex(startIndex);
				if (nextFontStyleIndex == -1)
				{
					fs = (RtfUtility.TranslateFontStyle(builder.Font) | fontStyle);
					Emit(builder, fs & ~FontStyle.NoBuild & ~FontStyle.Indicator);
				}
				else
				{
					// When a later style is found, it is combined with this unit's flags, ignoring
					// the builder's current style and any temporary style.
					fs = (textUnits[nextFontStyleIndex].FontStyle | fontStyle);
					Emit(builder, fs & ~FontStyle.NoBuild & ~FontStyle.Indicator);
				}

				#endregion
			}
			else
			{
				#region Default

				// Plain styles replace the builder's current flags outright, plus any temporary
				// style.
				FontStyle fs = fontStyle;
				if (hasTemporaryFontStyle)
					fs |= textUnit.TemporaryFontStyle;

				Emit(builder, fs & ~FontStyle.NoBuild & ~FontStyle.Indicator);

				#endregion
			}
		}

		/// <summary>
		/// Sets the font style.
		/// </summary>
		/// <param name="builder">The builder.</param>
		/// <param name="fontStyle">The font style.</param>
		public static void Emit(this DocumentBuilder builder, FontStyle fontStyle)
		{
			#region Checks

			if (fontStyle == FontStyle.NoBuild)
				return;
			if (fontStyle == FontStyle.Indicator)
				return;

			// Skipping an unchanged style avoids ClearFormatting below, which would also reset the
			// font name, size and other settings already on the builder.
			FontStyle existing = RtfUtility.TranslateFontStyle(builder.Font);
			if (fontStyle == existing)
				return;

			#endregion

			#region ClearFormatting

			// Flags are only ever switched on below, so a cleared font means any flag absent from
			// fontStyle ends up off.
			builder.Font.ClearFormatting();

			if (fontStyle == FontStyle.Regular)
				return;

			#endregion

			#region Set style

			if ((fontStyle & FontStyle.AllCaps) == FontStyle.AllCaps)
				builder.Font.AllCaps = true;

			if ((fontStyle & FontStyle.Bold) == FontStyle.Bold)
			{
				builder.Font.Bold = true;
				// Bi properties mirror the normal ones so right-to-left and complex-script text
				// gets the same formatting.
				builder.Font.BoldBi = builder.Font.Bold;
			}

			if ((fontStyle & FontStyle.DoubleUnderline) == FontStyle.DoubleUnderline)
				builder.Font.Underline = Underline.Double;

			if ((fontStyle & FontStyle.Italic) == FontStyle.Italic)
			{
				builder.Font.Italic = true;
				builder.Font.ItalicBi = builder.Font.Italic;
			}

			if ((fontStyle & FontStyle.SmallCaps) == FontStyle.SmallCaps)
				builder.Font.SmallCaps = true;

			if ((fontStyle & FontStyle.StrikeOut) == FontStyle.StrikeOut)
				builder.Font.StrikeThrough = true;

			if ((fontStyle & FontStyle.Subscript) == FontStyle.Subscript)
				builder.Font.Subscript = true;

			if ((fontStyle & FontStyle.Superscript) == FontStyle.Superscript)
				builder.Font.Superscript = true;

			if ((fontStyle & FontStyle.Underline) == FontStyle.Underline)
				builder.Font.Underline = Underline.Single;

			#endregion
		}

		/// <summary>
		/// Sets the high light color.
		/// </summary>
		/// <param name="builder">The builder.</param>
		/// <param name="highlightColor">The high light color.</param>
		public static void Emit(this DocumentBuilder builder, Color highlightColor)
		{
			builder.Font.HighlightColor = highlightColor;
		}

		/// <summary>
		/// Sets the paragraph style for the current paragraph.
		/// </summary>
		/// <param name="builder">The builder.</param>
		/// <param name="paragraphStyleInfo">The paragraph style information.</param>
		public static void Emit(this DocumentBuilder builder, ParagraphStyleInfo paragraphStyleInfo)
		{
			if (paragraphStyleInfo == null)
				return;

			// Style names not defined in the target document are ignored rather than applied.
			if (builder.Document.Styles[paragraphStyleInfo.Name] == null)
				return;

			// Clearing direct font and paragraph formatting first lets the named style's own
			// formatting show through.
			builder.Font.ClearFormatting();
			builder.ParagraphFormat.ClearFormatting();

			builder.CurrentParagraph.ParagraphFormat.StyleName = paragraphStyleInfo.Name;
		}

		public static void Emit(this DocumentBuilder builder, float spaceBefore)
		{
			builder.ParagraphFormat.SpaceBefore = spaceBefore;
		}

		/// <summary>
		/// Sets the text of this span.
		/// </summary>
		/// <param name="builder">The builder.</param>
		/// <param name="text">The text.</param>
		public static void Emit(this DocumentBuilder builder, string text)
		{
			if (string.IsNullOrEmpty(text))
				return;

			builder.Write(text);
		}

		/// <summary>
		/// Emits the specified list of text units to a <see cref="DocumentBuilder"/>.
		/// </summary>
		/// <param name="builder">The builder.</param>
		/// <param name="textUnits">The text units.</param>
		public static void Emit(this DocumentBuilder builder, IList<ITextUnit> textUnits)
		{
			#region Emitter

			// -2 marks that no look-ahead has run yet in this pass.
			int nextFontStyle = -2;
			for (int i = 0; i < textUnits.Count; i++)
			{
				var textUnit = textUnits[i];
				string text = textUnit.Text;
				if (string.IsNullOrEmpty(text))
					continue;

				// With a temporary style, the builder's style before this unit is saved and
				// restored after the text, so the temporary style covers only this unit.
				FontStyle temp = 0;
				bool hasTemporaryFontStyle = textUnit.HasTemporaryFontStyle();
				if (hasTemporaryFontStyle)
					temp = RtfUtility.TranslateFontStyle(builder.Font);

				// The style is applied first because it may clear the font; name, size, highlight
				// and bidi are set afterwards so they survive.
				Emit(builder, textUnits, i, ref nextFontStyle);

				// With no font name, a builder font that differs from the paragraph style's font
				// is reset to the environment default font, not to the style's font.
				if (string.IsNullOrEmpty(textUnit.FontName))
				{
					if (!builder.Font.Name.Equals(builder.CurrentParagraph.ParagraphFormat.Style.Font.Name, System.StringComparison.OrdinalIgnoreCase))
					{
						builder.Font.Name = ZenlaNia.Environment.DefaultFont.FontFamily.Name;
						builder.Font.NameBi = builder.Font.Name;
					}
				}
				else if (!builder.Font.Name.Equals(textUnit.FontName, System.StringComparison.OrdinalIgnoreCase))
				{
					builder.Font.Name = textUnit.FontName;
					builder.Font.NameBi = builder.Font.Name;
				}

				// Size 0 works the same way: a 12 pt builder font in a 10 pt paragraph style
				// becomes the default font's size.
				if (textUnit.FontSize == 0f) // 0f us a kind of automatic reset
				{
					if (builder.Font.Size != builder.CurrentParagraph.ParagraphFormat.Style.Font.Size)
					{
						builder.Font.Size = ZenlaNia.Environment.DefaultFont.SizeInPoints;
						builder.Font.SizeBi = builder.Font.Size;
					}
				}
				else if (builder.Font.Size != textUnit.FontSize)
				{
					builder.Font.Size = textUnit.FontSize;
					builder.Font.SizeBi = builder.Font.Size;
				}

				builder.Font.HighlightColor = textUnit.HighlightColor;

				if (textUnit is BidiInfoTextUnit bidiTextUnit)
				{
					builder.Font.Bidi = bidiTextUnit.Bidi;
				}

				// CRLF splits paragraphs and any remaining LF becomes a line break. For example,
				// "a\r\nb\nc" writes a, a paragraph break, b, a line break, then c. A lone CR is
				// written unchanged.
				if (text.Contains("\n", StringComparison.Ordinal))
				{
					string[] paragraphs = text.Split(new[] { "\r\n" }, StringSplitOptions.None);
					bool isFirstParagraph = true;
					foreach (var paragraph in paragraphs)
					{
						// Write paragraph breaks
						if (isFirstParagraph)
							isFirstParagraph = false;
						else
							builder.InsertBreak(BreakType.ParagraphBreak);

						string[] lines = paragraph.Split(new[] { "\n" }, StringSplitOptions.None);
						bool isFirstLine = true;
						foreach (var line in lines)
						{
							// Write line breaks
							if (isFirstLine)
								isFirstLine = false;
							else
								builder.InsertBreak(BreakType.LineBreak);

							builder.Write(line);
						}
					}
				}
				else
					builder.Write(text);

				// Restores the saved style; if it already matches, the FontStyle overload leaves
				// the font untouched.
				if (hasTemporaryFontStyle)
					Emit(builder, temp);
			}
			#endregion
		}
	}
}
