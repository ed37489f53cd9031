/*
 * Lets the user scan documents for citation placeholders, show the results in a tree, and change
 * how each placeholder entry is formatted. ScanDocument adds a document to the publication and
 * calls RefreshDocumentNode, which runs a BackgroundWorker and fills the tree node.
 * RefreshDocumentNode then calls RefreshCitationManagerAsync, and toolbar format commands reach it
 * through PerformFormatChange. Both workers share the _lastResult field, which each run clears and
 * then waits on, so whoever reads it last sees the most recent run. Each "async" method blocks its
 * caller, pumping messages with Application.DoEvents until the worker finishes.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.IO;
using System.Reflection;
using System.Windows.Forms;
using System.Xml;
using Infragistics.Shared;
using Infragistics.Win.Misc;
using Infragistics.Win.UltraWinTabControl;
using Infragistics.Win.UltraWinToolbars;
using Infragistics.Win.UltraWinTree;
using ZenlaNia.Citavi.Citations;
using ZenlaNia.Controls;
using ZenlaNia.Resources;
using Application = System.Windows.Forms.Application;
using Control = System.Windows.Forms.Control;
using Word = Microsoft.Office.Interop.Word;

namespace ZenlaNia.Citavi.Shell
{
	using Resources = ZenlaNia.Citavi.Shell.Properties.Resources;

	public partial class FormatPublicationForm : ProjectShellForm
	{
        #region Methods

        /// <summary>
        /// Applies one toolbar format command to the entry behind the selected tree node. If the
        /// entry really changed, it rebuilds the entry's text and refreshes the citation manager,
        /// tree, preview and scan state, in that order.
        /// </summary>
        void PerformFormatChange(string formatCommand)
        {
            // Only the first selected node counts, and a node with no Tag (for example a document
            // node before its scan has set one) is ignored.
            if(mainTree.SelectedNodes.Count == 0 || mainTree.SelectedNodes[0].Tag == null)
                return;
            RawFileFormatPlaceholderEntry brokenCodeEntry;
            // A placeholder node stands for its first entry, so a placeholder with a single entry,
            // whose tree node carries the placeholder and not the entry, can still be formatted. A
            // placeholder with no entries falls through to the final return.
            if(mainTree.SelectedNodes[0].Tag is RawFileFormatPlaceholder && ((RawFileFormatPlaceholder)mainTree.SelectedNodes[0].Tag).RawFileFormatEntries.Count > 0)
                brokenCodeEntry = ((RawFileFormatPlaceholder)mainTree.SelectedNodes[0].Tag).RawFileFormatEntries[0];
            else if(mainTree.SelectedNodes[0].Tag is RawFileFormatPlaceholderEntry)
                brokenCodeEntry = (RawFileFormatPlaceholderEntry)mainTree.SelectedNodes[0].Tag;
            else
                return;

            // Set only when an entry value actually changes, so re-applying the state the entry
            // already has triggers no refresh. An unknown command leaves it false.
            bool textChanged = false;
            // Each case reads the state button's Checked value and makes the entry match it, so
            // the button state is taken as the desired new state rather than toggling the entry.
            switch(formatCommand)
            {
                // Bibcit, Textcit and Footcit share the single RuleSetOverride field, so checking
                // one replaces whichever of the others was set.
                case "FormatBibCit":
                    {
                        if(((StateButtonTool)toolbarsManager.Tools["FormatBibCit"]).Checked)
                        {
                            if(brokenCodeEntry.RuleSetOverride != RuleSetOverride.Bibcit)
                            {
                                brokenCodeEntry.RuleSetOverride = RuleSetOverride.Bibcit;
                                textChanged = true;
                            }
                        }
                        else if(brokenCodeEntry.RuleSetOverride == RuleSetOverride.Bibcit)
                        {
                            // Unchecking clears the override only when it still holds this case's
                            // value, so unchecking Bibcit while the override is Footcit leaves
                            // Footcit in place.
                            brokenCodeEntry.RuleSetOverride = RuleSetOverride.None;
                            textChanged = true;
                        }
                        break;
                    }
                case "FormatTextCit":
                    {
                        if(((StateButtonTool)toolbarsManager.Tools["FormatTextCit"]).Checked)
                        {
                            if(brokenCodeEntry.RuleSetOverride != RuleSetOverride.Textcit)
                            {
                                brokenCodeEntry.RuleSetOverride = RuleSetOverride.Textcit;
                                textChanged = true;
                            }
                        }
                        else if(brokenCodeEntry.RuleSetOverride == RuleSetOverride.Textcit)
                        {
                            brokenCodeEntry.RuleSetOverride = RuleSetOverride.None;
                            textChanged = true;
                        }
                        break;
                    }
                case "FormatFootCit":
                    {
                        if(((StateButtonTool)toolbarsManager.Tools["FormatFootCit"]).Checked)
                        {
                            if(brokenCodeEntry.RuleSetOverride != RuleSetOverride.Footcit)
                            {
                                brokenCodeEntry.RuleSetOverride = RuleSetOverride.Footcit;
                                textChanged = true;
                            }
                        }
                        else if(brokenCodeEntry.RuleSetOverride == RuleSetOverride.Footcit)
                        {
                            brokenCodeEntry.RuleSetOverride = RuleSetOverride.None;
                            textChanged = true;
                        }
                        break;
                    }
                case "FormatPersonOnly":
                    {
                        if(((StateButtonTool)toolbarsManager.Tools["FormatPersonOnly"]).Checked)
                        {
                            // Only a change from false to true counts, so pressing an
                            // already-applied state does not mark the text as changed.
                            if(brokenCodeEntry.PersonOnly == false)
                            {
                                brokenCodeEntry.PersonOnly = true;
                                textChanged = true;
                            }
                        }
                        else if(brokenCodeEntry.PersonOnly == true)
                        {
                            brokenCodeEntry.PersonOnly = false;
                            textChanged = true;
                        }
                        break;
                    }
                case "FormatYearOnly":
                    {
                        if(((StateButtonTool)toolbarsManager.Tools["FormatYearOnly"]).Checked)
                        {
                            // Turning YearOnly on also clears PersonOnly, so YearOnly never ends
                            // up set together with PersonOnly by this path. The FormatPersonOnly
                            // case does not touch YearOnly.
                            if(brokenCodeEntry.YearOnly == false)
                            {
                                if(brokenCodeEntry.PersonOnly == true)
                                    brokenCodeEntry.PersonOnly = false;
                                brokenCodeEntry.YearOnly = true;
                                textChanged = true;
                            }
                        }
                        else if(brokenCodeEntry.YearOnly == true)
                        {
                            brokenCodeEntry.YearOnly = false;
                            textChanged = true;
                        }
                        break;
                    }
                case "FormatNoPar":
                    {
                        if(((StateButtonTool)toolbarsManager.Tools["FormatNoPar"]).Checked)
                        {
                            // Same pattern as the other boolean flags: the flag follows the
                            // button, and only an actual change sets textChanged.
                            if(brokenCodeEntry.NoPar == false)
                            {
                                brokenCodeEntry.NoPar = true;
                                textChanged = true;
                            }
                        }
                        else if(brokenCodeEntry.NoPar == true)
                        {
                            brokenCodeEntry.NoPar = false;
                            textChanged = true;
                        }
                        break;
                    }
                case "FormatNoBib":
                    {
                        if(((StateButtonTool)toolbarsManager.Tools["FormatNoBib"]).Checked)
                        {
                            if(brokenCodeEntry.NoBib == false)
                            {
                                brokenCodeEntry.NoBib = true;
                                textChanged = true;
                            }
                        }
                        else if(brokenCodeEntry.NoBib == true)
                        {
                            brokenCodeEntry.NoBib = false;
                            textChanged = true;
                        }
                        break;
                    }
                case "FormatBibOnly":
                    {
                        if(((StateButtonTool)toolbarsManager.Tools["FormatBibOnly"]).Checked)
                        {
                            if(brokenCodeEntry.BibOnly == false)
                            {
                                brokenCodeEntry.BibOnly = true;
                                textChanged = true;
                            }
                        }
                        else if(brokenCodeEntry.BibOnly == true)
                        {
                            brokenCodeEntry.BibOnly = false;
                            textChanged = true;
                        }
                        break;
                    }
                case "FormatPageNumbers":
                    {
                        // The dialog is created from the current entry and disposed by the using
                        // block whether or not the user confirms.
                        using(var dialog = new PlaceholderEntryPageNumbersDialog(this, brokenCodeEntry))
                        {
                            if(dialog.ShowDialog(this) == DialogResult.OK)
                            {
                                brokenCodeEntry.PageRange = dialog.PageRange;
                                brokenCodeEntry.NumberingType = dialog.NumberingType;
                                // Any OK result counts as a change, even when the page range and
                                // numbering type come back unchanged. Cancel leaves the entry
                                // untouched.
                                textChanged = true;
                            }
                        }
                        break;
                    }
            }

            if(textChanged)
            {
                // The entry text is rebuilt first, so every refresh step after it works on the
                // entry's updated text.
                brokenCodeEntry.BuildText();

                // Clearing this field drops the status bar's remembered document, so the next
                // status update does not reuse stale state.
                _lastStatusBarDocument = null;

                // Blocks until the citation manager refresh has finished and rethrows its error,
                // in which case the tree, preview and scan updates below are skipped.
                RefreshCitationManagerAsync();
                UpdateTree();
                UpdatePreview();
                OnPublicationScanned();
            }
        }

        /// <summary>
        /// Runs the citation manager refresh on a BackgroundWorker but does not return until it
        /// finishes. Meanwhile it keeps the UI responsive with DoEvents and shows progress panels
        /// in the status bar. An error from the worker is rethrown here.
        /// </summary>
        void RefreshCitationManagerAsync()
        {
            try
            {
                // Run Document Scan inside an async thread.
                using(var worker = new BackgroundWorker())
                {
                    // The wait loop below ends only once _lastResult is set again, so clearing it
                    // here stops a previous run's result from ending this wait early.
                    _lastResult = null;
                    worker.DoWork += refreshCitationManagerBackgroundWorker_DoWork;
                    worker.ProgressChanged += refreshCitationManagerBackgroundWorker_ProgressChanged;
                    worker.RunWorkerCompleted += refreshCitationManagerBackgroundWorker_RunWorkerCompleted;

                    // Set Status Bar Text
                    mainStatusBar.Panels["Progress"].ProgressBarInfo.Value = 0;
                    // Hides the Info panel and shows both progress panels inside one
                    // BeginUpdate/EndUpdate pair, so the status bar repaints once. The progress
                    // value is reset to zero beforehand.
                    mainStatusBar.BeginUpdate();
                    mainStatusBar.Panels["Info"].Visible = false;
                    mainStatusBar.Panels["Progress"].Visible = true;
                    mainStatusBar.Panels["ProgressInfo"].Visible = true;
                    mainStatusBar.EndUpdate();

                    // Set Cursor for more feedback if it takes a while
                    Cursor = Cursors.WaitCursor;
                    // prevent the user from working on the project
                    Program.SuspendUserInteraction();

                    // Start background worker
                    worker.RunWorkerAsync();

                    // Wait for the Thread to finish and don't block UI and other events
                    Application.DoEvents();
                    // IsBusy can turn false before the completion handler has stored its result,
                    // which is why a second wait on _lastResult follows.
                    while(worker.IsBusy)
                        Application.DoEvents();

                    // Sleeps one millisecond per check instead of spinning at full speed until
                    // _lastResult is filled in.
                    while(_lastResult == null)
                        System.Threading.Thread.Sleep(1);

                    // The stored exception is thrown on the UI thread. On this path the handlers
                    // are not detached, but the using block still disposes the worker, and the
                    // finally block restores the cursor and user interaction.
                    if(_lastResult.Error != null)
                        throw _lastResult.Error;

                    worker.DoWork -= refreshCitationManagerBackgroundWorker_DoWork;
                    worker.ProgressChanged -= refreshCitationManagerBackgroundWorker_ProgressChanged;
                    worker.RunWorkerCompleted -= refreshCitationManagerBackgroundWorker_RunWorkerCompleted;
                }
            }
            finally
            {
                // Set Cursor
                Cursor = Cursors.Default;
                // reenable the user interface
                Program.ResumeUserInteraction();
                // Runs even when the refresh failed, so a failed refresh also clears the
                // pending-change flag.
                _projectReferencesChangePending = false;
            }
        }

        /// <summary>
        /// Fills the citation style editor with all known styles sorted by name and selects the one
        /// whose Id matches the given style. If that style differs from the publication's current
        /// one, it then switches the publication over. A null style leaves everything unchanged.
        /// </summary>
        void RefreshCitationStyleList(CitationStyle selectedCitationStyle)
        {
            if(selectedCitationStyle == null)
                return;

            var citationStyleHelper = new ComboBoxHelperCollection();
            ComboBoxHelper selectedCitationStyleHelper = null;

            // Display Favorite Citation Styles
            foreach(KnownCitationStyle cs in Program.Engine.CitationStyleManager.KnownCitationStyles)
            {
                var helper = citationStyleHelper.Add(cs, cs.Name);
                // Matching is by Id, not by reference, so the selected helper is found even when
                // the known style is a different object than the one passed in.
                if(cs.Id == selectedCitationStyle.Id)
                    selectedCitationStyleHelper = helper;
            }

            // The helper reference kept above stays valid after sorting, because sorting reorders
            // items without replacing them.
            citationStyleHelper.Sort();
            citationStyleEditor.ListItems = citationStyleHelper;

            try
            {
                // The flag is raised only around the programmatic selection. The finally block
                // lowers it again even when the assignment throws.
                _eventsSuspended = true;
                citationStyleEditor.SelectedItem = selectedCitationStyleHelper.Value;
                _eventsSuspended = false;
            }
            catch(Exception exception)
            {
                // When no known style has a matching Id, selectedCitationStyleHelper is null and
                // reading its Value throws. That exception is only logged as a warning, and the
                // method goes on.
                Gibraltar.Agent.Log.Warning(exception, string.Empty, exception.Message, null);
            }
            finally
            {
                _eventsSuspended = false;
            }

            // A reference comparison, so an equal style held as a different object still triggers
            // ChangeCitationStyle.
            if(selectedCitationStyle != _publication.CitationStyle)
                ChangeCitationStyle(selectedCitationStyle);
        }

        /// <summary>
        /// Scans one document on a BackgroundWorker while the node is given its format icon, name
        /// and Tag. The UI is kept responsive by pumping messages. Once the scan finishes, the
        /// citation manager is refreshed and one child node per placeholder is built, each with a
        /// status icon, and the document node gets an overall Done or Error icon.
        /// </summary>
        void RefreshDocumentNode(RawFileFormatCitationDocument document, UltraTreeNode documentNode)
        {
            try
            {
                Cursor = Cursors.WaitCursor;

                // Run Document Scan inside an async thread.
                using(var worker = new BackgroundWorker())
                {
                    // Cleared so the wait below sees only this scan's result. Note that
                    // RefreshCitationManagerAsync later clears and replaces it again.
                    _lastResult = null;
                    worker.DoWork += documentBackgroundWorker_DoWork;
                    worker.ProgressChanged += documentBackgroundWorker_ProgressChanged;
                    worker.RunWorkerCompleted += documentBackgroundWorker_RunWorkerCompleted;

                    // Set Status Bar Text
                    string name = Path.GetFileNameWithoutExtension(document.FileName);
                    // The panel shows the file name without path or extension, and the same name
                    // becomes the node's text below.
                    mainStatusBar.Panels["DocumentName"].Text = name;
                    mainStatusBar.Panels["Progress"].ProgressBarInfo.Value = 0;
                    mainStatusBar.BeginUpdate();
                    mainStatusBar.Panels["Info"].Visible = false;
                    mainStatusBar.Panels["DocumentName"].Visible = true;
                    mainStatusBar.Panels["Progress"].Visible = true;
                    mainStatusBar.Panels["ProgressInfo"].Visible = true;
                    mainStatusBar.EndUpdate();

                    // Disable cancel button (while scanning it won't work)
                    cancelledButton.Enabled = false;
                    // The format button is disabled for the scan and is not simply re-enabled
                    // afterwards; UpdateFormatButton in the finally block recomputes it from the
                    // scan results.
                    formatButton.Enabled = false;

                    // prevent the user from working on the project
                    Program.SuspendUserInteraction(new[] { this });
                    // Win32 EnableWindow with false stops the panel from receiving mouse and
                    // keyboard input; the finally block passes true to undo this.
                    NativeMethods.EnableWindow(suspendUserInteractionPanel.Handle, false);

                    // Start background worker
                    worker.RunWorkerAsync(document);

                    // This first left image shows the file type: Doc and Docx get the Word icon,
                    // Odt gets the Writer icon, and Rtf or any other format gets the RTF icon. A
                    // second image showing the scan status is added after the scan.
                    switch(document.FileFormat)
                    {
                        case DocumentFileFormat.Docx:
                        case DocumentFileFormat.Doc:
                            documentNode.LeftImages.Add(Resources.Word);
                            break;

                        case DocumentFileFormat.Odt:
                            documentNode.LeftImages.Add(Resources.Writer);
                            break;
                        case DocumentFileFormat.Rtf:
                        default:
                            documentNode.LeftImages.Add(Resources.RtfDocument);
                            break;
                    }

                    documentNode.Text = name;
                    // The document node's Tag is the document, so PerformFormatChange and
                    // RefreshPreviewRtf, which accept only placeholder or entry tags, ignore it.
                    documentNode.Tag = document;

                    // Starts true and turns false as soon as any placeholder or entry lacks
                    // exactly one reference match.
                    bool done = true;

                    // Wait for the Thread to finish and don't block UI and other events
                    Application.DoEvents();
                    while(worker.IsBusy)
                        Application.DoEvents();

                    while(_lastResult == null)
                        System.Threading.Thread.Sleep(1);

                    if(_lastResult.Error != null)
                    {
                        // Only an XmlException disposes the document before rethrowing. Other
                        // errors propagate with the document left as it is.
                        if(_lastResult.Error is XmlException)
                            document.Dispose();

                        throw _lastResult.Error;
                    }

                    // A cancelled scan returns early, with the node holding only its format icon
                    // and no children. The finally block still runs, and ScanDocument reads the
                    // same _lastResult to undo the addition.
                    if(_lastResult.Cancelled)
                        return;

                    // After this call _lastResult holds the citation manager run's result, which
                    // is what ScanDocument sees when the scan itself was not cancelled.
                    RefreshCitationManagerAsync();

                    // A document with no placeholders gets the search-failure icon, and no Done or
                    // Error icon.
                    if(document.RawFileFormatPlaceholders.Count == 0)
                        documentNode.LeftImages.Add(Resources.OnlineSearchFailure);
                    else
                    {
                        UltraTreeNode brokenCitationNode;
                        foreach(RawFileFormatPlaceholder brokenCode in document.RawFileFormatPlaceholders)
                        {
                            brokenCitationNode = new UltraTreeNode();
                            // The placeholder is the Tag for every placeholder node; only the
                            // sub-nodes of multi-entry placeholders carry individual entries.
                            brokenCitationNode.Tag = brokenCode;

                            // Footnote placeholders get the footnote icon, and all other story
                            // range types get the character icon.
                            switch(brokenCode.StoryRangeType)
                            {
                                case StoryRangeType.Footnote:
                                    {
                                        brokenCitationNode.LeftImages.Add(Resources.RuleSetFootnote);
                                        break;
                                    }
                                default:
                                    {
                                        brokenCitationNode.LeftImages.Add(Resources.Character);
                                        break;
                                    }
                            }

                            documentNode.Nodes.Add(brokenCitationNode);

                            // The placeholder's entry count decides its layout. No entries gives
                            // an error node showing the raw placeholder text. One entry gives a
                            // flat node showing the entry text. Several entries give a parent node
                            // with one child per entry.
                            switch(brokenCode.RawFileFormatEntries.Count)
                            {
                                case 0:
                                    {
                                        brokenCitationNode.LeftImages.Add(Resources.Error);
                                        brokenCitationNode.Text = brokenCode.Text;
                                        brokenCitationNode.Tag = brokenCode;
                                        done = false;
                                        break;
                                    }
                                case 1:
                                    {
                                        RawFileFormatPlaceholderEntry entry = brokenCode.RawFileFormatEntries[0];
                                        brokenCitationNode.Text = entry.Text;
                                        // Only exactly one reference match counts as done; none,
                                        // or an ambiguous match of two or more, shows the error
                                        // icon.
                                        switch(entry.ReferenceMatches.Count)
                                        {
                                            case 0:
                                                brokenCitationNode.LeftImages.Add(Resources.Error);
                                                done = false;
                                                break;
                                            case 1:
                                                brokenCitationNode.LeftImages.Add(Resources.Done);
                                                break;
                                            default:
                                                brokenCitationNode.LeftImages.Add(Resources.Error);
                                                done = false;
                                                break;
                                        }
                                        break;
                                    }

                                default:
                                    {
                                        // The parent's text wraps the placeholder text in the
                                        // CitationNodeText format, while each child shows its own
                                        // entry's text.
                                        brokenCitationNode.Text = string.Format(Strings.CitationNodeText, brokenCode.Text);
                                        // Tracks whether all child entries are resolved; the
                                        // parent node's status icon depends on it.
                                        bool entriesDone = true;

                                        foreach(RawFileFormatPlaceholderEntry entry in brokenCode.RawFileFormatEntries)
                                        {
                                            // add sub - node
                                            var brokenCodeEntry = new UltraTreeNode();
                                            switch(brokenCode.StoryRangeType)
                                            {
                                                case StoryRangeType.Footnote:
                                                    {
                                                        brokenCodeEntry.LeftImages.Add(Resources.RuleSetFootnote);
                                                        break;
                                                    }
                                                default:
                                                    {
                                                        brokenCodeEntry.LeftImages.Add(Resources.Character);
                                                        break;
                                                    }
                                            }
                                            brokenCodeEntry.Text = entry.Text;
                                            brokenCodeEntry.Tag = entry;
                                            switch(entry.ReferenceMatches.Count)
                                            {
                                                case 0:
                                                    brokenCodeEntry.LeftImages.Add(Resources.Error);
                                                    entriesDone = false;
                                                    break;
                                                case 1:
                                                    brokenCodeEntry.LeftImages.Add(Resources.Done);
                                                    break;
                                                default:
                                                    brokenCodeEntry.LeftImages.Add(Resources.Error);
                                                    entriesDone = false;
                                                    break;
                                            }
                                            brokenCitationNode.Nodes.Add(brokenCodeEntry);
                                        }

                                        // For example, with two entries where the first has one
                                        // match and the second has two, the children show Done and
                                        // Error. The parent shows Error, and done becomes false,
                                        // so the document node also shows Error.
                                        if(entriesDone)
                                            brokenCitationNode.LeftImages.Add(Resources.Done);
                                        else
                                        {
                                            brokenCitationNode.LeftImages.Add(Resources.Error);
                                            done = false;
                                        }

                                        break;
                                    }
                            }
                        }

                        // The document shows Done only if every placeholder, including each entry
                        // of multi-entry ones, matched exactly one reference.
                        if(done)
                            documentNode.LeftImages.Add(Resources.Done);
                        else
                            documentNode.LeftImages.Add(Resources.Error);
                    }

                    // Handlers are detached only on the full success path. The early return and
                    // the rethrow leave them attached to the worker that the using block disposes.
                    worker.DoWork -= documentBackgroundWorker_DoWork;
                    worker.ProgressChanged -= documentBackgroundWorker_ProgressChanged;
                    worker.RunWorkerCompleted -= documentBackgroundWorker_RunWorkerCompleted;
                }
            }
            finally
            {
                // Runs on success, cancel and error alike. It undoes the cursor, panel and
                // interaction changes and re-enables the cancel button.
                Cursor = Cursors.Default;
                NativeMethods.EnableWindow(suspendUserInteractionPanel.Handle, true);
                Program.ResumeUserInteraction();
                cancelledButton.Enabled = true;
                // The format button state is recomputed here rather than restored, so it reflects
                // whether any document now has placeholders.
                UpdateFormatButton();
            }
        }

        /// <summary>
        /// Shows the RTF preview for the selected placeholder or entry at _previewSize. The
        /// editor's zoom factor is kept across the content change.
        /// </summary>
        void RefreshPreviewRtf()
        {
            if(mainTree.SelectedNodes.Count == 0)
                return;

            RawFileFormatPlaceholder brokenCode;
            RawFileFormatPlaceholderEntry entry = null;

            if(mainTree.SelectedNodes[0].Tag is RawFileFormatPlaceholder)
            {
                brokenCode = (RawFileFormatPlaceholder)mainTree.SelectedNodes[0].Tag;
                // A placeholder with several or no entries passes a null entry to GetPreviewRtf;
                // only a single-entry placeholder passes its entry.
                if(brokenCode.RawFileFormatEntries.Count == 1)
                    entry = brokenCode.RawFileFormatEntries[0];
            }
            else if(mainTree.SelectedNodes[0].Tag is RawFileFormatPlaceholderEntry)
            {
                entry = (RawFileFormatPlaceholderEntry)mainTree.SelectedNodes[0].Tag;
                // An entry node's placeholder comes from the entry's back-reference, so both kinds
                // of selection produce a placeholder for the preview.
                brokenCode = entry.RawFileFormatPlaceholder;
            }
            else
                return;

            string text = brokenCode.GetPreviewRtf(entry, _previewSize);
            // Zoom is read before the Rtf is replaced and written back afterwards, so the user's
            // zoom stays the same when the content changes.
            float zoomFactor = previewEditor.ZoomFactor;
            previewEditor.Rtf = text;
            previewEditor.ZoomFactor = zoomFactor;
        }

        /// <summary>
        /// Checks that the file can be read, adds it to the publication at nodeIndex (-1 appends),
        /// scans it into a new tree node and inserts that node at the same index. The method
        /// returns null, and adds nothing lasting, when the file cannot be used or the scan is
        /// cancelled.
        /// </summary>
        UltraTreeNode ScanDocument(string fileName, int nodeIndex)
        {
            Exception temp;
            // On an IOException the file may be locked by Word. Any other failure shows its
            // message and aborts.
            if(!Path2.TryRead(new FileInfo(fileName), out temp))
            {
                var ioEx = temp as IOException;
                if(ioEx != null)
                {
                    // Possibly the file is opened in Word, so check if we have a running word session.

                    Word.Application wordApp = WordApplication.GetRunningApplication();
                    // Without a running Word instance the lock cannot be released here, so the
                    // user is told the file is open and the scan is abandoned.
                    if(wordApp == null)
                    {
                        MessageBox.Show(this, Strings.FileIsOpenedMessage, ProductName, MessageBoxButtons.OK, MessageBoxIcon.Warning);
                        return null;
                    }

                    // Check if the file is opened in Word.
                    foreach(Word.Document document in wordApp.Documents)
                    {
                        // Word reports folder and name separately, so the full path is rebuilt
                        // with the platform separator and compared case-insensitively with
                        // fileName.
                        string path = String.Format(@"{0}{1}{2}", document.Path, Path.DirectorySeparatorChar, document.Name);

                        if(String.Compare(path, fileName, StringComparison.OrdinalIgnoreCase) == 0)
                        {
                            // A saved document is closed so the scan can read the file, while a
                            // document with unsaved changes is left open and the scan is
                            // abandoned. If no open document matches, execution continues on to
                            // the scan below.
                            if(document.Saved)
                            {
                                object saveChanges = Missing.Value;
                                // Close open document.
                                ((Word._Document)document).Close(ref saveChanges, ref saveChanges, ref saveChanges);
                            }
                            else
                            {
                                MessageBox.Show(this, Strings.FileIsOpenedInWordMessage, ProductName, MessageBoxButtons.OK,
                                                MessageBoxIcon.Warning);
                                return null;
                            }
                        }
                    }
                }

                else
                {
                    // Non-IO read failures show the exception's own message to the user.
                    MessageBox.Show(this, temp.Message, ProductName, MessageBoxButtons.OK, MessageBoxIcon.Warning);
                    return null;
                }

            }

            // add document to publication
            var containerParagraph = new RawFileFormatCitationDocument(_publication, fileName);

            // The same nodeIndex is later used for the tree, so documents and top-level tree nodes
            // stay in the same order.
            if(nodeIndex == -1)
                _publication.RawFileFormatCitationDocuments.Add(containerParagraph);
            else
                _publication.RawFileFormatCitationDocuments.Insert(nodeIndex, containerParagraph);

            // add ui - nodes
            var documentNode = new UltraTreeNode();
            // Blocks until the scan and the following citation manager refresh have finished, or
            // rethrows their error.
            RefreshDocumentNode(containerParagraph, documentNode);

            // After a scan that is not cancelled this reads the citation manager run's result, and
            // after a cancelled scan it reads the scan's own result.
            if(_lastResult.Cancelled)
            {
                // remove document that was added
                _publication.RawFileFormatCitationDocuments.Remove(containerParagraph);
                return null;
            }

            if(nodeIndex == -1)
                mainTree.Nodes.Add(documentNode);
            else
                mainTree.Nodes.Insert(nodeIndex, documentNode);

            // Expanded so every placeholder and entry of the new document is visible straight
            // away.
            documentNode.ExpandAll();

            return documentNode;
        }

        /// <summary>
        /// Enables formatting only when at least one document has at least one placeholder. With no
        /// documents, or only documents without placeholders, both the toolbar tool and the button
        /// are disabled.
        /// </summary>
        void UpdateFormatButton()
        {
            bool enabled = false;
            foreach(RawFileFormatCitationDocument document in _publication.RawFileFormatCitationDocuments)
            {
                // Stops at the first document with placeholders, since one is enough to enable
                // formatting.
                if(document.RawFileFormatPlaceholders.Count == 0)
                    continue;

                enabled = true;
                break;
            }

            // The toolbar tool and the form button always get the same state.
            toolbarsManager.Tools["FileFormatPublication"].SharedProps.Enabled = enabled;
            formatButton.Enabled = enabled;
        }

		#endregion Methods
		
	}
}
