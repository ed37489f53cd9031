/*
 * Copies the settings of the current page-range field element into the style editor's controls, in
 * one section each for page, column, paragraph, margin and other numbers. Each section first fills
 * its numeral-system box. It then fills three groups: all ranges, a single number, and the first
 * of more than one. Each group has a numbering-style box plus prefix, start, separator, end and
 * suffix rows. Text rows take the element's stored text, every row gets its font style both as
 * selected item and as a localized name, and start and end rows show fixed sample numbers. The
 * whole copy runs with _eventsEnabled false, the finally block sets it back to true, and Localize
 * is called once after the last section.
 */
using System;
using Drawing = System.Drawing;
using System.Linq;
using System.Windows.Forms;
using ZenlaNia.Resources;
using ZenlaNia.Citavi.Citations;

namespace ZenlaNia.Citavi.Shell.StyleEditor
{
	internal partial class PageRangeFieldElementPropertyEditorControl : UserControl, IPropertyEditorControl
	{

		#region Methods

		#region Private

		/// <summary>
		/// Reads settings from PageRangeElement and assigns them to controls. Every control is set
		/// unconditionally, so calling this again after the element changes repaints all five
		/// sections from scratch rather than only the parts that differ.
		/// </summary>
		private void RefreshInternal()
		{
			// With no element set, the method leaves every control as it was. The return sits
			// before the try, so _eventsEnabled is not touched on this path.
			if (_pageRangeFieldElement == null) return;

			// There is no catch. An exception from any assignment or helper call still leaves the
			// method. Controls further down then keep whatever they showed before, while the
			// finally block still restores the flag.
			try
			{
				
				// Cleared before the first control is written and kept false through the Localize
				// call. Any code that reads _eventsEnabled while these controls change can
				// therefore tell that the change comes from this refresh and not from the user.
				_eventsEnabled = false;

				// Read once and passed to every GetEnumName call below, so all font style names
				// written in one refresh come from the same culture.
				var culture = UICulture;

				// Required is the only setting here that is not tied to one of the five sections;
				// everything after this line belongs to a section.
				requiredCheckBox.Checked = PageRangeElement.Required;

				//All and Page Range
				RefreshNumeralSystemComboBox(pageNumeralSystemEditor, PageRangeElement.PageNumeralSystem,PageRangeElement.PageUseNumeralSystemOfReference);

				//All
				RefreshNumberingStyleComboBox(pageMultiNumberingStyleEditor, PageRangeElement.PageNumeralSystem, PageRangeSize.Three, PageRangeElement.PageMultiNumberingStyle);

				// Prefix, separator and suffix are objects with both Text and FontStyle: their
				// text goes into an editable box. The start and end rows below carry only a font
				// style, and their text is a fixed sample label.
				pageMultiPrefixEditor.Text = PageRangeElement.PageMultiPrefix.Text;
				// SelectedItem receives the raw FontStyle value, and Text is assigned on the next
				// line. The localized name is therefore the last value written to the box's text.
				// This pair, in this order, repeats for every font style row in the method.
				pageMultiPrefixFontStyleEditor.SelectedItem = PageRangeElement.PageMultiPrefix.FontStyle;
				// GetEnumName receives the stored FontStyle and the culture read at the top; its
				// result is what the box displays.
				pageMultiPrefixFontStyleEditor.Text = ResourceHelper.GetEnumName(PageRangeElement.PageMultiPrefix.FontStyle,culture);

				// Start and end labels hold fixed samples, not element data. In the all-ranges
				// group, start is 153 and end is 159, so the preview spans seven numbers and shows
				// how a longer range is written.
				pageMultiStartExampleLabel.Text = "153";
				pageMultiStartFontStyleEditor.SelectedItem = PageRangeElement.PageMultiStartFontStyle;
				pageMultiStartFontStyleEditor.Text = ResourceHelper.GetEnumName(PageRangeElement.PageMultiStartFontStyle, culture);

				// The separator row sits between the start and end samples, so its text and style
				// show up between 153 and 159 in the preview.
				pageMultiSeparatorEditor.Text = PageRangeElement.PageMultiSeparator.Text;
				pageMultiSeparatorFontStyleEditor.SelectedItem = PageRangeElement.PageMultiSeparator.FontStyle;
				pageMultiSeparatorFontStyleEditor.Text = ResourceHelper.GetEnumName(PageRangeElement.PageMultiSeparator.FontStyle, culture);

				// 159 pairs with the 153 above to preview a range longer than two numbers,
				// matching the PageRangeSize.Three passed for this group's numbering style.
				pageMultiEndExampleLabel.Text = "159";
				pageMultiEndFontStyleEditor.SelectedItem = PageRangeElement.PageMultiEndFontStyle;
				pageMultiEndFontStyleEditor.Text = ResourceHelper.GetEnumName(PageRangeElement.PageMultiEndFontStyle, culture);

				// The suffix closes the all-ranges group; the next group's Expanded state comes
				// straight from PageOneHasSpecialFormat.
				pageMultiSuffixEditor.Text = PageRangeElement.PageMultiSuffix.Text;
				pageMultiSuffixFontStyleEditor.SelectedItem = PageRangeElement.PageMultiSuffix.FontStyle;
				pageMultiSuffixFontStyleEditor.Text = ResourceHelper.GetEnumName(PageRangeElement.PageMultiSuffix.FontStyle, culture);

				//Only One

				pageRangeFormattingOneGroupBox.Expanded = PageRangeElement.PageOneHasSpecialFormat;
				// Uses the same PageNumeralSystem as the all-ranges call, but with
				// PageRangeSize.One and the element's single-number style.
				RefreshNumberingStyleComboBox(pageOneNumberingStyleEditor, PageRangeElement.PageNumeralSystem, PageRangeSize.One, PageRangeElement.PageOneNumberingStyle);

				pageOnePrefixEditor.Text = PageRangeElement.PageOnePrefix.Text;
				pageOnePrefixFontStyleEditor.SelectedItem = PageRangeElement.PageOnePrefix.FontStyle;
				pageOnePrefixFontStyleEditor.Text = ResourceHelper.GetEnumName(PageRangeElement.PageOnePrefix.FontStyle, culture);

				// In the single-number group, start and end samples are both 153, previewing one
				// number with its start and end styles.
				pageOneStartExampleLabel.Text = "153";
				pageOneStartFontStyleEditor.SelectedItem = PageRangeElement.PageOneStartFontStyle;
				pageOneStartFontStyleEditor.Text = ResourceHelper.GetEnumName(PageRangeElement.PageOneStartFontStyle, culture);

				pageOneSeparatorEditor.Text = PageRangeElement.PageOneSeparator.Text;
				pageOneSeparatorFontStyleEditor.SelectedItem = PageRangeElement.PageOneSeparator.FontStyle;
				pageOneSeparatorFontStyleEditor.Text = ResourceHelper.GetEnumName(PageRangeElement.PageOneSeparator.FontStyle, culture);

				// Equal to the start sample, so the two labels of this group never show a span:
				// 153 to 153.
				pageOneEndExampleLabel.Text = "153";
				pageOneEndFontStyleEditor.SelectedItem = PageRangeElement.PageOneEndFontStyle;
				pageOneEndFontStyleEditor.Text = ResourceHelper.GetEnumName(PageRangeElement.PageOneEndFontStyle, culture);

				pageOneSuffixEditor.Text = PageRangeElement.PageOneSuffix.Text;
				pageOneSuffixFontStyleEditor.SelectedItem = PageRangeElement.PageOneSuffix.FontStyle;
				pageOneSuffixFontStyleEditor.Text = ResourceHelper.GetEnumName(PageRangeElement.PageOneSuffix.FontStyle, culture);

				//First of More Than One

				pageRangeFormattingTwoGroupBox.Expanded = PageRangeElement.PageTwoHasSpecialFormat;
				// PageRangeSize.Two pairs with the 153 and 154 samples of this group, which
				// preview two consecutive numbers.
				RefreshNumberingStyleComboBox(pageTwoNumberingStyleEditor, PageRangeElement.PageNumeralSystem, PageRangeSize.Two, PageRangeElement.PageTwoNumberingStyle);

				pageTwoPrefixEditor.Text = PageRangeElement.PageTwoPrefix.Text;
				pageTwoPrefixFontStyleEditor.SelectedItem = PageRangeElement.PageTwoPrefix.FontStyle;
				pageTwoPrefixFontStyleEditor.Text = ResourceHelper.GetEnumName(PageRangeElement.PageTwoPrefix.FontStyle, culture);

				pageTwoStartExampleLabel.Text = "153";
				pageTwoStartFontStyleEditor.SelectedItem = PageRangeElement.PageTwoStartFontStyle;
				pageTwoStartFontStyleEditor.Text = ResourceHelper.GetEnumName(PageRangeElement.PageTwoStartFontStyle, culture);

				pageTwoSeparatorEditor.Text = PageRangeElement.PageTwoSeparator.Text;
				pageTwoSeparatorFontStyleEditor.SelectedItem = PageRangeElement.PageTwoSeparator.FontStyle;
				pageTwoSeparatorFontStyleEditor.Text = ResourceHelper.GetEnumName(PageRangeElement.PageTwoSeparator.FontStyle, culture);

				// 154 is one past the start sample of 153, so this group's preview spans exactly
				// two numbers.
				pageTwoEndExampleLabel.Text = "154";
				pageTwoEndFontStyleEditor.SelectedItem = PageRangeElement.PageTwoEndFontStyle;
				pageTwoEndFontStyleEditor.Text = ResourceHelper.GetEnumName(PageRangeElement.PageTwoEndFontStyle, culture);

				pageTwoSuffixEditor.Text = PageRangeElement.PageTwoSuffix.Text;
				pageTwoSuffixFontStyleEditor.SelectedItem = PageRangeElement.PageTwoSuffix.FontStyle;
				pageTwoSuffixFontStyleEditor.Text = ResourceHelper.GetEnumName(PageRangeElement.PageTwoSuffix.FontStyle, culture);

				//Column
				RefreshNumeralSystemComboBox(columnNumeralSystemEditor, PageRangeElement.ColumnNumeralSystem,PageRangeElement.ColumnUseNumeralSystemOfReference);

				//All
				RefreshNumberingStyleComboBox(columnMultiNumberingStyleEditor, PageRangeElement.ColumnNumeralSystem, PageRangeSize.Three, PageRangeElement.ColumnMultiNumberingStyle);

				// The column section repeats the page section row for row, reading Column*
				// properties. Its numeral-system box gets ColumnNumeralSystem and
				// ColumnUseNumeralSystemOfReference. A change to one section's layout has to be
				// mirrored in all five.
				columnMultiPrefixEditor.Text = PageRangeElement.ColumnMultiPrefix.Text;
				columnMultiPrefixFontStyleEditor.SelectedItem = PageRangeElement.ColumnMultiPrefix.FontStyle;
				columnMultiPrefixFontStyleEditor.Text = ResourceHelper.GetEnumName(PageRangeElement.ColumnMultiPrefix.FontStyle,culture);

				columnMultiStartExampleLabel.Text = "153";
				columnMultiStartFontStyleEditor.SelectedItem = PageRangeElement.ColumnMultiStartFontStyle;
				columnMultiStartFontStyleEditor.Text = ResourceHelper.GetEnumName(PageRangeElement.ColumnMultiStartFontStyle, culture);

				columnMultiSeparatorEditor.Text = PageRangeElement.ColumnMultiSeparator.Text;
				columnMultiSeparatorFontStyleEditor.SelectedItem = PageRangeElement.ColumnMultiSeparator.FontStyle;
				columnMultiSeparatorFontStyleEditor.Text = ResourceHelper.GetEnumName(PageRangeElement.ColumnMultiSeparator.FontStyle, culture);

				columnMultiEndExampleLabel.Text = "159";
				columnMultiEndFontStyleEditor.SelectedItem = PageRangeElement.ColumnMultiEndFontStyle;
				columnMultiEndFontStyleEditor.Text = ResourceHelper.GetEnumName(PageRangeElement.ColumnMultiEndFontStyle, culture);

				columnMultiSuffixEditor.Text = PageRangeElement.ColumnMultiSuffix.Text;
				columnMultiSuffixFontStyleEditor.SelectedItem = PageRangeElement.ColumnMultiSuffix.FontStyle;
				columnMultiSuffixFontStyleEditor.Text = ResourceHelper.GetEnumName(PageRangeElement.ColumnMultiSuffix.FontStyle, culture);

				//Only One

				columnRangeFormattingOneGroupBox.Expanded = PageRangeElement.ColumnOneHasSpecialFormat;
				// All three numbering-style calls of a section pass that section's own numeral
				// system, here ColumnNumeralSystem, never the page one.
				RefreshNumberingStyleComboBox(columnOneNumberingStyleEditor, PageRangeElement.ColumnNumeralSystem, PageRangeSize.One, PageRangeElement.ColumnOneNumberingStyle);

				columnOnePrefixEditor.Text = PageRangeElement.ColumnOnePrefix.Text;
				columnOnePrefixFontStyleEditor.SelectedItem = PageRangeElement.ColumnOnePrefix.FontStyle;
				columnOnePrefixFontStyleEditor.Text = ResourceHelper.GetEnumName(PageRangeElement.ColumnOnePrefix.FontStyle, culture);

				columnOneStartExampleLabel.Text = "153";
				columnOneStartFontStyleEditor.SelectedItem = PageRangeElement.ColumnOneStartFontStyle;
				columnOneStartFontStyleEditor.Text = ResourceHelper.GetEnumName(PageRangeElement.ColumnOneStartFontStyle, culture);

				columnOneSeparatorEditor.Text = PageRangeElement.ColumnOneSeparator.Text;
				columnOneSeparatorFontStyleEditor.SelectedItem = PageRangeElement.ColumnOneSeparator.FontStyle;
				columnOneSeparatorFontStyleEditor.Text = ResourceHelper.GetEnumName(PageRangeElement.ColumnOneSeparator.FontStyle, culture);

				// Column samples use the same numbers as the page ones: 153 to 159, 153 to 153,
				// and 153 to 154.
				columnOneEndExampleLabel.Text = "153";
				columnOneEndFontStyleEditor.SelectedItem = PageRangeElement.ColumnOneEndFontStyle;
				columnOneEndFontStyleEditor.Text = ResourceHelper.GetEnumName(PageRangeElement.ColumnOneEndFontStyle, culture);

				columnOneSuffixEditor.Text = PageRangeElement.ColumnOneSuffix.Text;
				columnOneSuffixFontStyleEditor.SelectedItem = PageRangeElement.ColumnOneSuffix.FontStyle;
				columnOneSuffixFontStyleEditor.Text = ResourceHelper.GetEnumName(PageRangeElement.ColumnOneSuffix.FontStyle, culture);

				//First of More Than One

				columnRangeFormattingTwoGroupBox.Expanded = PageRangeElement.ColumnTwoHasSpecialFormat;
				// This is the first-of-more-than-one column group, with PageRangeSize.Two; its
				// Expanded state comes from ColumnTwoHasSpecialFormat just above.
				RefreshNumberingStyleComboBox(columnTwoNumberingStyleEditor, PageRangeElement.ColumnNumeralSystem, PageRangeSize.Two, PageRangeElement.ColumnTwoNumberingStyle);

				columnTwoPrefixEditor.Text = PageRangeElement.ColumnTwoPrefix.Text;
				columnTwoPrefixFontStyleEditor.SelectedItem = PageRangeElement.ColumnTwoPrefix.FontStyle;
				columnTwoPrefixFontStyleEditor.Text = ResourceHelper.GetEnumName(PageRangeElement.ColumnTwoPrefix.FontStyle, culture);

				columnTwoStartExampleLabel.Text = "153";
				columnTwoStartFontStyleEditor.SelectedItem = PageRangeElement.ColumnTwoStartFontStyle;
				columnTwoStartFontStyleEditor.Text = ResourceHelper.GetEnumName(PageRangeElement.ColumnTwoStartFontStyle, culture);

				columnTwoSeparatorEditor.Text = PageRangeElement.ColumnTwoSeparator.Text;
				columnTwoSeparatorFontStyleEditor.SelectedItem = PageRangeElement.ColumnTwoSeparator.FontStyle;
				columnTwoSeparatorFontStyleEditor.Text = ResourceHelper.GetEnumName(PageRangeElement.ColumnTwoSeparator.FontStyle, culture);

				// Like the page group, 154 follows the 153 start to preview a two-number range.
				columnTwoEndExampleLabel.Text = "154";
				columnTwoEndFontStyleEditor.SelectedItem = PageRangeElement.ColumnTwoEndFontStyle;
				columnTwoEndFontStyleEditor.Text = ResourceHelper.GetEnumName(PageRangeElement.ColumnTwoEndFontStyle, culture);

				columnTwoSuffixEditor.Text = PageRangeElement.ColumnTwoSuffix.Text;
				columnTwoSuffixFontStyleEditor.SelectedItem = PageRangeElement.ColumnTwoSuffix.FontStyle;
				columnTwoSuffixFontStyleEditor.Text = ResourceHelper.GetEnumName(PageRangeElement.ColumnTwoSuffix.FontStyle, culture);

				//Paragraph
				RefreshNumeralSystemComboBox(paragraphNumeralSystemEditor, PageRangeElement.ParagraphNumeralSystem,PageRangeElement.ParagraphUseNumeralSystemOfReference);

				//All
				RefreshNumberingStyleComboBox(paragraphMultiNumberingStyleEditor, PageRangeElement.ParagraphNumeralSystem, PageRangeSize.Three, PageRangeElement.ParagraphMultiNumberingStyle);

				// The paragraph section has the same layout, reading Paragraph* properties.
				// ParagraphNumeralSystem and ParagraphUseNumeralSystemOfReference went to its
				// numeral-system box first.
				paragraphMultiPrefixEditor.Text = PageRangeElement.ParagraphMultiPrefix.Text;
				paragraphMultiPrefixFontStyleEditor.SelectedItem = PageRangeElement.ParagraphMultiPrefix.FontStyle;
				paragraphMultiPrefixFontStyleEditor.Text = ResourceHelper.GetEnumName(PageRangeElement.ParagraphMultiPrefix.FontStyle, culture);

				paragraphMultiStartExampleLabel.Text = "153";
				paragraphMultiStartFontStyleEditor.SelectedItem = PageRangeElement.ParagraphMultiStartFontStyle;
				paragraphMultiStartFontStyleEditor.Text = ResourceHelper.GetEnumName(PageRangeElement.ParagraphMultiStartFontStyle, culture);

				paragraphMultiSeparatorEditor.Text = PageRangeElement.ParagraphMultiSeparator.Text;
				paragraphMultiSeparatorFontStyleEditor.SelectedItem = PageRangeElement.ParagraphMultiSeparator.FontStyle;
				paragraphMultiSeparatorFontStyleEditor.Text = ResourceHelper.GetEnumName(PageRangeElement.ParagraphMultiSeparator.FontStyle, culture);

				paragraphMultiEndExampleLabel.Text = "159";
				paragraphMultiEndFontStyleEditor.SelectedItem = PageRangeElement.ParagraphMultiEndFontStyle;
				paragraphMultiEndFontStyleEditor.Text = ResourceHelper.GetEnumName(PageRangeElement.ParagraphMultiEndFontStyle, culture);

				paragraphMultiSuffixEditor.Text = PageRangeElement.ParagraphMultiSuffix.Text;
				paragraphMultiSuffixFontStyleEditor.SelectedItem = PageRangeElement.ParagraphMultiSuffix.FontStyle;
				paragraphMultiSuffixFontStyleEditor.Text = ResourceHelper.GetEnumName(PageRangeElement.ParagraphMultiSuffix.FontStyle, culture);

				//Only One

				paragraphRangeFormattingOneGroupBox.Expanded = PageRangeElement.ParagraphOneHasSpecialFormat;
				// PageRangeSize.One here, with the group's Expanded state taken from
				// ParagraphOneHasSpecialFormat.
				RefreshNumberingStyleComboBox(paragraphOneNumberingStyleEditor, PageRangeElement.ParagraphNumeralSystem, PageRangeSize.One, PageRangeElement.ParagraphOneNumberingStyle);

				paragraphOnePrefixEditor.Text = PageRangeElement.ParagraphOnePrefix.Text;
				paragraphOnePrefixFontStyleEditor.SelectedItem = PageRangeElement.ParagraphOnePrefix.FontStyle;
				paragraphOnePrefixFontStyleEditor.Text = ResourceHelper.GetEnumName(PageRangeElement.ParagraphOnePrefix.FontStyle, culture);

				paragraphOneStartExampleLabel.Text = "153";
				paragraphOneStartFontStyleEditor.SelectedItem = PageRangeElement.ParagraphOneStartFontStyle;
				paragraphOneStartFontStyleEditor.Text = ResourceHelper.GetEnumName(PageRangeElement.ParagraphOneStartFontStyle, culture);

				paragraphOneSeparatorEditor.Text = PageRangeElement.ParagraphOneSeparator.Text;
				paragraphOneSeparatorFontStyleEditor.SelectedItem = PageRangeElement.ParagraphOneSeparator.FontStyle;
				paragraphOneSeparatorFontStyleEditor.Text = ResourceHelper.GetEnumName(PageRangeElement.ParagraphOneSeparator.FontStyle, culture);

				// The single-number group again shows 153 for both start and end.
				paragraphOneEndExampleLabel.Text = "153";
				paragraphOneEndFontStyleEditor.SelectedItem = PageRangeElement.ParagraphOneEndFontStyle;
				paragraphOneEndFontStyleEditor.Text = ResourceHelper.GetEnumName(PageRangeElement.ParagraphOneEndFontStyle, culture);

				paragraphOneSuffixEditor.Text = PageRangeElement.ParagraphOneSuffix.Text;
				paragraphOneSuffixFontStyleEditor.SelectedItem = PageRangeElement.ParagraphOneSuffix.FontStyle;
				paragraphOneSuffixFontStyleEditor.Text = ResourceHelper.GetEnumName(PageRangeElement.ParagraphOneSuffix.FontStyle, culture);

				//First of More Than One

				paragraphRangeFormattingTwoGroupBox.Expanded = PageRangeElement.ParagraphTwoHasSpecialFormat;
				// The paragraph two-number group passes PageRangeSize.Two and
				// ParagraphTwoNumberingStyle.
				RefreshNumberingStyleComboBox(paragraphTwoNumberingStyleEditor, PageRangeElement.ParagraphNumeralSystem, PageRangeSize.Two, PageRangeElement.ParagraphTwoNumberingStyle);

				paragraphTwoPrefixEditor.Text = PageRangeElement.ParagraphTwoPrefix.Text;
				paragraphTwoPrefixFontStyleEditor.SelectedItem = PageRangeElement.ParagraphTwoPrefix.FontStyle;
				paragraphTwoPrefixFontStyleEditor.Text = ResourceHelper.GetEnumName(PageRangeElement.ParagraphTwoPrefix.FontStyle, culture);

				paragraphTwoStartExampleLabel.Text = "153";
				paragraphTwoStartFontStyleEditor.SelectedItem = PageRangeElement.ParagraphTwoStartFontStyle;
				paragraphTwoStartFontStyleEditor.Text = ResourceHelper.GetEnumName(PageRangeElement.ParagraphTwoStartFontStyle, culture);

				paragraphTwoSeparatorEditor.Text = PageRangeElement.ParagraphTwoSeparator.Text;
				paragraphTwoSeparatorFontStyleEditor.SelectedItem = PageRangeElement.ParagraphTwoSeparator.FontStyle;
				paragraphTwoSeparatorFontStyleEditor.Text = ResourceHelper.GetEnumName(PageRangeElement.ParagraphTwoSeparator.FontStyle, culture);

				// Sample end 154, one past the start, as in every two-number group.
				paragraphTwoEndExampleLabel.Text = "154";
				paragraphTwoEndFontStyleEditor.SelectedItem = PageRangeElement.ParagraphTwoEndFontStyle;
				paragraphTwoEndFontStyleEditor.Text = ResourceHelper.GetEnumName(PageRangeElement.ParagraphTwoEndFontStyle, culture);

				paragraphTwoSuffixEditor.Text = PageRangeElement.ParagraphTwoSuffix.Text;
				paragraphTwoSuffixFontStyleEditor.SelectedItem = PageRangeElement.ParagraphTwoSuffix.FontStyle;
				paragraphTwoSuffixFontStyleEditor.Text = ResourceHelper.GetEnumName(PageRangeElement.ParagraphTwoSuffix.FontStyle, culture);

				//Margin
				RefreshNumeralSystemComboBox(marginNumeralSystemEditor, PageRangeElement.MarginNumeralSystem,PageRangeElement.MarginUseNumeralSystemOfReference);

				//All
				RefreshNumberingStyleComboBox(marginMultiNumberingStyleEditor, PageRangeElement.MarginNumeralSystem, PageRangeSize.Three, PageRangeElement.MarginMultiNumberingStyle);

				// The margin section follows the same pattern with Margin* properties. Its
				// numeral-system box got MarginNumeralSystem and
				// MarginUseNumeralSystemOfReference.
				marginMultiPrefixEditor.Text = PageRangeElement.MarginMultiPrefix.Text;
				marginMultiPrefixFontStyleEditor.SelectedItem = PageRangeElement.MarginMultiPrefix.FontStyle;
				marginMultiPrefixFontStyleEditor.Text = ResourceHelper.GetEnumName(PageRangeElement.MarginMultiPrefix.FontStyle,culture);

				marginMultiStartExampleLabel.Text = "153";
				marginMultiStartFontStyleEditor.SelectedItem = PageRangeElement.MarginMultiStartFontStyle;
				marginMultiStartFontStyleEditor.Text = ResourceHelper.GetEnumName(PageRangeElement.MarginMultiStartFontStyle, culture);

				marginMultiSeparatorEditor.Text = PageRangeElement.MarginMultiSeparator.Text;
				marginMultiSeparatorFontStyleEditor.SelectedItem = PageRangeElement.MarginMultiSeparator.FontStyle;
				marginMultiSeparatorFontStyleEditor.Text = ResourceHelper.GetEnumName(PageRangeElement.MarginMultiSeparator.FontStyle, culture);

				marginMultiEndExampleLabel.Text = "159";
				marginMultiEndFontStyleEditor.SelectedItem = PageRangeElement.MarginMultiEndFontStyle;
				marginMultiEndFontStyleEditor.Text = ResourceHelper.GetEnumName(PageRangeElement.MarginMultiEndFontStyle, culture);

				marginMultiSuffixEditor.Text = PageRangeElement.MarginMultiSuffix.Text;
				marginMultiSuffixFontStyleEditor.SelectedItem = PageRangeElement.MarginMultiSuffix.FontStyle;
				marginMultiSuffixFontStyleEditor.Text = ResourceHelper.GetEnumName(PageRangeElement.MarginMultiSuffix.FontStyle, culture);

				//Only One

				marginRangeFormattingOneGroupBox.Expanded = PageRangeElement.MarginOneHasSpecialFormat;
				// Single-number margin group: PageRangeSize.One, with expansion from
				// MarginOneHasSpecialFormat.
				RefreshNumberingStyleComboBox(marginOneNumberingStyleEditor, PageRangeElement.MarginNumeralSystem, PageRangeSize.One, PageRangeElement.MarginOneNumberingStyle);

				marginOnePrefixEditor.Text = PageRangeElement.MarginOnePrefix.Text;
				marginOnePrefixFontStyleEditor.SelectedItem = PageRangeElement.MarginOnePrefix.FontStyle;
				marginOnePrefixFontStyleEditor.Text = ResourceHelper.GetEnumName(PageRangeElement.MarginOnePrefix.FontStyle, culture);

				marginOneStartExampleLabel.Text = "153";
				marginOneStartFontStyleEditor.SelectedItem = PageRangeElement.MarginOneStartFontStyle;
				marginOneStartFontStyleEditor.Text = ResourceHelper.GetEnumName(PageRangeElement.MarginOneStartFontStyle, culture);

				marginOneSeparatorEditor.Text = PageRangeElement.MarginOneSeparator.Text;
				marginOneSeparatorFontStyleEditor.SelectedItem = PageRangeElement.MarginOneSeparator.FontStyle;
				marginOneSeparatorFontStyleEditor.Text = ResourceHelper.GetEnumName(PageRangeElement.MarginOneSeparator.FontStyle, culture);

				// Start and end samples match at 153 for the single-number case.
				marginOneEndExampleLabel.Text = "153";
				marginOneEndFontStyleEditor.SelectedItem = PageRangeElement.MarginOneEndFontStyle;
				marginOneEndFontStyleEditor.Text = ResourceHelper.GetEnumName(PageRangeElement.MarginOneEndFontStyle, culture);

				marginOneSuffixEditor.Text = PageRangeElement.MarginOneSuffix.Text;
				marginOneSuffixFontStyleEditor.SelectedItem = PageRangeElement.MarginOneSuffix.FontStyle;
				marginOneSuffixFontStyleEditor.Text = ResourceHelper.GetEnumName(PageRangeElement.MarginOneSuffix.FontStyle, culture);

				//First of More Than One

				marginRangeFormattingTwoGroupBox.Expanded = PageRangeElement.MarginTwoHasSpecialFormat;
				// The two-number margin group passes MarginNumeralSystem with PageRangeSize.Two.
				RefreshNumberingStyleComboBox(marginTwoNumberingStyleEditor, PageRangeElement.MarginNumeralSystem, PageRangeSize.Two, PageRangeElement.MarginTwoNumberingStyle);

				marginTwoPrefixEditor.Text = PageRangeElement.MarginTwoPrefix.Text;
				marginTwoPrefixFontStyleEditor.SelectedItem = PageRangeElement.MarginTwoPrefix.FontStyle;
				marginTwoPrefixFontStyleEditor.Text = ResourceHelper.GetEnumName(PageRangeElement.MarginTwoPrefix.FontStyle, culture);

				marginTwoStartExampleLabel.Text = "153";
				marginTwoStartFontStyleEditor.SelectedItem = PageRangeElement.MarginTwoStartFontStyle;
				marginTwoStartFontStyleEditor.Text = ResourceHelper.GetEnumName(PageRangeElement.MarginTwoStartFontStyle, culture);

				marginTwoSeparatorEditor.Text = PageRangeElement.MarginTwoSeparator.Text;
				marginTwoSeparatorFontStyleEditor.SelectedItem = PageRangeElement.MarginTwoSeparator.FontStyle;
				marginTwoSeparatorFontStyleEditor.Text = ResourceHelper.GetEnumName(PageRangeElement.MarginTwoSeparator.FontStyle, culture);

				marginTwoEndExampleLabel.Text = "154";
				marginTwoEndFontStyleEditor.SelectedItem = PageRangeElement.MarginTwoEndFontStyle;
				marginTwoEndFontStyleEditor.Text = ResourceHelper.GetEnumName(PageRangeElement.MarginTwoEndFontStyle, culture);

				marginTwoSuffixEditor.Text = PageRangeElement.MarginTwoSuffix.Text;
				marginTwoSuffixFontStyleEditor.SelectedItem = PageRangeElement.MarginTwoSuffix.FontStyle;
				marginTwoSuffixFontStyleEditor.Text = ResourceHelper.GetEnumName(PageRangeElement.MarginTwoSuffix.FontStyle, culture);
				
				//Other
				RefreshNumeralSystemComboBox(otherNumeralSystemEditor, PageRangeElement.OtherNumeralSystem,PageRangeElement.OtherUseNumeralSystemOfReference);

				//All
				RefreshNumberingStyleComboBox(otherMultiNumberingStyleEditor, PageRangeElement.OtherNumeralSystem, PageRangeSize.Three, PageRangeElement.OtherMultiNumberingStyle);

				// The other section is the last of the five, reading Other* properties.
				// OtherNumeralSystem and OtherUseNumeralSystemOfReference went to its
				// numeral-system box.
				otherMultiPrefixEditor.Text = PageRangeElement.OtherMultiPrefix.Text;
				otherMultiPrefixFontStyleEditor.SelectedItem = PageRangeElement.OtherMultiPrefix.FontStyle;
				otherMultiPrefixFontStyleEditor.Text = ResourceHelper.GetEnumName(PageRangeElement.OtherMultiPrefix.FontStyle,culture);

				otherMultiStartExampleLabel.Text = "153";
				otherMultiStartFontStyleEditor.SelectedItem = PageRangeElement.OtherMultiStartFontStyle;
				otherMultiStartFontStyleEditor.Text = ResourceHelper.GetEnumName(PageRangeElement.OtherMultiStartFontStyle, culture);

				otherMultiSeparatorEditor.Text = PageRangeElement.OtherMultiSeparator.Text;
				otherMultiSeparatorFontStyleEditor.SelectedItem = PageRangeElement.OtherMultiSeparator.FontStyle;
				otherMultiSeparatorFontStyleEditor.Text = ResourceHelper.GetEnumName(PageRangeElement.OtherMultiSeparator.FontStyle, culture);

				otherMultiEndExampleLabel.Text = "159";
				otherMultiEndFontStyleEditor.SelectedItem = PageRangeElement.OtherMultiEndFontStyle;
				otherMultiEndFontStyleEditor.Text = ResourceHelper.GetEnumName(PageRangeElement.OtherMultiEndFontStyle, culture);

				otherMultiSuffixEditor.Text = PageRangeElement.OtherMultiSuffix.Text;
				otherMultiSuffixFontStyleEditor.SelectedItem = PageRangeElement.OtherMultiSuffix.FontStyle;
				otherMultiSuffixFontStyleEditor.Text = ResourceHelper.GetEnumName(PageRangeElement.OtherMultiSuffix.FontStyle, culture);

				//Only One

				otherRangeFormattingOneGroupBox.Expanded = PageRangeElement.OtherOneHasSpecialFormat;
				// Single-number group of the last section, with PageRangeSize.One and
				// OtherOneNumberingStyle.
				RefreshNumberingStyleComboBox(otherOneNumberingStyleEditor, PageRangeElement.OtherNumeralSystem, PageRangeSize.One, PageRangeElement.OtherOneNumberingStyle);

				otherOnePrefixEditor.Text = PageRangeElement.OtherOnePrefix.Text;
				otherOnePrefixFontStyleEditor.SelectedItem = PageRangeElement.OtherOnePrefix.FontStyle;
				otherOnePrefixFontStyleEditor.Text = ResourceHelper.GetEnumName(PageRangeElement.OtherOnePrefix.FontStyle, culture);

				otherOneStartExampleLabel.Text = "153";
				otherOneStartFontStyleEditor.SelectedItem = PageRangeElement.OtherOneStartFontStyle;
				otherOneStartFontStyleEditor.Text = ResourceHelper.GetEnumName(PageRangeElement.OtherOneStartFontStyle, culture);

				otherOneSeparatorEditor.Text = PageRangeElement.OtherOneSeparator.Text;
				otherOneSeparatorFontStyleEditor.SelectedItem = PageRangeElement.OtherOneSeparator.FontStyle;
				otherOneSeparatorFontStyleEditor.Text = ResourceHelper.GetEnumName(PageRangeElement.OtherOneSeparator.FontStyle, culture);

				// Start and end samples are both 153, as in the other single-number groups.
				otherOneEndExampleLabel.Text = "153";
				otherOneEndFontStyleEditor.SelectedItem = PageRangeElement.OtherOneEndFontStyle;
				otherOneEndFontStyleEditor.Text = ResourceHelper.GetEnumName(PageRangeElement.OtherOneEndFontStyle, culture);

				otherOneSuffixEditor.Text = PageRangeElement.OtherOneSuffix.Text;
				otherOneSuffixFontStyleEditor.SelectedItem = PageRangeElement.OtherOneSuffix.FontStyle;
				otherOneSuffixFontStyleEditor.Text = ResourceHelper.GetEnumName(PageRangeElement.OtherOneSuffix.FontStyle, culture);

				//First of More Than One

				otherRangeFormattingTwoGroupBox.Expanded = PageRangeElement.OtherTwoHasSpecialFormat;
				// The last numbering-style call in the method passes PageRangeSize.Two and
				// OtherTwoNumberingStyle.
				RefreshNumberingStyleComboBox(otherTwoNumberingStyleEditor, PageRangeElement.OtherNumeralSystem, PageRangeSize.Two, PageRangeElement.OtherTwoNumberingStyle);

				otherTwoPrefixEditor.Text = PageRangeElement.OtherTwoPrefix.Text;
				otherTwoPrefixFontStyleEditor.SelectedItem = PageRangeElement.OtherTwoPrefix.FontStyle;
				otherTwoPrefixFontStyleEditor.Text = ResourceHelper.GetEnumName(PageRangeElement.OtherTwoPrefix.FontStyle, culture);

				otherTwoStartExampleLabel.Text = "153";
				otherTwoStartFontStyleEditor.SelectedItem = PageRangeElement.OtherTwoStartFontStyle;
				otherTwoStartFontStyleEditor.Text = ResourceHelper.GetEnumName(PageRangeElement.OtherTwoStartFontStyle, culture);

				otherTwoSeparatorEditor.Text = PageRangeElement.OtherTwoSeparator.Text;
				otherTwoSeparatorFontStyleEditor.SelectedItem = PageRangeElement.OtherTwoSeparator.FontStyle;
				otherTwoSeparatorFontStyleEditor.Text = ResourceHelper.GetEnumName(PageRangeElement.OtherTwoSeparator.FontStyle, culture);

				// 154 completes the two-number preview of 153 to 154 for the last group.
				otherTwoEndExampleLabel.Text = "154";
				otherTwoEndFontStyleEditor.SelectedItem = PageRangeElement.OtherTwoEndFontStyle;
				otherTwoEndFontStyleEditor.Text = ResourceHelper.GetEnumName(PageRangeElement.OtherTwoEndFontStyle, culture);

				otherTwoSuffixEditor.Text = PageRangeElement.OtherTwoSuffix.Text;
				otherTwoSuffixFontStyleEditor.SelectedItem = PageRangeElement.OtherTwoSuffix.FontStyle;
				otherTwoSuffixFontStyleEditor.Text = ResourceHelper.GetEnumName(PageRangeElement.OtherTwoSuffix.FontStyle, culture);
				// Called once, after every section is filled and while _eventsEnabled is still
				// false. It is inside the try, so a failure here still reaches the finally block.
				Localize();

			}
			finally
			{
				// Runs on normal completion and on an exception alike. Any refresh that gets past
				// the null check therefore ends with _eventsEnabled true.
				_eventsEnabled = true;
			}

		}

		#endregion

		#endregion

	}
}
