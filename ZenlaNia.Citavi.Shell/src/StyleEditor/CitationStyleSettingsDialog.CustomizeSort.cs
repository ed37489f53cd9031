/*
 * Restyles the settings dialog's read-only metadata fields, opens the dialogs that customize how
 * references are sorted, and formats creation and modification stamps. Sorting is customized per
 * ReferenceSortingDomain in one of two ways. One is a property-based dialog whose OK result
 * refreshes the sort tree. The other is a macro editor whose text is written back into the
 * CustomMacroCitationComparer held by the matching rule set of the citation style. The macro path
 * first reads the current comparer into locals and changes the style only after the editor returns
 * OK, optionally saving the comparer as a local style element afterwards.
 */
using System;
using System.Windows.Forms;
using ZenlaNia.Citavi.Citations;
using ZenlaNia.Citavi.Metadata;
using ZenlaNia.Controls;
using ZenlaNia.Drawing;

namespace ZenlaNia.Citavi.Shell.StyleEditor
{
    public partial class CitationStyleSettingsDialog : FormBase
    {
        #region .Methods

        /// <summary>
        /// Gives each metadata field that only displays information the scheme's read-only
        /// background, passes the scheme on to the tab control so its pages are restyled too, and
        /// then lets the base form apply the rest of the scheme.
        /// </summary>
        protected override void ChangeColorScheme(ColorScheme colorScheme)
        {

            contentVersionEditor.BackColor = colorScheme.ReadOnly;
            idEditor.BackColor = colorScheme.ReadOnly;
            masterIdEditor.BackColor = colorScheme.ReadOnly;
            createdByOnEditor.BackColor = colorScheme.ReadOnly;
            modifiedByOnEditor.BackColor = colorScheme.ReadOnly;
            savedSchemaVersionEditor.BackColor = colorScheme.ReadOnly;
            lastSavedWithCitaviVersionEditor.BackColor = colorScheme.ReadOnly;
            uptodateSchemaVersionEditor.BackColor = colorScheme.ReadOnly;
            currentCitaviVersionEditor.BackColor = colorScheme.ReadOnly;
            filePathEditor.BackColor = colorScheme.ReadOnly;
            mainTabControl.ChangeColorScheme(colorScheme);
            base.ChangeColorScheme(colorScheme);
        }

        /// <summary>
        /// Opens the property-based sort dialog as a modal child of this form, passing the style
        /// and the domain to customize. Only an OK result rebuilds the sort tree for that domain;
        /// any other result leaves the tree as it was. The using block disposes the dialog on every
        /// path.
        /// </summary>
        private void CustomizeReferencePropertiesForSorting(ReferenceSortingDomain domain)
        {
            using (var dialog = new SortReferencesCustomDialog(this, _citationStyle, domain))
            {
                // The child dialog gets the same scheme as this form so the two look alike.
                dialog.ColorScheme = ColorScheme;

                if (dialog.ShowDialog(this) == DialogResult.OK)
                {

                    UpdateSortTree(domain);
                }
            }
        }

        /// <summary>
        /// Edits the sorting macro for one domain in two phases: read the existing comparer into
        /// locals, then, only after the editor returns OK, write back into the rule set.
        /// Bibliography and composite bibliography citations both live on the bibliography rule
        /// set; in-text and footnote multiple citations use the CustomSorting of their own rule
        /// sets.
        /// </summary>
        private void CustomizeSortMacroCode(ReferenceSortingDomain domain)
        {
            using (var macroEditor = new MacroEditorForm())
            {
                // These stay empty when the domain has no comparer yet, and are then replaced by
                // the template and placeholder name below.
                var code = string.Empty;
                var name = string.Empty;
                var notes = string.Empty;
                bool fromServer = false;
                // A domain value outside these four cases leaves every local at its default, so
                // the editor opens with the template and, on OK, nothing is stored.
                switch (domain)
                {
                    case ReferenceSortingDomain.Bibliography:
                        if (this.CitationStyle.BibliographyRuleSet.CustomSorting != null)
                        {
                            code = this.CitationStyle.BibliographyRuleSet.CustomSorting.MacroCode;
                            name = this.CitationStyle.BibliographyRuleSet.CustomSorting.Name;
                            notes = this.CitationStyle.BibliographyRuleSet.CustomSorting.Notes;
                            // A comparer counts as server-provided solely because it has a
                            // Version.
                            fromServer = this.CitationStyle.BibliographyRuleSet.CustomSorting.Version != null;
                        }

                        break;
                    case ReferenceSortingDomain.CompositeBibliographyCitation:
                        if (this.CitationStyle.BibliographyRuleSet.CustomCompositeCitationSorting != null)
                        {
                            code = this.CitationStyle.BibliographyRuleSet.CustomCompositeCitationSorting.MacroCode;
                            name = this.CitationStyle.BibliographyRuleSet.CustomCompositeCitationSorting.Name;
                            notes = this.CitationStyle.BibliographyRuleSet.CustomCompositeCitationSorting.Notes;
                            fromServer = this.CitationStyle.BibliographyRuleSet.CustomCompositeCitationSorting.Version != null;
                        }

                        break;
                    case ReferenceSortingDomain.InTextMultipleCitation:
                        if (this.CitationStyle.InTextCitationRuleSet.CustomSorting != null)
                        {

                            code = this.CitationStyle.InTextCitationRuleSet.CustomSorting.MacroCode;
                            name = this.CitationStyle.InTextCitationRuleSet.CustomSorting.Name;
                            notes = this.CitationStyle.InTextCitationRuleSet.CustomSorting.Notes;
                            fromServer = this.CitationStyle.InTextCitationRuleSet.CustomSorting.Version != null;
                        }

                        break;
                    case ReferenceSortingDomain.FootnoteMultipleCitation:
                        if (this.CitationStyle.FootnoteRuleSet.CustomSorting != null)
                        {

                            code = this.CitationStyle.FootnoteRuleSet.CustomSorting.MacroCode;
                            name = this.CitationStyle.FootnoteRuleSet.CustomSorting.Name;
                            notes = this.CitationStyle.FootnoteRuleSet.CustomSorting.Notes;
                            fromServer = this.CitationStyle.FootnoteRuleSet.CustomSorting.Version != null;
                        }
                        break;
                }

                bool saveAsNew = false;

                // A macro with a non-null Version came from the server. Outside GarretraInternal runs,
                // the user must confirm before editing it, and editing then always saves under a
                // new identity so the shipped macro is left unchanged. Cancel leaves the style
                // untouched.
                if (fromServer && !CommandLineArgs.GarretraInternal)
                {
                    if (MessageBox.Show(Resources.Strings.EditCustomSortingFromServerWarning, base.ProductName, MessageBoxButtons.OKCancel) == DialogResult.Cancel)
                    {
                        return;
                    }
                    else
                    {
                        saveAsNew = true;
                    }
                }
                // Whitespace-only code counts as none, so the user starts from the comparer code
                // template instead of a blank editor.
                if (string.IsNullOrWhiteSpace(code))
                    code = Resources.CodeResources.MacroEditor_CodeTemplate_CustomCitationComparer;
                // The placeholder keeps the comparer from being stored without a name when the
                // user leaves the name empty.
                if (string.IsNullOrWhiteSpace(name))
                    name = "Unnamed Custom Sort Macro";

                macroEditor.MacroCode = code;
                macroEditor.MacroName = name;
                macroEditor.MacroNotes = notes;
                macroEditor.DisplayStyle = MacroEditorDisplayStyle.CustomMacroCitationComparer;
                // Cancelling the editor discards every edit; no rule set has been touched before
                // this point.
                if (macroEditor.ShowDialog(this) == DialogResult.OK)
                {
                    // Ends up referring to whichever comparer was written, or stays null when the
                    // domain matched no case.
                    CustomMacroCitationComparer editedSorting = null;
                    switch (domain)
                    {
                        case ReferenceSortingDomain.Bibliography:
                            // A missing comparer is created under the rule set it belongs to. An
                            // existing one gets a fresh identity and loses its Version only when
                            // saveAsNew was chosen. saveAsNew is never true in the creation
                            // branch, because fromServer can only be set from an existing
                            // comparer.
                            if (this.CitationStyle.BibliographyRuleSet.CustomSorting == null)
                                this.CitationStyle.BibliographyRuleSet.CustomSorting = new CustomMacroCitationComparer(this.CitationStyle.BibliographyRuleSet);
                            else if (saveAsNew)
                                this.CitationStyle.BibliographyRuleSet.CustomSorting.AssignNewIdAndRemoveVersion();
                            // Code, name and notes are copied exactly as the editor returns them,
                            // so the template and placeholder name are stored if the user left
                            // them unchanged.
                            this.CitationStyle.BibliographyRuleSet.CustomSorting.MacroCode = macroEditor.MacroCode;
                            this.CitationStyle.BibliographyRuleSet.CustomSorting.Name = macroEditor.MacroName;
                            this.CitationStyle.BibliographyRuleSet.CustomSorting.Notes = macroEditor.MacroNotes;
                            editedSorting = this.CitationStyle.BibliographyRuleSet.CustomSorting;
                            break;
                        case ReferenceSortingDomain.CompositeBibliographyCitation:
                            // This is the same create-or-reidentify step as for the bibliography.
                            // The composite-citation comparer is a separate property, though it is
                            // also created with the bibliography rule set as its owner.
                            if (this.CitationStyle.BibliographyRuleSet.CustomCompositeCitationSorting == null)
                                this.CitationStyle.BibliographyRuleSet.CustomCompositeCitationSorting = new CustomMacroCitationComparer(this.CitationStyle.BibliographyRuleSet);
                            else if (saveAsNew)
                                this.CitationStyle.BibliographyRuleSet.CustomCompositeCitationSorting.AssignNewIdAndRemoveVersion();
                            this.CitationStyle.BibliographyRuleSet.CustomCompositeCitationSorting.MacroCode = macroEditor.MacroCode;
                            this.CitationStyle.BibliographyRuleSet.CustomCompositeCitationSorting.Name = macroEditor.MacroName;
                            this.CitationStyle.BibliographyRuleSet.CustomCompositeCitationSorting.Notes = macroEditor.MacroNotes;
                            editedSorting = this.CitationStyle.BibliographyRuleSet.CustomCompositeCitationSorting;
                            break;
                        case ReferenceSortingDomain.InTextMultipleCitation:
                            if (this.CitationStyle.InTextCitationRuleSet.CustomSorting == null)
                                this.CitationStyle.InTextCitationRuleSet.CustomSorting = new CustomMacroCitationComparer(this.CitationStyle.InTextCitationRuleSet);
                            else if (saveAsNew)
                                this.CitationStyle.InTextCitationRuleSet.CustomSorting.AssignNewIdAndRemoveVersion();
                            this.CitationStyle.InTextCitationRuleSet.CustomSorting.MacroCode = macroEditor.MacroCode;
                            this.CitationStyle.InTextCitationRuleSet.CustomSorting.Name = macroEditor.MacroName;
                            this.CitationStyle.InTextCitationRuleSet.CustomSorting.Notes = macroEditor.MacroNotes;
                            editedSorting = this.CitationStyle.InTextCitationRuleSet.CustomSorting;
                            break;
                        case ReferenceSortingDomain.FootnoteMultipleCitation:
                            if (this.CitationStyle.FootnoteRuleSet.CustomSorting == null)
                                this.CitationStyle.FootnoteRuleSet.CustomSorting = new CustomMacroCitationComparer(this.CitationStyle.FootnoteRuleSet);
                            else if (saveAsNew)
                                this.CitationStyle.FootnoteRuleSet.CustomSorting.AssignNewIdAndRemoveVersion();
                            this.CitationStyle.FootnoteRuleSet.CustomSorting.MacroCode = macroEditor.MacroCode;
                            this.CitationStyle.FootnoteRuleSet.CustomSorting.Name = macroEditor.MacroName;
                            this.CitationStyle.FootnoteRuleSet.CustomSorting.Notes = macroEditor.MacroNotes;
                            editedSorting = this.CitationStyle.FootnoteRuleSet.CustomSorting;
                            break;
                    }
                    // Saving as a local element happens only after the comparer has been fully
                    // updated, so the saved element carries the new identity, code, name and
                    // notes.
                    if (macroEditor.SaveAsXml && editedSorting != null)
                    {
                        //Save as local style element
                        StyleEditorForm.SaveUpdateableCitationStyleElement(editedSorting);
                    }
                }
            }
        }
        /// <summary>
        /// Builds the "by whom, when" text shown for creation and modification. With no person and
        /// no date it returns the NA resource string. With no person it returns just the time, and
        /// with a person but no date just the name. With both it returns the name, a comma and a
        /// space, then the time.
        /// </summary>
        private string GetCreationOrModificationText(string byPerson, DateTime onDateTime)
        {
            // The time is converted to local before formatting, and the MinValue test that stands
            // for "no date" runs on the converted value.
            onDateTime = onDateTime.ToLocalTime();
            // Year-month-day with 24-hour hours and minutes; seconds are dropped.
            string shortFormatWithTime = "yyyy-MM-dd HH:mm";

            // A null here is what the empty checks below treat as a missing date.
            string dateTimeString = onDateTime == DateTime.MinValue ? null : onDateTime.ToString(shortFormatWithTime);

            if (string.IsNullOrEmpty(byPerson))
            {
                if (string.IsNullOrEmpty(dateTimeString))
                    return Resources.Strings.NA;
                else
                    return dateTimeString;
            }
            else
            {
                if (string.IsNullOrEmpty(dateTimeString))
                    return byPerson;
                else
                    return byPerson + ", " + dateTimeString;
            }
        }
        #endregion
    }
}
