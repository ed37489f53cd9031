/*
 * Makes two groups of toggle buttons in a settings dialog act like radio groups, and shows the
 * edited file in Explorer. The citation class handler keeps one of its two buttons checked,
 * unchecks the other under the _userIsNavigating flag, sets the title labels, and then calls
 * UpdateCitationSystem followed by UpdateGuiForCitationSystem. The page handler does the same for
 * eight buttons under _userIsNavigatingPages and selects the matching tab. Both button lists are
 * built on first use and reused afterwards.
 */
using Infragistics.Win.UltraWinEditors;
using ZenlaNia.Citavi.BackOffice;
using ZenlaNia.Controls;
using System;
using System.Collections.Generic;
using System.Diagnostics;
using System.IO;
using System.Windows.Forms;

namespace ZenlaNia.Citavi.Shell.StyleEditor
{
    public partial class CitationStyleSettingsDialog : FormBase
    {
        #region Navigation Button Behavior

        /// <summary>
        /// Find navigation buttons and check the one to which the user is navigating
        /// </summary>
        private void citationClassNavigationButton_CheckedChanged(object sender, EventArgs e)
        {
            // The cast throws if the handler is wired to anything other than an UltraCheckEditor.
            var button = (UltraCheckEditor)sender;

            // The user cannot un-check a button (one citation class is always selected)
            if ((button == citationClassTextReferencesNavigationButton && !citationClassNumberReferencesNavigationButton.Checked) ||
                (button == citationClassNumberReferencesNavigationButton && !citationClassTextReferencesNavigationButton.Checked))
            {
                // The test looks only at the other button: when it is unchecked, this one must
                // stay checked. The method then returns before any label or GUI update, so an
                // attempt to uncheck the current class changes nothing else.
                button.Checked = true;
                return;
            }

            // This guard is hit when the loop below unchecks the other button and its
            // CheckedChanged handler fires inside this call.
            if (_userIsNavigating) return;
            try
            {
                // The finally block resets the flag even if an update below throws, so later
                // clicks are not ignored.
                _userIsNavigating = true;

                if (_citationClassNavigationButtons == null)
                {
                    _citationClassNavigationButtons = new List<UltraCheckEditor> { citationClassTextReferencesNavigationButton, citationClassNumberReferencesNavigationButton };
                }

                foreach (var navigationButton in _citationClassNavigationButtons)
                {
                    // Buttons are compared by reference with sender, so only the clicked button
                    // keeps its state.
                    if (navigationButton == sender) continue;

                    navigationButton.Checked = false;
                }

                // Update Titles and Citation Class
                CitationClass citationClass;
                // Any button other than the text references button is treated as the number
                // references button.
                if (button == citationClassTextReferencesNavigationButton)
                {
                    citationClass = CitationClass.TextReferences;
                    titleLabel.Text = ZenlaNia.Resources.StyleEditor.CitationStyleSettingsDialog_titleLabelAuthorYearKey;
                    titleInformationLabel.Text = ZenlaNia.Resources.StyleEditor.CitationStyleSettingsDialog_titleInformationLabelAuthorYearKey;
                }
                else
                {
                    citationClass = CitationClass.NumberReferences;
                    titleLabel.Text = ZenlaNia.Resources.StyleEditor.CitationStyleSettingsDialog_titleLabelReferenceNumbers;
                    titleInformationLabel.Text = ZenlaNia.Resources.StyleEditor.CitationStyleSettingsDialog_titleInformationLabelReferenceNumbers;
                }
                // The citation system is read from the editor only after UpdateCitationSystem has
                // run. With no selected item, InTextCitation is used.
                UpdateCitationSystem(citationClass);

                // Update GUI
                var citationSystem = citationSystemEditor.SelectedItem != null ? (CitationSystem)citationSystemEditor.SelectedItem : CitationSystem.InTextCitation;
                UpdateGuiForCitationSystem(citationSystem);
            }
            finally
            {
                _userIsNavigating = false;
            }
        }

        /// <summary>
        /// Find navigation buttons and check the one to which the user is navigating
        /// </summary>
        private void pageNavigationButton_CheckedChanged(object sender, EventArgs e)
        {
            // The guard comes first, so nested events raised by the loop below return at once
            // instead of re-checking the buttons it unchecks.
            if (_userIsNavigatingPages) return;
            mainTabControl.Focus();

            var button = (UltraCheckEditor)sender;

            // Unchecking the active page button is undone, so the current tab stays selected.
            if (!button.Checked)
            {
                // The user cannot un-check a button (if we allowed this then wouldn't be a tab page selected at all)
                button.Checked = true;
            }
            else
            {
                try
                {
                    // The flag is reset in finally so that an exception cannot leave page
                    // navigation blocked.
                    _userIsNavigatingPages = true;
                    if (_pageNavigationButtons == null)
                    {
                        _pageNavigationButtons = new List<UltraCheckEditor>
                        {
                            helpTextNavigationButton,
                            classificationNavigationButton,
                            bibliographyNavigationButton,
                            ambiguousReferencesNavigationButton,
                            multipleReferencesNavigationButton,
                            quotationAffixesNavigationButton,
                            replacementsNavigationButton,
                            technicalInformationNavigationButton
                        };
                    }

                    foreach (var navigationButton in _pageNavigationButtons)
                    {
                        if (navigationButton == sender) continue;

                        navigationButton.Checked = false;
                    }

                    // Each button maps to one tab. The order of this chain differs from the list
                    // order, but that does not matter because each branch matches a single button.
                    if (button == helpTextNavigationButton)
                    {
                        TabHelpText.Selected = true;
                    }
                    else if (button == classificationNavigationButton)
                    {
                        TabClassification.Selected = true;
                    }
                    else if (button == bibliographyNavigationButton)
                    {
                        TabBibliography.Selected = true;
                    }
                    else if (button == multipleReferencesNavigationButton)
                    {
                        TabMultipleReferences.Selected = true;
                    }
                    else if (button == ambiguousReferencesNavigationButton)
                    {
                        TabAmbiguousReferences.Selected = true;
                    }
                    else if (button == quotationAffixesNavigationButton)
                    {
                        TabQuotationAffixes.Selected = true;
                    }
                    else if (button == replacementsNavigationButton)
                    {
                        TabReplacements.Selected = true;
                    }
                    else if (button == technicalInformationNavigationButton)
                    {
                        TabTechnicalInformation.Selected = true;
                    }
                }
                finally
                {
                    _userIsNavigatingPages = false;
                }
            }
        }

        #endregion

        #region Label Behavior

        private void showInExplorerLabel_LinkClicked(object sender, LinkLabelLinkClickedEventArgs e)
        {
            try
            {
                // Because of the `as` cast, a sender of any other type makes the method return
                // without doing anything.
                var label = sender as ZenlaNia.Controls.Label;
                if (label == null) return;

                if (label == showInExplorerLabel)
                {
                    string filePath = filePathEditor.Text;
                    // The /select switch makes Explorer open the containing folder with the file
                    // highlighted. The quotes keep a path that contains spaces together as one
                    // argument.
                    var argument = "/select, \"" + filePath + "\"";
                    // An empty path or a file that does not exist is ignored silently.
                    if (!string.IsNullOrEmpty(filePath) && File.Exists(filePath)) Process.Start("explorer.exe", argument);
                }
            }
            catch (Exception ex)
            {
                // Any exception, including one from Process.Start, is shown in an error box
                // captioned with ProductName instead of propagating.
                MessageBox.Show(this, ex.Message, ProductName, MessageBoxButtons.OK, MessageBoxIcon.Error);
            }
        }

        #endregion
    }
}
