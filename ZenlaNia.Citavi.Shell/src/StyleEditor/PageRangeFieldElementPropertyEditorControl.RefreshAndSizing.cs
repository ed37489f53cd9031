/*
 * Builds the option lists and sample texts for a page-range property editor, fits the numbering
 * tab control to the selected tab's content, and switches the editor between a small and a large
 * width. The chosen numeral system drives both the numbering-style options and the sample page
 * numbers: Roman systems get only the full-range and start-page-only styles, while Arabic also
 * gets three abbreviation styles unless the range size is One. Both combo-box refresh methods
 * first replace the list items and then pick the entry whose integer value matches the target,
 * falling back to the first entry. SetSize and ToggleSize share the control-size state, which
 * SetSize writes only at its end.
 */
using ZenlaNia.Citavi.Citations;
using ZenlaNia.Controls;
using ZenlaNia.Resources;
using System;
using System.Drawing;
using System.Linq;
using System.Windows.Forms;

namespace ZenlaNia.Citavi.Shell.StyleEditor
{
    internal partial class PageRangeFieldElementPropertyEditorControl : UserControl, IPropertyEditorControl
    {

        #region Private Methods

        /// <summary>
        /// Rebuilds the numbering-style list with sample texts that fit the numeral system, then
        /// selects the target style. If the target is not in the rebuilt list, it selects the first
        /// entry instead. For example, asking for AbbreviateLastPage under UpperCaseRoman selects
        /// FullRange, because the Roman list holds only FullRange and StartPageOnly.
        /// </summary>
        private void RefreshNumberingStyleComboBox(TextEditor numberingStyleComboBox,
                                                   NumeralSystem numeralSystem,
                                                   PageRangeSize pageRangeSize,
                                                   NumberingStyle targetNumberingStyle)
        {
            // All examples start empty. The Roman cases fill only the digit and start-page
            // examples, so the three abbreviation examples stay empty for Roman systems. That is
            // harmless here, because those three helpers are only added to the list for Arabic.
            var digitExample = string.Empty;
            var chicagoManualTenOrLessFirstEndPageExample = string.Empty;
            var chicagooManualTenOrLessSecondEndPageExample = string.Empty;
            var chicagoManualHundredOrLessSecondEndPageExample = string.Empty;
            var chicagoManualEndPageExample = string.Empty;

            // Any value other than the two Roman cases takes the Arabic samples, and the same goes
            // for the start-page-only sample of the default branch.
            switch (numeralSystem)
            {
                case NumeralSystem.UpperCaseRoman:
                    digitExample = "XXI–XXIV";
                    chicagoManualTenOrLessFirstEndPageExample = "XXI";
                    break;
                case NumeralSystem.LowerCaseRoman:
                    digitExample = "xxi–xxiv";
                    chicagoManualTenOrLessFirstEndPageExample = "xxi";
                    break;
                default:
                    digitExample = "153–159";
                    chicagoManualTenOrLessFirstEndPageExample = "153";
                    chicagooManualTenOrLessSecondEndPageExample = "153–9";
                    chicagoManualHundredOrLessSecondEndPageExample = "153-59";
                    chicagoManualEndPageExample = "3–10; 100–117; 107–8; 121–25; 1421–1500";
                    break;
            }


            // All five helpers are built up front, each pairing the enum value, cast to int, with
            // a resource text formatted around its example. Only the Arabic branch uses the last
            // three.
            var fullRangeHelper = new ComboBoxHelper((int)NumberingStyle.FullRange, StringUtility.FormatSmart(ZenlaNia.Resources.StyleEditor.NumberingStyle_FullRange_DynamicExample, digitExample));
            var startPageOnlyHelper = new ComboBoxHelper((int)NumberingStyle.StartPageOnly, StringUtility.FormatSmart(ZenlaNia.Resources.StyleEditor.NumberingStyle_StartPageOnly_DynamicExample, chicagoManualTenOrLessFirstEndPageExample));
            var abbreviateLastPageHelper = new ComboBoxHelper((int)NumberingStyle.AbbreviateLastPage, StringUtility.FormatSmart(ZenlaNia.Resources.StyleEditor.NumberingStyle_AbbreviateLastPage_DynamicExample, chicagooManualTenOrLessSecondEndPageExample));
            var abbreviateLastPageKeepingTwoDigitsHelper = new ComboBoxHelper((int)NumberingStyle.AbbreviateLastPageKeepingTwoDigits, StringUtility.FormatSmart(ZenlaNia.Resources.StyleEditor.NumberingStyle_AbbreviateLastPageKeepingTwoDigits_DynamicExample, chicagoManualHundredOrLessSecondEndPageExample));
            var chicagoManualOfStyleHelper = new ComboBoxHelper((int)NumberingStyle.ChicagoManualOfStyle, StringUtility.FormatSmart(ZenlaNia.Resources.StyleEditor.NumberingStyle_ChicagoManualOfStyle_DynamicExample, chicagoManualEndPageExample));
            // Only Arabic numerals offer the abbreviation and Chicago styles. Every other numeral
            // system falls to the shorter two-entry list below.
            if (numeralSystem == NumeralSystem.Arabic)
            {
                // Arabic
                var items = new ComboBoxHelperCollection
                {
                    fullRangeHelper,
                    startPageOnlyHelper
                };

                // When the range size is One, Arabic also keeps just FullRange and StartPageOnly.
                // Any other size appends the three abbreviation styles after them, in this order.
                if (pageRangeSize != PageRangeSize.One)
                {
                    items.Add(abbreviateLastPageHelper);
                    items.Add(abbreviateLastPageKeepingTwoDigitsHelper);
                    items.Add(chicagoManualOfStyleHelper);
                }

                 numberingStyleComboBox.ListItems = items;
            }
            else
            {
                // Non-Arabic systems get the same two leading entries as Arabic, so the first-item
                // fallback below is FullRange in both branches.
                var items = new ComboBoxHelperCollection
                {
                    fullRangeHelper,
                    startPageOnlyHelper
                };

                numberingStyleComboBox.ListItems = items;
            }

            // If the list is null or empty, the else branch below selects the full-range helper
            // directly rather than indexing into the list.
            if (numberingStyleComboBox.ListItems != null && numberingStyleComboBox.ListItems.Count() > 0)
            {
                ComboBoxHelper helper = null;

                // A linear search that compares integer values, so the match relies on each
                // helper's Value holding the enum cast to int, as set above.
                foreach (ComboBoxHelper item in numberingStyleComboBox.ListItems)
                {
                    if ((int)item.Value == (int)targetNumberingStyle)
                    {
                        helper = item;
                        break;
                    }
                }

                if (helper != null)
                {
                    // Both SelectedItem and Text are set so that the displayed text agrees with
                    // the selected value.
                    numberingStyleComboBox.SelectedItem = helper.Value;
                    numberingStyleComboBox.Text = helper.Text;
                }
                else
                {
                    // Falls back to the first list entry, FullRange, when the target style is not
                    // offered for the current numeral system or range size.
                    numberingStyleComboBox.SelectedItem = ((ComboBoxHelper)numberingStyleComboBox.ListItems.ElementAt(0)).Value;
                    numberingStyleComboBox.Text = ((ComboBoxHelper)numberingStyleComboBox.ListItems.ElementAt(0)).Text;
                }
            }
            else
            {
                numberingStyleComboBox.SelectedItem = fullRangeHelper.Value;
                numberingStyleComboBox.Text = fullRangeHelper.Text;
            }
        }

        /// <summary>
        /// Fills the numeral-system list with four fixed entries and selects either the "use
        /// reference" entry or the target system.
        /// </summary>
        private void RefreshNumeralSystemComboBox(TextEditor numeralSystemComboBox, 
                                                  NumeralSystem targetNumeralSystem,
                                                  bool useNumeralSystemOfReference)
        {
            var items = new ComboBoxHelperCollection();
            // The value -1 marks the default entry, which stands for using the reference's numeral
            // system. The values 0, 1 and 2 are compared to the NumeralSystem target cast to int
            // below, so they must equal that enum's underlying values for Arabic, upper-case Roman
            // and lower-case Roman.
            items.Add(-1, ZenlaNia.Resources.StyleEditor.PageRangeFieldElementPropertyEditorControl_numeralSystemOption_Default);
            items.Add(0, ZenlaNia.Resources.StyleEditor.PageRangeFieldElementPropertyEditorControl_numeralSystemOption_Arabic);
            items.Add(1, ZenlaNia.Resources.StyleEditor.PageRangeFieldElementPropertyEditorControl_numeralSystemOption_RomanUpperCase);
            items.Add(2, ZenlaNia.Resources.StyleEditor.PageRangeFieldElementPropertyEditorControl_numeralSystemOption_RomanLowerCase);
            numeralSystemComboBox.ListItems = items;

            // When the reference's system is to be used, the -1 entry is selected and
            // targetNumeralSystem is ignored entirely.
            if (useNumeralSystemOfReference)
            {
                numeralSystemComboBox.SelectedItem = -1;
                numeralSystemComboBox.Text = ZenlaNia.Resources.StyleEditor.PageRangeFieldElementPropertyEditorControl_numeralSystemOption_Default;
            }
            else
            {
                ComboBoxHelper helper = null;
                // Same integer search as in the numbering-style refresh. A target value outside
                // 0–2 finds no match.
                foreach (ComboBoxHelper item in (numeralSystemComboBox.ListItems))
                {
                    if ((int)item.Value == (int)targetNumeralSystem)
                    {
                        helper = item;
                        break;
                    }
                }
                if (helper != null)
                {
                    numeralSystemComboBox.SelectedItem = helper.Value;
                    numeralSystemComboBox.Text = helper.Text;
                }
                else
                {
                    // The fallback picks the first entry, which is the -1 default entry, so an
                    // unknown target shows as "use reference".
                    numeralSystemComboBox.SelectedItem = ((ComboBoxHelper)numeralSystemComboBox.ListItems.ElementAt(0)).Value;
                    numeralSystemComboBox.Text = ((ComboBoxHelper)numeralSystemComboBox.ListItems.ElementAt(0)).Text;
                }
            }
        }

        /// <summary>
        /// Writes sample start and end numbers into the six example labels of the tab for the given
        /// numbering type. Labels on the other tabs are left untouched. The multi-page sample runs
        /// 153 to 159, the one-page sample 153 to 153 and the two-page sample 153 to 154. The Roman
        /// forms are xxi to xxiv, xxi to xxi and xxi to xxii, in the matching case.
        /// </summary>
        private void RefreshExampleLabels(NumberingType numberingType, NumeralSystem numeralSystem)
        {
            const string startArabic = "153";
            const string startLowCaseRoman = "xxi";
            const string startUpCaseRoman = "XXI";
            const string endArabic159 = "159";
            const string endArabic153 = "153";
            const string endArabic154 = "154";
            const string endLowCaseRoman24 = "xxiv";
            const string endLowCaseRoman21 = "xxi";
            const string endLowCaseRoman22 = "xxii";
            const string endUpCaseRoman24 = "XXIV";
            const string endUpCaseRoman21 = "XXI";
            const string endUpCaseRoman22 = "XXII";

            // A numbering type not listed here changes no labels. Each case has the same shape and
            // differs only in which tab's labels it writes.
            switch (numberingType)
            {
                case NumberingType.Page:
                    // Within each tab, lower-case and upper-case Roman are matched explicitly, and
                    // every other numeral system, including Arabic, takes the Arabic samples.
                    switch (numeralSystem)
                    {
                        case NumeralSystem.LowerCaseRoman:
                            pageMultiStartExampleLabel.Text = startLowCaseRoman;
                            pageMultiEndExampleLabel.Text = endLowCaseRoman24;
                            pageOneStartExampleLabel.Text = startLowCaseRoman;
                            pageOneEndExampleLabel.Text = endLowCaseRoman21;
                            pageTwoStartExampleLabel.Text = startLowCaseRoman;
                            pageTwoEndExampleLabel.Text = endLowCaseRoman22;
                            break;
                        case NumeralSystem.UpperCaseRoman:
                            pageMultiStartExampleLabel.Text = startUpCaseRoman;
                            pageMultiEndExampleLabel.Text = endUpCaseRoman24;
                            pageOneStartExampleLabel.Text = startUpCaseRoman;
                            pageOneEndExampleLabel.Text = endUpCaseRoman21;
                            pageTwoStartExampleLabel.Text = startUpCaseRoman;
                            pageTwoEndExampleLabel.Text = endUpCaseRoman22;
                            break;
                        default:
                            pageMultiStartExampleLabel.Text = startArabic;
                            pageMultiEndExampleLabel.Text = endArabic159;
                            pageOneStartExampleLabel.Text = startArabic;
                            pageOneEndExampleLabel.Text = endArabic153;
                            pageTwoStartExampleLabel.Text = startArabic;
                            pageTwoEndExampleLabel.Text = endArabic154;
                            break;
                    }
                    break;
                case NumberingType.Column:
                    switch (numeralSystem)
                    {
                        case NumeralSystem.LowerCaseRoman:
                            columnMultiStartExampleLabel.Text = startLowCaseRoman;
                            columnMultiEndExampleLabel.Text = endLowCaseRoman24;
                            columnOneStartExampleLabel.Text = startLowCaseRoman;
                            columnOneEndExampleLabel.Text = endLowCaseRoman21;
                            columnTwoStartExampleLabel.Text = startLowCaseRoman;
                            columnTwoEndExampleLabel.Text = endLowCaseRoman22;
                            break;
                        case NumeralSystem.UpperCaseRoman:
                            columnMultiStartExampleLabel.Text = startUpCaseRoman;
                            columnMultiEndExampleLabel.Text = endUpCaseRoman24;
                            columnOneStartExampleLabel.Text = startUpCaseRoman;
                            columnOneEndExampleLabel.Text = endUpCaseRoman21;
                            columnTwoStartExampleLabel.Text = startUpCaseRoman;
                            columnTwoEndExampleLabel.Text = endUpCaseRoman22;
                            break;
                        default:
                            columnMultiStartExampleLabel.Text = startArabic;
                            columnMultiEndExampleLabel.Text = endArabic159;
                            columnOneStartExampleLabel.Text = startArabic;
                            columnOneEndExampleLabel.Text = endArabic153;
                            columnTwoStartExampleLabel.Text = startArabic;
                            columnTwoEndExampleLabel.Text = endArabic154;
                            break;
                    }
                    break;
                case NumberingType.Margin:
                    switch (numeralSystem)
                    {
                        case NumeralSystem.LowerCaseRoman:
                            marginMultiStartExampleLabel.Text = startLowCaseRoman;
                            marginMultiEndExampleLabel.Text = endLowCaseRoman24;
                            marginOneStartExampleLabel.Text = startLowCaseRoman;
                            marginOneEndExampleLabel.Text = endLowCaseRoman21;
                            marginTwoStartExampleLabel.Text = startLowCaseRoman;
                            marginTwoEndExampleLabel.Text = endLowCaseRoman22;
                            break;
                        case NumeralSystem.UpperCaseRoman:
                            marginMultiStartExampleLabel.Text = startUpCaseRoman;
                            marginMultiEndExampleLabel.Text = endUpCaseRoman24;
                            marginOneStartExampleLabel.Text = startUpCaseRoman;
                            marginOneEndExampleLabel.Text = endUpCaseRoman21;
                            marginTwoStartExampleLabel.Text = startUpCaseRoman;
                            marginTwoEndExampleLabel.Text = endUpCaseRoman22;
                            break;
                        default:
                            marginMultiStartExampleLabel.Text = startArabic;
                            marginMultiEndExampleLabel.Text = endArabic159;
                            marginOneStartExampleLabel.Text = startArabic;
                            marginOneEndExampleLabel.Text = endArabic153;
                            marginTwoStartExampleLabel.Text = startArabic;
                            marginTwoEndExampleLabel.Text = endArabic154;
                            break;
                    }
                    break;
                case NumberingType.Paragraph:
                    switch (numeralSystem)
                    {
                        case NumeralSystem.LowerCaseRoman:
                            paragraphMultiStartExampleLabel.Text = startLowCaseRoman;
                            paragraphMultiEndExampleLabel.Text = endLowCaseRoman24;
                            paragraphOneStartExampleLabel.Text = startLowCaseRoman;
                            paragraphOneEndExampleLabel.Text = endLowCaseRoman21;
                            paragraphTwoStartExampleLabel.Text = startLowCaseRoman;
                            paragraphTwoEndExampleLabel.Text = endLowCaseRoman22;
                            break;
                        case NumeralSystem.UpperCaseRoman:
                            paragraphMultiStartExampleLabel.Text = startUpCaseRoman;
                            paragraphMultiEndExampleLabel.Text = endUpCaseRoman24;
                            paragraphOneStartExampleLabel.Text = startUpCaseRoman;
                            paragraphOneEndExampleLabel.Text = endUpCaseRoman21;
                            paragraphTwoStartExampleLabel.Text = startUpCaseRoman;
                            paragraphTwoEndExampleLabel.Text = endUpCaseRoman22;
                            break;
                        default:
                            paragraphMultiStartExampleLabel.Text = startArabic;
                            paragraphMultiEndExampleLabel.Text = endArabic159;
                            paragraphOneStartExampleLabel.Text = startArabic;
                            paragraphOneEndExampleLabel.Text = endArabic153;
                            paragraphTwoStartExampleLabel.Text = startArabic;
                            paragraphTwoEndExampleLabel.Text = endArabic154;
                            break;
                    }
                    break;
                case NumberingType.Other:
                    switch (numeralSystem)
                    {
                        case NumeralSystem.LowerCaseRoman:
                            otherMultiStartExampleLabel.Text = startLowCaseRoman;
                            otherMultiEndExampleLabel.Text = endLowCaseRoman24;
                            otherOneStartExampleLabel.Text = startLowCaseRoman;
                            otherOneEndExampleLabel.Text = endLowCaseRoman21;
                            otherTwoStartExampleLabel.Text = startLowCaseRoman;
                            otherTwoEndExampleLabel.Text = endLowCaseRoman22;
                            break;
                        case NumeralSystem.UpperCaseRoman:
                            otherMultiStartExampleLabel.Text = startUpCaseRoman;
                            otherMultiEndExampleLabel.Text = endUpCaseRoman24;
                            otherOneStartExampleLabel.Text = startUpCaseRoman;
                            otherOneEndExampleLabel.Text = endUpCaseRoman21;
                            otherTwoStartExampleLabel.Text = startUpCaseRoman;
                            otherTwoEndExampleLabel.Text = endUpCaseRoman22;
                            break;
                        default:
                            otherMultiStartExampleLabel.Text = startArabic;
                            otherMultiEndExampleLabel.Text = endArabic159;
                            otherOneStartExampleLabel.Text = startArabic;
                            otherOneEndExampleLabel.Text = endArabic153;
                            otherTwoStartExampleLabel.Text = startArabic;
                            otherTwoEndExampleLabel.Text = endArabic154;
                            break;
                    }
                    break;
            }
        }

        /// <summary>
        /// Sizes the tab pages so their height equals the table layout panel of the selected
        /// numbering tab, while keeping the active tab page's current width.
        /// </summary>
        private void RefreshLayout()
        {
            // Returns quietly when the tab control or its active tab is not yet available, such as
            // before the control is fully set up.
            if (numberingTypeTabControl == null) return;
            if (numberingTypeTabControl.ActiveTab == null) return;

            // The selected tab's key is parsed as a NumberingType, so each tab key must be the
            // name of one of these enum members for a case to match. A key that parses to no
            // listed member leaves the size unchanged.
            switch (StringUtility.ParseEnum<NumberingType>(numberingTypeTabControl.SelectedTab.Key))
            {
                case NumberingType.Page:
                    {
                        // Only the height changes from tab to tab; the width is taken from the
                        // active tab page so the horizontal size stays as it is.
                        var width = numberingTypeTabControl.ActiveTab.TabPage.Width;
                        var height = pageTableLayoutPanel.Height;
                        numberingTypeTabControl.TabPageSize = new Size(width, height);
                    }
                    break;
                case  NumberingType.Column:
                    {
                        var width = numberingTypeTabControl.ActiveTab.TabPage.Width;
                        var height = columnTableLayoutPanel.Height;
                        numberingTypeTabControl.TabPageSize = new Size(width, height);
                    }
                    break;
                case NumberingType.Paragraph:
                    {
                        var width = numberingTypeTabControl.ActiveTab.TabPage.Width;
                        var height = paragraphTableLayoutPanel.Height;
                        numberingTypeTabControl.TabPageSize = new Size(width, height);
                    }
                    break;
                case NumberingType.Other:
                    {
                        var width = numberingTypeTabControl.ActiveTab.TabPage.Width;
                        var height = otherTableLayoutPanel.Height;
                        numberingTypeTabControl.TabPageSize = new Size(width, height);
                    }
                    break;
                case NumberingType.Margin:
                    {
                        var width = numberingTypeTabControl.ActiveTab.TabPage.Width;
                        var height = marginTableLayoutPanel.Height;
                        numberingTypeTabControl.TabPageSize = new Size(width, height);
                    }
                    break;
            }
        }
        #endregion

        #region UserInterfaceSizing
        /// <summary>
        /// Switches the editor to the small or large layout. The large layout widens the tab
        /// control, the labels and the group boxes by one scaled 55-pixel step, and shifts the
        /// editors' left edges right by the same step. For example, if ScaleX returns 69, the large
        /// tab control is 690 + 69 = 759 wide, the labels are 204 wide, and the text editors start
        /// at 219.
        /// </summary>
        public void SetSize(ControlSize controlSize)
        {
            // Returns early when the requested size is already current, so calling this repeatedly
            // with the same size does no layout work.
            if (CurrentControlSize == controlSize) return;

            // The step is scaled through Control2.ScaleX, so the extra width follows the display
            // scaling. It is computed for both sizes but only added for Large.
            var scaledWidth = Control2.ScaleX(55);

            // The base values below are the small-layout widths and left positions, in pixels
            // before any scaling. Small uses them as they are.
            var controlTabControlWidth = 690;
            if (controlSize == ControlSize.Large) controlTabControlWidth = controlTabControlWidth + scaledWidth;

            var controlLabelWidth = 135;
            if (controlSize == ControlSize.Large) controlLabelWidth = controlLabelWidth +scaledWidth;

            var controlTextLeft = 150;
            if (controlSize == ControlSize.Large) controlTextLeft = controlTextLeft + scaledWidth;

            // The font-style editors sit in a column to the right of the text editors. They move
            // by the same step so the gap between the two columns stays the same.
            var controlFontStyleLeft = 399;
            if (controlSize == ControlSize.Large) controlFontStyleLeft = controlFontStyleLeft + scaledWidth;

            var controlGroboxWidth = 668;
            if (controlSize == ControlSize.Large) controlGroboxWidth = controlGroboxWidth + scaledWidth;


            // Applies the new geometry to the tab control and to the labels, editors and group
            // boxes of the page tab.
            numberingTypeTabControl.Width = controlTabControlWidth;
            pageNumeralSystemLabel.Width = controlLabelWidth;
            pageNumeralSystemEditor.Left = controlTextLeft;
            pageRangeFormattingMultiGroupBox.Width = controlGroboxWidth;
            pageMultiNumberingStyleEditor.Left = controlTextLeft;
            pageMultiNumberingStyleLabel.Width = controlLabelWidth;
            pageMultiPrefixLabel.Width = controlLabelWidth;
            pageMultiPrefixEditor.Left = controlTextLeft;
            pageMultiPrefixFontStyleEditor.Left = controlFontStyleLeft;
            pageMultiStartLabel.Width = controlLabelWidth;
            pageMultiStartExampleLabel.Left = controlTextLeft;
            pageMultiStartFontStyleEditor.Left = controlFontStyleLeft;
            pageMultiSeparatorLabel.Width = controlLabelWidth;
            pageMultiSeparatorEditor.Left = controlTextLeft;
            pageMultiSeparatorFontStyleEditor.Left = controlFontStyleLeft;
            pageMultiEndLabel.Width = controlLabelWidth;
            pageMultiEndExampleLabel.Left = controlTextLeft;
            pageMultiEndFontStyleEditor.Left = controlFontStyleLeft;
            pageRangeFormattingOneGroupBox.Width = controlGroboxWidth;
            pageRangeFormattingTwoGroupBox.Width = controlGroboxWidth;

            // The size is recorded only after every control has been adjusted, so if an assignment
            // above throws, the stored size stays at its old value.
            _controlSize = controlSize;
        }

        /// <summary>
        /// Switches between the two layouts: Small becomes Large, and any other current size
        /// becomes Small.
        /// </summary>
        private void ToggleSize()
        {
            if(CurrentControlSize == ControlSize.Small)
            {
                SetSize(ControlSize.Large);
            }
            else
            {
                SetSize(ControlSize.Small);
            }
        }
        #endregion

    }
}
