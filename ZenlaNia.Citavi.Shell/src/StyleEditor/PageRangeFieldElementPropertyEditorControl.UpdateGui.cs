/*
 * Keeps a page range property editor's sub-editors in step with the user's choices and connects
 * the editor to the style editor's property editor contract. UpdateGui reads the numbering style
 * chosen for the multi, one and two variants of five numbering types (page, column, paragraph,
 * margin, other). For each variant it enables, shows or greys the separator, end and font style
 * controls. When a numeral system editor finishes auto completion, one shared handler refreshes
 * that type's three numbering style lists and its example labels. UpdateGui and this handler both
 * check the _eventsEnabled field first. Font style editors open a custom drop-down form and take
 * its value back only on OK, and cell painting and layout refresh handlers cover drawing.
 */
using ZenlaNia.ApplicationInsights;
using ZenlaNia.Citavi.Citations;
using ZenlaNia.Controls;
using ZenlaNia.Controls.Helpers;
using ZenlaNia.Drawing;
using ZenlaNia.Resources;
using System;
using System.Drawing;
using System.Windows.Forms;
using FontStyle = ZenlaNia.Drawing.FontStyle;

namespace ZenlaNia.Citavi.Shell.StyleEditor
{
    internal partial class PageRangeFieldElementPropertyEditorControl : UserControl, IPropertyEditorControl
    {
        #region Methods

        #region public void UpdateGui()
        /// <summary>
        /// Recomputes the enabled, visible and color state of the range end controls for all
        /// fifteen numbering style editors, with one block per type and variant. Every block
        /// follows one rule: any numbering style other than NumberingStyle.Empty means the variant
        /// has a range end, so its separator, end label and font style editors become usable; Empty
        /// turns them off. The method only reads editor selections and writes control properties,
        /// so running it again gives the same state.
        /// </summary>
        public void UpdateGui()
        {
            // Control.Visible is false when this control or any parent is hidden. In that case
            // nothing changes, and the controls keep whatever state the last visible run left them
            // in.
            if (!Visible) return;
            // This is the same flag the numeral system handler checks. While it is false the
            // method returns at once and no range end control is touched.
            if (!_eventsEnabled) return;

            // The back color is set explicitly on both branches, so an editor switched back on
            // loses the read-only color instead of keeping it.
            var forceEnableBackColor = KnownColors.White;
            var forceDisableBackColor = ColorScheme.ReadOnly;
            // Labels use a dark grey of 75,75,75 when their part of the range applies and
            // Color.DarkGray when it does not. The separator and end labels are never hidden by
            // this method, only recolored.
            var forceEnableForeColor = Color.FromArgb(75, 75, 75);
            var forceDisableForeColor = Color.DarkGray;

            #region Page range size

            #region Page multi element
            // The selected item is unboxed directly, so this editor must hold a NumberingStyle
            // value whenever the method runs. Example: with NumberingStyle.Empty chosen,
            // pageMultiHasRangeEnd is false. The separator editor is then disabled, given the
            // read-only back color and hidden, both labels turn DarkGray, and the end example
            // label is hidden.
            var pageMultiNumberingStyle = (NumberingStyle)pageMultiNumberingStyleEditor.SelectedItem;
            var pageMultiHasRangeEnd = pageMultiNumberingStyle != NumberingStyle.Empty;

            // Separator
            pageMultiSeparatorEditor.Enabled = pageMultiHasRangeEnd;
            // Enabled and BackColor are always set as a pair from the same flag, so the look of
            // the editor matches whether it takes input.
            pageMultiSeparatorEditor.BackColor = pageMultiHasRangeEnd ? forceEnableBackColor : forceDisableBackColor;
            pageMultiSeparatorLabel.ForeColor = pageMultiHasRangeEnd ? forceEnableForeColor : forceDisableForeColor;
            // Visible follows the same flag as Enabled, so the separator input appears only for
            // styles with a range end, while its label stays in place in the disabled color.
            pageMultiSeparatorEditor.Visible = pageMultiHasRangeEnd;

            // End
            pageMultiEndLabel.ForeColor = pageMultiHasRangeEnd ? forceEnableForeColor : forceDisableForeColor;
            // Only the example label for the end is hidden; the end label itself remains visible
            // in the disabled color.
            pageMultiEndExampleLabel.Visible = pageMultiHasRangeEnd;

            // Font style
            pageMultiSeparatorFontStyleEditor.Enabled = pageMultiHasRangeEnd;
            // Unlike the separator editor, the separator and end font style editors stay visible
            // when disabled and show the read-only back color.
            pageMultiSeparatorFontStyleEditor.BackColor = pageMultiHasRangeEnd ? forceEnableBackColor : forceDisableBackColor;
            pageMultiEndFontStyleEditor.Enabled = pageMultiHasRangeEnd;
            pageMultiEndFontStyleEditor.BackColor = pageMultiHasRangeEnd ? forceEnableBackColor : forceDisableBackColor;
            #endregion

            #region Page one element
            // The rule of the multi block is applied here to the one variant. Any change to the
            // rule has to be made in all fifteen blocks to keep them alike.
            var pageOneNumberingStyle = (NumberingStyle)pageOneNumberingStyleEditor.SelectedItem;
            var pageOneHasRangeEnd = pageOneNumberingStyle != NumberingStyle.Empty;

            // Separator
            pageOneSeparatorEditor.Enabled = pageOneHasRangeEnd;
            pageOneSeparatorEditor.BackColor = pageOneHasRangeEnd ? forceEnableBackColor : forceDisableBackColor;
            pageOneSeparatorLabel.ForeColor = pageOneHasRangeEnd ? forceEnableForeColor : forceDisableForeColor;
            pageOneSeparatorEditor.Visible = pageOneHasRangeEnd;

            // End
            pageOneEndLabel.ForeColor = pageOneHasRangeEnd ? forceEnableForeColor : forceDisableForeColor;
            // The end example label of the one variant is hidden on the same flag, independently
            // of the multi variant.
            pageOneEndExampleLabel.Visible = pageOneHasRangeEnd;

            // Font style
            pageOneSeparatorFontStyleEditor.Enabled = pageOneHasRangeEnd;
            pageOneSeparatorFontStyleEditor.BackColor = pageOneHasRangeEnd ? forceEnableBackColor : forceDisableBackColor;
            pageOneEndFontStyleEditor.Enabled = pageOneHasRangeEnd;
            pageOneEndFontStyleEditor.BackColor = pageOneHasRangeEnd ? forceEnableBackColor : forceDisableBackColor;
            #endregion

            #region Page two element
            // The two variant has its own flag, so one variant of a type can show a range end
            // while another hides it.
            var pageTwoNumberingStyle = (NumberingStyle)pageTwoNumberingStyleEditor.SelectedItem;
            var pageTwoHasRangeEnd = pageTwoNumberingStyle != NumberingStyle.Empty;

            // Separator
            pageTwoSeparatorEditor.Enabled = pageTwoHasRangeEnd;
            pageTwoSeparatorEditor.BackColor = pageTwoHasRangeEnd ? forceEnableBackColor : forceDisableBackColor;
            pageTwoSeparatorLabel.ForeColor = pageTwoHasRangeEnd ? forceEnableForeColor : forceDisableForeColor;
            pageTwoSeparatorEditor.Visible = pageTwoHasRangeEnd;

            // End
            pageTwoEndLabel.ForeColor = pageTwoHasRangeEnd ? forceEnableForeColor : forceDisableForeColor;
            pageTwoEndExampleLabel.Visible = pageTwoHasRangeEnd;

            // Font style
            pageTwoSeparatorFontStyleEditor.Enabled = pageTwoHasRangeEnd;
            pageTwoSeparatorFontStyleEditor.BackColor = pageTwoHasRangeEnd ? forceEnableBackColor : forceDisableBackColor;
            pageTwoEndFontStyleEditor.Enabled = pageTwoHasRangeEnd;
            pageTwoEndFontStyleEditor.BackColor = pageTwoHasRangeEnd ? forceEnableBackColor : forceDisableBackColor;
            #endregion
            #endregion

            #region Column range size

            #region Column multi element
            // Column numbering repeats the page blocks with its own editors. The flags are
            // computed per editor and never shared between numbering types.
            var columnMultiNumberingStyle = (NumberingStyle)columnMultiNumberingStyleEditor.SelectedItem;
            var columnMultiHasRangeEnd = columnMultiNumberingStyle != NumberingStyle.Empty;

            // Separator
            columnMultiSeparatorEditor.Enabled = columnMultiHasRangeEnd;
            columnMultiSeparatorEditor.BackColor = columnMultiHasRangeEnd ? forceEnableBackColor : forceDisableBackColor;
            columnMultiSeparatorLabel.ForeColor = columnMultiHasRangeEnd ? forceEnableForeColor : forceDisableForeColor;
            // Hiding the separator editor here depends only on the column multi style, not on any
            // page setting.
            columnMultiSeparatorEditor.Visible = columnMultiHasRangeEnd;

            // End
            columnMultiEndLabel.ForeColor = columnMultiHasRangeEnd ? forceEnableForeColor : forceDisableForeColor;
            columnMultiEndExampleLabel.Visible = columnMultiHasRangeEnd;

            // Font style
            columnMultiSeparatorFontStyleEditor.Enabled = columnMultiHasRangeEnd;
            columnMultiSeparatorFontStyleEditor.BackColor = columnMultiHasRangeEnd ? forceEnableBackColor : forceDisableBackColor;
            columnMultiEndFontStyleEditor.Enabled = columnMultiHasRangeEnd;
            columnMultiEndFontStyleEditor.BackColor = columnMultiHasRangeEnd ? forceEnableBackColor : forceDisableBackColor;
            #endregion

            #region Column one element
            // The column one variant follows the same rule, read from its own numbering style
            // editor.
            var columnOneNumberingStyle = (NumberingStyle)columnOneNumberingStyleEditor.SelectedItem;
            var columnOneHasRangeEnd = columnOneNumberingStyle != NumberingStyle.Empty;

            // Separator
            columnOneSeparatorEditor.Enabled = columnOneHasRangeEnd;
            columnOneSeparatorEditor.BackColor = columnOneHasRangeEnd ? forceEnableBackColor : forceDisableBackColor;
            columnOneSeparatorLabel.ForeColor = columnOneHasRangeEnd ? forceEnableForeColor : forceDisableForeColor;
            columnOneSeparatorEditor.Visible = columnOneHasRangeEnd;

            // End
            columnOneEndLabel.ForeColor = columnOneHasRangeEnd ? forceEnableForeColor : forceDisableForeColor;
            columnOneEndExampleLabel.Visible = columnOneHasRangeEnd;

            // Font style
            columnOneSeparatorFontStyleEditor.Enabled = columnOneHasRangeEnd;
            columnOneSeparatorFontStyleEditor.BackColor = columnOneHasRangeEnd ? forceEnableBackColor : forceDisableBackColor;
            columnOneEndFontStyleEditor.Enabled = columnOneHasRangeEnd;
            columnOneEndFontStyleEditor.BackColor = columnOneHasRangeEnd ? forceEnableBackColor : forceDisableBackColor;
            #endregion

            #region Column two element
            // The column two variant follows the same rule, read from its own numbering style
            // editor.
            var columnTwoNumberingStyle = (NumberingStyle)columnTwoNumberingStyleEditor.SelectedItem;
            var columnTwoHasRangeEnd = columnTwoNumberingStyle != NumberingStyle.Empty;

            // Separator
            columnTwoSeparatorEditor.Enabled = columnTwoHasRangeEnd;
            columnTwoSeparatorEditor.BackColor = columnTwoHasRangeEnd ? forceEnableBackColor : forceDisableBackColor;
            columnTwoSeparatorLabel.ForeColor = columnTwoHasRangeEnd ? forceEnableForeColor : forceDisableForeColor;
            columnTwoSeparatorEditor.Visible = columnTwoHasRangeEnd;

            // End
            columnTwoEndLabel.ForeColor = columnTwoHasRangeEnd ? forceEnableForeColor : forceDisableForeColor;
            columnTwoEndExampleLabel.Visible = columnTwoHasRangeEnd;

            // Font style
            columnTwoSeparatorFontStyleEditor.Enabled = columnTwoHasRangeEnd;
            columnTwoSeparatorFontStyleEditor.BackColor = columnTwoHasRangeEnd ? forceEnableBackColor : forceDisableBackColor;
            columnTwoEndFontStyleEditor.Enabled = columnTwoHasRangeEnd;
            columnTwoEndFontStyleEditor.BackColor = columnTwoHasRangeEnd ? forceEnableBackColor : forceDisableBackColor;
            #endregion
            #endregion

            #region Paragraph range size

            #region Paragraph multi element
            // Paragraph numbering repeats the rule for its three variants. The multi editor's
            // selection must also be a NumberingStyle here, or the unboxing fails.
            var paragraphMultiNumberingStyle = (NumberingStyle)paragraphMultiNumberingStyleEditor.SelectedItem;
            var paragraphMultiHasRangeEnd = paragraphMultiNumberingStyle != NumberingStyle.Empty;

            // Separator
            paragraphMultiSeparatorEditor.Enabled = paragraphMultiHasRangeEnd;
            paragraphMultiSeparatorEditor.BackColor = paragraphMultiHasRangeEnd ? forceEnableBackColor : forceDisableBackColor;
            paragraphMultiSeparatorLabel.ForeColor = paragraphMultiHasRangeEnd ? forceEnableForeColor : forceDisableForeColor;
            paragraphMultiSeparatorEditor.Visible = paragraphMultiHasRangeEnd;

            // End
            paragraphMultiEndLabel.ForeColor = paragraphMultiHasRangeEnd ? forceEnableForeColor : forceDisableForeColor;
            paragraphMultiEndExampleLabel.Visible = paragraphMultiHasRangeEnd;

            // Font style
            paragraphMultiSeparatorFontStyleEditor.Enabled = paragraphMultiHasRangeEnd;
            paragraphMultiSeparatorFontStyleEditor.BackColor = paragraphMultiHasRangeEnd ? forceEnableBackColor : forceDisableBackColor;
            paragraphMultiEndFontStyleEditor.Enabled = paragraphMultiHasRangeEnd;
            paragraphMultiEndFontStyleEditor.BackColor = paragraphMultiHasRangeEnd ? forceEnableBackColor : forceDisableBackColor;
            #endregion

            #region Paragraph one element
            // The paragraph one variant is evaluated on its own selection.
            var paragraphOneNumberingStyle = (NumberingStyle)paragraphOneNumberingStyleEditor.SelectedItem;
            var paragraphOneHasRangeEnd = paragraphOneNumberingStyle != NumberingStyle.Empty;

            // Separator
            paragraphOneSeparatorEditor.Enabled = paragraphOneHasRangeEnd;
            paragraphOneSeparatorEditor.BackColor = paragraphOneHasRangeEnd ? forceEnableBackColor : forceDisableBackColor;
            paragraphOneSeparatorLabel.ForeColor = paragraphOneHasRangeEnd ? forceEnableForeColor : forceDisableForeColor;
            paragraphOneSeparatorEditor.Visible = paragraphOneHasRangeEnd;

            // End
            paragraphOneEndLabel.ForeColor = paragraphOneHasRangeEnd ? forceEnableForeColor : forceDisableForeColor;
            paragraphOneEndExampleLabel.Visible = paragraphOneHasRangeEnd;

            // Font style
            paragraphOneSeparatorFontStyleEditor.Enabled = paragraphOneHasRangeEnd;
            paragraphOneSeparatorFontStyleEditor.BackColor = paragraphOneHasRangeEnd ? forceEnableBackColor : forceDisableBackColor;
            paragraphOneEndFontStyleEditor.Enabled = paragraphOneHasRangeEnd;
            paragraphOneEndFontStyleEditor.BackColor = paragraphOneHasRangeEnd ? forceEnableBackColor : forceDisableBackColor;
            #endregion

            #region Paragraph two element
            // The paragraph two variant is evaluated on its own selection.
            var paragraphTwoNumberingStyle = (NumberingStyle)paragraphTwoNumberingStyleEditor.SelectedItem;
            var paragraphTwoHasRangeEnd = paragraphTwoNumberingStyle != NumberingStyle.Empty;

            // Separator
            paragraphTwoSeparatorEditor.Enabled = paragraphTwoHasRangeEnd;
            paragraphTwoSeparatorEditor.BackColor = paragraphTwoHasRangeEnd ? forceEnableBackColor : forceDisableBackColor;
            paragraphTwoSeparatorLabel.ForeColor = paragraphTwoHasRangeEnd ? forceEnableForeColor : forceDisableForeColor;
            paragraphTwoSeparatorEditor.Visible = paragraphTwoHasRangeEnd;

            // End
            paragraphTwoEndLabel.ForeColor = paragraphTwoHasRangeEnd ? forceEnableForeColor : forceDisableForeColor;
            paragraphTwoEndExampleLabel.Visible = paragraphTwoHasRangeEnd;

            // Font style
            paragraphTwoSeparatorFontStyleEditor.Enabled = paragraphTwoHasRangeEnd;
            paragraphTwoSeparatorFontStyleEditor.BackColor = paragraphTwoHasRangeEnd ? forceEnableBackColor : forceDisableBackColor;
            paragraphTwoEndFontStyleEditor.Enabled = paragraphTwoHasRangeEnd;
            paragraphTwoEndFontStyleEditor.BackColor = paragraphTwoHasRangeEnd ? forceEnableBackColor : forceDisableBackColor;
            #endregion
            #endregion

            #region Margin range size

            #region Margin multi element
            // Margin numbering repeats the rule for its three variants, starting with the multi
            // editor.
            var marginMultiNumberingStyle = (NumberingStyle)marginMultiNumberingStyleEditor.SelectedItem;
            var marginMultiHasRangeEnd = marginMultiNumberingStyle != NumberingStyle.Empty;

            // Separator
            marginMultiSeparatorEditor.Enabled = marginMultiHasRangeEnd;
            marginMultiSeparatorEditor.BackColor = marginMultiHasRangeEnd ? forceEnableBackColor : forceDisableBackColor;
            marginMultiSeparatorLabel.ForeColor = marginMultiHasRangeEnd ? forceEnableForeColor : forceDisableForeColor;
            marginMultiSeparatorEditor.Visible = marginMultiHasRangeEnd;

            // End
            marginMultiEndLabel.ForeColor = marginMultiHasRangeEnd ? forceEnableForeColor : forceDisableForeColor;
            marginMultiEndExampleLabel.Visible = marginMultiHasRangeEnd;

            // Font style
            marginMultiSeparatorFontStyleEditor.Enabled = marginMultiHasRangeEnd;
            marginMultiSeparatorFontStyleEditor.BackColor = marginMultiHasRangeEnd ? forceEnableBackColor : forceDisableBackColor;
            marginMultiEndFontStyleEditor.Enabled = marginMultiHasRangeEnd;
            marginMultiEndFontStyleEditor.BackColor = marginMultiHasRangeEnd ? forceEnableBackColor : forceDisableBackColor;
            #endregion

            #region Margin one element
            // The margin one variant is evaluated on its own selection.
            var marginOneNumberingStyle = (NumberingStyle)marginOneNumberingStyleEditor.SelectedItem;
            var marginOneHasRangeEnd = marginOneNumberingStyle != NumberingStyle.Empty;

            // Separator
            marginOneSeparatorEditor.Enabled = marginOneHasRangeEnd;
            marginOneSeparatorEditor.BackColor = marginOneHasRangeEnd ? forceEnableBackColor : forceDisableBackColor;
            marginOneSeparatorLabel.ForeColor = marginOneHasRangeEnd ? forceEnableForeColor : forceDisableForeColor;
            marginOneSeparatorEditor.Visible = marginOneHasRangeEnd;

            // End
            marginOneEndLabel.ForeColor = marginOneHasRangeEnd ? forceEnableForeColor : forceDisableForeColor;
            marginOneEndExampleLabel.Visible = marginOneHasRangeEnd;

            // Font style
            marginOneSeparatorFontStyleEditor.Enabled = marginOneHasRangeEnd;
            marginOneSeparatorFontStyleEditor.BackColor = marginOneHasRangeEnd ? forceEnableBackColor : forceDisableBackColor;
            marginOneEndFontStyleEditor.Enabled = marginOneHasRangeEnd;
            marginOneEndFontStyleEditor.BackColor = marginOneHasRangeEnd ? forceEnableBackColor : forceDisableBackColor;
            #endregion

            #region Margin two element
            // The margin two variant is evaluated on its own selection.
            var marginTwoNumberingStyle = (NumberingStyle)marginTwoNumberingStyleEditor.SelectedItem;
            var marginTwoHasRangeEnd = marginTwoNumberingStyle != NumberingStyle.Empty;

            // Separator
            marginTwoSeparatorEditor.Enabled = marginTwoHasRangeEnd;
            marginTwoSeparatorEditor.BackColor = marginTwoHasRangeEnd ? forceEnableBackColor : forceDisableBackColor;
            marginTwoSeparatorLabel.ForeColor = marginTwoHasRangeEnd ? forceEnableForeColor : forceDisableForeColor;
            marginTwoSeparatorEditor.Visible = marginTwoHasRangeEnd;

            // End
            marginTwoEndLabel.ForeColor = marginTwoHasRangeEnd ? forceEnableForeColor : forceDisableForeColor;
            marginTwoEndExampleLabel.Visible = marginTwoHasRangeEnd;

            // Font style
            marginTwoSeparatorFontStyleEditor.Enabled = marginTwoHasRangeEnd;
            marginTwoSeparatorFontStyleEditor.BackColor = marginTwoHasRangeEnd ? forceEnableBackColor : forceDisableBackColor;
            marginTwoEndFontStyleEditor.Enabled = marginTwoHasRangeEnd;
            marginTwoEndFontStyleEditor.BackColor = marginTwoHasRangeEnd ? forceEnableBackColor : forceDisableBackColor;
            #endregion
            #endregion

            #region Other range size

            #region Other multi element
            // The last numbering type, other, repeats the rule. After this block all fifteen
            // variants have been updated in one pass.
            var otherMultiNumberingStyle = (NumberingStyle)otherMultiNumberingStyleEditor.SelectedItem;
            var otherMultiHasRangeEnd = otherMultiNumberingStyle != NumberingStyle.Empty;

            // Separator
            otherMultiSeparatorEditor.Enabled = otherMultiHasRangeEnd;
            otherMultiSeparatorEditor.BackColor = otherMultiHasRangeEnd ? forceEnableBackColor : forceDisableBackColor;
            otherMultiSeparatorLabel.ForeColor = otherMultiHasRangeEnd ? forceEnableForeColor : forceDisableForeColor;
            otherMultiSeparatorEditor.Visible = otherMultiHasRangeEnd;

            // End
            otherMultiEndLabel.ForeColor = otherMultiHasRangeEnd ? forceEnableForeColor : forceDisableForeColor;
            otherMultiEndExampleLabel.Visible = otherMultiHasRangeEnd;

            // Font style
            otherMultiSeparatorFontStyleEditor.Enabled = otherMultiHasRangeEnd;
            otherMultiSeparatorFontStyleEditor.BackColor = otherMultiHasRangeEnd ? forceEnableBackColor : forceDisableBackColor;
            otherMultiEndFontStyleEditor.Enabled = otherMultiHasRangeEnd;
            otherMultiEndFontStyleEditor.BackColor = otherMultiHasRangeEnd ? forceEnableBackColor : forceDisableBackColor;
            #endregion

            #region Other one element
            // The other one variant is evaluated on its own selection.
            var otherOneNumberingStyle = (NumberingStyle)otherOneNumberingStyleEditor.SelectedItem;
            var otherOneHasRangeEnd = otherOneNumberingStyle != NumberingStyle.Empty;

            // Separator
            otherOneSeparatorEditor.Enabled = otherOneHasRangeEnd;
            otherOneSeparatorEditor.BackColor = otherOneHasRangeEnd ? forceEnableBackColor : forceDisableBackColor;
            otherOneSeparatorLabel.ForeColor = otherOneHasRangeEnd ? forceEnableForeColor : forceDisableForeColor;
            otherOneSeparatorEditor.Visible = otherOneHasRangeEnd;

            // End
            otherOneEndLabel.ForeColor = otherOneHasRangeEnd ? forceEnableForeColor : forceDisableForeColor;
            otherOneEndExampleLabel.Visible = otherOneHasRangeEnd;

            // Font style
            otherOneSeparatorFontStyleEditor.Enabled = otherOneHasRangeEnd;
            otherOneSeparatorFontStyleEditor.BackColor = otherOneHasRangeEnd ? forceEnableBackColor : forceDisableBackColor;
            otherOneEndFontStyleEditor.Enabled = otherOneHasRangeEnd;
            otherOneEndFontStyleEditor.BackColor = otherOneHasRangeEnd ? forceEnableBackColor : forceDisableBackColor;
            #endregion

            #region Other two element
            // The other two variant is the final block. No state is carried from earlier blocks
            // into it.
            var otherTwoNumberingStyle = (NumberingStyle)otherTwoNumberingStyleEditor.SelectedItem;
            var otherTwoHasRangeEnd = otherTwoNumberingStyle != NumberingStyle.Empty;

            // Separator
            otherTwoSeparatorEditor.Enabled = otherTwoHasRangeEnd;
            otherTwoSeparatorEditor.BackColor = otherTwoHasRangeEnd ? forceEnableBackColor : forceDisableBackColor;
            otherTwoSeparatorLabel.ForeColor = otherTwoHasRangeEnd ? forceEnableForeColor : forceDisableForeColor;
            otherTwoSeparatorEditor.Visible = otherTwoHasRangeEnd;

            // End
            otherTwoEndLabel.ForeColor = otherTwoHasRangeEnd ? forceEnableForeColor : forceDisableForeColor;
            otherTwoEndExampleLabel.Visible = otherTwoHasRangeEnd;

            // Font style
            otherTwoSeparatorFontStyleEditor.Enabled = otherTwoHasRangeEnd;
            otherTwoSeparatorFontStyleEditor.BackColor = otherTwoHasRangeEnd ? forceEnableBackColor : forceDisableBackColor;
            otherTwoEndFontStyleEditor.Enabled = otherTwoHasRangeEnd;
            otherTwoEndFontStyleEditor.BackColor = otherTwoHasRangeEnd ? forceEnableBackColor : forceDisableBackColor;
            #endregion
            #endregion
        }
        #endregion

        #region private void fontStyleEditor_InitializeCustomDropDownForm(object sender, DropDownCustomFormInitializingEventArgs e)
        /// <summary>
        /// This shared handler serves the font style editors. Before the drop-down opens, it builds
        /// a FontStyleDropDownForm seeded with the editor's current FontStyle, so the form starts
        /// from the value already chosen. The sender must be a TextEditor whose SelectedItem holds
        /// a FontStyle, or the casts throw.
        /// </summary>
        private void fontStyleEditor_InitializeCustomDropDownForm(object sender, DropDownCustomFormInitializingEventArgs e)
        {
            var editor = (TextEditor)sender;
            e.DropDownCustomForm = new FontStyleDropDownForm((FontStyle)editor.SelectedItem);
            // The form gets ColorSchemes.Default, not the scheme stored through ChangeColorScheme.
            e.DropDownCustomForm.ColorScheme = ColorSchemes.Default;
        }
        #endregion

        #region private void fontStyleEditor_CloseCustomDropDownForm(object sender, DropDownCustomFormClosingEventArgs e)
        /// <summary>
        /// The form's choice is written back only when the form closed with DialogResult.OK. Any
        /// other result leaves the editor's item and text as they were.
        /// </summary>
        private void fontStyleEditor_CloseCustomDropDownForm(object sender, DropDownCustomFormClosingEventArgs e)
        {
            if (e.DropDownCustomForm.DialogResult == DialogResult.OK)
            {
                var editor = (TextEditor)sender;
                var fontStyle = ((FontStyleDropDownForm)e.DropDownCustomForm).FontStyle;
                // SelectedItem keeps the enum value, which the initialize handler reads the next
                // time the form opens. Text shows the localized name that
                // ResourceHelper.GetEnumName returns for UICulture, so both must be set for value
                // and display to match.
                editor.SelectedItem = fontStyle;
                editor.Text = ResourceHelper.GetEnumName(fontStyle, UICulture);
            }
        }
        #endregion

        #region private void mainTableLayoutPanel_CellPaint(object sender, TableLayoutCellPaintEventArgs e)
        /// <summary>
        /// Paints the main table layout cells. Every row from index 1 on gets the system Control
        /// color as background, and row 1 also gets a gray border on all four sides. Row 0 is
        /// neither filled nor bordered.
        /// </summary>
        private void mainTableLayoutPanel_CellPaint(object sender, TableLayoutCellPaintEventArgs e)
        {
            // An InvalidOperationException raised while painting is reported to Telemetry at
            // warning level with ExceptionFlow.Eat. It is not rethrown, so it does not escape this
            // paint handler.
            try
            {
                // The negated test reads as e.Row >= 1, so row 0 skips the fill here and also
                // matches the empty case 0 below.
                if (!(e.Row < 1))
                {
                    var graphics = e.Graphics;
                    var cellBounds = e.CellBounds;
                    // Color.FromName resolves the known color name to the system Control color.
                    // The brush is created per cell and disposed by the using block.
                    using (var brush = new SolidBrush(Color.FromName("Control")))
                        graphics.FillRectangle(brush, cellBounds);
                }
                Pen borderPen;
                // Pens.Gray is a shared system pen, so it is used without being disposed.
                borderPen = Pens.Gray;
                switch (e.Row)
                {
                    case 0:
                        break;
                    case 1:
                        // DrawCellBorder gets all four Border flags, so row 1 is framed
                        // completely. Rows after 1 match no case and get no border.
                        mainTableLayoutPanel.DrawCellBorder(Border.Top | Border.Bottom | Border.Left | Border.Right, e, borderPen);
                        break;
                }
            }
            catch (InvalidOperationException ex) { Telemetry.TrackException(ex, SeverityLevel.Warning, ExceptionFlow.Eat); }
        }
        #endregion

        #region private void numberingTypeTabControl_SelectedTabChanged(object sender, Infragistics.Win.UltraWinTabControl.SelectedTabChangedEventArgs e)
        /// <summary>
        /// Changing the selected tab calls RefreshLayout, so the layout follows the newly shown tab
        /// page.
        /// </summary>
        private void numberingTypeTabControl_SelectedTabChanged(object sender, Infragistics.Win.UltraWinTabControl.SelectedTabChangedEventArgs e)
        {
            RefreshLayout();
        }
        #endregion

        #region private void expandableGroupBox_ExpandedStateChanged(object sender, EventArgs e)
        /// <summary>
        /// Expanding or collapsing a group box changes the space its content takes, so
        /// RefreshLayout runs after each change.
        /// </summary>
        private void expandableGroupBox_ExpandedStateChanged(object sender, EventArgs e)
        {
            RefreshLayout();
        }
        #endregion

        // Event handling

        #region private void NumeralSystemEditor_AutoCompleted(object sender, EventArgs e)
        /// <summary>
        /// occurs when a numeral system editor is auto completed.
        /// </summary>
        private void NumeralSystemEditor_AutoCompleted(object sender, EventArgs e)
        {
            // This is the same guard as in UpdateGui. While _eventsEnabled is false the auto
            // completion is ignored, and no style list or example label is refreshed.
            if (!_eventsEnabled) return;
            // The three locals start at zero and are overwritten for each editor in turn. If the
            // sender matches none of the five numeral system editors, they stay zero and nothing
            // is called.
            NumeralSystem numeralSystem = 0;
            NumberingStyle numberingStyle = 0;
            PageRangeSize pageRangeSize = 0;

            // One handler serves all five numeral system editors. The sender is compared by
            // reference to pick the numbering type whose three style lists are refreshed for the
            // new numeral system.
            if (sender == pageNumeralSystemEditor)
            {
                // A selected item of -1 is mapped to NumeralSystem 0. Example: an editor with
                // SelectedItem -1 yields numeralSystem 0, which then goes to all three refresh
                // calls and to RefreshExampleLabels.
                numeralSystem = (int)pageNumeralSystemEditor.SelectedItem == -1 ? 0 : (NumeralSystem)pageNumeralSystemEditor.SelectedItem;

                // The current style, or default(NumberingStyle) when nothing is selected, is
                // passed to RefreshNumberingStyleComboBox together with the new numeral system.
                // The multi editor is paired with PageRangeSize.Three.
                numberingStyle = pageMultiNumberingStyleEditor.SelectedItem != null ? (NumberingStyle)pageMultiNumberingStyleEditor.SelectedItem : default(NumberingStyle);
                pageRangeSize = PageRangeSize.Three;
                RefreshNumberingStyleComboBox(pageMultiNumberingStyleEditor, numeralSystem, pageRangeSize, numberingStyle);

                // The one editor is paired with PageRangeSize.One and the two editor with
                // PageRangeSize.Two. Each style is read from its editor just before that editor's
                // own refresh.
                numberingStyle = pageOneNumberingStyleEditor.SelectedItem != null ? (NumberingStyle)pageOneNumberingStyleEditor.SelectedItem : default(NumberingStyle);
                pageRangeSize = PageRangeSize.One;
                RefreshNumberingStyleComboBox(pageOneNumberingStyleEditor, numeralSystem, pageRangeSize, numberingStyle);

                numberingStyle = pageTwoNumberingStyleEditor.SelectedItem != null ? (NumberingStyle)pageTwoNumberingStyleEditor.SelectedItem : default(NumberingStyle);
                pageRangeSize = PageRangeSize.Two;
                RefreshNumberingStyleComboBox(pageTwoNumberingStyleEditor, numeralSystem, pageRangeSize, numberingStyle);

                // The example labels are refreshed after all three lists, with
                // NumberingType.PageNumber and the same numeral system.
                RefreshExampleLabels(NumberingType.PageNumber, numeralSystem);
            }
            else if (sender == columnNumeralSystemEditor)
            {
                // The column branch repeats the same steps on the column editors and ends with
                // NumberingType.ColumnNumber.
                numeralSystem = (int)columnNumeralSystemEditor.SelectedItem == -1 ? 0 : (NumeralSystem)columnNumeralSystemEditor.SelectedItem;

                numberingStyle = columnMultiNumberingStyleEditor.SelectedItem != null ? (NumberingStyle)columnMultiNumberingStyleEditor.SelectedItem : default(NumberingStyle);
                pageRangeSize = PageRangeSize.Three;
                RefreshNumberingStyleComboBox(columnMultiNumberingStyleEditor, numeralSystem, pageRangeSize, numberingStyle);

                numberingStyle = columnOneNumberingStyleEditor.SelectedItem != null ? (NumberingStyle)columnOneNumberingStyleEditor.SelectedItem : default(NumberingStyle);
                pageRangeSize = PageRangeSize.One;
                RefreshNumberingStyleComboBox(columnOneNumberingStyleEditor, numeralSystem, pageRangeSize, numberingStyle);

                numberingStyle = columnTwoNumberingStyleEditor.SelectedItem != null ? (NumberingStyle)columnTwoNumberingStyleEditor.SelectedItem : default(NumberingStyle);
                pageRangeSize = PageRangeSize.Two;
                RefreshNumberingStyleComboBox(columnTwoNumberingStyleEditor, numeralSystem, pageRangeSize, numberingStyle);

                RefreshExampleLabels(NumberingType.ColumnNumber, numeralSystem);
            }
            else if (sender == paragraphNumeralSystemEditor)
            {
                // The paragraph branch repeats the same steps on the paragraph editors and ends
                // with NumberingType.ParagraphNumber.
                numeralSystem = (int)paragraphNumeralSystemEditor.SelectedItem == -1 ? 0 : (NumeralSystem)paragraphNumeralSystemEditor.SelectedItem;

                numberingStyle = paragraphMultiNumberingStyleEditor.SelectedItem != null ? (NumberingStyle)paragraphMultiNumberingStyleEditor.SelectedItem : default(NumberingStyle);
                pageRangeSize = PageRangeSize.Three;
                RefreshNumberingStyleComboBox(paragraphMultiNumberingStyleEditor, numeralSystem, pageRangeSize, numberingStyle);

                numberingStyle = paragraphOneNumberingStyleEditor.SelectedItem != null ? (NumberingStyle)paragraphOneNumberingStyleEditor.SelectedItem : default(NumberingStyle);
                pageRangeSize = PageRangeSize.One;
                RefreshNumberingStyleComboBox(paragraphOneNumberingStyleEditor, numeralSystem, pageRangeSize, numberingStyle);

                numberingStyle = paragraphTwoNumberingStyleEditor.SelectedItem != null ? (NumberingStyle)paragraphTwoNumberingStyleEditor.SelectedItem : default(NumberingStyle);
                pageRangeSize = PageRangeSize.Two;
                RefreshNumberingStyleComboBox(paragraphTwoNumberingStyleEditor, numeralSystem, pageRangeSize, numberingStyle);

                RefreshExampleLabels(NumberingType.ParagraphNumber, numeralSystem);
            }
            else if (sender == marginNumeralSystemEditor)
            {
                // The margin branch repeats the same steps on the margin editors and ends with
                // NumberingType.MarginNumber.
                numeralSystem = (int)marginNumeralSystemEditor.SelectedItem == -1 ? 0 : (NumeralSystem)marginNumeralSystemEditor.SelectedItem;

                numberingStyle = marginMultiNumberingStyleEditor.SelectedItem != null ? (NumberingStyle)marginMultiNumberingStyleEditor.SelectedItem : default(NumberingStyle);
                pageRangeSize = PageRangeSize.Three;
                RefreshNumberingStyleComboBox(marginMultiNumberingStyleEditor, numeralSystem, pageRangeSize, numberingStyle);

                numberingStyle = marginOneNumberingStyleEditor.SelectedItem != null ? (NumberingStyle)marginOneNumberingStyleEditor.SelectedItem : default(NumberingStyle);
                pageRangeSize = PageRangeSize.One;
                RefreshNumberingStyleComboBox(marginOneNumberingStyleEditor, numeralSystem, pageRangeSize, numberingStyle);

                numberingStyle = marginTwoNumberingStyleEditor.SelectedItem != null ? (NumberingStyle)marginTwoNumberingStyleEditor.SelectedItem : default(NumberingStyle);
                pageRangeSize = PageRangeSize.Two;
                RefreshNumberingStyleComboBox(marginTwoNumberingStyleEditor, numeralSystem, pageRangeSize, numberingStyle);

                RefreshExampleLabels(NumberingType.MarginNumber, numeralSystem);
            }
            else if (sender == otherNumeralSystemEditor)
            {
                // The branch for the other type repeats the same steps and ends with
                // NumberingType.Other.
                numeralSystem = (int)otherNumeralSystemEditor.SelectedItem == -1 ? 0 : (NumeralSystem)otherNumeralSystemEditor.SelectedItem;

                numberingStyle = otherMultiNumberingStyleEditor.SelectedItem != null ? (NumberingStyle)otherMultiNumberingStyleEditor.SelectedItem : default(NumberingStyle);
                pageRangeSize = PageRangeSize.Three;
                RefreshNumberingStyleComboBox(otherMultiNumberingStyleEditor, numeralSystem, pageRangeSize, numberingStyle);

                numberingStyle = otherOneNumberingStyleEditor.SelectedItem != null ? (NumberingStyle)otherOneNumberingStyleEditor.SelectedItem : default(NumberingStyle);
                pageRangeSize = PageRangeSize.One;
                RefreshNumberingStyleComboBox(otherOneNumberingStyleEditor, numeralSystem, pageRangeSize, numberingStyle);

                numberingStyle = otherTwoNumberingStyleEditor.SelectedItem != null ? (NumberingStyle)otherTwoNumberingStyleEditor.SelectedItem : default(NumberingStyle);
                pageRangeSize = PageRangeSize.Two;
                RefreshNumberingStyleComboBox(otherTwoNumberingStyleEditor, numeralSystem, pageRangeSize, numberingStyle);

                RefreshExampleLabels(NumberingType.Other, numeralSystem);
            }
        }
        #endregion

        #region private void PageRangeFieldElementPropertyEditorControl_Resize(object sender, EventArgs e)
        private void PageRangeFieldElementPropertyEditorControl_Resize(object sender, EventArgs e)
        {
        }
        #endregion

        #region private void PageRangeFieldElementPropertyEditorControl_SizeChanged(object sender, EventArgs e)
        private void PageRangeFieldElementPropertyEditorControl_SizeChanged(object sender, EventArgs e)
        {
        }
        #endregion

        #region private void PageRangeFieldElementPropertyEditorControl_DoubleClick(object sender, EventArgs e)
        private void PageRangeFieldElementPropertyEditorControl_DoubleClick(object sender, EventArgs e)
        {
        }
        #endregion

        #endregion

        #region Properties

        #region IPropertyEditorControl

        /// <summary>
        /// The host's selected object is the PageRangeElement property. The setter casts, so any
        /// object that is not a PageRangeFieldElement throws InvalidCastException, while a null
        /// reference passes the cast.
        /// </summary>
        object IPropertyEditorControl.SelectedObject
        {
            get { return PageRangeElement; }
            set { PageRangeElement = (PageRangeFieldElement)value; }
        }

        /// <summary>
        /// This explicit implementation forwards to the class's own Accept, so callers through the
        /// interface and callers inside the class take one path.
        /// </summary>
        void IPropertyEditorControl.Accept()
        {
            Accept();
        }

        /// <summary>
        /// This type test lets a host check an object before assigning SelectedObject. It returns
        /// false for null and true for any subclass of PageRangeFieldElement.
        /// </summary>
        bool IPropertyEditorControl.AcceptsObject(object selectedObject)
        {
            return selectedObject is PageRangeFieldElement;
        }

        /// <summary>
        /// Null is rejected with ArgumentNullException before storing, so _colorScheme is never set
        /// to null here. The method only stores the scheme and does not itself repaint or call
        /// UpdateGui.
        /// </summary>
        void IPropertyEditorControl.ChangeColorScheme(ColorScheme colorScheme)
        {
            if (colorScheme == null) throw new ArgumentNullException(nameof(colorScheme));
            _colorScheme = colorScheme;
        }
        #endregion

        #endregion
    }
}
