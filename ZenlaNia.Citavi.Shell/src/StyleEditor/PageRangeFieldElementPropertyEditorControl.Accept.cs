/*
 * Copies the state of this editor's controls back onto the page-range element it edits, and
 * detaches from the main layout panel when the control is disposed. Accept handles five sections
 * in a fixed order: page, column, paragraph, margin and other. Each section writes a
 * numeral-system choice, then a numbering style, prefix, separator, suffix and start and end font
 * styles for three cases: multi, one and two. The values are read straight from the editor
 * controls, so those controls must already hold items that unbox to the expected enum types before
 * Accept runs. Dispose calls ObserveMainTableLayoutPanel(false) before handing off to the base
 * class.
 */
using System.Windows.Forms;
using System.Windows.Forms.VisualStyles;
using ZenlaNia.Citavi.Citations;
using Infragistics.Win.Misc;

namespace ZenlaNia.Citavi.Shell.StyleEditor
{
    internal partial class PageRangeFieldElementPropertyEditorControl : UserControl, IPropertyEditorControl
    {
		#region Methods
		/// <summary>
		/// Writes back every setting in one pass with no validation and no rollback. Each
		/// SelectedItem is unboxed with a direct cast, so an editor whose SelectedItem is null or
		/// of an unrelated type throws partway through. In that case every property assigned before
		/// the failing line keeps its new value.
		/// </summary>
		private void Accept()
		{
			// With no element bound there is nothing to write to, so the call does nothing and the
			// controls keep their state.
			if (PageRangeElement is null) return;

			// Required is written for the element as a whole, not per section.
			PageRangeElement.Required = requiredCheckBox.Checked;

			#region Page

			// A selected value of -1 is the editor's entry for "use the reference's numeral
			// system". It maps to two properties: the flag is set true and the system itself is
			// forced to Arabic. For example, choosing -1 stores Arabic with the flag true, while
			// choosing a real NumeralSystem value stores that value with the flag false.
			if ((int)pageNumeralSystemEditor.SelectedItem == -1)
			{
				// In the -1 case the stored system is always Arabic, whatever the element held
				// before.
				PageRangeElement.PageNumeralSystem = NumeralSystem.Arabic;
				PageRangeElement.PageUseNumeralSystemOfReference = true;
			}
			else
			{
				// The selected item is cast straight to NumeralSystem with no range check, so any
				// value the editor holds is stored as is.
				PageRangeElement.PageNumeralSystem = (NumeralSystem)pageNumeralSystemEditor.SelectedItem;
				PageRangeElement.PageUseNumeralSystemOfReference = false;
			}

			// The multi case has no HasSpecialFormat flag, unlike the one and two cases below; its
			// settings are always written.
			PageRangeElement.PageMultiNumberingStyle = (NumberingStyle)pageMultiNumberingStyleEditor.SelectedItem;

			// Prefix, separator and suffix are objects whose Text and FontStyle are set in place
			// on the existing instances, not replaced. The start and end font styles are plain
			// properties on the element. An empty text box writes an empty string.
			PageRangeElement.PageMultiPrefix.Text = pageMultiPrefixEditor.Text;
			PageRangeElement.PageMultiPrefix.FontStyle = (Drawing.FontStyle)pageMultiPrefixFontStyleEditor.SelectedItem;
			PageRangeElement.PageMultiStartFontStyle = (Drawing.FontStyle)pageMultiStartFontStyleEditor.SelectedItem;
			PageRangeElement.PageMultiSeparator.Text = pageMultiSeparatorEditor.Text;
			PageRangeElement.PageMultiSeparator.FontStyle = (Drawing.FontStyle)pageMultiSeparatorFontStyleEditor.SelectedItem;
			PageRangeElement.PageMultiEndFontStyle = (Drawing.FontStyle)pageMultiEndFontStyleEditor.SelectedItem;
			PageRangeElement.PageMultiSuffix.Text = pageMultiSuffixEditor.Text;
			PageRangeElement.PageMultiSuffix.FontStyle = (Drawing.FontStyle)pageMultiSuffixFontStyleEditor.SelectedItem;

			// The special-format flag comes from whether the group box is expanded. Collapsing the
			// box turns the flag off, but the settings below are still written from the hidden
			// editors. Their values are therefore kept for when the box is expanded again.
			PageRangeElement.PageOneHasSpecialFormat = pageRangeFormattingOneGroupBox.Expanded;
			// The one-case block uses the same order as the multi case: numbering style, prefix,
			// start style, separator, end style, suffix.
			PageRangeElement.PageOneNumberingStyle = (NumberingStyle)pageOneNumberingStyleEditor.SelectedItem;
			PageRangeElement.PageOnePrefix.Text = pageOnePrefixEditor.Text;
			PageRangeElement.PageOnePrefix.FontStyle = (Drawing.FontStyle)pageOnePrefixFontStyleEditor.SelectedItem;
			PageRangeElement.PageOneStartFontStyle = (Drawing.FontStyle)pageOneStartFontStyleEditor.SelectedItem;
			PageRangeElement.PageOneSeparator.Text = pageOneSeparatorEditor.Text;
			PageRangeElement.PageOneSeparator.FontStyle = (Drawing.FontStyle)pageOneSeparatorFontStyleEditor.SelectedItem;
			PageRangeElement.PageOneEndFontStyle = (Drawing.FontStyle)pageOneEndFontStyleEditor.SelectedItem;
			PageRangeElement.PageOneSuffix.Text = pageOneSuffixEditor.Text;
			PageRangeElement.PageOneSuffix.FontStyle = (Drawing.FontStyle)pageOneSuffixFontStyleEditor.SelectedItem;

			// The two case follows the same rule as the one case: its flag comes from the
			// expansion of its own group box, and all of its fields are written regardless.
			PageRangeElement.PageTwoHasSpecialFormat = pageRangeFormattingTwoGroupBox.Expanded;
			PageRangeElement.PageTwoNumberingStyle = (NumberingStyle)pageTwoNumberingStyleEditor.SelectedItem;
			PageRangeElement.PageTwoPrefix.Text = pageTwoPrefixEditor.Text;
			PageRangeElement.PageTwoPrefix.FontStyle = (Drawing.FontStyle)pageTwoPrefixFontStyleEditor.SelectedItem;
			PageRangeElement.PageTwoStartFontStyle = (Drawing.FontStyle)pageTwoStartFontStyleEditor.SelectedItem;
			PageRangeElement.PageTwoSeparator.Text = pageTwoSeparatorEditor.Text;
			PageRangeElement.PageTwoSeparator.FontStyle = (Drawing.FontStyle)pageTwoSeparatorFontStyleEditor.SelectedItem;
			PageRangeElement.PageTwoEndFontStyle = (Drawing.FontStyle)pageTwoEndFontStyleEditor.SelectedItem;
			PageRangeElement.PageTwoSuffix.Text = pageTwoSuffixEditor.Text;
			PageRangeElement.PageTwoSuffix.FontStyle = (Drawing.FontStyle)pageTwoSuffixFontStyleEditor.SelectedItem;
			#endregion Page

			#region Column

			// The column section repeats the page pattern against the column editors; -1 again
			// means follow the reference, with Arabic stored alongside a true flag.
			if ((int)columnNumeralSystemEditor.SelectedItem == -1)
			{
				PageRangeElement.ColumnNumeralSystem = NumeralSystem.Arabic;
				PageRangeElement.ColumnUseNumeralSystemOfReference = true;
			}
			else
			{
				// A concrete choice clears the column follow-reference flag, so the element's own
				// column system is used.
				PageRangeElement.ColumnNumeralSystem = (NumeralSystem)columnNumeralSystemEditor.SelectedItem;
				PageRangeElement.ColumnUseNumeralSystemOfReference = false;
			}

			// Column multi settings are written unconditionally, as for pages.
			PageRangeElement.ColumnMultiNumberingStyle = (NumberingStyle)columnMultiNumberingStyleEditor.SelectedItem;

			PageRangeElement.ColumnMultiPrefix.Text = columnMultiPrefixEditor.Text;
			PageRangeElement.ColumnMultiPrefix.FontStyle = (Drawing.FontStyle)columnMultiPrefixFontStyleEditor.SelectedItem;
			PageRangeElement.ColumnMultiStartFontStyle = (Drawing.FontStyle)columnMultiStartFontStyleEditor.SelectedItem;
			PageRangeElement.ColumnMultiSeparator.Text = columnMultiSeparatorEditor.Text;
			PageRangeElement.ColumnMultiSeparator.FontStyle = (Drawing.FontStyle)columnMultiSeparatorFontStyleEditor.SelectedItem;
			PageRangeElement.ColumnMultiEndFontStyle = (Drawing.FontStyle)columnMultiEndFontStyleEditor.SelectedItem;
			PageRangeElement.ColumnMultiSuffix.Text = columnMultiSuffixEditor.Text;
			PageRangeElement.ColumnMultiSuffix.FontStyle = (Drawing.FontStyle)columnMultiSuffixFontStyleEditor.SelectedItem;

			// Column one-case special formatting is on only while its group box is expanded.
			PageRangeElement.ColumnOneHasSpecialFormat = columnRangeFormattingOneGroupBox.Expanded;
			PageRangeElement.ColumnOneNumberingStyle = (NumberingStyle)columnOneNumberingStyleEditor.SelectedItem;
			PageRangeElement.ColumnOnePrefix.Text = columnOnePrefixEditor.Text;
			PageRangeElement.ColumnOnePrefix.FontStyle = (Drawing.FontStyle)columnOnePrefixFontStyleEditor.SelectedItem;
			PageRangeElement.ColumnOneStartFontStyle = (Drawing.FontStyle)columnOneStartFontStyleEditor.SelectedItem;
			PageRangeElement.ColumnOneSeparator.Text = columnOneSeparatorEditor.Text;
			PageRangeElement.ColumnOneSeparator.FontStyle = (Drawing.FontStyle)columnOneSeparatorFontStyleEditor.SelectedItem;
			PageRangeElement.ColumnOneEndFontStyle = (Drawing.FontStyle)columnOneEndFontStyleEditor.SelectedItem;
			PageRangeElement.ColumnOneSuffix.Text = columnOneSuffixEditor.Text;
			PageRangeElement.ColumnOneSuffix.FontStyle = (Drawing.FontStyle)columnOneSuffixFontStyleEditor.SelectedItem;

			// Column two-case special formatting is likewise tied to its own group box,
			// independent of the one case.
			PageRangeElement.ColumnTwoHasSpecialFormat = columnRangeFormattingTwoGroupBox.Expanded;
			PageRangeElement.ColumnTwoNumberingStyle = (NumberingStyle)columnTwoNumberingStyleEditor.SelectedItem;
			PageRangeElement.ColumnTwoPrefix.Text = columnTwoPrefixEditor.Text;
			PageRangeElement.ColumnTwoPrefix.FontStyle = (Drawing.FontStyle)columnTwoPrefixFontStyleEditor.SelectedItem;
			PageRangeElement.ColumnTwoStartFontStyle = (Drawing.FontStyle)columnTwoStartFontStyleEditor.SelectedItem;
			PageRangeElement.ColumnTwoSeparator.Text = columnTwoSeparatorEditor.Text;
			PageRangeElement.ColumnTwoSeparator.FontStyle = (Drawing.FontStyle)columnTwoSeparatorFontStyleEditor.SelectedItem;
			PageRangeElement.ColumnTwoEndFontStyle = (Drawing.FontStyle)columnTwoEndFontStyleEditor.SelectedItem;
			PageRangeElement.ColumnTwoSuffix.Text = columnTwoSuffixEditor.Text;
			PageRangeElement.ColumnTwoSuffix.FontStyle = (Drawing.FontStyle)columnTwoSuffixFontStyleEditor.SelectedItem;
			#endregion Column

			#region Paragraph

			// The paragraph section uses the same -1 convention: the follow-reference flag is set
			// true and the system is reset to Arabic.
			if ((int)paragraphNumeralSystemEditor.SelectedItem == -1)
			{
				PageRangeElement.ParagraphNumeralSystem = NumeralSystem.Arabic;
				PageRangeElement.ParagraphUseNumeralSystemOfReference = true;
			}
			else
			{
				// Any other paragraph choice is stored directly and clears the flag.
				PageRangeElement.ParagraphNumeralSystem = (NumeralSystem)paragraphNumeralSystemEditor.SelectedItem;
				PageRangeElement.ParagraphUseNumeralSystemOfReference = false;
			}

			// Paragraph multi settings are always written.
			PageRangeElement.ParagraphMultiNumberingStyle = (NumberingStyle)paragraphMultiNumberingStyleEditor.SelectedItem;

			PageRangeElement.ParagraphMultiPrefix.Text = paragraphMultiPrefixEditor.Text;
			PageRangeElement.ParagraphMultiPrefix.FontStyle = (Drawing.FontStyle)paragraphMultiPrefixFontStyleEditor.SelectedItem;
			PageRangeElement.ParagraphMultiStartFontStyle = (Drawing.FontStyle)paragraphMultiStartFontStyleEditor.SelectedItem;
			PageRangeElement.ParagraphMultiSeparator.Text = paragraphMultiSeparatorEditor.Text;
			PageRangeElement.ParagraphMultiSeparator.FontStyle = (Drawing.FontStyle)paragraphMultiSeparatorFontStyleEditor.SelectedItem;
			PageRangeElement.ParagraphMultiEndFontStyle = (Drawing.FontStyle)paragraphMultiEndFontStyleEditor.SelectedItem;
			PageRangeElement.ParagraphMultiSuffix.Text = paragraphMultiSuffixEditor.Text;
			PageRangeElement.ParagraphMultiSuffix.FontStyle = (Drawing.FontStyle)paragraphMultiSuffixFontStyleEditor.SelectedItem;

			// Paragraph one-case formatting is enabled by the expansion state of its group box.
			PageRangeElement.ParagraphOneHasSpecialFormat = paragraphRangeFormattingOneGroupBox.Expanded;
			PageRangeElement.ParagraphOneNumberingStyle = (NumberingStyle)paragraphOneNumberingStyleEditor.SelectedItem;
			PageRangeElement.ParagraphOnePrefix.Text = paragraphOnePrefixEditor.Text;
			PageRangeElement.ParagraphOnePrefix.FontStyle = (Drawing.FontStyle)paragraphOnePrefixFontStyleEditor.SelectedItem;
			PageRangeElement.ParagraphOneStartFontStyle = (Drawing.FontStyle)paragraphOneStartFontStyleEditor.SelectedItem;
			PageRangeElement.ParagraphOneSeparator.Text = paragraphOneSeparatorEditor.Text;
			PageRangeElement.ParagraphOneSeparator.FontStyle = (Drawing.FontStyle)paragraphOneSeparatorFontStyleEditor.SelectedItem;
			PageRangeElement.ParagraphOneEndFontStyle = (Drawing.FontStyle)paragraphOneEndFontStyleEditor.SelectedItem;
			PageRangeElement.ParagraphOneSuffix.Text = paragraphOneSuffixEditor.Text;
			PageRangeElement.ParagraphOneSuffix.FontStyle = (Drawing.FontStyle)paragraphOneSuffixFontStyleEditor.SelectedItem;

			// Paragraph two-case formatting is enabled by the expansion state of its group box.
			PageRangeElement.ParagraphTwoHasSpecialFormat = paragraphRangeFormattingTwoGroupBox.Expanded;
			PageRangeElement.ParagraphTwoNumberingStyle = (NumberingStyle)paragraphTwoNumberingStyleEditor.SelectedItem;
			PageRangeElement.ParagraphTwoPrefix.Text = paragraphTwoPrefixEditor.Text;
			PageRangeElement.ParagraphTwoPrefix.FontStyle = (Drawing.FontStyle)paragraphTwoPrefixFontStyleEditor.SelectedItem;
			PageRangeElement.ParagraphTwoStartFontStyle = (Drawing.FontStyle)paragraphTwoStartFontStyleEditor.SelectedItem;
			PageRangeElement.ParagraphTwoSeparator.Text = paragraphTwoSeparatorEditor.Text;
			PageRangeElement.ParagraphTwoSeparator.FontStyle = (Drawing.FontStyle)paragraphTwoSeparatorFontStyleEditor.SelectedItem;
			PageRangeElement.ParagraphTwoEndFontStyle = (Drawing.FontStyle)paragraphTwoEndFontStyleEditor.SelectedItem;
			PageRangeElement.ParagraphTwoSuffix.Text = paragraphTwoSuffixEditor.Text;
			PageRangeElement.ParagraphTwoSuffix.FontStyle = (Drawing.FontStyle)paragraphTwoSuffixFontStyleEditor.SelectedItem;
			#endregion Paragraph

			#region Margin

			// The margin section applies the same -1 mapping to the margin numeral system and its
			// follow-reference flag.
			if ((int)marginNumeralSystemEditor.SelectedItem == -1)
			{
				PageRangeElement.MarginNumeralSystem = NumeralSystem.Arabic;
				PageRangeElement.MarginUseNumeralSystemOfReference = true;
			}
			else
			{
				// A concrete margin choice is cast and stored, and the flag is cleared.
				PageRangeElement.MarginNumeralSystem = (NumeralSystem)marginNumeralSystemEditor.SelectedItem;
				PageRangeElement.MarginUseNumeralSystemOfReference = false;
			}

			// Margin multi settings are written unconditionally.
			PageRangeElement.MarginMultiNumberingStyle = (NumberingStyle)marginMultiNumberingStyleEditor.SelectedItem;

			PageRangeElement.MarginMultiPrefix.Text = marginMultiPrefixEditor.Text;
			PageRangeElement.MarginMultiPrefix.FontStyle = (Drawing.FontStyle)marginMultiPrefixFontStyleEditor.SelectedItem;
			PageRangeElement.MarginMultiStartFontStyle = (Drawing.FontStyle)marginMultiStartFontStyleEditor.SelectedItem;
			PageRangeElement.MarginMultiSeparator.Text = marginMultiSeparatorEditor.Text;
			PageRangeElement.MarginMultiSeparator.FontStyle = (Drawing.FontStyle)marginMultiSeparatorFontStyleEditor.SelectedItem;
			PageRangeElement.MarginMultiEndFontStyle = (Drawing.FontStyle)marginMultiEndFontStyleEditor.SelectedItem;
			PageRangeElement.MarginMultiSuffix.Text = marginMultiSuffixEditor.Text;
			PageRangeElement.MarginMultiSuffix.FontStyle = (Drawing.FontStyle)marginMultiSuffixFontStyleEditor.SelectedItem;

			// Margin one-case formatting is enabled by its own group box; the fields are written
			// even while it is collapsed.
			PageRangeElement.MarginOneHasSpecialFormat = marginRangeFormattingOneGroupBox.Expanded;
			PageRangeElement.MarginOneNumberingStyle = (NumberingStyle)marginOneNumberingStyleEditor.SelectedItem;
			PageRangeElement.MarginOnePrefix.Text = marginOnePrefixEditor.Text;
			PageRangeElement.MarginOnePrefix.FontStyle = (Drawing.FontStyle)marginOnePrefixFontStyleEditor.SelectedItem;
			PageRangeElement.MarginOneStartFontStyle = (Drawing.FontStyle)marginOneStartFontStyleEditor.SelectedItem;
			PageRangeElement.MarginOneSeparator.Text = marginOneSeparatorEditor.Text;
			PageRangeElement.MarginOneSeparator.FontStyle = (Drawing.FontStyle)marginOneSeparatorFontStyleEditor.SelectedItem;
			PageRangeElement.MarginOneEndFontStyle = (Drawing.FontStyle)marginOneEndFontStyleEditor.SelectedItem;
			PageRangeElement.MarginOneSuffix.Text = marginOneSuffixEditor.Text;
			PageRangeElement.MarginOneSuffix.FontStyle = (Drawing.FontStyle)marginOneSuffixFontStyleEditor.SelectedItem;

			// Margin two-case formatting follows the same rule as the one case.
			PageRangeElement.MarginTwoHasSpecialFormat = marginRangeFormattingTwoGroupBox.Expanded;
			PageRangeElement.MarginTwoNumberingStyle = (NumberingStyle)marginTwoNumberingStyleEditor.SelectedItem;
			PageRangeElement.MarginTwoPrefix.Text = marginTwoPrefixEditor.Text;
			PageRangeElement.MarginTwoPrefix.FontStyle = (Drawing.FontStyle)marginTwoPrefixFontStyleEditor.SelectedItem;
			PageRangeElement.MarginTwoStartFontStyle = (Drawing.FontStyle)marginTwoStartFontStyleEditor.SelectedItem;
			PageRangeElement.MarginTwoSeparator.Text = marginTwoSeparatorEditor.Text;
			PageRangeElement.MarginTwoSeparator.FontStyle = (Drawing.FontStyle)marginTwoSeparatorFontStyleEditor.SelectedItem;
			PageRangeElement.MarginTwoEndFontStyle = (Drawing.FontStyle)marginTwoEndFontStyleEditor.SelectedItem;
			PageRangeElement.MarginTwoSuffix.Text = marginTwoSuffixEditor.Text;
			PageRangeElement.MarginTwoSuffix.FontStyle = (Drawing.FontStyle)marginTwoSuffixFontStyleEditor.SelectedItem;
			#endregion Margin

			#region Other

			// The other section is the last of the five and uses the same -1 convention and Arabic
			// reset as the rest.
			if ((int)otherNumeralSystemEditor.SelectedItem == -1)
			{
				PageRangeElement.OtherNumeralSystem = NumeralSystem.Arabic;
				PageRangeElement.OtherUseNumeralSystemOfReference = true;
			}
			else
			{
				// A concrete choice for the other section is stored directly and clears its
				// follow-reference flag.
				PageRangeElement.OtherNumeralSystem = (NumeralSystem)otherNumeralSystemEditor.SelectedItem;
				PageRangeElement.OtherUseNumeralSystemOfReference = false;
			}

			// Multi settings for the other section are always written.
			PageRangeElement.OtherMultiNumberingStyle = (NumberingStyle)otherMultiNumberingStyleEditor.SelectedItem;

			PageRangeElement.OtherMultiPrefix.Text = otherMultiPrefixEditor.Text;
			PageRangeElement.OtherMultiPrefix.FontStyle = (Drawing.FontStyle)otherMultiPrefixFontStyleEditor.SelectedItem;
			PageRangeElement.OtherMultiStartFontStyle = (Drawing.FontStyle)otherMultiStartFontStyleEditor.SelectedItem;
			PageRangeElement.OtherMultiSeparator.Text = otherMultiSeparatorEditor.Text;
			PageRangeElement.OtherMultiSeparator.FontStyle = (Drawing.FontStyle)otherMultiSeparatorFontStyleEditor.SelectedItem;
			PageRangeElement.OtherMultiEndFontStyle = (Drawing.FontStyle)otherMultiEndFontStyleEditor.SelectedItem;
			PageRangeElement.OtherMultiSuffix.Text = otherMultiSuffixEditor.Text;
			PageRangeElement.OtherMultiSuffix.FontStyle = (Drawing.FontStyle)otherMultiSuffixFontStyleEditor.SelectedItem;

			// One-case formatting for the other section is tied to the expansion of its group box.
			PageRangeElement.OtherOneHasSpecialFormat = otherRangeFormattingOneGroupBox.Expanded;
			PageRangeElement.OtherOneNumberingStyle = (NumberingStyle)otherOneNumberingStyleEditor.SelectedItem;
			PageRangeElement.OtherOnePrefix.Text = otherOnePrefixEditor.Text;
			PageRangeElement.OtherOnePrefix.FontStyle = (Drawing.FontStyle)otherOnePrefixFontStyleEditor.SelectedItem;
			PageRangeElement.OtherOneStartFontStyle = (Drawing.FontStyle)otherOneStartFontStyleEditor.SelectedItem;
			PageRangeElement.OtherOneSeparator.Text = otherOneSeparatorEditor.Text;
			PageRangeElement.OtherOneSeparator.FontStyle = (Drawing.FontStyle)otherOneSeparatorFontStyleEditor.SelectedItem;
			PageRangeElement.OtherOneEndFontStyle = (Drawing.FontStyle)otherOneEndFontStyleEditor.SelectedItem;
			PageRangeElement.OtherOneSuffix.Text = otherOneSuffixEditor.Text;
			PageRangeElement.OtherOneSuffix.FontStyle = (Drawing.FontStyle)otherOneSuffixFontStyleEditor.SelectedItem;

			// Two-case formatting for the other section is tied to the expansion of its group box.
			// This is the final assignment, so a full Accept ends with this block.
			PageRangeElement.OtherTwoHasSpecialFormat = otherRangeFormattingTwoGroupBox.Expanded;
			PageRangeElement.OtherTwoNumberingStyle = (NumberingStyle)otherTwoNumberingStyleEditor.SelectedItem;
			PageRangeElement.OtherTwoPrefix.Text = otherTwoPrefixEditor.Text;
			PageRangeElement.OtherTwoPrefix.FontStyle = (Drawing.FontStyle)otherTwoPrefixFontStyleEditor.SelectedItem;
			PageRangeElement.OtherTwoStartFontStyle = (Drawing.FontStyle)otherTwoStartFontStyleEditor.SelectedItem;
			PageRangeElement.OtherTwoSeparator.Text = otherTwoSeparatorEditor.Text;
			PageRangeElement.OtherTwoSeparator.FontStyle = (Drawing.FontStyle)otherTwoSeparatorFontStyleEditor.SelectedItem;
			PageRangeElement.OtherTwoEndFontStyle = (Drawing.FontStyle)otherTwoEndFontStyleEditor.SelectedItem;
			PageRangeElement.OtherTwoSuffix.Text = otherTwoSuffixEditor.Text;
			PageRangeElement.OtherTwoSuffix.FontStyle = (Drawing.FontStyle)otherTwoSuffixFontStyleEditor.SelectedItem;
			#endregion Other
		}

		/// <summary>
		/// Overrides the standard dispose pattern. The extra step runs only for an explicit
		/// dispose, and the base class always finishes the job.
		/// </summary>
		protected override void Dispose(bool disposing)
		{
			// disposing is false when called from a finalizer, where other managed objects must
			// not be touched, so the observer call is skipped then.
			if (disposing)
			{
				// This runs before base.Dispose, which releases the control and its child
				// controls, so ObserveMainTableLayoutPanel still sees a live control tree.
				ObserveMainTableLayoutPanel(false);
			}

			// The base call runs on both paths, so the control's own resources are released
			// whether or not disposing is true.
			base.Dispose(disposing);
		}
		#endregion Methods
	}
}
