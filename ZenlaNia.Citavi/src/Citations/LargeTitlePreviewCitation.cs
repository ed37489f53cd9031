/*
 * Writes a citation preview into an Aspose.Words document, with the title in its own paragraph and
 * in larger type. Emit removes tabs and finds the first and last title or subtitle field units.
 * FindStartAndEndUnit then widens that span to the nearest spaces, splitting the boundary units in
 * the shared collection. The text before the span, the span itself and the text after it go out as
 * separate paragraphs. They get three named paragraph styles, or, when styles are off, the span's
 * font sizes are scaled to LargeTitleFontSizeInPoints.
 */
using System.Collections.Generic;
using ZenlaNia.Citavi.BibTeXCitationKey;
using ZenlaNia.Citavi.Metadata;
using ZenlaNia.Drawing;

namespace ZenlaNia.Citavi.Citations
{
	internal class LargeTitlePreviewCitation : PreviewCitation
	{
        #region Constructors
		/// <summary>
		/// The 13 pt default size matters only when Emit is called without paragraph styles.
		/// </summary>
		internal LargeTitlePreviewCitation(Reference reference, CitationStyle citationStyle, RuleSetType ruleSetType, int largeTitleFontSizeInPoints=13)
			: base(reference, citationStyle, ruleSetType)
		{
			LargeTitleFontSizeInPoints=largeTitleFontSizeInPoints;
		}

		internal LargeTitlePreviewCitation(KnowledgeItem quotation, CitationStyle citationStyle, RuleSetType ruleSetType, int largeTitleFontSizeInPoints=13)
			: base(quotation, citationStyle, ruleSetType)
		{
			LargeTitleFontSizeInPoints=largeTitleFontSizeInPoints;
		}
        #endregion

        internal override CitationTypeInternal CitationTypeInternal
		{
			get { return CitationTypeInternal.LargeTitlePreview; }
		}
		
		public int LargeTitleFontSizeInPoints { get; set; }
		public float SpaceBefore { get; set; }

		internal void Emit(Aspose.Words.DocumentBuilder builder, bool useParagraphStyles = true)
		{
			TextUnitCollection units = this.GetTextUnits();

			// An empty result, or a single literal unit, produces no output at all.
			if (units.Count == 0)
				return;

			if (units.Count == 1 && units[0] is LiteralTextUnit)
				return;

		    // clear TAB
		    var tabs = new Dictionary<string, string>();
		    // Tabs are removed from every unit before the title is looked for.
		    tabs.Add("\t", string.Empty);
		    TextUnitCollectionUtility.ExecuteReplacements(units, tabs);

			// Only Bidi units bound to a field element are candidates. The first Title or Subtitle
			// unit anchors the span, and with no such unit the whole collection is emitted
			// unchanged.
			var fieldUnits = units.ConvertAll(item => item as BidiInfoTextUnit).FindAll(item => item != null && item.FieldElement != null);
			var titleUnit = fieldUnits.Find(item => item.FieldElement.PropertyId == ReferencePropertyId.Title || item.FieldElement.PropertyId == ReferencePropertyId.Subtitle);

			if (titleUnit == null)
			{
				Aspose.Words.DocumentBuilderUtility.Emit(builder, units);
				return;
			}

			ITextUnit startUnit, endUnit;
			// This call can replace boundary units inside units, so the indexes must be read after
			// it, as the next line does.
			FindStartAndEndUnit(units, fieldUnits, titleUnit, out startUnit, out endUnit);

			int startIndex = units.IndexOf(startUnit), endIndex = units.IndexOf(endUnit);

			ParagraphStyleInfo styleBefore = null, styleTitle = null, styleAfter = null;

			if (useParagraphStyles)
			{
			    styleBefore = new ParagraphStyleInfo()
			    {
			        Name = "Citavi reference above title"
			    };
			    styleTitle = new ParagraphStyleInfo()
			    {
			        Name = "Citavi reference title"
			    };
			    styleAfter = new ParagraphStyleInfo()
			    {
			        Name = "Citavi reference"
			    };

			    Aspose.Words.DocumentBuilderUtility.Emit(builder, styleBefore);
            }

		    Aspose.Words.DocumentBuilderUtility.Emit(builder, SpaceBefore);
            
			// The text before the span is written first and closed with a line break, so the title
			// starts a new paragraph.
			if (startIndex > 0)
			{
				Aspose.Words.DocumentBuilderUtility.Emit(builder, units.GetRange(0, startIndex));
				builder.Writeln();
			}

			// When the span starts in superscript, the font style of the nearest earlier unit that
			// is neither subscript nor superscript is emitted before the title.
			if (units[startIndex].FontStyle == FontStyle.Superscript)
			{
				for (int i = startIndex - 1; i >= 0; i--)
				{
					if (units[i].FontStyle != FontStyle.Subscript && units[i].FontStyle != FontStyle.Superscript)
					{
						Aspose.Words.DocumentBuilderUtility.Emit(builder, units[i].FontStyle);
						break;
					}
				}
			}

			if (useParagraphStyles)
			{
				Aspose.Words.DocumentBuilderUtility.Emit(builder, styleTitle);
			}
			else
			{
				// Sizes are scaled against the default font, and the units are changed in place.
				// Example: if that font is 10 pt and the title size is 13, a 10 pt unit becomes 13
				// and an 8 pt unit becomes 10.4, while a size of 0 is set straight to 13.
				for (int i = startIndex; i <= endIndex; i++)
				{
					if (units[i].FontSize == 0)
						units[i].FontSize = this.LargeTitleFontSizeInPoints;
					else
						units[i].FontSize = units[i].FontSize / Environment.DefaultFont.SizeInPoints * LargeTitleFontSizeInPoints;
				}
			}

            Aspose.Words.DocumentBuilderUtility.Emit(builder, units.GetRange(startIndex, (endIndex - startIndex + 1)));

			// The trailing text is written only if units remain after the span, and it starts a
			// new paragraph.
			if (endIndex < units.Count - 1)
			{
				builder.Writeln();

				if (useParagraphStyles)
				{
					Aspose.Words.DocumentBuilderUtility.Emit(builder, styleAfter);
				}

				if (units[endIndex + 1].FontStyle == FontStyle.Superscript)
				{
					for (int i = endIndex; i >= 0; i--)
					{
						// Unlike the earlier check, this one also skips styles that only contain a
						// subscript or superscript flag, not just styles equal to one.
						if (units[i].FontStyle != FontStyle.Subscript && (units[i].FontStyle & FontStyle.Subscript) != FontStyle.Subscript && units[i].FontStyle != FontStyle.Superscript && (units[i].FontStyle & FontStyle.Superscript) != FontStyle.Superscript)
						{
							Aspose.Words.DocumentBuilderUtility.Emit(builder, units[i].FontStyle);
							break;
						}
					}
				}

                Aspose.Words.DocumentBuilderUtility.Emit(builder, units.GetRange(endIndex + 1, units.Count - endIndex - 1));
			}
		}

		static void FindStartAndEndUnit(TextUnitCollection textUnits, List<BidiInfoTextUnit> fieldTextUnits, BidiInfoTextUnit titleUnit, out ITextUnit startUnit, out ITextUnit endUnit)
		{
			// Start and end begin at the first and last Title or Subtitle units. The backward scan
			// takes in every earlier unit that has no space and stops at the first one that does,
			// keeping the position of its last space. The forward scan does the same after the end
			// unit, using the first space.
			startUnit = titleUnit;
			int titleUnitIndex = textUnits.IndexOf(startUnit);

			var tu = fieldTextUnits.FindLast(item => item.FieldElement.PropertyId == ReferencePropertyId.Title || item.FieldElement.PropertyId == ReferencePropertyId.Subtitle);
			int endIndex = titleUnitIndex;

			if (tu != null)
			{
				endUnit = tu;
				endIndex = textUnits.IndexOf(tu);
			}
			else
			{
				endUnit = startUnit;
			}

			ITextUnit startUnitWithLastSpace = null, endUnitWithFirstSpace = null;
			int lastSpaceIndex = 0, firstSpaceIndex = 0;

			for (int i = titleUnitIndex - 1; i >= 0; i--)
			{
				int lastIndexOfSpace = textUnits[i].Text.LastIndexOf(" ");
				
				if (lastIndexOfSpace != -1)
				{
					startUnitWithLastSpace = textUnits[i];
					lastSpaceIndex = lastIndexOfSpace;
					break;
				}
				
				startUnit = textUnits[i];
			}

			for (int i = endIndex + 1; i < textUnits.Count; i++)
			{
				int firstIndexOfSpace = textUnits[i].Text.IndexOf(" ");
				
				if (firstIndexOfSpace != -1)
				{
					endUnitWithFirstSpace = textUnits[i];
					firstSpaceIndex = firstIndexOfSpace;
					break;
				}
				
				endUnit = textUnits[i];
			}

			// The unit with the first space after the span is cut at that space. The part before
			// it is trimmed of spaces, commas, hyphens, dashes, tabs and line breaks and becomes
			// the new end of the span, while the part after it stays outside. Both pieces keep the
			// font style and bidi category, and empty pieces are dropped. Example: ed. New York
			// gives ed. inside the span and New York outside it.
			if (endUnitWithFirstSpace != null)
			{
				// A space at position 0 or at the very end leaves an empty piece on that side, so
				// no unit is inserted for it.
				int index1 = firstSpaceIndex == 0 ? 1 : firstSpaceIndex;
				int index2 = firstSpaceIndex + 1 >= endUnitWithFirstSpace.Text.Length ? firstSpaceIndex : firstSpaceIndex + 1;

				string s1 = endUnitWithFirstSpace.Text.Substring(0, index1).TrimEndWithChecks(' ');
				string s2 = endUnitWithFirstSpace.Text.Substring(index2).TrimStartWithChecks(' ');

				var bidiInfo = endUnitWithFirstSpace as BidiInfoTextUnit;

				s1 = s1.TrimEndWithChecks(',', '-', '–', '\t', '\r', '\n', ' ');
				s2 = s2.TrimStartWithChecks(',', '-', '–', '\t', '\r', '\n', ' ');

				int index = textUnits.IndexOf(endUnitWithFirstSpace);
				// The original unit is removed and up to two pieces are inserted in its place,
				// which shifts the indexes of later units.
				textUnits.RemoveAt(index);

				if (!string.IsNullOrEmpty(s1))
				{
					var unit = new LiteralTextUnit(s1);
					unit.FontStyle = endUnitWithFirstSpace.FontStyle;
					if (bidiInfo == null)
						textUnits.Insert(index, unit);
					else
						textUnits.Insert(index, new BidiInfoTextUnit(unit, bidiInfo.BidiCategorySimplified));
					endUnit = textUnits[index];
					index++;
				}

				if (!string.IsNullOrEmpty(s2))
				{
					var unit = new LiteralTextUnit(s2);
					unit.FontStyle = endUnitWithFirstSpace.FontStyle;
					if (bidiInfo == null)
						textUnits.Insert(index, unit);
					else
						textUnits.Insert(index, new BidiInfoTextUnit(unit, bidiInfo.BidiCategorySimplified));
				}
			}

			// This mirrors the end side but cuts at the last space, and the text after that space
			// becomes the new start of the span. Example: an earlier unit Author, A. with a
			// trailing space leaves only Author, A. outside, and the start stays at the title
			// unit.
			if (startUnitWithLastSpace != null)
			{
				int index1 = lastSpaceIndex == 0 ? 1 : lastSpaceIndex;
				int index2 = lastSpaceIndex + 1 >= startUnitWithLastSpace.Text.Length ? lastSpaceIndex : lastSpaceIndex + 1;

				string s1 = startUnitWithLastSpace.Text.Substring(0, index1).TrimEndWithChecks(' ');
				string s2 = startUnitWithLastSpace.Text.Substring(index2).TrimStartWithChecks(' ');

				var bidiInfo = startUnitWithLastSpace as BidiInfoTextUnit;

				s1 = s1.TrimEndWithChecks(',', '-', '–', '\t', '\r', '\n', ' ');
				s2 = s2.TrimStartWithChecks(',', '-', '–', '\t', '\r', '\n', ' ');

				int index = textUnits.IndexOf(startUnitWithLastSpace);
				textUnits.RemoveAt(index);

				if (!string.IsNullOrEmpty(s1))
				{
					var unit = new LiteralTextUnit(s1);
					unit.FontStyle = startUnitWithLastSpace.FontStyle;
					if (bidiInfo == null)
						textUnits.Insert(index, unit);
					else
						textUnits.Insert(index, new BidiInfoTextUnit(unit, bidiInfo.BidiCategorySimplified));
					index++;
				}

				if (!string.IsNullOrEmpty(s2))
				{
					var unit = new LiteralTextUnit(s2);
					unit.FontStyle = startUnitWithLastSpace.FontStyle;
					if (bidiInfo == null)
						textUnits.Insert(index, unit);
					else
						textUnits.Insert(index, new BidiInfoTextUnit(unit, bidiInfo.BidiCategorySimplified));
					startUnit = textUnits[index];
				}
			}
		}
	}
}
