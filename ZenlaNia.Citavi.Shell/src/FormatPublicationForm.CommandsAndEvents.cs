/*
 * Dispatches toolbar and button commands for a form that scans documents for citation
 * placeholders, lets the user assign references to them, and formats the publication.
 * PerformCommand maps a string key to an action: moving, adding, rescanning or removing documents
 * in both _publication.RawFileFormatCitationDocuments and mainTree, assigning references, toggling
 * format options, and opening help, setup or style dialogs. A handled key falls through to
 * base.PerformCommand, and any exception goes to HandlePerformCommandException. The event handlers
 * forward button clicks into PerformCommand, react to checkbox changes in the display list, and
 * drive two BackgroundWorkers whose progress and completion events update the status bar panels
 * and store the result in _lastResult. Shared state includes _publication, _previewSize,
 * _lastStatusBarDocument and _cancelBackgroundWorker; the status bar cancel button sets the last
 * one and the progress handler reads it.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Windows.Forms;
using System.Xml;
using Gibraltar.Agent;
using Infragistics.Win;
using Infragistics.Win.UltraWinStatusBar;
using Infragistics.Win.UltraWinToolbars;
using Infragistics.Win.UltraWinTree;
using ZenlaNia.Citavi;
using ZenlaNia.Citavi.Shell;
using ZenlaNia.Citavi.Citations;
using ZenlaNia.Controls;
using ZenlaNia.Resources;
using System.Runtime.InteropServices;

namespace ZenlaNia.Citavi.Shell
{
    public partial class FormatPublicationForm : ProjectShellForm
    {
        /// <summary>
        /// Some keys end with return, such as when nothing is selected, no text editor is active or
        /// a dialog is cancelled; these skip base.PerformCommand. Keys that end with break continue
        /// to the base call after the switch.
        /// </summary>
        protected override void PerformCommand(string key, ToolBase tool, ListToolItem listToolItem, object tag)
        {
            #region try
            try
            {
                switch(key)
                {
                    #region CreateFilterWithCitedReferences
                    // Collects the distinct references behind bibliography, in-text and footnote
                    // citations, in that order. List.Contains keeps each reference once, so a
                    // reference cited in all three lists is added only once. With no publication
                    // or no citations, the filter is built from an empty list.
                    case "CreateFilterWithCitedReferences":
                        var references = new List<Reference>();
                        if(_publication != null && _publication.HasCitations)
                        {
                            foreach(BibliographyCitation citation in _publication.CitationManager.BibliographyCitations)
                            {
                                // The as-cast skips any citation whose Reference is not a
                                // Reference instance.
                                var reference = citation.Reference as Reference;
                                if(reference != null && !references.Contains(reference))
                                    references.Add(reference);
                            }
                            foreach(InTextCitation citation in _publication.CitationManager.InTextCitations)
                            {
                                var reference = citation.Reference as Reference;
                                if(reference != null && !references.Contains(reference))
                                    references.Add(reference);
                            }
                            foreach(FootnoteCitation citation in _publication.CitationManager.FootnoteCitations)
                            {
                                var reference = citation.Reference as Reference;
                                if(reference != null && !references.Contains(reference))
                                    references.Add(reference);
                            }
                        }
                        var filter = new ReferenceFilter(references, ReferenceFilterTypeInternal.CitedReferences);
                        // ReplaceBy swaps the primary main form's whole filter set for this single
                        // filter instead of adding it to the existing filters.
                        ProjectShell.PrimaryMainForm.ReferenceEditorFilterSet.Filters.ReplaceBy(new List<ReferenceFilter> { filter });
                        break;
                    #endregion

                    #region Copy
                    case "Copy":
                        // Copy acts only when the resolved active control implements ITextEditor.
                        // Otherwise the command returns without the base call.
                        var textEditor = ControlUtility.GetActiveControlResolved(this) as ITextEditor;
                        if(textEditor == null)
                            return;
                        textEditor.Copy();
                        break;
                    #endregion

                    #region EditMoveDown
                    case "EditMoveDown":
                        // Only a selected node tagged with a document can be moved, so placeholder
                        // and entry nodes are ignored here.
                        if(mainTree.SelectedNodes.Count == 0 || !(mainTree.SelectedNodes[0].Tag is RawFileFormatCitationDocument))
                            return;
                        var downNode = mainTree.SelectedNodes[0];
                        var downMoveDown = (RawFileFormatCitationDocument)mainTree.SelectedNodes[0].Tag;
                        // The data list moves first, then the tree node is repositioned by the
                        // same offset, so document order and node order stay in step. For example,
                        // a document at index 2 goes to 3 in both. Reselecting the node keeps it
                        // selected after the move.
                        _publication.RawFileFormatCitationDocuments.Move(downMoveDown.Index + 1, downMoveDown);
                        downNode.Reposition(mainTree.Nodes, downNode.Index + 1);
                        downNode.Selected = true;
                        break;
                    #endregion

                    #region EditMoveUp
                    case "EditMoveUp":
                        if(mainTree.SelectedNodes.Count == 0 || !(mainTree.SelectedNodes[0].Tag is RawFileFormatCitationDocument))
                            return;
                        var node = mainTree.SelectedNodes[0];
                        var moveUp = (RawFileFormatCitationDocument)mainTree.SelectedNodes[0].Tag;
                        // Mirrors EditMoveDown with an offset of -1, applied to the data list
                        // first and then to the tree node.
                        _publication.RawFileFormatCitationDocuments.Move(moveUp.Index - 1, moveUp);
                        node.Reposition(mainTree.Nodes, node.Index - 1);
                        node.Selected = true;
                        break;
                    #endregion

                    #region EditShowReference
                    case "EditShowReference":
                        // Hands the active reference to the primary main form and brings that
                        // window forward. It does nothing when no reference is active.
                        if(_activeReference != null)
                        {
                            ProjectShell.PrimaryMainForm.ActiveReference = _activeReference;
                            Program.ActivateForm(ProjectShell.PrimaryMainForm);
                        }
                        break;
                    #endregion

                    #region Close
                    case "Close":
                        Close();
                        break;
                    #endregion

                    #region FileOpenOriginalDocument
                    case "FileOpenOriginalDocument":
                        if(mainTree.SelectedNodes.Count == 0)
                            return;
                        var currentNode = mainTree.SelectedNodes[0];
                        // The selection may be a placeholder or entry node, so the loop walks up
                        // through parents to the enclosing document node. If no document node is
                        // found, the command stops.
                        while(currentNode != null && !(currentNode.Tag is RawFileFormatCitationDocument))
                            currentNode = currentNode.Parent;
                        if(currentNode == null)
                            break;
                        try
                        {
                            var path = ((RawFileFormatCitationDocument)currentNode.Tag).FileName;
                            Cursor = Cursors.WaitCursor;
                            // Process.Start opens the file with the application associated with it
                            // in the shell. Any failure is shown as an error box, and the finally
                            // block restores the cursor either way.
                            System.Diagnostics.Process.Start(path);
                        }
                        catch(Exception ex)
                        {
                            MessageBox.Show(this, ex.Message, ProductName, MessageBoxButtons.OK, MessageBoxIcon.Error);
                        }
                        finally
                        {
                            Cursor = Cursors.Default;
                        }

                        break;
                    #endregion

                    #region FileAdd

                    case "FileAdd":

                        string[] fileNames = null;

                        using (var openFileDialog = new OpenFileDialog())
                        {
                            openFileDialog.Filter = FileDialogFilters.FormatPublication;
                            openFileDialog.Multiselect = true;

                            //If the current directory is the installation directory, start in the user directory.
                            if (Environment.CurrentDirectory == Program.Engine.DesktopEngineConfiguration.GetFolderPath(CitaviFolder.Installation))
                                openFileDialog.InitialDirectory = Environment.GetFolderPath(Environment.SpecialFolder.Personal);

                            // FileNames are taken only when the dialog returns OK. Cancelling
                            // leaves fileNames null, and the command then returns.
                            if (openFileDialog.ShowDialog(this) == DialogResult.OK)
                                fileNames = openFileDialog.FileNames;
                        }

                        if (fileNames == null) 
                            return;

                        // COM and XML exceptions both show the password-protected message and are
                        // logged as warnings. Any other exception shows its own message. The
                        // finally block refreshes the format button, restores the cursor and
                        // reactivates the form, whether or not adding succeeded.
                        try
                        {
                            Cursor = Cursors.WaitCursor;
                            AddFiles(fileNames);
                        }
                        catch (COMException ex)
                        {
                            Gibraltar.Agent.Log.Warning(ex, string.Empty, ex.Message);
                            MessageBox.Show(this, Resources.Strings.FormattableDocumentIsPasswordProtected, ProductName, MessageBoxButtons.OK, MessageBoxIcon.Warning);
                        }
                        catch (XmlException exc)
                        {
                            Gibraltar.Agent.Log.Warning(exc, string.Empty, exc.Message);
                            MessageBox.Show(this, Resources.Strings.FormattableDocumentIsPasswordProtected, ProductName, MessageBoxButtons.OK, MessageBoxIcon.Warning);
                        }
                        catch (Exception ex)
                        {
                            MessageBox.Show(this, ex.Message, ProductName, MessageBoxButtons.OK, MessageBoxIcon.Error);
                        }
                        finally
                        {
                            UpdateFormatButton();
                            Cursor = Cursors.Default;
                            Activate();
                        }
                        break;
                    #endregion

                    #region RecentList
                    case "RecentList":
                        // The recent-file list item carries its IMruFile in Tag.
                        var file = (IMruFile)listToolItem.Tag;
                        AddFiles(file);
                        break;
                    #endregion

                    #region FileFormatPublication
                    case "FileFormatPublication":
                        FormatPublication();
                        break;
                    #endregion

                    #region FileRemoveDocument
                    case "FileRemoveDocument":

                        try
                        {
                            if (mainTree.SelectedNodes.Count == 0)
                                return;

                            if (mainTree.SelectedNodes.Count == 0)
                                return;

                            // Walks up to the document node, then makes it the active node and the
                            // only selected node before it is removed.
                            var removeDocumentNode = mainTree.SelectedNodes[0];
                            while (removeDocumentNode != null && !(removeDocumentNode.Tag is RawFileFormatCitationDocument))
                                removeDocumentNode = removeDocumentNode.Parent;

                            if (removeDocumentNode != null)
                            {
                                mainTree.ActiveNode = removeDocumentNode;
                                mainTree.SelectedNodes.Clear();
                                removeDocumentNode.Selected = true;
                            }

                            // The document is removed from the publication before the citation
                            // manager refresh starts; only then is the node deselected and removed
                            // from the tree. Failures here are only logged as warnings, with no
                            // message box. UpdateFormatButton runs in finally either way.
                            _publication.RawFileFormatCitationDocuments.Remove((RawFileFormatCitationDocument)removeDocumentNode.Tag);
                           
                            RefreshCitationManagerAsync();

                            removeDocumentNode.Selected = false;
                            mainTree.Nodes.Remove(removeDocumentNode);
                        }
                        catch (Exception ex)
                        {
                            Gibraltar.Agent.Log.Warning(ex, string.Empty, ex.Message);
                        }
                        finally
                        {
                            UpdateFormatButton();
                        }

                        break;
                    #endregion

                    #region FileRescanDocument
                    case "FileRescanDocument":

                        if (mainTree.SelectedNodes.Count == 0)
                            return;

                        // Resolves the document node the same way as FileRemoveDocument: walk up
                        // to the enclosing document node, then make it the active and only
                        // selected node.
                        var rescanDocumentNode = mainTree.SelectedNodes[0];
                        while (rescanDocumentNode != null && !(rescanDocumentNode.Tag is RawFileFormatCitationDocument))
                            rescanDocumentNode = rescanDocumentNode.Parent;

                        if (rescanDocumentNode != null)
                        {
                            mainTree.ActiveNode = rescanDocumentNode;
                            mainTree.SelectedNodes.Clear();
                            rescanDocumentNode.Selected = true;
                        }

                        try
                        {
                            // Tree events are disabled and drawing is suspended while the node is
                            // removed and rescanned, so selection handlers such as
                            // mainTree_AfterSelect do not run on the intermediate states. The
                            // finally block re-enables both.
                            mainTree.EventManager.AllEventsEnabled = false;
                            mainTree.BeginUpdate();

                            var fileName = ((RawFileFormatCitationDocument)rescanDocumentNode.Tag).FileName;
                            Cursor = Cursors.WaitCursor;
                            // The index is captured before removal and passed to ScanDocument, so
                            // the rescanned document can return to the same position.
                            var position = rescanDocumentNode.Index;
                            _publication.RawFileFormatCitationDocuments.Remove((RawFileFormatCitationDocument)rescanDocumentNode.Tag);
                            mainTree.Nodes.Remove(rescanDocumentNode);
                            var scannedNode = ScanDocument(fileName, position);

                            // A null result from ScanDocument only refreshes the preview.
                            // Otherwise the new node is selected and OnPublicationScanned runs.
                            if (scannedNode == null)
                                UpdatePreview();
                            else
                            {
                                scannedNode.Selected = true;
                                OnPublicationScanned();
                            }

                        }
                        catch (Exception ex)
                        {
                            MessageBox.Show(this, ex.Message, ProductName, MessageBoxButtons.OK, MessageBoxIcon.Error);
                        }
                        finally
                        {
                            mainTree.EventManager.AllEventsEnabled = true;
                            mainTree.EndUpdate();
                            UpdateFormatButton();
                            Cursor = Cursors.Default;
                        }

                        break;
                    #endregion

                    #region FormatAssignReference
                    case "FormatAssignReference":

                        if (mainTree.SelectedNodes.Count == 0)
                            return;

                        RawFileFormatPlaceholder placeholder = null;
                        RawFileFormatPlaceholderEntry placeholderEntry = null;

                        // On an entry node, that entry is used directly. On a placeholder with no
                        // entries, a new entry is created later from the chosen reference, and
                        // with exactly one entry that entry is reused. With two or more entries
                        // the command returns, because there is no single entry to change.
                        if (mainTree.SelectedNodes[0].Tag is RawFileFormatPlaceholderEntry)
                            placeholderEntry = (RawFileFormatPlaceholderEntry)mainTree.SelectedNodes[0].Tag;
                        else if (mainTree.SelectedNodes[0].Tag is RawFileFormatPlaceholder)
                        {
                            placeholder = (RawFileFormatPlaceholder)mainTree.SelectedNodes[0].Tag;

                            switch (placeholder.RawFileFormatEntries.Count)
                            {
                                case 0:
                                    break;
                                case 1:
                                    placeholderEntry = placeholder.RawFileFormatEntries[0];
                                    break;
                                default:
                                    return;
                            }
                        }
                        else
                            return;

                        // A null or empty choice leaves everything unchanged and ends with break,
                        // so the base call still runs. Only the first chosen reference is
                        // assigned.
                        var chosenReferences = ProjectShell.ShowChooseReferenceDialog(this, ChooseReferenceContext.AssignReferenceToPlaceholder);

                        if (chosenReferences == null || chosenReferences.Count == 0)
                            break;

                        if (placeholderEntry == null)
                            placeholderEntry = placeholder.AssignEntry(chosenReferences[0]);
                        else
                            placeholderEntry.Reference = chosenReferences[0];

                        // The entry text is rebuilt and _lastStatusBarDocument is reset to null.
                        // Then the citation manager, tree and preview are refreshed in that order
                        // and OnPublicationScanned is raised.
                        placeholderEntry.BuildText();
                        _lastStatusBarDocument = null;
                        RefreshCitationManagerAsync();
                        UpdateTree();
                        UpdatePreview();
                        OnPublicationScanned();

                        break;
                    #endregion

                    #region Format
                    // All format option keys share PerformFormatChange, which receives the key to
                    // tell them apart.
                    case "FormatBibCit":
                    case "FormatBibOnly":
                    case "FormatTextCit":
                    case "FormatFootCit":
                    case "FormatPersonOnly":
                    case "FormatYearOnly":
                    case "FormatNoPar":
                    case "FormatNoBib":
                    case "FormatPageNumbers":
                        PerformFormatChange(key);
                        break;
                    #endregion

                    #region FormatIgnoreSequenceNumbers
                    case "FormatIgnoreSequenceNumbers":

                        if (_publication == null)
                            break;

                        // The flag is toggled first. The toolbar button's Checked state is then
                        // set while toolbar events are disabled, so the change does not raise a
                        // tool event that would run this command again.
                        _publication.IgnoreSequenceNumbers = !_publication.IgnoreSequenceNumbers;
                        toolbarsManager.EventManager.AllEventsEnabled = false;
                        ((StateButtonTool)toolbarsManager.Tools["FormatIgnoreSequenceNumbers"]).Checked = _publication.IgnoreSequenceNumbers;
                        toolbarsManager.EventManager.AllEventsEnabled = true;

                        if (_publication.RawFileFormatCitationDocuments.Count == 0)
                            break;

                        // With at least one document, the FileRescanDocument command is run so the
                        // new setting takes effect on the scanned placeholders.
                        PerformCommand("FileRescanDocument", null);
                        break;
                    #endregion

                    #region Help

                    // The help, setup and citation style keys forward to shared helpers.
                    // EditCitationStyles and ChangeCitationStyle open the same list dialog and
                    // differ only in the boolean argument.
                    case "HelpLiveUpdate":
                        Program.CheckForCitaviUpdate(this, true, false);
                        break;

                    case "HelpCitaviManual":
                    case "HelpCitaviManualShort":
                        OnlineLinks.ShowCitaviOnlineManual(this);
                        break;

                    case "HelpInfo":
                        ProjectShell.ShowAboutDialog(this);
                        break;

                    case "HelpLicense":
                        ProjectShell.ShowLicenseDialog(this);
                        break;

                    case "HelpCitaviOnlineSupport":
                    case "HelpCitaviOnlineSupportShort":
                        OnlineLinks.ShowCitaviOnlineSupport(this);
                        break;

                    case "HelpCitaviOnlineFeedback":
                        OnlineLinks.ShowCitaviOnlineFeedback(this);
                        break;

                    case "HelpCitaviOnlineFAQ":
                    case "HelpCitaviOnlineFAQShort":
                        OnlineLinks.ShowCitaviOnlineFAQ(this);
                        break;

                    case "HelpCitaviOnline":
                        OnlineLinks.ShowCitaviOnline(this);
                        break;

                    case "HelpSetupUSBInstallation":
                        Program.Engine.CitaviSetup.RunUSBInstallation();
                        break;

                    case "HelpSetupChange":
                        Program.Engine.CitaviSetup.ChangeInstallation();
                        break;

                    case "HelpSetupRepair":
                        Program.Engine.CitaviSetup.RepairInstallation();
                        break;


                    case "HelpBuyCitavi":
                        OnlineLinks.BuyCitavi(this, true);
                        break;

                    case "EditCitationStyles":
                        ProjectShell.ShowCitationStyleListDialog(this, true);
                        break;

                    case "ChangeCitationStyle":
                        ProjectShell.ShowCitationStyleListDialog(this, false);
                        break;
                    #endregion

                    #region CitationStyleList
                    case "CitationStyleList":
                        // Loads the style matching the list item's Id into the project settings.
                        // The editor's selection is set only when it differs, so an unchanged
                        // selection is not assigned again.
                        Project.ProjectUserSettings.CitationStyle = Program.Engine.CitationStyleManager.Get(((KnownCitationStyle)listToolItem.Tag).Id);
                        if (citationStyleEditor.SelectedItem != (KnownCitationStyle)listToolItem.Tag)
                            citationStyleEditor.SelectedItem = (KnownCitationStyle)listToolItem.Tag;
                        break;
                    #endregion

                    #region ShowPublicationAssistant
                    case "ShowPublicationAssistant":
                        ProjectShell.ShowPublicationAssistant();
                        break;
                    #endregion

                    #region ViewPreviewSmall
                    // The preview presets are 200, 400 and 800. Each stores the size and then
                    // re-renders the preview RTF.
                    case "ViewPreviewSmall":
                        _previewSize = 200;
                        RefreshPreviewRtf();
                        break;
                    #endregion

                    #region ViewPreviewDefault
                    case "ViewPreviewDefault":
                        _previewSize = 400;
                        RefreshPreviewRtf();
                        break;
                    #endregion

                    #region ViewPreviewLarge
                    case "ViewPreviewLarge":
                        _previewSize = 800;
                        RefreshPreviewRtf();
                        break;
                    #endregion

                    #region WindowList
                    case "WindowList":
                        ProjectShell.ActivateWindowListForm(this, listToolItem);
                        break;
                    #endregion

                    #region None
                    // Unknown keys are reported through HandlePerformCommandException with a null
                    // exception and still reach base.PerformCommand afterwards.
                    default:
                        HandlePerformCommandException(null, key, tool, listToolItem);
                        break;
                    #endregion
                }
                #endregion

                base.PerformCommand(key, tool, listToolItem, tag);
            }
            catch(Exception ex)
            {
                // Exceptions from any case, and from the base call, go to the same handler
                // together with the key and tool.
                HandlePerformCommandException(ex, key, tool, listToolItem);
            }
        }


        /// <summary>
        /// Routes the button through the FormatAssignReference command, so it follows the same
        /// selection rules as the toolbar tool.
        /// </summary>
        private void assignReferenceButton_Click(object sender, EventArgs e)
        {
            PerformCommand("FormatAssignReference", null);
        }

        private void cancelledButton_Click(object sender, EventArgs e)
        {
            Close();
        }

        /// <summary>
        /// When a style change completes, the citation manager, tree, preview and preview RTF are
        /// refreshed and OnPublicationScanned is raised.
        /// </summary>
        private void CitationStyle_ChangeComplete(object sender, EventArgs e)
        {
            RefreshCitationManagerAsync();
            UpdateTree();
            UpdatePreview();
            RefreshPreviewRtf();
            OnPublicationScanned();
        }

        private void citationStyleEditor_AutoCompleted(object sender, EventArgs e)
        {
            // Ignored while _eventsSuspended is set. The style changes only when the publication
            // already has a style and the editor has a selection.
            if (_eventsSuspended)
                return;

            if (_publication.CitationStyle != null && citationStyleEditor.SelectedItem != null)
            {
                var citationStyleInformation = (KnownCitationStyle)citationStyleEditor.SelectedItem;
                // The style is loaded from the chosen known-style entry.
                ChangeCitationStyle(Program.Engine.CitationStyleManager.Get(citationStyleInformation));
            }
        }

        private void citationStyleEditor_MouseUp(object sender, MouseEventArgs e)
        {
            // A right click opens the toolbar manager's standard context menu over the style
            // editor.
            if (e.Button == MouseButtons.Right)
                toolbarsManager.ShowPopup("StandardContextMenu");
        }

        private void citationStyleLabel_LinkClicked(object sender, LinkLabelLinkClickedEventArgs e)
        {
            // The list dialog's return value is passed to RefreshCitationStyleList to update the
            // editor's list.
            RefreshCitationStyleList(ProjectShell.ShowCitationStyleListDialog(this, false));
        }

        private void displayCollection_ListChanged(object sender, ListChangedEventArgs e)
        {
            // Reacts only to an ItemChanged event on the Checked property, and only while a node
            // with a Tag is selected.
            if (mainTree.SelectedNodes.Count == 0 || mainTree.SelectedNodes[0].Tag == null)
                return;

            if (e.ListChangedType != ListChangedType.ItemChanged || e.PropertyDescriptor.Name != "Checked")
                return;

            // e.NewIndex identifies the display item whose checkbox changed.
            var displayItem = _displayCollection[e.NewIndex];

            RawFileFormatPlaceholderEntry placeholderEntry;
            var placeholder = mainTree.SelectedNodes[0].Tag as RawFileFormatPlaceholder;

            // Resolves the target entry. An entry node is used directly. On a placeholder with no
            // entries, unchecking does nothing and checking creates an entry for the item's
            // reference. A placeholder with entries uses its first entry. Other tag types return.
            if (placeholder == null)
            {
                var entry = mainTree.SelectedNodes[0].Tag as RawFileFormatPlaceholderEntry;

                if (entry == null)
                    return;

                placeholderEntry = entry;
            }
            else if (placeholder.RawFileFormatEntries.Count == 0)
            {
                if (!displayItem.Checked)
                    return;
                placeholderEntry = placeholder.AssignEntry(displayItem.Reference);
            }
            else
                placeholderEntry = placeholder.RawFileFormatEntries[0];

            // Checking assigns the item's reference, rebuilds the entry text and runs the usual
            // refresh sequence, then returns.
            if (displayItem.Checked)
            {
                placeholderEntry.Reference = displayItem.Reference;
                placeholderEntry.BuildText();
                _lastStatusBarDocument = null;
                RefreshCitationManagerAsync();
                UpdateTree();
                UpdatePreview();
                OnPublicationScanned();
                return;
            }

            // When unchecked, a manually assigned entry is removed from its placeholder. A scanned
            // entry keeps its place but loses its reference, and its text is rebuilt. The same
            // refresh sequence follows.
            if (placeholderEntry.IsManuallyAssigned)
                placeholderEntry.RawFileFormatPlaceholder.RemoveAssignedEntry();
            else
            {
                placeholderEntry.Reference = null;
                placeholderEntry.BuildText();
            }

            _lastStatusBarDocument = null;
            RefreshCitationManagerAsync();
            UpdateTree();
            UpdatePreview();
            OnPublicationScanned();

        }

        /// <summary>
        /// Hides the document name, progress, cancel and progress info panels and shows Info again.
        /// It resets _cancelBackgroundWorker so a cancel request does not carry over to the next
        /// scan, and keeps the completion arguments in _lastResult.
        /// </summary>
        private void documentBackgroundWorker_RunWorkerCompleted(object sender, RunWorkerCompletedEventArgs e)
        {
            var worker = (BackgroundWorker)sender;

            mainStatusBar.BeginUpdate();
            mainStatusBar.Panels["DocumentName"].Visible = false;
            mainStatusBar.Panels["Progress"].Visible = false;
            mainStatusBar.Panels["CancelButton"].Visible = false;
            mainStatusBar.Panels["ProgressInfo"].Visible = false;
            mainStatusBar.Panels["Info"].Visible = true;
            mainStatusBar.EndUpdate();
            _cancelBackgroundWorker = false;

            _lastResult = e;
        }

        private void documentBackgroundWorker_ProgressChanged(object sender, ProgressChangedEventArgs e)
        {
            var worker = (BackgroundWorker)sender;

            // The cancel button stays visible only while the worker supports cancellation and no
            // cancellation is pending. A cancel request from the status bar is passed to the
            // worker here, on the next progress report, not in the click handler.
            mainStatusBar.Panels["CancelButton"].Visible = worker.WorkerSupportsCancellation && !worker.CancellationPending;

            if (worker.WorkerSupportsCancellation && _cancelBackgroundWorker)
                worker.CancelAsync();

            // The progress value is clamped at 100, so a report of 130 shows 100. The user state
            // text is shown only when one is supplied.
            if (!worker.CancellationPending)
            {
                mainStatusBar.Panels["Progress"].ProgressBarInfo.Value = Math.Min(e.ProgressPercentage, 100);
                if (e.UserState != null)
                    mainStatusBar.Panels["ProgressInfo"].Text = e.UserState.ToString();
                mainStatusBar.Refresh();
            }
        }

        /// <summary>
        /// Runs on the worker thread. It searches the document passed as the argument for
        /// placeholders against all project references converted to Reference, and passes the
        /// worker so the search can report progress and see cancellation. If cancellation is
        /// pending afterwards, e.Cancel is set so the completion event reports Cancelled.
        /// </summary>
        private void documentBackgroundWorker_DoWork(object sender, DoWorkEventArgs e)
        {
            var worker = (BackgroundWorker)sender;
            ((RawFileFormatCitationDocument)e.Argument).FindPlaceholders(Project.References.ConvertAll(item => (Reference)item), worker);

            if (worker.CancellationPending)
                e.Cancel = true;
        }

        /// <summary>
        /// Unlike the document worker's handler, this hides only the progress and progress info
        /// panels before showing Info, then stores the completion arguments in _lastResult.
        /// </summary>
        private void formatBackgroundWorker_RunWorkerCompleted(object sender, RunWorkerCompletedEventArgs e)
        {
            var worker = (BackgroundWorker)sender;

            mainStatusBar.BeginUpdate();
            mainStatusBar.Panels["Progress"].Visible = false;
            mainStatusBar.Panels["ProgressInfo"].Visible = false;
            mainStatusBar.Panels["Info"].Visible = true;
            mainStatusBar.EndUpdate();

            _lastResult = e;
        }

        /// <summary>
        /// Uses the same clamping at 100 as the document worker, but has no cancellation handling.
        /// </summary>
        private void formatBackgroundWorker_ProgressChanged(object sender, ProgressChangedEventArgs e)
        {
            mainStatusBar.Panels["Progress"].ProgressBarInfo.Value = Math.Min(e.ProgressPercentage, 100);
            if (e.UserState != null)
                mainStatusBar.Panels["ProgressInfo"].Text = e.UserState.ToString();
            mainStatusBar.Refresh();
        }

        /// <summary>
        /// Formats the publication on the worker thread, passing the worker so Format can report
        /// progress.
        /// </summary>
        private void formatBackgroundWorker_DoWork(object sender, DoWorkEventArgs e)
        {
            var worker = (BackgroundWorker)sender;
            _publication.Format(worker);
        }

        /// <summary>
        /// Routes the button through the FileFormatPublication command.
        /// </summary>
        private void formatButton_Click(object sender, EventArgs e)
        {
            PerformCommand("FileFormatPublication", null);
        }

        /// <summary>
        /// Only the CancelButton panel does anything, and it only sets a flag. CancelAsync is
        /// called later by documentBackgroundWorker_ProgressChanged.
        /// </summary>
        private void mainStatusBar_ButtonClick(object sender, PanelEventArgs e)
        {
            switch (e.Panel.Key)
            {
                case "CancelButton":
                    _cancelBackgroundWorker = true;
                    break;
            }
        }

        /// <summary>
        /// Every selection change refreshes the preview. During a rescan, tree events are disabled,
        /// so this does not run.
        /// </summary>
        private void mainTree_AfterSelect(object sender, SelectEventArgs e)
        {
            UpdatePreview();
        }

       
    }
}
