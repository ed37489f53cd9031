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
        /// Rebuilds enabled state, colors and visibility of the separator and end controls for
        /// every numbering type (page, column, paragraph, margin, other) and every range size
        /// (multi, one, two). It does nothing while the control is hidden or while _eventsEnabled
        /// is false, so it must be called again once the control becomes visible or events are
        /// re-enabled, or the controls keep their previous state.
        /// </summary>
        public void UpdateGui()
        {
            // Skipping hidden controls avoids doing all the per-control work for a panel the user
            // cannot see.
            if (!Visible) return;
            // While _eventsEnabled is false, the editors are being filled programmatically and
            // their SelectedItem values may not yet match each other, so the state is not derived
            // from them.
            if (!_eventsEnabled) return;

            // Setting BackColor and ForeColor explicitly keeps the enabled and disabled look under
            // this control's own color rules rather than the default disabled rendering of each
            // editor.
            var forceEnableBackColor = KnownColors.White;
            var forceDisableBackColor = ColorScheme.ReadOnly;
            var forceEnableForeColor = Color.FromArgb(75, 75, 75);
            var forceDisableForeColor = Color.DarkGray;

            #region Page range size

            #region Page multi element
            // SelectedItem is cast directly to NumberingStyle, so every numbering style editor
            // must hold a NumberingStyle value here; a null SelectedItem would throw on unboxing.
            var numberingStyle0 = (NumberingStyle)pageMultiNumberingStyleEditor.SelectedItem;
            // NumberingStyle.None means no range end is written for this size, so the separator,
            // end example and both font style editors are switched off. Every block below follows
            // this same rule for its own editor.
            var value0 = numberingStyle0 != NumberingStyle.Empty;

            // Separator
            pageMultiSeparatorEditor.Enabled = value0;
            pageMultiSeparatorEditor.BackColor = value0 ? forceEnableBackColor : forceDisableBackColor;
            pageMultiSeparatorLabel.ForeColor = value0 ? forceEnableForeColor : forceDisableForeColor;
            // The separator editor is hidden as well as disabled when no range end applies, while
            // its label stays visible and is only greyed.
            pageMultiSeparatorEditor.Visible = value0;

            // End
            pageMultiEndLabel.ForeColor = value0 ? forceEnableForeColor : forceDisableForeColor;
            // The end example label is hidden rather than greyed, so no example is shown for a
            // style without an end.
            pageMultiEndExampleLabel.Visible = value0;

            // Font style
            pageMultiSeparatorFontStyleEditor.Enabled = value0;
            pageMultiSeparatorFontStyleEditor.BackColor = value0 ? forceEnableBackColor : forceDisableBackColor;
            pageMultiEndFontStyleEditor.Enabled = value0;
            pageMultiEndFontStyleEditor.BackColor = value0 ? forceEnableBackColor : forceDisableBackColor;
            #endregion

            #region Page one element
            var numberingStyle1 = (NumberingStyle)pageOneNumberingStyleEditor.SelectedItem;
            var value1 = numberingStyle1 != NumberingStyle.Empty;

            // Separator
            pageOneSeparatorEditor.Enabled = value1;
            pageOneSeparatorEditor.BackColor = value1 ? forceEnableBackColor : forceDisableBackColor;
            pageOneSeparatorLabel.ForeColor = value1 ? forceEnableForeColor : forceDisableForeColor;
            pageOneSeparatorEditor.Visible = value1;

            // End
            pageOneEndLabel.ForeColor = value1 ? forceEnableForeColor : forceDisableForeColor;
            pageOneEndExampleLabel.Visible = value1;

            // Font style
            pageOneSeparatorFontStyleEditor.Enabled = value1;
            pageOneSeparatorFontStyleEditor.BackColor = value1 ? forceEnableBackColor : forceDisableBackColor;
            pageOneEndFontStyleEditor.Enabled = value1;
            pageOneEndFontStyleEditor.BackColor = value1 ? forceEnableBackColor : forceDisableBackColor;
            #endregion

            #region Page two element
            var numberingStyle2 = (NumberingStyle)pageTwoNumberingStyleEditor.SelectedItem;
            var value2 = numberingStyle2 != NumberingStyle.Empty;

            // Separator
            pageTwoSeparatorEditor.Enabled = value2;
            pageTwoSeparatorEditor.BackColor = value2 ? forceEnableBackColor : forceDisableBackColor;
            pageTwoSeparatorLabel.ForeColor = value2 ? forceEnableForeColor : forceDisableForeColor;
            pageTwoSeparatorEditor.Visible = value2;

            // End
            pageTwoEndLabel.ForeColor = value2 ? forceEnableForeColor : forceDisableForeColor;
            pageTwoEndExampleLabel.Visible = value2;

            // Font style
            pageTwoSeparatorFontStyleEditor.Enabled = value2;
            pageTwoSeparatorFontStyleEditor.BackColor = value2 ? forceEnableBackColor : forceDisableBackColor;
            pageTwoEndFontStyleEditor.Enabled = value2;
            pageTwoEndFontStyleEditor.BackColor = value2 ? forceEnableBackColor : forceDisableBackColor;
            #endregion
            #endregion

            #region Column range size

            #region Column multi element
            // The numbered locals skip 3, 7, 11 and 15; each group of three belongs to one
            // numbering type.
            var numberingStyle4 = (NumberingStyle)columnMultiNumberingStyleEditor.SelectedItem;
            var value4 = numberingStyle4 != NumberingStyle.Empty;

            // Separator
            columnMultiSeparatorEditor.Enabled = value4;
            columnMultiSeparatorEditor.BackColor = value4 ? forceEnableBackColor : forceDisableBackColor;
            columnMultiSeparatorLabel.ForeColor = value4 ? forceEnableForeColor : forceDisableForeColor;
            columnMultiSeparatorEditor.Visible = value4;

            // End
            columnMultiEndLabel.ForeColor = value4 ? forceEnableForeColor : forceDisableForeColor;
            columnMultiEndExampleLabel.Visible = value4;

            // Font style
            columnMultiSeparatorFontStyleEditor.Enabled = value4;
            columnMultiSeparatorFontStyleEditor.BackColor = value4 ? forceEnableBackColor : forceDisableBackColor;
            columnMultiEndFontStyleEditor.Enabled = value4;
            columnMultiEndFontStyleEditor.BackColor = value4 ? forceEnableBackColor : forceDisableBackColor;
            #endregion

            #region Column one element
            var numberingStyle5 = (NumberingStyle)columnOneNumberingStyleEditor.SelectedItem;
            var value5 = numberingStyle5 != NumberingStyle.Empty;

            // Separator
            columnOneSeparatorEditor.Enabled = value5;
            columnOneSeparatorEditor.BackColor = value5 ? forceEnableBackColor : forceDisableBackColor;
            columnOneSeparatorLabel.ForeColor = value5 ? forceEnableForeColor : forceDisableForeColor;
            columnOneSeparatorEditor.Visible = value5;

            // End
            columnOneEndLabel.ForeColor = value5 ? forceEnableForeColor : forceDisableForeColor;
            columnOneEndExampleLabel.Visible = value5;

            // Font style
            columnOneSeparatorFontStyleEditor.Enabled = value5;
            columnOneSeparatorFontStyleEditor.BackColor = value5 ? forceEnableBackColor : forceDisableBackColor;
            columnOneEndFontStyleEditor.Enabled = value5;
            columnOneEndFontStyleEditor.BackColor = value5 ? forceEnableBackColor : forceDisableBackColor;
            #endregion

            #region Column two element
            var numberingStyle6 = (NumberingStyle)columnTwoNumberingStyleEditor.SelectedItem;
            var value6 = numberingStyle6 != NumberingStyle.Empty;

            // Separator
            columnTwoSeparatorEditor.Enabled = value6;
            columnTwoSeparatorEditor.BackColor = value6 ? forceEnableBackColor : forceDisableBackColor;
            columnTwoSeparatorLabel.ForeColor = value6 ? forceEnableForeColor : forceDisableForeColor;
            columnTwoSeparatorEditor.Visible = value6;

            // End
            columnTwoEndLabel.ForeColor = value6 ? forceEnableForeColor : forceDisableForeColor;
            columnTwoEndExampleLabel.Visible = value6;

            // Font style
            columnTwoSeparatorFontStyleEditor.Enabled = value6;
            columnTwoSeparatorFontStyleEditor.BackColor = value6 ? forceEnableBackColor : forceDisableBackColor;
            columnTwoEndFontStyleEditor.Enabled = value6;
            columnTwoEndFontStyleEditor.BackColor = value6 ? forceEnableBackColor : forceDisableBackColor;
            #endregion
            #endregion

            #region Paragraph range size

            #region Paragraph multi element
            var numberingStyle8 = (NumberingStyle)paragraphMultiNumberingStyleEditor.SelectedItem;
            var value8 = numberingStyle8 != NumberingStyle.Empty;

            // Separator
            paragraphMultiSeparatorEditor.Enabled = value8;
            paragraphMultiSeparatorEditor.BackColor = value8 ? forceEnableBackColor : forceDisableBackColor;
            paragraphMultiSeparatorLabel.ForeColor = value8 ? forceEnableForeColor : forceDisableForeColor;
            paragraphMultiSeparatorEditor.Visible = value8;

            // End
            paragraphMultiEndLabel.ForeColor = value8 ? forceEnableForeColor : forceDisableForeColor;
            paragraphMultiEndExampleLabel.Visible = value8;

            // Font style
            paragraphMultiSeparatorFontStyleEditor.Enabled = value8;
            paragraphMultiSeparatorFontStyleEditor.BackColor = value8 ? forceEnableBackColor : forceDisableBackColor;
            paragraphMultiEndFontStyleEditor.Enabled = value8;
            paragraphMultiEndFontStyleEditor.BackColor = value8 ? forceEnableBackColor : forceDisableBackColor;
            #endregion

            #region Paragraph one element
            var numberingStyle9 = (NumberingStyle)paragraphOneNumberingStyleEditor.SelectedItem;
            var value9 = numberingStyle9 != NumberingStyle.Empty;

            // Separator
            paragraphOneSeparatorEditor.Enabled = value9;
            paragraphOneSeparatorEditor.BackColor = value9 ? forceEnableBackColor : forceDisableBackColor;
            paragraphOneSeparatorLabel.ForeColor = value9 ? forceEnableForeColor : forceDisableForeColor;
            paragraphOneSeparatorEditor.Visible = value9;

            // End
            paragraphOneEndLabel.ForeColor = value9 ? forceEnableForeColor : forceDisableForeColor;
            paragraphOneEndExampleLabel.Visible = value9;

            // Font style
            paragraphOneSeparatorFontStyleEditor.Enabled = value9;
            paragraphOneSeparatorFontStyleEditor.BackColor = value9 ? forceEnableBackColor : forceDisableBackColor;
            paragraphOneEndFontStyleEditor.Enabled = value9;
            paragraphOneEndFontStyleEditor.BackColor = value9 ? forceEnableBackColor : forceDisableBackColor;
            #endregion

            #region Paragraph two element
            var numberingStyle10 = (NumberingStyle)paragraphTwoNumberingStyleEditor.SelectedItem;
            var value10 = numberingStyle10 != NumberingStyle.Empty;

            // Separator
            paragraphTwoSeparatorEditor.Enabled = value10;
            paragraphTwoSeparatorEditor.BackColor = value10 ? forceEnableBackColor : forceDisableBackColor;
            paragraphTwoSeparatorLabel.ForeColor = value10 ? forceEnableForeColor : forceDisableForeColor;
            paragraphTwoSeparatorEditor.Visible = value10;

            // End
            paragraphTwoEndLabel.ForeColor = value10 ? forceEnableForeColor : forceDisableForeColor;
            paragraphTwoEndExampleLabel.Visible = value10;

            // Font style
            paragraphTwoSeparatorFontStyleEditor.Enabled = value10;
            paragraphTwoSeparatorFontStyleEditor.BackColor = value10 ? forceEnableBackColor : forceDisableBackColor;
            paragraphTwoEndFontStyleEditor.Enabled = value10;
            paragraphTwoEndFontStyleEditor.BackColor = value10 ? forceEnableBackColor : forceDisableBackColor;
            #endregion
            #endregion

            #region Margin range size

            #region Margin multi element
            var numberingStyle12 = (NumberingStyle)marginMultiNumberingStyleEditor.SelectedItem;
            var value12 = numberingStyle12 != NumberingStyle.Empty;

            // Separator
            marginMultiSeparatorEditor.Enabled = value12;
            marginMultiSeparatorEditor.BackColor = value12 ? forceEnableBackColor : forceDisableBackColor;
            marginMultiSeparatorLabel.ForeColor = value12 ? forceEnableForeColor : forceDisableForeColor;
            marginMultiSeparatorEditor.Visible = value12;

            // End
            marginMultiEndLabel.ForeColor = value12 ? forceEnableForeColor : forceDisableForeColor;
            marginMultiEndExampleLabel.Visible = value12;

            // Font style
            marginMultiSeparatorFontStyleEditor.Enabled = value12;
            marginMultiSeparatorFontStyleEditor.BackColor = value12 ? forceEnableBackColor : forceDisableBackColor;
            marginMultiEndFontStyleEditor.Enabled = value12;
            marginMultiEndFontStyleEditor.BackColor = value12 ? forceEnableBackColor : forceDisableBackColor;
            #endregion

            #region Margin one element
            var numberingStyle13 = (NumberingStyle)marginOneNumberingStyleEditor.SelectedItem;
            var value13 = numberingStyle13 != NumberingStyle.Empty;

            // Separator
            marginOneSeparatorEditor.Enabled = value13;
            marginOneSeparatorEditor.BackColor = value13 ? forceEnableBackColor : forceDisableBackColor;
            marginOneSeparatorLabel.ForeColor = value13 ? forceEnableForeColor : forceDisableForeColor;
            marginOneSeparatorEditor.Visible = value13;

            // End
            marginOneEndLabel.ForeColor = value13 ? forceEnableForeColor : forceDisableForeColor;
            marginOneEndExampleLabel.Visible = value13;

            // Font style
            marginOneSeparatorFontStyleEditor.Enabled = value13;
            marginOneSeparatorFontStyleEditor.BackColor = value13 ? forceEnableBackColor : forceDisableBackColor;
            marginOneEndFontStyleEditor.Enabled = value13;
            marginOneEndFontStyleEditor.BackColor = value13 ? forceEnableBackColor : forceDisableBackColor;
            #endregion

            #region Margin two element
            var numberingStyle14 = (NumberingStyle)marginTwoNumberingStyleEditor.SelectedItem;
            var value14 = numberingStyle14 != NumberingStyle.Empty;

            // Separator
            marginTwoSeparatorEditor.Enabled = value14;
            marginTwoSeparatorEditor.BackColor = value14 ? forceEnableBackColor : forceDisableBackColor;
            marginTwoSeparatorLabel.ForeColor = value14 ? forceEnableForeColor : forceDisableForeColor;
            marginTwoSeparatorEditor.Visible = value14;

            // End
            marginTwoEndLabel.ForeColor = value14 ? forceEnableForeColor : forceDisableForeColor;
            marginTwoEndExampleLabel.Visible = value14;

            // Font style
            marginTwoSeparatorFontStyleEditor.Enabled = value14;
            marginTwoSeparatorFontStyleEditor.BackColor = value14 ? forceEnableBackColor : forceDisableBackColor;
            marginTwoEndFontStyleEditor.Enabled = value14;
            marginTwoEndFontStyleEditor.BackColor = value14 ? forceEnableBackColor : forceDisableBackColor;
            #endregion
            #endregion

            #region Other range size

            #region Other multi element
            var numberingStyle16 = (NumberingStyle)otherMultiNumberingStyleEditor.SelectedItem;
            var value16 = numberingStyle16 != NumberingStyle.Empty;

            // Separator
            otherMultiSeparatorEditor.Enabled = value16;
            otherMultiSeparatorEditor.BackColor = value16 ? forceEnableBackColor : forceDisableBackColor;
            otherMultiSeparatorLabel.ForeColor = value16 ? forceEnableForeColor : forceDisableForeColor;
            otherMultiSeparatorEditor.Visible = value16;

            // End
            otherMultiEndLabel.ForeColor = value16 ? forceEnableForeColor : forceDisableForeColor;
            otherMultiEndExampleLabel.Visible = value16;

            // Font style
            otherMultiSeparatorFontStyleEditor.Enabled = value16;
            otherMultiSeparatorFontStyleEditor.BackColor = value16 ? forceEnableBackColor : forceDisableBackColor;
            otherMultiEndFontStyleEditor.Enabled = value16;
            otherMultiEndFontStyleEditor.BackColor = value16 ? forceEnableBackColor : forceDisableBackColor;
            #endregion

            #region Other one element
            var numberingStyle17 = (NumberingStyle)otherOneNumberingStyleEditor.SelectedItem;
            var value17 = numberingStyle17 != NumberingStyle.Empty;

            // Separator
            otherOneSeparatorEditor.Enabled = value17;
            otherOneSeparatorEditor.BackColor = value17 ? forceEnableBackColor : forceDisableBackColor;
            otherOneSeparatorLabel.ForeColor = value17 ? forceEnableForeColor : forceDisableForeColor;
            otherOneSeparatorEditor.Visible = value17;

            // End
            otherOneEndLabel.ForeColor = value17 ? forceEnableForeColor : forceDisableForeColor;
            otherOneEndExampleLabel.Visible = value17;

            // Font style
            otherOneSeparatorFontStyleEditor.Enabled = value17;
            otherOneSeparatorFontStyleEditor.BackColor = value17 ? forceEnableBackColor : forceDisableBackColor;
            otherOneEndFontStyleEditor.Enabled = value17;
            otherOneEndFontStyleEditor.BackColor = value17 ? forceEnableBackColor : forceDisableBackColor;
            #endregion

            #region Other two element
            var numberingStyle18 = (NumberingStyle)otherTwoNumberingStyleEditor.SelectedItem;
            var value18 = numberingStyle18 != NumberingStyle.Empty;

            // Separator
            otherTwoSeparatorEditor.Enabled = value18;
            otherTwoSeparatorEditor.BackColor = value18 ? forceEnableBackColor : forceDisableBackColor;
            otherTwoSeparatorLabel.ForeColor = value18 ? forceEnableForeColor : forceDisableForeColor;
            otherTwoSeparatorEditor.Visible = value18;

            // End
            otherTwoEndLabel.ForeColor = value18 ? forceEnableForeColor : forceDisableForeColor;
            otherTwoEndExampleLabel.Visible = value18;

            // Font style
            otherTwoSeparatorFontStyleEditor.Enabled = value18;
            otherTwoSeparatorFontStyleEditor.BackColor = value18 ? forceEnableBackColor : forceDisableBackColor;
            otherTwoEndFontStyleEditor.Enabled = value18;
            otherTwoEndFontStyleEditor.BackColor = value18 ? forceEnableBackColor : forceDisableBackColor;
            #endregion
            #endregion
        }
        #endregion

        #region private void fontStyleEditor_InitializeCustomDropDownForm(object sender, DropDownCustomFormInitializingEventArgs e)
        /// <summary>
        /// Opens the custom font style drop-down pre-set to the editor's current value. The sender
        /// must be a TextEditor whose SelectedItem holds a FontStyle, since both casts are
        /// unchecked.
        /// </summary>
        private void fontStyleEditor_InitializeCustomDropDownForm(object sender, DropDownCustomFormInitializingEventArgs e)
        {
            var editor = (TextEditor)sender;
            e.DropDownCustomForm = new FontStyleDropDownForm((FontStyle)editor.SelectedItem);
            // The drop-down form always uses the default color scheme, not the one passed to
            // ChangeColorScheme.
            e.DropDownCustomForm.ColorScheme = ColorSchemes.Default;
        }
        #endregion

        #region private void fontStyleEditor_CloseCustomDropDownForm(object sender, DropDownCustomFormClosingEventArgs e)
        /// <summary>
        /// Writes the chosen font style back only when the drop-down was confirmed with OK; any
        /// other result leaves the editor's value and text unchanged.
        /// </summary>
        private void fontStyleEditor_CloseCustomDropDownForm(object sender, DropDownCustomFormClosingEventArgs e)
        {
            if (e.DropDownCustomForm.DialogResult == DialogResult.OK)
            {
                var editor = (TextEditor)sender;
                var fontStyle = ((FontStyleDropDownForm)e.DropDownCustomForm).FontStyle;
                // SelectedItem carries the value and Text carries its localized name; both are set
                // so that the display and the stored value stay in step.
                editor.SelectedItem = fontStyle;
                editor.Text = ResourceHelper.GetEnumName(fontStyle, UICulture);
            }
        }
        #endregion

        #region private void mainTableLayoutPanel_CellPaint(object sender, TableLayoutCellPaintEventArgs e)
        /// <summary>
        /// Paints the layout panel cells: every row from 1 onward is filled with the system Control
        /// color, and row 1 alone also gets a full gray border. Row 0 keeps the panel's own
        /// background.
        /// </summary>
        private void mainTableLayoutPanel_CellPaint(object sender, TableLayoutCellPaintEventArgs e)
        {
            try
            {
                // Equivalent to e.Row >= 1.
                if (!(e.Row < 1))
                {
                    var graphics = e.Graphics;
                    var cellBounds = e.CellBounds;
                    // Color.FromName("Control") gives the system Control color, so the fill
                    // follows the Windows theme.
                    using (var brush = new SolidBrush(Color.FromName("Control")))
                        graphics.FillRectangle(brush, cellBounds);
                }
                Pen borderPen;
                // Pens.Gray is a shared system pen and must not be disposed.
                borderPen = Pens.Gray;
                // Rows other than 0 and 1 get no border.
                switch (e.Row)
                {
                    case 0:
                        break;
                    case 1:
                        mainTableLayoutPanel.DrawCellBorder(Border.Top | Border.Bottom | Border.Left | Border.Right, e, borderPen);
                        break;
                }
            }
            catch (InvalidOperationException ex) { Telemetry.TrackException(ex, SeverityLevel.Warning, ExceptionFlow.Eat); }
        }
        #endregion

        #region private void numberingTypeTabControl_SelectedTabChanged(object sender, Infragistics.Win.UltraWinTabControl.SelectedTabChangedEventArgs e)
        /// <summary>
        /// Switching to another numbering type tab changes which controls are shown, so the layout
        /// is recalculated.
        /// </summary>
        private void numberingTypeTabControl_SelectedTabChanged(object sender, Infragistics.Win.UltraWinTabControl.SelectedTabChangedEventArgs e)
        {
            RefreshLayout();
        }
        #endregion

        #region private void expandableGroupBox_ExpandedStateChanged(object sender, EventArgs e)
        /// <summary>
        /// Expanding or collapsing a group box changes the space it takes, so the layout is
        /// recalculated.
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
            // Ignored while _eventsEnabled is false so that filling the editors in code does not
            // re-trigger a refresh of the style lists.
            if (!_eventsEnabled) return;
            // When the numeral system changes for one numbering type, the three numbering style
            // lists of that type (multi, one, two) are rebuilt for the new system, keeping each
            // current selection where possible, and that type's example labels are redrawn.
            // Senders other than the five numeral system editors change nothing.
            NumeralSystem numeralSystem = 0;
            NumberingStyle numberingStyle = 0;
            PageRangeSize pageRangeSize = 0;

            if (sender == pageNumeralSystemEditor)
            {
                // A SelectedItem of -1 (no valid selection) maps to numeral system 0. Casting to
                // int unboxes the value, so SelectedItem must not be null here, unlike the
                // numbering style editors below.
                numeralSystem = (int)pageNumeralSystemEditor.SelectedItem == -1 ? 0 : (NumeralSystem)pageNumeralSystemEditor.SelectedItem;

                // A null numbering style selection is passed on as default(NumberingStyle) instead
                // of throwing.
                numberingStyle = pageMultiNumberingStyleEditor.SelectedItem != null ? (NumberingStyle)pageMultiNumberingStyleEditor.SelectedItem : default(NumberingStyle);
                pageRangeSize = PageRangeSize.Three;
                // Each range size gets its own list because the styles offered depend on both the
                // numeral system and the range size.
                RefreshNumberingStyleComboBox(pageMultiNumberingStyleEditor, numeralSystem, pageRangeSize, numberingStyle);

                numberingStyle = pageOneNumberingStyleEditor.SelectedItem != null ? (NumberingStyle)pageOneNumberingStyleEditor.SelectedItem : default(NumberingStyle);
                pageRangeSize = PageRangeSize.One;
                RefreshNumberingStyleComboBox(pageOneNumberingStyleEditor, numeralSystem, pageRangeSize, numberingStyle);

                numberingStyle = pageTwoNumberingStyleEditor.SelectedItem != null ? (NumberingStyle)pageTwoNumberingStyleEditor.SelectedItem : default(NumberingStyle);
                pageRangeSize = PageRangeSize.Two;
                RefreshNumberingStyleComboBox(pageTwoNumberingStyleEditor, numeralSystem, pageRangeSize, numberingStyle);

                // Example labels are refreshed after all three lists so they reflect the updated
                // selections.
                RefreshExampleLabels(NumberingType.PageNumber, numeralSystem);
            }
            else if (sender == columnNumeralSystemEditor)
            {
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
        /// The edited object is a PageRangeFieldElement; setting any other type throws an
        /// InvalidCastException, so callers should check AcceptsObject first.
        /// </summary>
        object IPropertyEditorControl.SelectedObject
        {
            get { return PageRangeElement; }
            set { PageRangeElement = (PageRangeFieldElement)value; }
        }

        void IPropertyEditorControl.Accept()
        {
            Accept();
        }

        /// <summary>
        /// Only PageRangeFieldElement instances are accepted; null returns false.
        /// </summary>
        bool IPropertyEditorControl.AcceptsObject(object selectedObject)
        {
            return selectedObject is PageRangeFieldElement;
        }

        /// <summary>
        /// Stores the scheme for later use; null is rejected with ArgumentNullException. Controls
        /// already drawn are not repainted here.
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
