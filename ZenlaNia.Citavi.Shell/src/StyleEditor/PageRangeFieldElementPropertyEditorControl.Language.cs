/*
 * Applies the current UI language to the page-range field editor. It copies localized strings onto
 * the required check box, the group boxes, the field labels and the numbering-type tabs. It then
 * rebuilds the enum-backed combo boxes and resets the text of the font-style editors. The controls
 * come in five numbering categories (page, column, paragraph, margin, other), each with one
 * numeral-system editor and three range variants named Multi, One and Two. The combo boxes are
 * rebuilt in two passes with _eventsEnabled cleared: first the five numeral-system editors, then
 * the fifteen numbering-style editors, each refreshed against the numeral system read back from
 * its category's editor.
 */
using System.Windows.Forms;
using ZenlaNia.Drawing;
using ZenlaNia.Resources;

namespace ZenlaNia.Citavi.Shell.StyleEditor
{
    partial class PageRangeFieldElementPropertyEditorControl
    {
        #region Methods

        /// <summary>
        /// Works in three stages that depend on the control's current state: fixed captions from
        /// resource properties, then rebuilding the numeral-system and numbering-style combo boxes,
        /// then renaming the font-style editors. Every combo-box and font-style step first reads
        /// the editor's current SelectedItem and feeds it into the rebuild or the new text. The
        /// result therefore depends on what the editors hold when this method runs, not only on the
        /// culture.
        /// </summary>
        public void Localize()
        {
            // Read once and passed to each of the 75 GetEnumName calls at the end. It is the only
            // place the culture is given explicitly: the Resources.StyleEditor properties used for
            // captions and tab titles take no culture argument here.
            var cultureInfo = UICulture;

            #region Localize Common

            #region General

            // The required check box is the only caption in this method that is not tied to a
            // numbering category or range variant. It has its own resource entry.
            requiredCheckBox.Text                            = Resources.StyleEditor.PageRangeFieldElementPropertyEditorControl_requiredCheckBox;

            #endregion

            #region Preview

            // Each category has three group boxes, one per range variant, and each of the fifteen
            // has its own resource entry. The field labels further down work differently and share
            // entries. Multi, One and Two match the PageRangeSize values Three, One and Two that
            // the numbering-style pass pairs them with later.
            pageRangeFormattingMultiGroupBox.Text            = Resources.StyleEditor.PageRangeFieldElementPropertyEditorControl_pageRangeFormattingMultiGroupBox;
            pageRangeFormattingOneGroupBox.Text              = Resources.StyleEditor.PageRangeFieldElementPropertyEditorControl_pageRangeFormattingOneGroupBox;
            pageRangeFormattingTwoGroupBox.Text              = Resources.StyleEditor.PageRangeFieldElementPropertyEditorControl_pageRangeFormattingTwoGroupBox;

            // Column group boxes use their own three entries, in the same Multi, One, Two order as
            // the page boxes.
            columnRangeFormattingMultiGroupBox.Text          = Resources.StyleEditor.PageRangeFieldElementPropertyEditorControl_columnRangeFormattingMultiGroupBox;
            columnRangeFormattingOneGroupBox.Text            = Resources.StyleEditor.PageRangeFieldElementPropertyEditorControl_columnRangeFormattingOneGroupBox;
            columnRangeFormattingTwoGroupBox.Text            = Resources.StyleEditor.PageRangeFieldElementPropertyEditorControl_columnRangeFormattingTwoGroupBox;

            // Paragraph group boxes follow, still in Multi, One, Two order.
            paragraphRangeFormattingMultiGroupBox.Text       = Resources.StyleEditor.PageRangeFieldElementPropertyEditorControl_paragraphRangeFormattingMultiGroupBox;
            paragraphRangeFormattingOneGroupBox.Text         = Resources.StyleEditor.PageRangeFieldElementPropertyEditorControl_paragraphRangeFormattingOneGroupBox;
            paragraphRangeFormattingTwoGroupBox.Text         = Resources.StyleEditor.PageRangeFieldElementPropertyEditorControl_paragraphRangeFormattingTwoGroupBox;

            // Margin group boxes come before other here, as in every block except the tab titles.
            marginRangeFormattingMultiGroupBox.Text          = Resources.StyleEditor.PageRangeFieldElementPropertyEditorControl_marginRangeFormattingMultiGroupBox;
            marginRangeFormattingOneGroupBox.Text            = Resources.StyleEditor.PageRangeFieldElementPropertyEditorControl_marginRangeFormattingOneGroupBox;
            marginRangeFormattingTwoGroupBox.Text            = Resources.StyleEditor.PageRangeFieldElementPropertyEditorControl_marginRangeFormattingTwoGroupBox;

            // Other is the last of the five categories. The label, combo-box and font-style blocks
            // all repeat the order page, column, paragraph, margin, other.
            otherRangeFormattingMultiGroupBox.Text           = Resources.StyleEditor.PageRangeFieldElementPropertyEditorControl_otherRangeFormattingMultiGroupBox;
            otherRangeFormattingOneGroupBox.Text             = Resources.StyleEditor.PageRangeFieldElementPropertyEditorControl_otherRangeFormattingOneGroupBox;
            otherRangeFormattingTwoGroupBox.Text             = Resources.StyleEditor.PageRangeFieldElementPropertyEditorControl_otherRangeFormattingTwoGroupBox;

            // There is one numeral-system label per category, and all five read the same
            // numeralSystemLabel entry. Changing that one resource therefore retitles the label in
            // every category.
            pageNumeralSystemLabel.Text                      = Resources.StyleEditor.PageRangeFieldElementPropertyEditorControl_numeralSystemLabel;

            // Each range variant has six field labels, in the order numbering style, prefix,
            // start, separator, end, suffix. The entry names carry neither category nor variant,
            // so each of these six strings is shown on 15 labels (five categories times three
            // variants). Wording that must differ for one variant or category needs a new resource
            // entry, not an edit to a shared one.
            pageMultiNumberingStyleLabel.Text                = Resources.StyleEditor.PageRangeFieldElementPropertyEditorControl_numberingStyleLabel;
            pageMultiPrefixLabel.Text                        = Resources.StyleEditor.PageRangeFieldElementPropertyEditorControl_prefixLabel;
            pageMultiStartLabel.Text                         = Resources.StyleEditor.PageRangeFieldElementPropertyEditorControl_startLabel;
            pageMultiSeparatorLabel.Text                     = Resources.StyleEditor.PageRangeFieldElementPropertyEditorControl_separatorLabel;
            pageMultiEndLabel.Text                           = Resources.StyleEditor.PageRangeFieldElementPropertyEditorControl_endLabel;
            pageMultiSuffixLabel.Text                        = Resources.StyleEditor.PageRangeFieldElementPropertyEditorControl_suffixLabel;

            // The One variant's labels reuse the same six entries as Multi; only the target
            // controls differ.
            pageOneNumberingStyleLabel.Text                  = Resources.StyleEditor.PageRangeFieldElementPropertyEditorControl_numberingStyleLabel;
            pageOnePrefixLabel.Text                          = Resources.StyleEditor.PageRangeFieldElementPropertyEditorControl_prefixLabel;
            pageOneStartLabel.Text                           = Resources.StyleEditor.PageRangeFieldElementPropertyEditorControl_startLabel;
            pageOneSeparatorLabel.Text                       = Resources.StyleEditor.PageRangeFieldElementPropertyEditorControl_separatorLabel;
            pageOneEndLabel.Text                             = Resources.StyleEditor.PageRangeFieldElementPropertyEditorControl_endLabel;
            pageOneSuffixLabel.Text                          = Resources.StyleEditor.PageRangeFieldElementPropertyEditorControl_suffixLabel;

            // The Two variant uses the same six entries again, which completes the 19 label
            // assignments per category: one numeral-system label plus three times six field
            // labels.
            pageTwoNumberingStyleLabel.Text                  = Resources.StyleEditor.PageRangeFieldElementPropertyEditorControl_numberingStyleLabel;
            pageTwoPrefixLabel.Text                          = Resources.StyleEditor.PageRangeFieldElementPropertyEditorControl_prefixLabel;
            pageTwoStartLabel.Text                           = Resources.StyleEditor.PageRangeFieldElementPropertyEditorControl_startLabel;
            pageTwoSeparatorLabel.Text                       = Resources.StyleEditor.PageRangeFieldElementPropertyEditorControl_separatorLabel;
            pageTwoEndLabel.Text                             = Resources.StyleEditor.PageRangeFieldElementPropertyEditorControl_endLabel;
            pageTwoSuffixLabel.Text                          = Resources.StyleEditor.PageRangeFieldElementPropertyEditorControl_suffixLabel;

            // The column category repeats the page pattern exactly: numeral-system label first,
            // then Multi, One and Two with six labels each.
            columnNumeralSystemLabel.Text                    = Resources.StyleEditor.PageRangeFieldElementPropertyEditorControl_numeralSystemLabel;

            columnMultiNumberingStyleLabel.Text              = Resources.StyleEditor.PageRangeFieldElementPropertyEditorControl_numberingStyleLabel;
            columnMultiPrefixLabel.Text                      = Resources.StyleEditor.PageRangeFieldElementPropertyEditorControl_prefixLabel;
            columnMultiStartLabel.Text                       = Resources.StyleEditor.PageRangeFieldElementPropertyEditorControl_startLabel;
            columnMultiSeparatorLabel.Text                   = Resources.StyleEditor.PageRangeFieldElementPropertyEditorControl_separatorLabel;
            columnMultiEndLabel.Text                         = Resources.StyleEditor.PageRangeFieldElementPropertyEditorControl_endLabel;
            columnMultiSuffixLabel.Text                      = Resources.StyleEditor.PageRangeFieldElementPropertyEditorControl_suffixLabel;

            columnOneNumberingStyleLabel.Text                = Resources.StyleEditor.PageRangeFieldElementPropertyEditorControl_numberingStyleLabel;
            columnOnePrefixLabel.Text                        = Resources.StyleEditor.PageRangeFieldElementPropertyEditorControl_prefixLabel;
            columnOneStartLabel.Text                         = Resources.StyleEditor.PageRangeFieldElementPropertyEditorControl_startLabel;
            columnOneSeparatorLabel.Text                     = Resources.StyleEditor.PageRangeFieldElementPropertyEditorControl_separatorLabel;
            columnOneEndLabel.Text                           = Resources.StyleEditor.PageRangeFieldElementPropertyEditorControl_endLabel;
            columnOneSuffixLabel.Text                        = Resources.StyleEditor.PageRangeFieldElementPropertyEditorControl_suffixLabel;

            columnTwoNumberingStyleLabel.Text                = Resources.StyleEditor.PageRangeFieldElementPropertyEditorControl_numberingStyleLabel;
            columnTwoPrefixLabel.Text                        = Resources.StyleEditor.PageRangeFieldElementPropertyEditorControl_prefixLabel;
            columnTwoStartLabel.Text                         = Resources.StyleEditor.PageRangeFieldElementPropertyEditorControl_startLabel;
            columnTwoSeparatorLabel.Text                     = Resources.StyleEditor.PageRangeFieldElementPropertyEditorControl_separatorLabel;
            columnTwoEndLabel.Text                           = Resources.StyleEditor.PageRangeFieldElementPropertyEditorControl_endLabel;
            columnTwoSuffixLabel.Text                        = Resources.StyleEditor.PageRangeFieldElementPropertyEditorControl_suffixLabel;

            // The paragraph category follows the same 19-assignment pattern with its own controls.
            paragraphNumeralSystemLabel.Text                 = Resources.StyleEditor.PageRangeFieldElementPropertyEditorControl_numeralSystemLabel;

            paragraphMultiNumberingStyleLabel.Text           = Resources.StyleEditor.PageRangeFieldElementPropertyEditorControl_numberingStyleLabel;
            paragraphMultiPrefixLabel.Text                   = Resources.StyleEditor.PageRangeFieldElementPropertyEditorControl_prefixLabel;
            paragraphMultiStartLabel.Text                    = Resources.StyleEditor.PageRangeFieldElementPropertyEditorControl_startLabel;
            paragraphMultiSeparatorLabel.Text                = Resources.StyleEditor.PageRangeFieldElementPropertyEditorControl_separatorLabel;
            paragraphMultiEndLabel.Text                      = Resources.StyleEditor.PageRangeFieldElementPropertyEditorControl_endLabel;
            paragraphMultiSuffixLabel.Text                   = Resources.StyleEditor.PageRangeFieldElementPropertyEditorControl_suffixLabel;

            paragraphOneNumberingStyleLabel.Text             = Resources.StyleEditor.PageRangeFieldElementPropertyEditorControl_numberingStyleLabel;
            paragraphOnePrefixLabel.Text                     = Resources.StyleEditor.PageRangeFieldElementPropertyEditorControl_prefixLabel;
            paragraphOneStartLabel.Text                      = Resources.StyleEditor.PageRangeFieldElementPropertyEditorControl_startLabel;
            paragraphOneSeparatorLabel.Text                  = Resources.StyleEditor.PageRangeFieldElementPropertyEditorControl_separatorLabel;
            paragraphOneEndLabel.Text                        = Resources.StyleEditor.PageRangeFieldElementPropertyEditorControl_endLabel;
            paragraphOneSuffixLabel.Text                     = Resources.StyleEditor.PageRangeFieldElementPropertyEditorControl_suffixLabel;

            paragraphTwoNumberingStyleLabel.Text             = Resources.StyleEditor.PageRangeFieldElementPropertyEditorControl_numberingStyleLabel;
            paragraphTwoPrefixLabel.Text                     = Resources.StyleEditor.PageRangeFieldElementPropertyEditorControl_prefixLabel;
            paragraphTwoStartLabel.Text                      = Resources.StyleEditor.PageRangeFieldElementPropertyEditorControl_startLabel;
            paragraphTwoSeparatorLabel.Text                  = Resources.StyleEditor.PageRangeFieldElementPropertyEditorControl_separatorLabel;
            paragraphTwoEndLabel.Text                        = Resources.StyleEditor.PageRangeFieldElementPropertyEditorControl_endLabel;
            paragraphTwoSuffixLabel.Text                     = Resources.StyleEditor.PageRangeFieldElementPropertyEditorControl_suffixLabel;

            // The margin category follows the same pattern.
            marginNumeralSystemLabel.Text                    = Resources.StyleEditor.PageRangeFieldElementPropertyEditorControl_numeralSystemLabel;

            marginMultiNumberingStyleLabel.Text              = Resources.StyleEditor.PageRangeFieldElementPropertyEditorControl_numberingStyleLabel;
            marginMultiPrefixLabel.Text                      = Resources.StyleEditor.PageRangeFieldElementPropertyEditorControl_prefixLabel;
            marginMultiStartLabel.Text                       = Resources.StyleEditor.PageRangeFieldElementPropertyEditorControl_startLabel;
            marginMultiSeparatorLabel.Text                   = Resources.StyleEditor.PageRangeFieldElementPropertyEditorControl_separatorLabel;
            marginMultiEndLabel.Text                         = Resources.StyleEditor.PageRangeFieldElementPropertyEditorControl_endLabel;
            marginMultiSuffixLabel.Text                      = Resources.StyleEditor.PageRangeFieldElementPropertyEditorControl_suffixLabel;

            marginOneNumberingStyleLabel.Text                = Resources.StyleEditor.PageRangeFieldElementPropertyEditorControl_numberingStyleLabel;
            marginOnePrefixLabel.Text                        = Resources.StyleEditor.PageRangeFieldElementPropertyEditorControl_prefixLabel;
            marginOneStartLabel.Text                         = Resources.StyleEditor.PageRangeFieldElementPropertyEditorControl_startLabel;
            marginOneSeparatorLabel.Text                     = Resources.StyleEditor.PageRangeFieldElementPropertyEditorControl_separatorLabel;
            marginOneEndLabel.Text                           = Resources.StyleEditor.PageRangeFieldElementPropertyEditorControl_endLabel;
            marginOneSuffixLabel.Text                        = Resources.StyleEditor.PageRangeFieldElementPropertyEditorControl_suffixLabel;

            marginTwoNumberingStyleLabel.Text                = Resources.StyleEditor.PageRangeFieldElementPropertyEditorControl_numberingStyleLabel;
            marginTwoPrefixLabel.Text                        = Resources.StyleEditor.PageRangeFieldElementPropertyEditorControl_prefixLabel;
            marginTwoStartLabel.Text                         = Resources.StyleEditor.PageRangeFieldElementPropertyEditorControl_startLabel;
            marginTwoSeparatorLabel.Text                     = Resources.StyleEditor.PageRangeFieldElementPropertyEditorControl_separatorLabel;
            marginTwoEndLabel.Text                           = Resources.StyleEditor.PageRangeFieldElementPropertyEditorControl_endLabel;
            marginTwoSuffixLabel.Text                        = Resources.StyleEditor.PageRangeFieldElementPropertyEditorControl_suffixLabel;

            // The other category follows the same pattern; it is the last of the 95 label
            // assignments.
            otherNumeralSystemLabel.Text                     = Resources.StyleEditor.PageRangeFieldElementPropertyEditorControl_numeralSystemLabel;

            otherMultiNumberingStyleLabel.Text               = Resources.StyleEditor.PageRangeFieldElementPropertyEditorControl_numberingStyleLabel;
            otherMultiPrefixLabel.Text                       = Resources.StyleEditor.PageRangeFieldElementPropertyEditorControl_prefixLabel;
            otherMultiStartLabel.Text                        = Resources.StyleEditor.PageRangeFieldElementPropertyEditorControl_startLabel;
            otherMultiSeparatorLabel.Text                    = Resources.StyleEditor.PageRangeFieldElementPropertyEditorControl_separatorLabel;
            otherMultiEndLabel.Text                          = Resources.StyleEditor.PageRangeFieldElementPropertyEditorControl_endLabel;
            otherMultiSuffixLabel.Text                       = Resources.StyleEditor.PageRangeFieldElementPropertyEditorControl_suffixLabel;

            otherOneNumberingStyleLabel.Text                 = Resources.StyleEditor.PageRangeFieldElementPropertyEditorControl_numberingStyleLabel;
            otherOnePrefixLabel.Text                         = Resources.StyleEditor.PageRangeFieldElementPropertyEditorControl_prefixLabel;
            otherOneStartLabel.Text                          = Resources.StyleEditor.PageRangeFieldElementPropertyEditorControl_startLabel;
            otherOneSeparatorLabel.Text                      = Resources.StyleEditor.PageRangeFieldElementPropertyEditorControl_separatorLabel;
            otherOneEndLabel.Text                            = Resources.StyleEditor.PageRangeFieldElementPropertyEditorControl_endLabel;
            otherOneSuffixLabel.Text                         = Resources.StyleEditor.PageRangeFieldElementPropertyEditorControl_suffixLabel;

            otherTwoNumberingStyleLabel.Text                 = Resources.StyleEditor.PageRangeFieldElementPropertyEditorControl_numberingStyleLabel;
            otherTwoPrefixLabel.Text                         = Resources.StyleEditor.PageRangeFieldElementPropertyEditorControl_prefixLabel;
            otherTwoStartLabel.Text                          = Resources.StyleEditor.PageRangeFieldElementPropertyEditorControl_startLabel;
            otherTwoSeparatorLabel.Text                      = Resources.StyleEditor.PageRangeFieldElementPropertyEditorControl_separatorLabel;
            otherTwoEndLabel.Text                            = Resources.StyleEditor.PageRangeFieldElementPropertyEditorControl_endLabel;
            otherTwoSuffixLabel.Text                         = Resources.StyleEditor.PageRangeFieldElementPropertyEditorControl_suffixLabel;

            #endregion

            #region Number Type

            // Tabs are looked up by key, not by position, so the strings "Page", "Column",
            // "Margin", "Paragraph" and "Other" must stay in step with the keys the tabs are
            // created under. Because each lookup goes by key, the order here (margin before
            // paragraph) has no effect on which tab gets which title.
            numberingTypeTabControl.Tabs["Page"].Text        = Resources.StyleEditor.PageRangeFieldElementPropertyEditorControl_pageNumberingType;
            numberingTypeTabControl.Tabs["Column"].Text      = Resources.StyleEditor.PageRangeFieldElementPropertyEditorControl_columnNumberingType;
            numberingTypeTabControl.Tabs["Margin"].Text      = Resources.StyleEditor.PageRangeFieldElementPropertyEditorControl_marginNumberingType;
            numberingTypeTabControl.Tabs["Paragraph"].Text   = Resources.StyleEditor.PageRangeFieldElementPropertyEditorControl_paragraphNumberingType;
            numberingTypeTabControl.Tabs["Other"].Text       = Resources.StyleEditor.PageRangeFieldElementPropertyEditorControl_otherNumberingType;

            #endregion

            #endregion

            #region Localize Enum <-> String ComboBoxes

            #region Comboboxes refresh

            // First pass: the five numeral-system combo boxes are rebuilt. It must run before the
            // numbering-style pass below, because that pass reads each numeral-system editor's
            // selection again after this refresh has run.
            try
            {
                // The flag stays false for the whole pass. The finally block sets it back to true,
                // so an exception from any refresh cannot leave it cleared.
                _eventsEnabled                                = false;

                // These two locals are reused for all five categories. Each if/else assigns both
                // before the matching refresh call, so nothing carries over from the previous
                // category.
                NumeralSystem selectedNumeralSystem;
                bool autoValue;

                // SelectedItem is unboxed as an int and compared with -1, which marks the
                // automatic choice. For example, a page editor showing the automatic entry yields
                // Arabic with autoValue true. An editor holding a concrete system yields that
                // system with autoValue false.
                if ((int)pageNumeralSystemEditor.SelectedItem == -1)
                {
                    // In the automatic case the refresh gets Arabic as the system, together with
                    // autoValue true to record that no system was picked explicitly.
                    selectedNumeralSystem                    = NumeralSystem.Arabic;
                    autoValue                                = true;
                }
                else
                {
                    // Any value other than -1 is cast to NumeralSystem and passed on as an
                    // explicit choice.
                    selectedNumeralSystem                    = (NumeralSystem)pageNumeralSystemEditor.SelectedItem;
                    autoValue                                = false;
                }
                // The refresh gets the editor itself plus the two derived values. The same
                // three-argument call repeats for column, paragraph, margin and other, each with
                // its own editor.
                RefreshNumeralSystemComboBox(pageNumeralSystemEditor, selectedNumeralSystem, autoValue);

                // The column editor gets the same -1 decision, written fresh into both locals.
                if ((int)columnNumeralSystemEditor.SelectedItem == -1)
                {
                    selectedNumeralSystem                    = NumeralSystem.Arabic;
                    autoValue                                = true;
                }
                else
                {
                    selectedNumeralSystem                    = (NumeralSystem)columnNumeralSystemEditor.SelectedItem;
                    autoValue                                = false;
                }
                RefreshNumeralSystemComboBox(columnNumeralSystemEditor, selectedNumeralSystem, autoValue);

                // Paragraph editor, same decision.
                if ((int)paragraphNumeralSystemEditor.SelectedItem == -1)
                {
                    selectedNumeralSystem                    = NumeralSystem.Arabic;
                    autoValue                                = true;
                }
                else
                {
                    selectedNumeralSystem                    = (NumeralSystem)paragraphNumeralSystemEditor.SelectedItem;
                    autoValue                                = false;
                }
                RefreshNumeralSystemComboBox(paragraphNumeralSystemEditor, selectedNumeralSystem, autoValue);

                // Margin editor, same decision.
                if ((int)marginNumeralSystemEditor.SelectedItem == -1)
                {
                    selectedNumeralSystem                    = NumeralSystem.Arabic;
                    autoValue                                = true;
                }
                else
                {
                    selectedNumeralSystem                    = (NumeralSystem)marginNumeralSystemEditor.SelectedItem;
                    autoValue                                = false;
                }
                RefreshNumeralSystemComboBox(marginNumeralSystemEditor, selectedNumeralSystem, autoValue);

                // Other editor, same decision; it is the last numeral-system refresh.
                if ((int)otherNumeralSystemEditor.SelectedItem == -1)
                {
                    selectedNumeralSystem                    = NumeralSystem.Arabic;
                    autoValue                                = true;
                }
                else
                {
                    selectedNumeralSystem                    = (NumeralSystem)otherNumeralSystemEditor.SelectedItem;
                    autoValue                                = false;
                }
                RefreshNumeralSystemComboBox(otherNumeralSystemEditor, selectedNumeralSystem, autoValue);
            }
            finally
            {
                // Restored before the second block clears it again; no code runs between the two
                // blocks.
                _eventsEnabled                                = true;
            }

            // Second pass: the fifteen numbering-style combo boxes are rebuilt, three per
            // category. Each category reads its numeral-system editor again, after the first pass,
            // and refreshes its Multi, One and Two style editors. Each refresh gets that numeral
            // system, the variant's range kind and the style the editor currently holds.
            try
            {
                // Cleared for this whole pass and restored in finally, the same way as in the
                // first pass.
                _eventsEnabled                                = false;

                // This uses the same -1 test as the first pass but carries no auto flag, so the
                // automatic choice simply becomes Arabic here. For example, a page numeral editor
                // on -1 gives Arabic to all three page style refreshes, while a concrete system is
                // passed unchanged to all three.
                var selectedNumeralSystem                     = (int)pageNumeralSystemEditor.SelectedItem == -1
                    ? NumeralSystem.Arabic

                    : (NumeralSystem)pageNumeralSystemEditor.SelectedItem;

                // The current style is read from the editor before the call that rebuilds it and
                // is passed to that call. Unlike the numeral-system editors, there is no -1 check:
                // SelectedItem is cast straight to NumberingStyle.
                var selectedStyle                            = (Citations.NumberingStyle)pageMultiNumberingStyleEditor.SelectedItem;
                // Multi editors are paired with PageRangeSize.Three, One editors with One, and Two
                // editors with Two. This mapping is identical in all five categories.
                var rangeKind                                = Citations.PageRangeSize.Three;
                // Within a category only the editor, range kind and previous style change between
                // the three calls. The numeral system stays the one read just above.
                RefreshNumberingStyleComboBox               (pageMultiNumberingStyleEditor, selectedNumeralSystem, rangeKind, selectedStyle);

                selectedStyle                                = (Citations.NumberingStyle)pageOneNumberingStyleEditor.SelectedItem;
                // The One variant is refreshed with PageRangeSize.One.
                rangeKind                                    = Citations.PageRangeSize.One;
                RefreshNumberingStyleComboBox               (pageOneNumberingStyleEditor, selectedNumeralSystem, rangeKind, selectedStyle);

                selectedStyle                                = (Citations.NumberingStyle)pageTwoNumberingStyleEditor.SelectedItem;
                // The Two variant is refreshed with PageRangeSize.Two, which closes the page
                // category.
                rangeKind                                    = Citations.PageRangeSize.Two;
                RefreshNumberingStyleComboBox               (pageTwoNumberingStyleEditor, selectedNumeralSystem, rangeKind, selectedStyle);



                // Overwritten from the column editor, so the page category's numeral system never
                // reaches the column style editors.
                selectedNumeralSystem                        = (int)columnNumeralSystemEditor.SelectedItem == -1
                    ? NumeralSystem.Arabic

                    : (NumeralSystem)columnNumeralSystemEditor.SelectedItem;

                // selectedStyle and rangeKind are reassigned before each call, in the same Three,
                // One, Two order as for page.
                selectedStyle                                = (Citations.NumberingStyle)columnMultiNumberingStyleEditor.SelectedItem;
                rangeKind                                    = Citations.PageRangeSize.Three;
                RefreshNumberingStyleComboBox               (columnMultiNumberingStyleEditor, selectedNumeralSystem, rangeKind, selectedStyle);

                selectedStyle                                = (Citations.NumberingStyle)columnOneNumberingStyleEditor.SelectedItem;
                rangeKind                                    = Citations.PageRangeSize.One;
                RefreshNumberingStyleComboBox               (columnOneNumberingStyleEditor, selectedNumeralSystem, rangeKind, selectedStyle);

                selectedStyle                                = (Citations.NumberingStyle)columnTwoNumberingStyleEditor.SelectedItem;
                rangeKind                                    = Citations.PageRangeSize.Two;
                RefreshNumberingStyleComboBox               (columnTwoNumberingStyleEditor, selectedNumeralSystem, rangeKind, selectedStyle);



                // The paragraph category takes its numeral system from its own editor, read after
                // the first pass.
                selectedNumeralSystem                        = (int)paragraphNumeralSystemEditor.SelectedItem == -1
                    ? NumeralSystem.Arabic

                    : (NumeralSystem)paragraphNumeralSystemEditor.SelectedItem;

                selectedStyle                                = (Citations.NumberingStyle)paragraphMultiNumberingStyleEditor.SelectedItem;
                rangeKind                                    = Citations.PageRangeSize.Three;
                RefreshNumberingStyleComboBox               (paragraphMultiNumberingStyleEditor, selectedNumeralSystem, rangeKind, selectedStyle);

                selectedStyle                                = (Citations.NumberingStyle)paragraphOneNumberingStyleEditor.SelectedItem;
                rangeKind                                    = Citations.PageRangeSize.One;
                RefreshNumberingStyleComboBox               (paragraphOneNumberingStyleEditor, selectedNumeralSystem, rangeKind, selectedStyle);

                selectedStyle                                = (Citations.NumberingStyle)paragraphTwoNumberingStyleEditor.SelectedItem;
                rangeKind                                    = Citations.PageRangeSize.Two;
                RefreshNumberingStyleComboBox               (paragraphTwoNumberingStyleEditor, selectedNumeralSystem, rangeKind, selectedStyle);



                // The margin category does the same with the margin numeral-system editor.
                selectedNumeralSystem                        = (int)marginNumeralSystemEditor.SelectedItem == -1
                    ? NumeralSystem.Arabic

                    : (NumeralSystem)marginNumeralSystemEditor.SelectedItem;

                selectedStyle                                = (Citations.NumberingStyle)marginMultiNumberingStyleEditor.SelectedItem;
                rangeKind                                    = Citations.PageRangeSize.Three;
                RefreshNumberingStyleComboBox               (marginMultiNumberingStyleEditor, selectedNumeralSystem, rangeKind, selectedStyle);

                selectedStyle                                = (Citations.NumberingStyle)marginOneNumberingStyleEditor.SelectedItem;
                rangeKind                                    = Citations.PageRangeSize.One;
                RefreshNumberingStyleComboBox               (marginOneNumberingStyleEditor, selectedNumeralSystem, rangeKind, selectedStyle);

                selectedStyle                                = (Citations.NumberingStyle)marginTwoNumberingStyleEditor.SelectedItem;
                rangeKind                                    = Citations.PageRangeSize.Two;
                RefreshNumberingStyleComboBox               (marginTwoNumberingStyleEditor, selectedNumeralSystem, rangeKind, selectedStyle);



                // The other category is last; its three style editors get the system read here.
                selectedNumeralSystem                        = (int)otherNumeralSystemEditor.SelectedItem == -1
                    ? NumeralSystem.Arabic

                    : (NumeralSystem)otherNumeralSystemEditor.SelectedItem;

                selectedStyle                                = (Citations.NumberingStyle)otherMultiNumberingStyleEditor.SelectedItem;
                rangeKind                                    = Citations.PageRangeSize.Three;
                RefreshNumberingStyleComboBox               (otherMultiNumberingStyleEditor, selectedNumeralSystem, rangeKind, selectedStyle);

                selectedStyle                                = (Citations.NumberingStyle)otherOneNumberingStyleEditor.SelectedItem;
                rangeKind                                    = Citations.PageRangeSize.One;
                RefreshNumberingStyleComboBox               (otherOneNumberingStyleEditor, selectedNumeralSystem, rangeKind, selectedStyle);

                selectedStyle                                = (Citations.NumberingStyle)otherTwoNumberingStyleEditor.SelectedItem;
                rangeKind                                    = Citations.PageRangeSize.Two;
                // This is the fifteenth and final numbering-style refresh.
                RefreshNumberingStyleComboBox               (otherTwoNumberingStyleEditor, selectedNumeralSystem, rangeKind, selectedStyle);
            }
            finally
            {
                // Set back in finally, so the font-style renaming below runs with the flag true,
                // outside both guarded blocks.
                _eventsEnabled                                = true;
            }

            #endregion

            #region FontStyle

            #region Page

            // The font-style editors are not rebuilt; only their Text is replaced with the
            // localized name of the FontStyle they currently hold, through GetEnumName and the
            // culture read at the top. Each range variant has five font-style editors (prefix,
            // start, separator, end, suffix) and none for the numbering style. That gives 15 per
            // category and 75 in all.
            pageMultiPrefixFontStyleEditor.Text              = ResourceHelper.GetEnumName((FontStyle)pageMultiPrefixFontStyleEditor.SelectedItem, cultureInfo);
            pageMultiStartFontStyleEditor.Text               = ResourceHelper.GetEnumName((FontStyle)pageMultiStartFontStyleEditor.SelectedItem, cultureInfo);
            pageMultiSeparatorFontStyleEditor.Text           = ResourceHelper.GetEnumName((FontStyle)pageMultiSeparatorFontStyleEditor.SelectedItem, cultureInfo);
            pageMultiEndFontStyleEditor.Text                 = ResourceHelper.GetEnumName((FontStyle)pageMultiEndFontStyleEditor.SelectedItem, cultureInfo);
            pageMultiSuffixFontStyleEditor.Text              = ResourceHelper.GetEnumName((FontStyle)pageMultiSuffixFontStyleEditor.SelectedItem, cultureInfo);
            // The page One variant follows in the same prefix, start, separator, end, suffix
            // order.
            pageOnePrefixFontStyleEditor.Text                = ResourceHelper.GetEnumName((FontStyle)pageOnePrefixFontStyleEditor.SelectedItem, cultureInfo);
            pageOneStartFontStyleEditor.Text                 = ResourceHelper.GetEnumName((FontStyle)pageOneStartFontStyleEditor.SelectedItem, cultureInfo);
            pageOneSeparatorFontStyleEditor.Text             = ResourceHelper.GetEnumName((FontStyle)pageOneSeparatorFontStyleEditor.SelectedItem, cultureInfo);
            pageOneEndFontStyleEditor.Text                   = ResourceHelper.GetEnumName((FontStyle)pageOneEndFontStyleEditor.SelectedItem, cultureInfo);
            pageOneSuffixFontStyleEditor.Text                = ResourceHelper.GetEnumName((FontStyle)pageOneSuffixFontStyleEditor.SelectedItem, cultureInfo);
            // The page Two variant, same five parts.
            pageTwoPrefixFontStyleEditor.Text                = ResourceHelper.GetEnumName((FontStyle)pageTwoPrefixFontStyleEditor.SelectedItem, cultureInfo);
            pageTwoStartFontStyleEditor.Text                 = ResourceHelper.GetEnumName((FontStyle)pageTwoStartFontStyleEditor.SelectedItem, cultureInfo);
            pageTwoSeparatorFontStyleEditor.Text             = ResourceHelper.GetEnumName((FontStyle)pageTwoSeparatorFontStyleEditor.SelectedItem, cultureInfo);
            pageTwoEndFontStyleEditor.Text                   = ResourceHelper.GetEnumName((FontStyle)pageTwoEndFontStyleEditor.SelectedItem, cultureInfo);
            pageTwoSuffixFontStyleEditor.Text                = ResourceHelper.GetEnumName((FontStyle)pageTwoSuffixFontStyleEditor.SelectedItem, cultureInfo);

            #endregion

            #region Column

            // Column font styles: the same 15 renames using the column editors, Multi then One
            // then Two.
            columnMultiPrefixFontStyleEditor.Text            = ResourceHelper.GetEnumName((FontStyle)columnMultiPrefixFontStyleEditor.SelectedItem, cultureInfo);
            columnMultiStartFontStyleEditor.Text             = ResourceHelper.GetEnumName((FontStyle)columnMultiStartFontStyleEditor.SelectedItem, cultureInfo);
            columnMultiSeparatorFontStyleEditor.Text         = ResourceHelper.GetEnumName((FontStyle)columnMultiSeparatorFontStyleEditor.SelectedItem, cultureInfo);
            columnMultiEndFontStyleEditor.Text               = ResourceHelper.GetEnumName((FontStyle)columnMultiEndFontStyleEditor.SelectedItem, cultureInfo);
            columnMultiSuffixFontStyleEditor.Text            = ResourceHelper.GetEnumName((FontStyle)columnMultiSuffixFontStyleEditor.SelectedItem, cultureInfo);
            // Column One variant.
            columnOnePrefixFontStyleEditor.Text              = ResourceHelper.GetEnumName((FontStyle)columnOnePrefixFontStyleEditor.SelectedItem, cultureInfo);
            columnOneStartFontStyleEditor.Text               = ResourceHelper.GetEnumName((FontStyle)columnOneStartFontStyleEditor.SelectedItem, cultureInfo);
            columnOneSeparatorFontStyleEditor.Text           = ResourceHelper.GetEnumName((FontStyle)columnOneSeparatorFontStyleEditor.SelectedItem, cultureInfo);
            columnOneEndFontStyleEditor.Text                 = ResourceHelper.GetEnumName((FontStyle)columnOneEndFontStyleEditor.SelectedItem, cultureInfo);
            columnOneSuffixFontStyleEditor.Text              = ResourceHelper.GetEnumName((FontStyle)columnOneSuffixFontStyleEditor.SelectedItem, cultureInfo);
            // Column Two variant.
            columnTwoPrefixFontStyleEditor.Text              = ResourceHelper.GetEnumName((FontStyle)columnTwoPrefixFontStyleEditor.SelectedItem, cultureInfo);
            columnTwoStartFontStyleEditor.Text               = ResourceHelper.GetEnumName((FontStyle)columnTwoStartFontStyleEditor.SelectedItem, cultureInfo);
            columnTwoSeparatorFontStyleEditor.Text           = ResourceHelper.GetEnumName((FontStyle)columnTwoSeparatorFontStyleEditor.SelectedItem, cultureInfo);
            columnTwoEndFontStyleEditor.Text                 = ResourceHelper.GetEnumName((FontStyle)columnTwoEndFontStyleEditor.SelectedItem, cultureInfo);
            columnTwoSuffixFontStyleEditor.Text              = ResourceHelper.GetEnumName((FontStyle)columnTwoSuffixFontStyleEditor.SelectedItem, cultureInfo);

            #endregion

            #region Paragraph

            // Paragraph font styles follow the same 15-editor layout.
            paragraphMultiPrefixFontStyleEditor.Text         = ResourceHelper.GetEnumName((FontStyle)paragraphMultiPrefixFontStyleEditor.SelectedItem, cultureInfo);
            paragraphMultiStartFontStyleEditor.Text          = ResourceHelper.GetEnumName((FontStyle)paragraphMultiStartFontStyleEditor.SelectedItem, cultureInfo);
            paragraphMultiSeparatorFontStyleEditor.Text      = ResourceHelper.GetEnumName((FontStyle)paragraphMultiSeparatorFontStyleEditor.SelectedItem, cultureInfo);
            paragraphMultiEndFontStyleEditor.Text            = ResourceHelper.GetEnumName((FontStyle)paragraphMultiEndFontStyleEditor.SelectedItem, cultureInfo);
            paragraphMultiSuffixFontStyleEditor.Text         = ResourceHelper.GetEnumName((FontStyle)paragraphMultiSuffixFontStyleEditor.SelectedItem, cultureInfo);
            paragraphOnePrefixFontStyleEditor.Text           = ResourceHelper.GetEnumName((FontStyle)paragraphOnePrefixFontStyleEditor.SelectedItem, cultureInfo);
            paragraphOneStartFontStyleEditor.Text            = ResourceHelper.GetEnumName((FontStyle)paragraphOneStartFontStyleEditor.SelectedItem, cultureInfo);
            paragraphOneSeparatorFontStyleEditor.Text        = ResourceHelper.GetEnumName((FontStyle)paragraphOneSeparatorFontStyleEditor.SelectedItem, cultureInfo);
            paragraphOneEndFontStyleEditor.Text              = ResourceHelper.GetEnumName((FontStyle)paragraphOneEndFontStyleEditor.SelectedItem, cultureInfo);
            paragraphOneSuffixFontStyleEditor.Text           = ResourceHelper.GetEnumName((FontStyle)paragraphOneSuffixFontStyleEditor.SelectedItem, cultureInfo);
            paragraphTwoPrefixFontStyleEditor.Text           = ResourceHelper.GetEnumName((FontStyle)paragraphTwoPrefixFontStyleEditor.SelectedItem, cultureInfo);
            paragraphTwoStartFontStyleEditor.Text            = ResourceHelper.GetEnumName((FontStyle)paragraphTwoStartFontStyleEditor.SelectedItem, cultureInfo);
            paragraphTwoSeparatorFontStyleEditor.Text        = ResourceHelper.GetEnumName((FontStyle)paragraphTwoSeparatorFontStyleEditor.SelectedItem, cultureInfo);
            paragraphTwoEndFontStyleEditor.Text              = ResourceHelper.GetEnumName((FontStyle)paragraphTwoEndFontStyleEditor.SelectedItem, cultureInfo);
            paragraphTwoSuffixFontStyleEditor.Text           = ResourceHelper.GetEnumName((FontStyle)paragraphTwoSuffixFontStyleEditor.SelectedItem, cultureInfo);

            #endregion

            #region Margin

            // Margin font styles, same layout.
            marginMultiPrefixFontStyleEditor.Text            = ResourceHelper.GetEnumName((FontStyle)marginMultiPrefixFontStyleEditor.SelectedItem, cultureInfo);
            marginMultiStartFontStyleEditor.Text             = ResourceHelper.GetEnumName((FontStyle)marginMultiStartFontStyleEditor.SelectedItem, cultureInfo);
            marginMultiSeparatorFontStyleEditor.Text         = ResourceHelper.GetEnumName((FontStyle)marginMultiSeparatorFontStyleEditor.SelectedItem, cultureInfo);
            marginMultiEndFontStyleEditor.Text               = ResourceHelper.GetEnumName((FontStyle)marginMultiEndFontStyleEditor.SelectedItem, cultureInfo);
            marginMultiSuffixFontStyleEditor.Text            = ResourceHelper.GetEnumName((FontStyle)marginMultiSuffixFontStyleEditor.SelectedItem, cultureInfo);
            marginOnePrefixFontStyleEditor.Text              = ResourceHelper.GetEnumName((FontStyle)marginOnePrefixFontStyleEditor.SelectedItem, cultureInfo);
            marginOneStartFontStyleEditor.Text               = ResourceHelper.GetEnumName((FontStyle)marginOneStartFontStyleEditor.SelectedItem, cultureInfo);
            marginOneSeparatorFontStyleEditor.Text           = ResourceHelper.GetEnumName((FontStyle)marginOneSeparatorFontStyleEditor.SelectedItem, cultureInfo);
            marginOneEndFontStyleEditor.Text                 = ResourceHelper.GetEnumName((FontStyle)marginOneEndFontStyleEditor.SelectedItem, cultureInfo);
            marginOneSuffixFontStyleEditor.Text              = ResourceHelper.GetEnumName((FontStyle)marginOneSuffixFontStyleEditor.SelectedItem, cultureInfo);
            marginTwoPrefixFontStyleEditor.Text              = ResourceHelper.GetEnumName((FontStyle)marginTwoPrefixFontStyleEditor.SelectedItem, cultureInfo);
            marginTwoStartFontStyleEditor.Text               = ResourceHelper.GetEnumName((FontStyle)marginTwoStartFontStyleEditor.SelectedItem, cultureInfo);
            marginTwoSeparatorFontStyleEditor.Text           = ResourceHelper.GetEnumName((FontStyle)marginTwoSeparatorFontStyleEditor.SelectedItem, cultureInfo);
            marginTwoEndFontStyleEditor.Text                 = ResourceHelper.GetEnumName((FontStyle)marginTwoEndFontStyleEditor.SelectedItem, cultureInfo);
            marginTwoSuffixFontStyleEditor.Text              = ResourceHelper.GetEnumName((FontStyle)marginTwoSuffixFontStyleEditor.SelectedItem, cultureInfo);
            #endregion

            #region Other

            // Other font styles, same layout; the last category in the method.
            otherMultiPrefixFontStyleEditor.Text             = ResourceHelper.GetEnumName((FontStyle)otherMultiPrefixFontStyleEditor.SelectedItem, cultureInfo);
            otherMultiStartFontStyleEditor.Text              = ResourceHelper.GetEnumName((FontStyle)otherMultiStartFontStyleEditor.SelectedItem, cultureInfo);
            otherMultiSeparatorFontStyleEditor.Text          = ResourceHelper.GetEnumName((FontStyle)otherMultiSeparatorFontStyleEditor.SelectedItem, cultureInfo);
            otherMultiEndFontStyleEditor.Text                = ResourceHelper.GetEnumName((FontStyle)otherMultiEndFontStyleEditor.SelectedItem, cultureInfo);
            otherMultiSuffixFontStyleEditor.Text             = ResourceHelper.GetEnumName((FontStyle)otherMultiSuffixFontStyleEditor.SelectedItem, cultureInfo);
            otherOnePrefixFontStyleEditor.Text               = ResourceHelper.GetEnumName((FontStyle)otherOnePrefixFontStyleEditor.SelectedItem, cultureInfo);
            otherOneStartFontStyleEditor.Text                = ResourceHelper.GetEnumName((FontStyle)otherOneStartFontStyleEditor.SelectedItem, cultureInfo);
            otherOneSeparatorFontStyleEditor.Text            = ResourceHelper.GetEnumName((FontStyle)otherOneSeparatorFontStyleEditor.SelectedItem, cultureInfo);
            otherOneEndFontStyleEditor.Text                  = ResourceHelper.GetEnumName((FontStyle)otherOneEndFontStyleEditor.SelectedItem, cultureInfo);
            otherOneSuffixFontStyleEditor.Text               = ResourceHelper.GetEnumName((FontStyle)otherOneSuffixFontStyleEditor.SelectedItem, cultureInfo);
            otherTwoPrefixFontStyleEditor.Text               = ResourceHelper.GetEnumName((FontStyle)otherTwoPrefixFontStyleEditor.SelectedItem, cultureInfo);
            otherTwoStartFontStyleEditor.Text                = ResourceHelper.GetEnumName((FontStyle)otherTwoStartFontStyleEditor.SelectedItem, cultureInfo);
            otherTwoSeparatorFontStyleEditor.Text            = ResourceHelper.GetEnumName((FontStyle)otherTwoSeparatorFontStyleEditor.SelectedItem, cultureInfo);
            otherTwoEndFontStyleEditor.Text                  = ResourceHelper.GetEnumName((FontStyle)otherTwoEndFontStyleEditor.SelectedItem, cultureInfo);
            // This is the last of the 75 renames, after which the method ends.
            otherTwoSuffixFontStyleEditor.Text               = ResourceHelper.GetEnumName((FontStyle)otherTwoSuffixFontStyleEditor.SelectedItem, cultureInfo);

            #endregion

            #endregion

            #endregion
        }

        #endregion
    }
}
