/*
 * Event handlers for the main form's reference editor pane. A handler first finds the
 * label-and-editor pair that raised the event, looking in the core field list and then in the
 * additional field list. It then acts on the property id of that pair. Text editors fill their
 * drop-downs, show help on entry and write their text into the active reference when validated.
 * Link labels open menus, dialogs or identifier lookups. The URI locations repeater keeps the
 * preview and its own height in step with its data source. All handlers read and write the shared
 * _activeReference and _newReference fields.
 */
using Infragistics.Win.UltraWinGrid;
using Infragistics.Win.UltraWinToolbars;
using ZenlaNia.ApplicationInsights;
using ZenlaNia.Citavi.Citations;
using ZenlaNia.Citavi.DataExchange;
using ZenlaNia.Citavi.Metadata;
using ZenlaNia.Citavi.Shell.Controls;
using ZenlaNia.Citavi.Shell.Controls.Help;
using ZenlaNia.Citavi.Shell.Controls.Preview;
using ZenlaNia.Citavi.Shell.Controls.SmartRepeaters;
using ZenlaNia.Collections;
using ZenlaNia.Controls;
using ZenlaNia.Resources;
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Data;
using System.Drawing;
using System.Linq;
using System.Text.RegularExpressions;
using System.Threading;
using System.Windows.Forms;
using Timer = System.Windows.Forms.Timer;

namespace ZenlaNia.Citavi.Shell
{
    partial class MainForm
    {
        /// <summary>
        /// Adds a child reference to the active reference and makes the child active. If the active
        /// reference is still the unsaved new reference, it is first added to the project so that
        /// the child has a stored parent. The child gets the first type in the parent type's
        /// AllowedChildren. Each missing precondition (no parent, no type, no allowed child type)
        /// is traced to telemetry and ends the handler with no change.
        /// </summary>
        private void addChildReferenceLabel_LinkClicked(object sender, LinkLabelLinkClickedEventArgs e)
        {
            //
            // Add new reference
            //
            if (_activeReference == _newReference)
            {
                // The local copy keeps the object while _newReference is cleared, so the form
                // stops treating it as the unsaved placeholder. The reference returned by Add
                // becomes the active one.
                var newReference = _newReference;
                _newReference = null;
                ChangeActiveReference(Project.References.Add(newReference));
            }

            // ActiveReference can be null. _activeReference not!
            var parentReference = _activeReference;

            if (parentReference is null)
            {
                Telemetry.TrackTrace("Parent reference is null");
                return;
            }

            if (parentReference.ReferenceType is null)
            {
                Telemetry.TrackTrace("Parent reference type is null");
                return;
            }

            // An empty AllowedChildren is logged as a warning together with the parent type, since
            // the link then has nothing to create.
            if (!parentReference.ReferenceType.AllowedChildren.Any())
            {
                Telemetry.TrackTrace("Parent reference type  has NO AllowedChildren", SeverityLevel.Warning, new("ParentReferenceType", parentReference.ReferenceType));
                return;

            }

            var firstAllowedChildrenType = parentReference.ReferenceType.AllowedChildren.FirstOrDefault();

            // FirstOrDefault can still yield null if the collection holds a null entry, so this
            // second check is kept.
            if (firstAllowedChildrenType is null)
            {
                Telemetry.TrackTrace("Child reference type is null");
                return;
            }

            // The child is created under the parent with an empty string argument and then
            // replaces the parent as the active reference.
            var childReference = Project.References.Add(firstAllowedChildrenType, parentReference, string.Empty);
            ActiveReference = childReference;

            // A refresh deferred while switching references is run here, so the editors show the
            // new child before one of them takes focus.
            if (_refreshReferencePending) RefreshReference();

            // Puts the cursor in the first core field editor, which needs the core list to hold at
            // least one pair.
            _coreFieldsLabelAndEditorPairs[0].TextEditor.Select();
        }

        /// <summary>
        /// Fills a field's drop-down just before it opens. Editors that belong to neither pair list
        /// are ignored. Person and custom fields get the whole pair, because their refresh needs
        /// the property. The other lookup fields get only the editor. Properties without a case
        /// open their drop-down unchanged.
        /// </summary>
        private void bibliographicInformationTextEditor_BeforeDropDown(object sender, EventArgs e)
        {
            var textEditor = (TextEditor)sender;
            var labelAndEditorPair = _coreFieldsLabelAndEditorPairs.Find(item => item.TextEditor == textEditor);
            if (labelAndEditorPair == null) labelAndEditorPair = _additionalFieldsLabelAndEditorPairs.Find(item => item.TextEditor == textEditor);
            if (labelAndEditorPair == null) return;
            switch (labelAndEditorPair.Property.PropertyId)
            {
                case ReferencePropertyId.Authors:
                case ReferencePropertyId.Collaborators:
                case ReferencePropertyId.Editors:
                case ReferencePropertyId.Organizers:
                case ReferencePropertyId.Translators:
                case ReferencePropertyId.SeriesEditors:
                    RefreshPersonsEditor(labelAndEditorPair);
                    break;
                case ReferencePropertyId.Custom1:
                case ReferencePropertyId.Custom2:
                case ReferencePropertyId.Custom3:
                case ReferencePropertyId.Custom4:
                case ReferencePropertyId.Custom5:
                case ReferencePropertyId.Custom6:
                case ReferencePropertyId.Custom7:
                case ReferencePropertyId.Custom8:
                case ReferencePropertyId.Custom9:
                    RefreshCustomFieldEditor(labelAndEditorPair);
                    break;
                case ReferencePropertyId.ParentReference:
                    RefreshParentReferenceEditor(textEditor);
                    break;
                case ReferencePropertyId.Periodical:
                    RefreshPeriodicalEditor(textEditor);
                    break;
                case ReferencePropertyId.PlaceOfPublication:
                    RefreshPlaceOfPublicationsEditor(textEditor);
                    break;
                case ReferencePropertyId.Publishers:
                    RefreshPublishersEditor(textEditor);
                    break;
                case ReferencePropertyId.SeriesTitle:
                    RefreshSeriesTitleEditor(textEditor);
                    break;
                case ReferencePropertyId.SourceOfBibliographicInformation:
                    RefreshSourceOfBibliographicInformationEditor(textEditor);
                    break;
                default:
                    break;
            }
        }

        /// <summary>
        /// Shows the help text of the entered field, matched to the active reference's type.
        /// Senders that are not a TextEditor, editors that belong to no pair, and properties with
        /// HelpContext.None all return early. In those cases the verbose telemetry trace is not
        /// written either.
        /// </summary>
        private void bibliographicInformationTextEditor_Enter(object sender, EventArgs e)
        {
            if (sender is not TextEditor textEditor)
            {
                return;
            }

            var labelAndEditorPair = _coreFieldsLabelAndEditorPairs.Find(item => item.TextEditor == textEditor);
            labelAndEditorPair ??= _additionalFieldsLabelAndEditorPairs.Find(item => item.TextEditor == textEditor);
            if (labelAndEditorPair == null) return;
            var help = labelAndEditorPair.Property.HelpContext;
            if (help == HelpContext.None) return;
            helpBox.ShowHelp(help, _activeReference.ReferenceType);

            Telemetry.TrackTrace($"{nameof(MainForm)}.{nameof(bibliographicInformationTextEditor_Enter)}", SeverityLevel.Verbose, new("ReferenceProperty", labelAndEditorPair.Property.PropertyId.ToString()), new("Label", labelAndEditorPair.Label.Text));
        }

        /// <summary>
        /// Writes the edited text into the active reference. Many identifiers are normalised or
        /// rejected on the way. An invalid arXiv ID, DOI, PubMed ID or PMC ID shows a message,
        /// clears the editor and stores an empty value. Only a duplicate BibTeX key and a jump to a
        /// reference with the same ISBN set e.Cancel, which keeps the edit from completing. Fields
        /// without a special case are stored through the property descriptor as typed.
        /// </summary>
        private void bibliographicInformationTextEditor_Validating(object sender, CancelEventArgs e)
        {
            var textEditor = (TextEditor)sender;
            var labelAndEditorPair = _coreFieldsLabelAndEditorPairs.Find(item => item.TextEditor == textEditor);
            if (labelAndEditorPair == null) labelAndEditorPair = _additionalFieldsLabelAndEditorPairs.Find(item => item.TextEditor == textEditor);
            if (labelAndEditorPair == null) return;

            switch (labelAndEditorPair.Property.PropertyId)
            {
                case ReferencePropertyId.Authors:
                case ReferencePropertyId.Collaborators:
                case ReferencePropertyId.Editors:
                case ReferencePropertyId.Organizers:
                case ReferencePropertyId.Translators:
                case ReferencePropertyId.SeriesEditors:
                    // When the person list fails validation, the editor reverts to the value the
                    // reference already holds, so invalid text is not left on screen.
                    var valid = labelAndEditorPair.ValidatePersonsEditor(this, _activeReference);
                    if (!valid) textEditor.Text = labelAndEditorPair.Property.GetValueAsString(_activeReference);
                    break;
                case ReferencePropertyId.ArxivId:
                    var arxivId = textEditor.Text;
                    // Empty input skips the check and is stored as an empty ID.
                    if (!string.IsNullOrEmpty(arxivId))
                    {
                        // Only the regex's ID group is kept. Any other text that the pattern lets
                        // match around it is dropped, and the editor then shows the trimmed ID.
                        var match = ReferenceIdentifierSupport.ArxivRegex.Match(arxivId);
                        if (match.Success)
                        {
                            arxivId = match.Groups[@"ID"].Value;
                        }
                        else
                        {
                            MessageBox.Show(this, Strings.NotAValidArxivId, ProductName, MessageBoxButtons.OK, MessageBoxIcon.Asterisk);
                            arxivId = string.Empty;
                        }

                        textEditor.Text = arxivId;
                    }

                    _activeReference.ArxivId = arxivId;
                    break;
                case ReferencePropertyId.BibTeXKey:
                    // A BibTeX key must be unique among all other references in the project, while
                    // an empty key is always accepted. On a duplicate, nothing is stored and the
                    // editor keeps focus through e.Cancel.
                    if (!string.IsNullOrEmpty(textEditor.Text) && Project.References.Any(item => item != _activeReference && item.BibTeXKey == textEditor.Text))
                    {
                        MessageBox.Show(this, string.Format(Strings.BibTeXKeyDuplicate, textEditor.Text), ProductName, MessageBoxButtons.OK, MessageBoxIcon.Asterisk);
                        e.Cancel = true;
                    }
                    else
                    {
                        labelAndEditorPair.Property.SetValue(_activeReference, textEditor.Text);
                    }
                    break;
                case ReferencePropertyId.Doi:
                    // An invalid DOI is cleared before storing, so the reference receives an empty
                    // DOI and not the rejected text.
                    if (!string.IsNullOrEmpty(textEditor.Text) && !UriUtility.DoiRegex.IsMatch(textEditor.Text))
                    {
                        MessageBox.Show(this, Strings.NotAValidDoi, ProductName, MessageBoxButtons.OK, MessageBoxIcon.Asterisk);
                        textEditor.Text = string.Empty;
                    }
                    _activeReference.Doi = textEditor.Text;
                    break;
                case ReferencePropertyId.Isbn:
                    {
                        var isbn = textEditor.Text;
                        if (!string.IsNullOrEmpty(isbn))
                        {
                            // Warns only when another reference already carries this ISBN and the
                            // user has not told the program to ignore duplicates of this ISBN.
                            var referenceWithSameIsbn = Project.References.FindIsbn(isbn);
                            if (referenceWithSameIsbn is not null
                                && referenceWithSameIsbn != _activeReference
                                && !Program.Settings.Warnings.IgnoreReferenceIdentifierDuplicates.Contains(isbn))
                            {
                                using var messageBox = new CitaviMessageBox(this);
                                // Show already exsting Reference?
                                messageBox.Description = Strings.IsbnDuplicateWarning;
                                messageBox.OkButton.Text = Strings.Yes;
                                messageBox.CancelledButton.Text = Strings.No;
                                messageBox.Icon = MessageBoxIcon.Question;
                                messageBox.Caption = ProductName;
                                messageBox.DontShowAgainCheckBox.Text = Strings.IgnoreIsbnDuplicate;
                                messageBox.DontShowAgainCheckBox.Visible = true;
                                var result = messageBox.ShowDialog(this);
                                // Ticking "don't show again" adds this ISBN to the ignore list
                                // whatever button was pressed.
                                if (messageBox.DontShowAgainCheckBox.Checked)
                                {
                                    Program.Settings.Warnings.IgnoreReferenceIdentifierDuplicates.Add(isbn);
                                }
                                // Answering Yes switches to the existing reference and removes the
                                // one being edited from the project. The local variable keeps the
                                // edited reference so it can be removed after the switch.
                                // Returning here skips storing the ISBN and the final telemetry.
                                if (result == DialogResult.OK)
                                {
                                    var reference = ActiveReference;
                                    _activeReference = null;
                                    ActiveReference = referenceWithSameIsbn;
                                    Project.References.Remove(reference);
                                    e.Cancel = true;
                                    return;
                                }
                            }
                        }
                        // Reached for an empty ISBN, a unique ISBN, an ignored duplicate, or a No
                        // answer; the text is stored through the Isbn conversion.
                        _activeReference.Isbn = (Isbn)isbn;
                        break;
                    }
                case ReferencePropertyId.OnlineAddress:
                    _activeReference.OnlineAddress = textEditor.Text;
                    break;
                case ReferencePropertyId.PubMedId:
                    // A PubMed ID must pass IsNumeric; anything else is cleared and stored empty.
                    if (!string.IsNullOrEmpty(textEditor.Text) && !textEditor.Text.IsNumeric())
                    {
                        MessageBox.Show(this, Strings.NotAValidPubMedId, ProductName, MessageBoxButtons.OK, MessageBoxIcon.Asterisk);
                        textEditor.Text = string.Empty;
                    }

                    _activeReference.PubMedId = textEditor.Text;
                    break;
                case ReferencePropertyId.PmcId:
                    var pmcId = textEditor.Text;
                    if (!string.IsNullOrEmpty(pmcId))
                    {
                        // On a match, the ID group gets the "PMC" prefix back. For example, if the
                        // ID group captures "12345", both the editor and the reference get
                        // "PMC12345". A failed match shows a message and stores an empty ID.
                        var match = PmcIdCheck.Match(pmcId);
                        if (match.Success)
                        {
                            pmcId = "PMC" + match.Groups["ID"].Value;
                        }
                        else
                        {
                            MessageBox.Show(this, Strings.NotAValidPmcId, ProductName, MessageBoxButtons.OK, MessageBoxIcon.Asterisk);
                            pmcId = string.Empty;
                        }
                        textEditor.Text = pmcId;
                    }

                    _activeReference.PmcId = pmcId;
                    break;
                // These fields hand validation to the pair, which writes the result into the
                // active reference.
                case ReferencePropertyId.Periodical:
                    labelAndEditorPair.ValidatePeriodical(_activeReference);
                    break;
                case ReferencePropertyId.ParentReference:
                    labelAndEditorPair.ValidateParentReference(_activeReference);
                    break;
                case ReferencePropertyId.Publishers:
                    labelAndEditorPair.ValidatePublishersEditor(_activeReference);
                    break;
                case ReferencePropertyId.SeriesTitle:
                    labelAndEditorPair.ValidateSeriesTitle(_activeReference);
                    break;
                case ReferencePropertyId.Subtitle:
                    labelAndEditorPair.ValidateSubtitle(_activeReference);
                    break;
                case ReferencePropertyId.Title:
                    labelAndEditorPair.ValidateTitle(_activeReference);
                    break;
                case ReferencePropertyId.TitleSupplement:
                    labelAndEditorPair.ValidateTitleSupplement(_activeReference);
                    break;
                default:
                    labelAndEditorPair.Property.SetValue(_activeReference, textEditor.Text);
                    break;
            }

            // The logged value is read back from the reference after validation, so it shows what
            // was stored rather than the raw editor text.
            Telemetry.TrackTrace($"{nameof(MainForm)}.{nameof(bibliographicInformationTextEditor_Validating)}", SeverityLevel.Verbose, new("ReferenceProperty", labelAndEditorPair.Property.PropertyId), new("Label", labelAndEditorPair.Label.Text), new("Value", labelAndEditorPair.Property.GetValueAsString(_activeReference)));
        }

        private void childReferencesLabel_LinkClicked(object sender, LinkLabelLinkClickedEventArgs e)
        {
            // Opens the toolbar manager's popup tool with this key at the pointer position.
            MainTBM.ShowPopup("ChildReferencesContextMenu");
        }

        /// <summary>
        /// Runs the action behind a field label that is styled as a link. Normal-style labels and
        /// senders that are not a ZenlaNia label are ignored. The field's editor is selected first.
        /// For the identifier fields, Validate() then commits the typed identifier through the
        /// Validating handler before title data is completed from it, and a failed validation stops
        /// the action. Property ids without a case only move the focus.
        /// </summary>
        private void labelAndEditorPair_LinkLabelClicked(object sender, LinkLabelLinkClickedEventArgs e)
        {
            if (sender is not ZenlaNia.Controls.Label label || label.Style == LabelStyle.Normal)
            {
                return;
            }

            var labelAndEditorPair = _coreFieldsLabelAndEditorPairs.Find(item => item.Label == sender);
            labelAndEditorPair ??= _additionalFieldsLabelAndEditorPairs.Find(item => item.Label == sender);
            if (labelAndEditorPair == null) return;
            labelAndEditorPair.TextEditor.Select();

            switch (labelAndEditorPair.Property.PropertyId)
            {
                case ReferencePropertyId.AffiliationsInfo:
                    // Affiliation info and notes are shown in the right pane's preview tab, which
                    // is made active first.
                    ActiveRightPaneTab = RightPaneTab.Preview;
                    PreviewControl.ShowReferenceAffiliationPreview(_activeReference);
                    break;
                case ReferencePropertyId.Authors:
                case ReferencePropertyId.Collaborators:
                case ReferencePropertyId.Editors:
                case ReferencePropertyId.Organizers:
                case ReferencePropertyId.Translators:
                case ReferencePropertyId.SeriesEditors:
                    EditPersons(labelAndEditorPair);
                    break;
                case ReferencePropertyId.CreatedBy:
                case ReferencePropertyId.ModifiedBy:
                    ProjectShell.ShowCreatedByModifedByForm(this, _activeReference);
                    break;
                case ReferencePropertyId.ArxivId:
                    if (!Validate()) return;
                    ReferenceUtility.CompleteTitleData(ActiveReference, this, ReferenceIdentifierType.Arxiv);
                    break;
                case ReferencePropertyId.BibTeXKey:
                    EditBibTeXKey(labelAndEditorPair);
                    break;
                case ReferencePropertyId.CitationKey:
                    EditCitationKey(labelAndEditorPair);
                    break;
                case ReferencePropertyId.Custom1:
                case ReferencePropertyId.Custom2:
                case ReferencePropertyId.Custom3:
                case ReferencePropertyId.Custom4:
                case ReferencePropertyId.Custom5:
                case ReferencePropertyId.Custom6:
                case ReferencePropertyId.Custom7:
                case ReferencePropertyId.Custom8:
                case ReferencePropertyId.Custom9:
                    EditCustomField(labelAndEditorPair);
                    break;
                case ReferencePropertyId.Doi:
                    if (!Validate()) return;
                    ReferenceUtility.CompleteTitleData(ActiveReference, this, ReferenceIdentifierType.Doi);
                    break;
                case ReferencePropertyId.Isbn:
                    if (!Validate()) return;
                    ReferenceUtility.CompleteTitleData(ActiveReference, this, ReferenceIdentifierType.Isbn);
                    break;
                case ReferencePropertyId.Notes:
                    ActiveRightPaneTab = RightPaneTab.Preview;
                    PreviewControl.ShowReferenceNotesPreview(_activeReference);
                    break;
                case ReferencePropertyId.OfflinePageCount:
                    EditPageCountNumeralSystem(labelAndEditorPair);
                    break;
                case ReferencePropertyId.OfflinePageRange:
                    EditPageRangeNumeralSystem(labelAndEditorPair);
                    break;
                case ReferencePropertyId.PubMedId:
                    if (!Validate()) return;
                    ReferenceUtility.CompleteTitleData(ActiveReference, this, ReferenceIdentifierType.PubMedId);
                    break;
                case ReferencePropertyId.PmcId:
                    if (!Validate()) return;
                    ReferenceUtility.CompleteTitleData(ActiveReference, this, ReferenceIdentifierType.PmcId);
                    break;
            }
        }

        private void parentReferenceLabel_LinkClicked(object sender, LinkLabelLinkClickedEventArgs e)
        {
            // Only the core field list is searched for the parent reference editor. If the editor
            // already has focus, its pending text is validated and stored. Otherwise it gets
            // focus. Either way the popup opens afterwards.
            var labelAndEditorPair = _coreFieldsLabelAndEditorPairs.Find(item => item.Property == ReferencePropertyDescriptor.ParentReference);
            if (labelAndEditorPair == null) return;
            if (labelAndEditorPair.TextEditor.Focused) labelAndEditorPair.TextEditor.Validate();
            else labelAndEditorPair.TextEditor.Focus();
            MainTBM.ShowPopup("ParentReferenceContextMenu");
        }

        private void referenceTypeLabel_LinkClicked(object sender, LinkLabelLinkClickedEventArgs e)
        {
            // Opens the dialog for choosing the type of the active reference.
            ProjectShell.ShowReferenceTypeSelectionDialog(this, ActiveReference);
        }

        private void showMoreFieldsLabel_LinkClicked(object sender, LinkLabelLinkClickedEventArgs e)
        {
            // Opens the form that lists the additional fields of the active reference.
            ProjectShell.ShowAdditionalFieldsForm(_activeReference);
        }

        /// <summary>
        /// Keeps the preview on the location selected in the repeater, unless form events are
        /// suspended. The first argument is true while either location repeater has focus.
        /// </summary>
        private void uriLocationsSmartRepeater_ActiveListItemChanged(object sender, EventArgs e)
        {
            if (EventsSuspended) return;

            RefreshPreview(uriLocationsSmartRepeater.Focused || locationsSmartRepeater.Focused, false);
        }

        /// <summary>
        /// Runs before the URI location collection changes. In the full-screen preview form, a
        /// reset that includes the location being previewed closes the form, since that location is
        /// going away. In the main form, the repeater height is fitted to its data source.
        /// </summary>
        private void uriLocationsSmartRepeater_DataSourceCollectionChanging(object sender, CollectionChangedEventArgs<Location> e)
        {
            if (IsPreviewFullScreenForm)
            {
                if (e.ChangeType == CollectionChangeType.Reset
                    && e.Records.Select(r => r.Item).Contains(PreviewControl.ActiveLocation))
                {
                    Close();
                }
            }
            else
            {
                RefreshUriLocationsSmartRepeaterHeight(uriLocationsSmartRepeater.DataSource);
            }
        }

        /// <summary>
        /// Runs after the URI location collection changed; it returns at once while the form is
        /// being disposed. After an added location, an empty reference has its title data completed
        /// under a progress dialog, and the first added location is then selected. After a change,
        /// the preview reloads only when the previewed location was reset or its address changed.
        /// After a reset that leaves no locations, the preview is refreshed.
        /// </summary>
        private async void uriLocationsSmartRepeater_DataSourceCollectionChanged(object sender, CollectionChangedEventArgs<Location> e)
        {
            if (Disposing || IsDisposed) return;

            RefreshRightPanePreviewTools();

            switch (e.ChangeType)
            {
                case CollectionChangeType.Add:
                    // An add without records is traced as a warning and ends the handler, since
                    // there would be no location to select below.
                    if (!e.HasRecords)
                    {
                        Telemetry.TrackTrace($"{nameof(MainForm)}.uriLocationsSmartRepeater_DataSource_CollectionChanged has unexpected parameters", SeverityLevel.Warning,
                                             new(nameof(e), e) );
                        return;
                    }

                    if (_activeReference.AreCoreFieldsEmpty())
                    {
                        // Runs inside the progress dialog and waits synchronously for the async
                        // completion, with overrideData set to true. The dialog callback returns a
                        // plain bool, not a task.
                        bool RunCompleteTitleData(IProgress<string> progress)
                        {
                            progress.ReportSafe(Strings.ImportCompleteTitleData);
                            return AsyncHelper.RunSync(() => _activeReference.CompleteTitleDataAsync(overrideData: true));
                        }

                        try
                        {
                            // Cancelling the dialog is ignored. Any other exception is sent to
                            // telemetry, so the new location is still selected afterwards.
                            await GenericProgressDialog.RunFunc<bool>(this, RunCompleteTitleData);
                        }
                        catch (OperationCanceledException)
                        {
                            //Ignored
                        }
                        catch (Exception ignored)
                        {
                            Telemetry.TrackException(ignored);
                        }
                    }

                    uriLocationsSmartRepeater.SelectAndActivate(e.Records.First().Item);
                    break;
                case CollectionChangeType.Change:
                    // Reloads only while the reference editor shows the preview tab with a
                    // location in it, so changes to other locations do not disturb the preview.
                    if (e.HasRecords && ActiveWorkspace == MainFormWorkspace.ReferenceEditor && ActiveRightPaneTab == RightPaneTab.Preview
                        && PreviewControl.ActiveLocation is not null)
                    {
                        var record = e.Records.FirstOrDefault(r => r.Item == PreviewControl.ActiveLocation);

                        if (record is not null && record.Trigger is not null && (record.Trigger.IsReset
                            || record.Trigger.Property is not null && record.Trigger.Property == LocationPropertyDescriptor.Address))
                        {
                            // ContentOnly reloads the location's content after its address changed
                            // or the location was reset.
                            PreviewControl.ShowLocationPreview(PreviewControl.ActiveLocation, PreviewBehaviour.ContentOnly);
                        }
                    }
                    break;
                case CollectionChangeType.Reset:
                    if (!uriLocationsSmartRepeater.DataSource.Any())
                    {
                        RefreshPreview();
                    }
                    break;
            }
        }
    }
}
