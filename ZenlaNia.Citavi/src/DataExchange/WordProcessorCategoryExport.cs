/*
 * Exports the category tree as a word-processing document through Aspose.Words. Each category
 * becomes a heading whose level follows its depth, and heading styles 1 to 9 are linked to one
 * numbered list so headings are numbered automatically. Styles are configured first, based on the
 * RTF default font with a 10 pt minimum. WriteCategory then walks the tree depth-first with one
 * DocumentBuilder, and the document is saved in the requested format. A project without categories
 * is saved as an empty document immediately.
 */
using Aspose.Words;
using Aspose.Words.Lists;

using System;
using System.Collections.Generic;
using System.Drawing;
using System.Linq;
using ZenlaNia.Citavi.Composition;

namespace ZenlaNia.Citavi.DataExchange
{
	public static class WordProcessorCategoryExport
	{
		#region Fields

		/// <summary>
		/// Heading font name used when no RTF default font is configured.
		/// </summary>
		private const string FallbackHeadingStyleFont = "Segoe UI";
		private const double MinimumBaseFontSizeInPoints = 10.0;

		private enum BuiltInStyle
		{
			wdStyleHeading1 = -2,
			wdStyleHeading2 = -3,
			wdStyleHeading3 = -4,
			wdStyleHeading4 = -5,
			wdStyleHeading5 = -6,
			wdStyleHeading6 = -7,
			wdStyleHeading7 = -8,
			wdStyleHeading8 = -9,
			wdStyleHeading9 = -10,
		}
		private enum OutlineLevel
		{
			wdOutlineLevelBodyText = 10
		};

		#endregion

		#region Methods

		public static void ExportCategoriesToWordProcessorFile(Project project, string filePath, CompositionFileFormat saveFormat)
		{
			var document = RtfUtility.CreateOutputDocument();
			var builder = new DocumentBuilder(document);

			if (!project.Categories.Any())
			{
				document.Save(filePath, (SaveFormat)saveFormat);
				return;
			}

			// Rounds the RTF default size up and enforces the minimum. Without a default font 9 pt
			// is assumed, so the result is 10. Example: 11.5 pt gives 12, and 9.5 pt gives 10.
			var fallbackFontSizeInPoints = Math.Max(Math.Ceiling(Environment.DefaultFontForRtf?.SizeInPoints ?? 9f), MinimumBaseFontSizeInPoints);
			var baseStyle = document.Styles[StyleIdentifier.Normal];
			baseStyle.Font.Size = fallbackFontSizeInPoints;
			// Normal gets zero paragraph spacing; heading spacing below is derived from Normal's
			// line spacing instead.
			baseStyle.ParagraphFormat.SpaceAfter = 0;
			baseStyle.ParagraphFormat.SpaceBefore = 0;

			List headingList = document.Lists.Add(ListTemplate.NumberDefault);
			// Heading levels 1 to 9 map to list levels 0 to 8. Each heading style and its list
			// level are linked both ways, through LinkedStyle and through the style's ListFormat.
			for (var i = 1; i < 10; i++)
			{
				var style = document.Styles[RtfUtility.GetHeadingStyleIdentifier(i)];
				style.Font.Name = Environment.DefaultFontForRtf?.Name ?? FallbackHeadingStyleFont;
				style.ParagraphFormat.KeepTogether = true;
				style.ParagraphFormat.KeepWithNext = true;
				style.ParagraphFormat.SuppressAutoHyphens = true;

				headingList.ListLevels[i - 1].LinkedStyle = style;
				// Every level uses the same positions: the number at the left edge, and tab and
				// text at 1.5 cm converted to points.
				headingList.ListLevels[i - 1].NumberPosition = 0;
				headingList.ListLevels[i - 1].TabPosition = MeasurementUnit.Centimeters.ConvertValue(1.5f, MeasurementUnitType.Points);
				headingList.ListLevels[i - 1].TextPosition = MeasurementUnit.Centimeters.ConvertValue(1.5f, MeasurementUnitType.Points);

				style.ListFormat.List = headingList;
				style.ListFormat.ListLevelNumber = i - 1;

				switch (i)
				{
					// Heading1...
					case 1:
						style.Font.Bold = true;
						style.Font.Italic = false;
						// Example with a 10 pt base: Heading1 is 15 pt and Heading2 is 12 pt,
						// while Heading3 and deeper stay at 10 pt.
						style.Font.Size = Math.Ceiling(fallbackFontSizeInPoints * 1.5);
						// Spacing is a multiple of Normal's line spacing, rounded up to whole
						// points.
						style.ParagraphFormat.SpaceAfter = Math.Ceiling(baseStyle.ParagraphFormat.LineSpacing * 3);
						style.ParagraphFormat.SpaceBefore = Math.Ceiling(baseStyle.ParagraphFormat.LineSpacing * 5);
						style.ParagraphFormat.PageBreakBefore = false;
						break;

					// Heading2...
					case 2:
						style.Font.Bold = true;
						style.Font.Italic = false;
						style.Font.Size = Math.Ceiling(fallbackFontSizeInPoints * 1.2);
						style.ParagraphFormat.SpaceAfter = Math.Ceiling(baseStyle.ParagraphFormat.LineSpacing * 2);
						style.ParagraphFormat.SpaceBefore = Math.Ceiling(baseStyle.ParagraphFormat.LineSpacing * 3);
						break;

					// Heading3...
					case 3:
						style.Font.Bold = true;
						style.Font.Italic = true;
						style.Font.Size = fallbackFontSizeInPoints;
						style.ParagraphFormat.SpaceAfter = Math.Ceiling(baseStyle.ParagraphFormat.LineSpacing * 0.5);
						style.ParagraphFormat.SpaceBefore = Math.Ceiling(baseStyle.ParagraphFormat.LineSpacing * 2);
						break;

					// Heading4...
					case 4:
						style.Font.Bold = false;
						style.Font.Italic = true;
						style.Font.Size = fallbackFontSizeInPoints;
						style.ParagraphFormat.SpaceAfter = 0;
						style.ParagraphFormat.SpaceBefore = Math.Ceiling(baseStyle.ParagraphFormat.LineSpacing * 2);
						break;

					// No specified styles for Heading5...9 (inherit from Heading4 properties)
					default:
						style.Font.Name = Environment.DefaultFontForRtf?.Name ?? FallbackHeadingStyleFont;
						style.Font.Bold = false;
						style.Font.Italic = true;
						style.Font.Size = fallbackFontSizeInPoints;
						style.ParagraphFormat.SpaceAfter = 0;
						style.ParagraphFormat.SpaceBefore = Math.Ceiling(document.Styles[StyleIdentifier.Normal].ParagraphFormat.LineSpacing * 2);
						break;
				}
			}

			foreach (var category in project.Categories)
				WriteCategory(category, builder);

			// The builder's last paragraph is switched back to Normal, so the document does not
			// end with an empty numbered heading paragraph.
			builder.MoveToDocumentEnd();
			builder.CurrentParagraph.ParagraphFormat.StyleIdentifier = StyleIdentifier.Normal;
			document.Save(filePath, (SaveFormat)saveFormat);
		}

		private static void WriteCategory(Category category, DocumentBuilder builder)
		{
			// The heading level is Level + 1; for example, Level 2 is written with Heading3.
			builder.ParagraphFormat.Style = builder.Document.Styles[RtfUtility.GetHeadingStyleIdentifier(category.Level + 1)];
			builder.Writeln(category.Name);

			// Children are written right after their parent, depth-first, so subheadings follow
			// their heading in document order.
			if (category.HasChildren)
			{
				foreach (var child in category.Categories)
					WriteCategory(child, builder);
			}
		}
		#endregion
	}
}
