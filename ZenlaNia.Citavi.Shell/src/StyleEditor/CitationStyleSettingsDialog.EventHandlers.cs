/*
 * Handles the events of a citation style settings dialog, turning clicks, checks and text edits
 * into changes on the _citationStyle rule sets, on the replacement proxy list and on dependent
 * controls. Several handlers share the _eventsSuspended flag. They set it while they change other
 * controls, so the change events raised by those changes return at once, and they clear it in a
 * finally block. Handlers that check _initializing do nothing while it is set. Tab changes made
 * while _userIsNavigating or _userIsNavigatingPages is set are not mirrored back to the navigation
 * buttons. Sub-dialogs are shown modally on this form and disposed after use.
 */
using System;
using System.Collections.Generic;
using System.Configuration;
using System.Drawing;
using System.Linq;
using System.Windows.Forms;
using Infragistics.Shared;
using Infragistics.Win.UltraWinTabControl;
using Infragistics.Win.UltraWinTree;
using ZenlaNia.Citavi.BackOffice;
using ZenlaNia.Citavi.Citations;
using ZenlaNia.Citavi.Shell.Controls.Preview;
using ZenlaNia.Controls;
using ZenlaNia.Drawing;
using ZenlaNia.Resources;
using Environment = ZenlaNia.Environment;
using CheckBox = ZenlaNia.Controls.CheckBox;
using GroupBox = ZenlaNia.Controls.GroupBox;
using Font = System.Drawing.Font;
using FontStyle=ZenlaNia.Drawing.FontStyle;

namespace ZenlaNia.Citavi.Shell.StyleEditor
{
public partial class CitationStyleSettingsDialog : FormBase
{
#region Methods

/// <summary>
/// Opens the property customization for the sort tree that was double-clicked, with the wait cursor
/// shown while it runs.
/// </summary>
private void sortTree_DoubleClick(object sender, EventArgs e)
{
	if (_eventsSuspended) return;

	try
	{
		// The flag is raised before the sender is mapped, so an unknown sender also passes through
		// the finally block, which resets the cursor and the flag.
		_eventsSuspended = true;
        ReferenceSortingDomain rsd;

        //Determine properties
        if (sender == bibliographySortTree)
            rsd = ReferenceSortingDomain.Bibliography;
        else if (sender == compositeCitationSortTree)
            rsd = ReferenceSortingDomain.CompositeBibliographyCitation;
        else if (sender == inTextCitationsMultipleEntrySortTree)
            rsd = ReferenceSortingDomain.InTextMultipleCitation;
        else if (sender == footnotesMultipleEntrySortTree)
            rsd = ReferenceSortingDomain.FootnoteMultipleCitation;
        else
            return;

		Cursor = Cursors.WaitCursor;
		CustomizeReferencePropertiesForSorting(rsd);
	}
	finally
	{
		// Runs even when CustomizeReferencePropertiesForSorting throws, so the dialog is never
		// left with the wait cursor or with events suspended.
		Cursor = Cursors.Default;
		_eventsSuspended = false;
	}
}

/// <summary>
/// Only acts when CommandLineArgs.GarretraInternal is set and the style has a master id; a style
/// without MasterId leaves the link inert.
/// </summary>
private void citationStyleMasterIdLabel_LinkClicked(object sender, LinkLabelLinkClickedEventArgs e)
{
    if (!CommandLineArgs.GarretraInternal)
        return;

    if (!_citationStyle.MasterId.HasValue)
        return;

    // The informational version is sent as the integer form produced by VersionConverter, not as
    // the version string.
    string version = VersionConverter.ConvertVersionToInteger(Environment.InformationalVersion).ToString();
	string segment = "CitationStyle";
    // The base address comes from the BackOfficeUrl app setting; if that key is missing, the
    // interpolation yields an empty prefix and the URL starts with "/api/".
    string url = $"{ConfigurationManager.AppSettings["BackOfficeUrl"]}/api/{segment}/getById?id={_citationStyle.MasterId.ToString()}&citaviVersion={version}";

    // The URL is put on the clipboard before the process is started, so it stays available even if
    // opening it fails.
    Clipboard.SetText(url, TextDataFormat.Text);
    Program.StartProcessSafe(this, url);
}

/// <summary>
/// Same request as the master id link, but built from the style's own Id, which needs no HasValue
/// check.
/// </summary>
private void citationStyleIdLabel_LinkClicked(object sender, LinkLabelLinkClickedEventArgs e)
{
    if (!CommandLineArgs.GarretraInternal)
        return;

	string version = VersionConverter.ConvertVersionToInteger(Environment.InformationalVersion).ToString();
	string segment = "CitationStyle";
	string url = $"{ConfigurationManager.AppSettings["BackOfficeUrl"]}/api/{segment}/getById?id={_citationStyle.Id.ToString()}&citaviVersion={version}";

	Clipboard.SetText(url, TextDataFormat.Text);
	Program.StartProcessSafe(this, url);
}

/// <summary>
/// Activating a node flips its check box between Checked and Unchecked; a node in the Indeterminate
/// state is left as it is.
/// </summary>
private void concentationAreaTree_AfterActivate(object sender, NodeEventArgs e)
{
    if (e.TreeNode.CheckedState == CheckState.Checked)
        e.TreeNode.CheckedState = CheckState.Unchecked;

    else if (e.TreeNode.CheckedState == CheckState.Unchecked)
        e.TreeNode.CheckedState = CheckState.Checked;
}

private void concentrationAreaPanel_Paint(object sender, PaintEventArgs e)
{
    if (Environment.DesignTime)
        return;
}

/// <summary>
/// Called when the List Format customize button is clicked.
/// </summary>
private void customizeListFormatButton_Click(object sender, System.EventArgs e)
{
	// The radio buttons are read in order, so Ordered wins if more than one reports Checked; with
	// neither checked the format is None and the switch below does nothing.
	CitationStyleListFormat listFormat;

	if (listFormatOrderedListRadioButton.Checked)
		listFormat = CitationStyleListFormat.OrderedList;
    else if (listFormatUnorderedListRadioButton.Checked)
        listFormat = CitationStyleListFormat.UnorderedList;
	else listFormat = CitationStyleListFormat.None;

    var uiCulture = UICulture;
	switch (listFormat)
	{
		case CitationStyleListFormat.OrderedList:

            // Text that does not parse, or a number outside 1 to 10, becomes 1. For example, "3"
            // is kept, while "12" and "abc" both give 1.
            if (int.TryParse(mainIndexMinimumLengthEditor.Text, out int mainIndexMinimumLength))
            {
                if (mainIndexMinimumLength < 1 || mainIndexMinimumLength > 10)
                    mainIndexMinimumLength = 1;

                _citationStyle.BibliographyRuleSet.MainIndexMinimumLength = mainIndexMinimumLength;
            }
            else
                _citationStyle.BibliographyRuleSet.MainIndexMinimumLength = 1;

            // The current editor values are written into BibliographyRuleSet before the dialog
            // opens, so OrderedListDialog starts from what the user has typed. The casts assume
            // each font style editor holds a FontStyle in SelectedItem.
            _citationStyle.BibliographyRuleSet.MainIndexFillMinimumLengthWith = mainIndexFillMinimumLengthWithEditor.Text;
			_citationStyle.BibliographyRuleSet.MainIndexFontStyle = (FontStyle)mainIndexNumberFontStyleEditor.SelectedItem;
			_citationStyle.BibliographyRuleSet.MainIndexLeadingText = mainIndexLeadingTextEditor.Text;
			_citationStyle.BibliographyRuleSet.MainIndexLeadingTextFontStyle = (FontStyle)mainIndexLeadingTextFontStyleEditor.SelectedItem;
			_citationStyle.BibliographyRuleSet.MainIndexSegregatingText = mainIndexSegregatingTextEditor.Text;
			_citationStyle.BibliographyRuleSet.MainIndexTrailingText = mainIndexTrailingTextEditor.Text;
			_citationStyle.BibliographyRuleSet.MainIndexTrailingTextFontStyle = (FontStyle)mainIndexTrailingTextFontStyleEditor.SelectedItem;

			using (OrderedListDialog listDialog = new OrderedListDialog(this, _citationStyle))
			{
				listDialog.ColorScheme = ColorScheme;

				if (listDialog.ShowDialog(this) == DialogResult.OK)
				{
					// On OK, the dialog's results are read back from the rule set into the
					// editors, so the page matches the edited style; on Cancel, the editors keep
					// their values, while the rule set keeps the values pushed above.
					mainIndexLeadingTextEditor.Text = _citationStyle.BibliographyRuleSet.MainIndexLeadingText;
					mainIndexTrailingTextEditor.Text = _citationStyle.BibliographyRuleSet.MainIndexTrailingText;
					mainIndexSegregatingTextEditor.Text = _citationStyle.BibliographyRuleSet.MainIndexSegregatingText;
					mainIndexMinimumLengthEditor.Text = _citationStyle.BibliographyRuleSet.MainIndexMinimumLength.ToString();
					mainIndexFillMinimumLengthWithEditor.Text = _citationStyle.BibliographyRuleSet.MainIndexFillMinimumLengthWith;

					mainIndexNumberFontStyleEditor.SelectedItem = _citationStyle.BibliographyRuleSet.MainIndexFontStyle;
					// Text is set separately to the localized enum name, because the editor shows
					// text rather than formatting SelectedItem itself.
					mainIndexNumberFontStyleEditor.Text = ResourceHelper.GetEnumName(_citationStyle.BibliographyRuleSet.MainIndexFontStyle, uiCulture);

					mainIndexLeadingTextFontStyleEditor.SelectedItem = _citationStyle.BibliographyRuleSet.MainIndexLeadingTextFontStyle;
					mainIndexLeadingTextFontStyleEditor.Text = ResourceHelper.GetEnumName(_citationStyle.BibliographyRuleSet.MainIndexLeadingTextFontStyle, uiCulture);

					mainIndexTrailingTextFontStyleEditor.SelectedItem = _citationStyle.BibliographyRuleSet.MainIndexTrailingTextFontStyle;
					mainIndexTrailingTextFontStyleEditor.Text = ResourceHelper.GetEnumName(_citationStyle.BibliographyRuleSet.MainIndexTrailingTextFontStyle, uiCulture);
				}
			}
			break;
        // The unordered list dialog works on _citationStyle directly; this handler reads nothing
        // back from it.
        case CitationStyleListFormat.UnorderedList:
            using (UnorderedListDialog listDialog = new UnorderedListDialog(this, _citationStyle))
            {
                listDialog.ColorScheme = ColorScheme;
                listDialog.ShowDialog(this);
            }
            break;
    }
}

private void derivedCheckBox_CheckedChanged(object sender, EventArgs e)
{
    // While the form is being filled, programmatic changes to the check box show no message.
    if (_initializing)
        return;

    // Any user change only shows a fixed message; the style itself is not changed here.
    MessageBox.Show("Ändern momentan nicht möglich.\r\nDemnächst wird der Stil dann nach Vorwarnung irreversibel aus dem Masterverbund genommen.");
}

/// <summary>
/// The drop-down form starts from the editor's current FontStyle, so SelectedItem must already hold
/// a FontStyle value when the drop-down opens.
/// </summary>
private void fontStyleEditor_InitializeCustomDropDownForm(object sender, DropDownCustomFormInitializingEventArgs e)
{
    var editor = (TextEditor)sender;
    e.DropDownCustomForm = new FontStyleDropDownForm((FontStyle)editor.SelectedItem);
    e.DropDownCustomForm.ColorScheme = ColorScheme;
}

private void fontStyleEditor_CloseCustomDropDownForm(object sender, DropDownCustomFormClosingEventArgs e)
{
	// Only an OK result changes the editor; closing the drop-down any other way keeps the previous
	// font style.
	if (e.DropDownCustomForm.DialogResult == DialogResult.OK)
	{
		var editor = (TextEditor)sender;
		var fontStyle = ((FontStyleDropDownForm)e.DropDownCustomForm).FontStyle;
		editor.SelectedItem = fontStyle;
		editor.Text = ResourceHelper.GetEnumName(fontStyle, UICulture);
	}
}

private void hangingIndentationEditor_ValueChanged(object sender, EventArgs e)
{
}

/// <summary>
/// Clearing AcceptButton and CancelButton lets Enter and Escape act inside the multiline editor
/// instead of closing the dialog; multilineEditor_Leave restores them.
/// </summary>
private void multilineEditor_Enter(object sender, EventArgs e)
{
    AcceptButton = null;
	CancelButton = null;
}

private void multilineEditor_Leave(object sender, EventArgs e)
{
	AcceptButton = okButton;
	CancelButton = cancelledButton;
}

private void insertBibliographyHeadingCheckBox_CheckedChanged(object sender, EventArgs e)
{
}

/// <summary>
/// Common checked changed event for the List Format radio button group
/// </summary>
private void listFormatRadioButton_CheckedChanged(object sender, System.EventArgs e)
{
	// Besides suspended events, this runs for each radio button whose Checked value changes, so
	// one switch can call it twice with the same outcome.
	if (_eventsSuspended) return;

    // The customize button is enabled only for ordered and unordered lists.
    customizeListFormatButton.Enabled = listFormatOrderedListRadioButton.Checked || listFormatUnorderedListRadioButton.Checked;

    // Switching to an unordered list with no leading text seeds a bullet character, so the list
    // always has a marker.
    if (listFormatUnorderedListRadioButton.Checked && string.IsNullOrEmpty(_citationStyle.BibliographyRuleSet.UnorderedListLeadingText))
    {
        _citationStyle.BibliographyRuleSet.UnorderedListLeadingText = "•";
    }
}

private void mainTabControl_SelectedTabChanged(object sender, SelectedTabChangedEventArgs e)
{
    // Skipped while the change comes from the navigation buttons themselves, so selecting a tab
    // does not feed back into the button that caused it.
    if (_userIsNavigating || _userIsNavigatingPages)
        return;

    // A null tab or key leaves the buttons unchanged, and so does a key not listed below.
    if (e.Tab == null) return;
    if (e.Tab.Key == null) return;

    switch (e.Tab.Key)
    {
        case "HelpText":
            helpTextNavigationButton.Checked = true;
            break;
        case "Classification":
            classificationNavigationButton.Checked = true;
            break;
        case "Bibliography":
            bibliographyNavigationButton.Checked = true;
            break;
        // The reference numbers page shares the Bibliography button, just as
        // MultipleReferencesReferenceNumbers shares the MultipleReferences button below.
        case "BibliographyReferenceNumbers":
            bibliographyNavigationButton.Checked = true;
            break;
        case "MultipleReferences":
            multipleReferencesNavigationButton.Checked = true;
            break;
        case "MultipleReferencesReferenceNumbers":
            multipleReferencesNavigationButton.Checked = true;
            break;
        case "AmbiguousReferences":
            ambiguousReferencesNavigationButton.Checked = true;
            break;
        case "QuotationAffixes":
            quotationAffixesNavigationButton.Checked = true;
            break;
        case "Replacements":
            replacementsNavigationButton.Checked = true;
            break;
        case "TechnicalInformation":
            technicalInformationNavigationButton.Checked = true;
            break;
    }
}

/// <summary>
/// Shared text-changed handler: the sender is matched against each editor, and the paired display
/// label gets the StringUtility.MakeReadable form of its text. The sender equals at most one
/// editor, so the mix of separate if blocks and else-if chains updates exactly one label.
/// </summary>
private void MakeReadable(object sender, EventArgs e)
{
    var cultureInfo = UICulture;
    if (sender == finalCharacterEditor)
    {
        finalCharacterDisplayLabel.Text = StringUtility.MakeReadable(finalCharacterEditor.Text, cultureInfo);
    }

    if (sender == footnotesMultipleEntrySeparatorEditor)
    {
        footnotesMultipleEntrySeparatorDisplayLabel.Text = StringUtility.MakeReadable(footnotesMultipleEntrySeparatorEditor.Text, cultureInfo);
    }

    if (sender == footnotesMultipleEntryConsecutiveAuthorsSeparatorEditor)
    {
        footnotesMultipleEntryConsecutiveAuthorsSeparatorDisplayLabel.Text = StringUtility.MakeReadable(footnotesMultipleEntryConsecutiveAuthorsSeparatorEditor.Text, cultureInfo);
    }

    if (sender == inTextCitationsMultipleEntrySeparatorEditor)
    {
        inTextCitationsMultipleEntrySeparatorDisplayLabel.Text = StringUtility.MakeReadable(inTextCitationsMultipleEntrySeparatorEditor.Text, cultureInfo);
    }
    else if (sender == inTextCitationsMultipleEntryConsecutiveAuthorsSeparatorEditor)
    {
        inTextCitationsMultipleEntryConsecutiveAuthorsSeparatorDisplayLabel.Text = StringUtility.MakeReadable(inTextCitationsMultipleEntryConsecutiveAuthorsSeparatorEditor.Text, cultureInfo);
    }

    if (sender == mainIndexLeadingTextEditor)
    {
        mainIndexLeadingTextDisplayLabel.Text = StringUtility.MakeReadable(mainIndexLeadingTextEditor.Text, cultureInfo);
    }
    else if (sender == mainIndexTrailingTextEditor)
    {
        mainIndexTrailingTextDisplayLabel.Text = StringUtility.MakeReadable(mainIndexTrailingTextEditor.Text, cultureInfo);
    }
    else if (sender == mainIndexSegregatingTextEditor)
    {
        mainIndexSegregatingTextDisplayLabel.Text = StringUtility.MakeReadable(mainIndexSegregatingTextEditor.Text, cultureInfo);
    }

    if (sender == multipleEntrySeparatorEditor)
    {
        multipleEntrySeparatorDisplayLabel.Text = StringUtility.MakeReadable(multipleEntrySeparatorEditor.Text, cultureInfo);
    }

    if (sender == multipleEntryMainIndexSeparatorEditor)
    {
        multipleEntryMainIndexSeparatorDisplayLabel.Text = StringUtility.MakeReadable(multipleEntryMainIndexSeparatorEditor.Text, cultureInfo);
        // The separator and range character editors also refresh the rangify examples, because
        // those examples are built from these texts.
        UpdateExampleRangifyMainIndexNumbers();
    }

    if (sender == multipleEntrySubIndexSeparatorEditor)
    {
        multipleEntrySubIndexSeparatorDisplayLabel.Text = StringUtility.MakeReadable(multipleEntrySubIndexSeparatorEditor.Text, cultureInfo);
        UpdateExampleRangifySubIndexNumbers();
    }

    if (sender == rangifyMainIndexNumbersRangeCharactersEditor)
    {
        rangifyMainIndexNumbersRangeCharactersDisplayLabel.Text = StringUtility.MakeReadable(rangifyMainIndexNumbersRangeCharactersEditor.Text, cultureInfo);
        UpdateExampleRangifyMainIndexNumbers();
    }

    if (sender == rangifySubIndexNumbersRangeCharactersEditor)
    {
        rangifySubIndexNumbersRangeCharactersDisplayLabel.Text = StringUtility.MakeReadable(rangifySubIndexNumbersRangeCharactersEditor.Text, cultureInfo);
        UpdateExampleRangifySubIndexNumbers();
    }

    if (sender == subIndexLeadingTextEditor)
    {
        subIndexLeadingTextDisplayLabel.Text = StringUtility.MakeReadable(subIndexLeadingTextEditor.Text, cultureInfo);
    }
    else if (sender == subIndexTrailingTextEditor)
    {
        subIndexTrailingTextDisplayLabel.Text = StringUtility.MakeReadable(subIndexTrailingTextEditor.Text, cultureInfo);
    }
    else if (sender == subIndexTextAfterRepeatedMainIndexEditor)
    {
        subIndexTextAfterRepeatedMainIndexDisplayLabel.Text = StringUtility.MakeReadable(subIndexTextAfterRepeatedMainIndexEditor.Text, cultureInfo);
    }
}

/// <summary>
/// Keeps three check boxes consistent: the composite citation merge switch and two merge options
/// that exclude each other. All three states are read once, after the user's change and before any
/// programmatic change, and _eventsSuspended stops the changes below from re-entering.
/// </summary>
private void UpdateMergeReferencesFromMultipleCitationsCheckboxes(object sender, EventArgs e)
{
    if (_initializing || _eventsSuspended)
        return;
    try
    {
        _eventsSuspended = true;
        var compositeCitatationChecked = mergeReferencesFromMultipleCitationsInCompositeCitationCheckBox.Checked;
        var mergeAllReferencesChecked = optionMergeAllReferencesFromMultipleCitationsCheckBox.Checked;
        var mergeNonRecurringReferencesChecked = optionMergeNonRecurringReferencesFromMultipleCitationsCheckBox.Checked;
        // Unchecking the composite box clears whichever option is checked. Checking it while
        // neither option is checked selects the non-recurring option. For example, composite false
        // and all true leads to all being cleared.
        if (sender == mergeReferencesFromMultipleCitationsInCompositeCitationCheckBox)
        {
            if(!compositeCitatationChecked & mergeAllReferencesChecked)
                optionMergeAllReferencesFromMultipleCitationsCheckBox.Checked = false;
            if (!compositeCitatationChecked & mergeNonRecurringReferencesChecked)
                optionMergeNonRecurringReferencesFromMultipleCitationsCheckBox.Checked = false;
            if(compositeCitatationChecked && !mergeAllReferencesChecked && !mergeNonRecurringReferencesChecked)
                optionMergeNonRecurringReferencesFromMultipleCitationsCheckBox.Checked = true;
        }
        // If the last option was turned off, the composite box is cleared. If both options are now
        // on, the other option is cleared. If an option is on while the composite box is off, the
        // composite box is checked.
        if(sender == optionMergeAllReferencesFromMultipleCitationsCheckBox)
        {
            if((!mergeAllReferencesChecked && !mergeNonRecurringReferencesChecked)&compositeCitatationChecked)
                mergeReferencesFromMultipleCitationsInCompositeCitationCheckBox.Checked = false;
            if(mergeAllReferencesChecked&mergeNonRecurringReferencesChecked&compositeCitatationChecked)
                optionMergeNonRecurringReferencesFromMultipleCitationsCheckBox.Checked = false;
            if(mergeAllReferencesChecked && !mergeNonRecurringReferencesChecked && !compositeCitatationChecked)
                mergeReferencesFromMultipleCitationsInCompositeCitationCheckBox.Checked = true;
        }
        // Mirrors the block above with the two options swapped. For example, checking
        // non-recurring while all and composite are checked clears all.
        if(sender == optionMergeNonRecurringReferencesFromMultipleCitationsCheckBox)
        {
            if((!mergeNonRecurringReferencesChecked && !mergeAllReferencesChecked) && compositeCitatationChecked)
                mergeReferencesFromMultipleCitationsInCompositeCitationCheckBox.Checked = false;
            if(mergeNonRecurringReferencesChecked & mergeAllReferencesChecked & compositeCitatationChecked)
                optionMergeAllReferencesFromMultipleCitationsCheckBox.Checked = false;
            if(mergeNonRecurringReferencesChecked && !mergeAllReferencesChecked && !compositeCitatationChecked)
                mergeReferencesFromMultipleCitationsInCompositeCitationCheckBox.Checked = true;
        }
    }
    finally
    {
        _eventsSuspended = false;
    }
}

/// <summary>
/// Keeps the separation line level with the inner line panel in form coordinates. For example, a
/// panel top of 40 and an inner top of 2 put the line at 42.
/// </summary>
private void navigationLinePanel_LocationChanged(object sender, EventArgs e)
{
    titleSeparationLine.Top = navigationLinePanel.Top + navigationInnerLinePanel.Top;
}

private void okButton_Click(object sender, System.EventArgs e)
{
    // DialogResult is only set when Accept succeeds, so a failed Accept keeps the dialog open.
    if (Accept())
    {
        DialogResult = DialogResult.OK;
    }
}

/// <summary>
/// The rangify handlers below all rebuild the matching example preview whenever one of its inputs
/// changes.
/// </summary>
private void rangifyMainIndexNumbersInMultipleCitationCheckBox_CheckedChanged(object sender, EventArgs e)
{
    UpdateExampleRangifyMainIndexNumbers();
}

private void rangifyMainIndexNumbersMinConsecutiveNumbersEditor_ValueChanged(object sender, EventArgs e)
{
    UpdateExampleRangifyMainIndexNumbers();
}

private void rangifySubIndexNumbersMinConsecutiveNumbersEditor_ValueChanged(object sender, EventArgs e)
{
    UpdateExampleRangifySubIndexNumbers();
}

private void rangifySubIndexNumbersInMultipleCitationCheckBox_CheckedChanged(object sender, EventArgs e)
{
    UpdateExampleRangifySubIndexNumbers();
}

private void replacementCheckBox_CheckedChanged(object sender, EventArgs e)
{
    // While events are suspended, the proxy list is not touched, so programmatic check changes do
    // not add or remove replacements.
    if (_eventsSuspended)
		return;

    // Each replacement check box carries its BuiltInReplacement in Tag; checking adds a new proxy
    // built with the UI culture, and unchecking removes by that built-in value.
    var builtInReplacement = (ReplacementProxy.BuiltInReplacement)((CheckBox)sender).Tag;

    if (((CheckBox)sender).Checked)
	    _replacementProxies.Add(new ReplacementProxy(builtInReplacement, UICulture));
    else
	    _replacementProxies.Remove(builtInReplacement);
}

/// <summary>
/// Called when the SpacingAfter is changed.
/// </summary>
private void spacingAfterEditor_ValueChanged(object sender, System.EventArgs e)
{
}

/// <summary>
/// Only direct children of the bibliography tab page are visited; text editors, check boxes, group
/// boxes and numeric editors are enabled exactly when suppressBibliographyCheckBox is checked.
/// </summary>
private void suppressBibliographyCheckBox_CheckedChanged(object sender, EventArgs e)
{
    foreach (Control control in bibliographyTabPageControl.Controls)
    {
        switch (control.Name)
        {
            // The check box itself is skipped so it never disables itself.
            case "suppressBibliographyCheckBox":
                continue;
            case "autoIncludeParentReferencesOnlyIfQuotingMultipleChildrenCheckBox":
                // This option also depends on autoIncludeParentReferencesCheckBox, so it is
                // enabled only when both boxes are checked.
                control.Enabled = suppressBibliographyCheckBox.Checked && autoIncludeParentReferencesCheckBox.Checked;
                continue;
        }

        if(control is TextEditor || control is CheckBox || control is GroupBox || control is NumericEditor)
            control.Enabled = suppressBibliographyCheckBox.Checked;
    }
}

private void subIndexRepeatMainIndexCheckBox_CheckedChanged(object sender, EventArgs e)
{
}

private void customizeSortMacroBackOfficeButton_Click(object sender, EventArgs e)
{
    // Only the bibliography and composite citation buttons are mapped; any other sender ends the
    // handler without opening a dialog.
    ReferenceSortingDomain rsd;

    //Determine properties
    if (sender == bibliographyCustomizeSortMacroBackOfficeButton)
        rsd = ReferenceSortingDomain.Bibliography;
    else if (sender == compositeCitationCustomizeSortMacroBackOfficeButton)
        rsd = ReferenceSortingDomain.CompositeBibliographyCitation;
    else
        return;

    CustomMacroCitationComparer cmcc;
    RuleSet ruleset;

    // Picks the current custom sorting macro and the rule set that owns it. The composite citation
    // comparer also lives in BibliographyRuleSet.
    switch (rsd)
    {
        case ReferenceSortingDomain.Bibliography:
            cmcc = CitationStyle.BibliographyRuleSet.CustomSorting;
            ruleset = CitationStyle.BibliographyRuleSet;
            break;

        case ReferenceSortingDomain.CompositeBibliographyCitation:
            cmcc = CitationStyle.BibliographyRuleSet.CustomCompositeCitationSorting;
            ruleset = CitationStyle.BibliographyRuleSet;
            break;

        case ReferenceSortingDomain.InTextMultipleCitation:
            cmcc = CitationStyle.InTextCitationRuleSet.CustomSorting;
            ruleset = CitationStyle.InTextCitationRuleSet;
            break;

        default:
            cmcc = CitationStyle.FootnoteRuleSet.CustomSorting;
            ruleset = CitationStyle.FootnoteRuleSet;
            break;
    }

    // The dialog takes a list of elements, so the single comparer is wrapped in a one-item list.
    var list = new List<IUpdatableCitationStyleElement> { cmcc };

    using (var boCitationStylesDialog = new BackOfficeCitationStyleElementsDialog(ruleset, list, CitationStyleElementType.Sorting))
    {
        if (boCitationStylesDialog.ShowDialog(this) == DialogResult.OK)
        {
            // On OK, the first selected element replaces the comparer in the same slot it was read
            // from, chosen again by rsd.
            cmcc = boCitationStylesDialog.Selected.First() as CustomMacroCitationComparer;
            switch (rsd)
            {
                case ReferenceSortingDomain.Bibliography:
                    CitationStyle.BibliographyRuleSet.CustomSorting = cmcc;
                    break;
                case ReferenceSortingDomain.CompositeBibliographyCitation:
                    CitationStyle.BibliographyRuleSet.CustomCompositeCitationSorting = cmcc;
                    break;
                case ReferenceSortingDomain.InTextMultipleCitation:
                    CitationStyle.InTextCitationRuleSet.CustomSorting = cmcc;
                    break;
                default:
                    CitationStyle.FootnoteRuleSet.CustomSorting = cmcc;
                    break;
            }
        }
    }
}

private void titleLabel_Click(object sender, EventArgs e)
{
}
private void unknownReplacementsButton_Click(object sender, EventArgs e)
{
    // After the dialog closes, whatever its result, the proxy list is replaced by the dialog's
    // AllProxies, and UpdateReplacements refreshes the page from the new list.
    using(var replacementsListDialog = new ReplacementListDialog(this))
    {
        replacementsListDialog.ColorScheme = ColorScheme;
        replacementsListDialog.ShowDialog(this);
        _replacementProxies.Clear();
        _replacementProxies.AddRange(replacementsListDialog.AllProxies);
        UpdateReplacements();
    }
}
#endregion
}
}
