/*
 * Routes the main form's edit commands (edit item, insert, paste, redo, rename, select all) to
 * whichever control has focus or is passed in, within the active workspace. Each method first
 * branches on ActiveWorkspace and on control identity or ContainsFocus. It then opens a
 * ProjectShell form, calls a New... helper, or forwards to the control's own editing method.
 * Insert, Redo, Rename and the keyword, page and person editors return at once unless the
 * project's resolved permission is ReadWrite. PasteAsync checks permission per branch, and
 * EditItem, EditTableOfContents and SelectAll make no such check.
 */
using Infragistics.Win;
using Infragistics.Win.UltraWinDockManager;
using Infragistics.Win.UltraWinExplorerBar;
using Infragistics.Win.UltraWinGrid;
using Infragistics.Win.UltraWinSchedule;
using Infragistics.Win.UltraWinStatusBar;
using Infragistics.Win.UltraWinTabControl;
using Infragistics.Win.UltraWinToolbars;
using Microsoft.WindowsAPICodePack.Dialogs;
using Newtonsoft.Json;
using Newtonsoft.Json.Linq;
using ZenlaNia.Citavi;
using ZenlaNia.Citavi.Citations;
using ZenlaNia.Citavi.DataExchange;
using ZenlaNia.Citavi.Metadata;
using ZenlaNia.Citavi.Shell.Controls;
using ZenlaNia.Citavi.Shell.Controls.Editors;
using ZenlaNia.Citavi.Shell.Controls.Preview;
using ZenlaNia.Citavi.Shell.Controls.SmartRepeaters;
using ZenlaNia.Citavi.Shell.Dialogs;
using ZenlaNia.Controls;
using ZenlaNia.Controls.Helpers;
using ZenlaNia.Controls.WordProcessor;
using ZenlaNia.Desktop;
using ZenlaNia.Desktop.Services;
using ZenlaNia.Desktop.Services.AI;
using ZenlaNia.Drawing;
using ZenlaNia.Resources;
using ZenlaNia.WordProcessing;
using System;
using System.Drawing.Imaging;
using System.IO.Compression;
using System.Linq;
using System.Threading.Tasks;
using System.Web;
using System.Windows.Forms;
using TreeNode = Infragistics.Win.UltraWinTree.UltraTreeNode;
using ZenlaNia.ApplicationInsights;
using RadioButton = ZenlaNia.Controls.RadioButton;

namespace ZenlaNia.Citavi.Shell
{
    public partial class MainForm : ISupportReferenceSelection
    {
        #region Methods

        #region Edit

        /// <summary>
        /// Opens the edit form for the item selected in activeControl, or edits it in place. The
        /// preview control is tested before the workspace, so it is handled in every workspace.
        /// After that, only controls of the active workspace are matched, and a control from
        /// another workspace does nothing. editMode only matters for quotations and knowledge
        /// items.
        /// </summary>
        private void EditItem(Control activeControl, EditMode editMode = EditMode.Default)
        {
            // A null control, e.g. when nothing has focus, ends the call with no effect.
            if (activeControl == null) return;
            if (activeControl == PreviewControl)
            {
                PreviewControl.EditItem();
            }
            else
            {
                switch (ActiveWorkspace)
                {
                    #region ReferenceEditor
                    // Branches compare control references, so only the exact instance fields of
                    // this form match.
                    case MainFormWorkspace.ReferenceEditor:
                        if (activeControl == referenceEditorCategoriesEditor)
                        {
                        }
                        else if (activeControl == referenceEditorGroupsGrid)
                        {
                            try
                            {
                                // The wait cursor is set inside the try, so the finally restores
                                // the default cursor even if the form call throws or no group is
                                // selected.
                                Cursor = Cursors.WaitCursor;
                                var group = GetSelectedReferenceEditorGroup();
                                if (group != null)
                                {
                                    ProjectShell.ShowGroupForm(group);
                                }
                            }
                            finally
                            {
                                Cursor = Cursors.Default;
                            }
                        }
                        else if (activeControl == referenceEditorImportGroupsGrid)
                        {
                            try
                            {
                                Cursor = Cursors.WaitCursor;
                                // While events are suspended, or when import groups is not the
                                // active filter tab, nothing is shown even though this grid is the
                                // active control; the finally still resets the cursor.
                                if (EventsSuspended == false && ActiveReferenceEditorFilterTab == ReferenceEditorFilterTab.ImportGroups)
                                {
                                    var importGroup = GetSelectedReferenceEditorImportGroup();
                                    if (importGroup == null)
                                    {
                                        // A null selection and an unhandled group type both end in
                                        // the same no-information message.
                                        MessageBox.Show(this, Strings.ImportGroup_NoInformationAvailable, ProductName);
                                    }
                                    else
                                    {
                                        // Notes are read per group type: as plain text for file
                                        // imports, and as JSON for online searches and AI
                                        // assistant searches.
                                        switch (importGroup.ImportGroupType)
                                        {
                                            case ImportGroupType.FileImport:
                                                if (string.IsNullOrEmpty(importGroup.Notes))
                                                {
                                                    MessageBox.Show(this, Strings.ImportGroup_NoInformationAvailable, ProductName);
                                                }
                                                else
                                                {
                                                    // For file imports the notes string is substituted
                                                    // into the localized template and only shown;
                                                    // nothing is reopened.
                                                    MessageBox.Show(this, StringUtility.FormatString(Strings.ImportGroup_FileImport_Information, importGroup.Notes), ProductName);
                                                }
                                                break;
                                            case ImportGroupType.OnlineSearch:
                                                if (string.IsNullOrEmpty(importGroup.Notes))
                                                {
                                                    MessageBox.Show(this, Strings.ImportGroup_NoInformationAvailable, ProductName);
                                                    // Returning from inside the try still runs the
                                                    // finally, so the cursor is reset.
                                                    return;
                                                }
                                                // The notes hold the online search parameters as
                                                // JSON; deserializing them with the shell's entity
                                                // settings rebuilds the parameters passed to the
                                                // online search form.
                                                var nativeSearchParameters = JsonConvert.DeserializeObject<OnlineImportDataExchangeProperty>(importGroup.Notes, ShellJsonConfig.Entities);
                                                ProjectShell.ShowOnlineSearchForm(nativeSearchParameters);
                                                break;

                                            // As in the online search case, empty notes return
                                            // early, because deserializing them gives no search
                                            // fields to restore.
                                            case ImportGroupType.AIAssistant:
                                                if (string.IsNullOrEmpty(importGroup.Notes))
                                                {
                                                    MessageBox.Show(this, Strings.ImportGroup_NoInformationAvailable, ProductName);
                                                    return;
                                                }
                                                // The workspace switch and the clear call come
                                                // before the two assignments below, so the restored
                                                // search text and check box value are the last
                                                // values written to those editors.
                                                ActiveWorkspace = MainFormWorkspace.AiAssistant;
                                                ClearAIAssistantFields();
                                                var searchFields = JsonConvert.DeserializeObject<AISearchPaperFields>(importGroup.Notes, ShellJsonConfig.Entities);
                                                AiAssistant_FindPapersTextEditor.Text = searchFields.SearchText;
                                                AiAssistant_FindSearchCheckBox.Checked = searchFields.IncludePdfOnly;
                                                break;
                                            default:
                                                MessageBox.Show(this, Strings.ImportGroup_NoInformationAvailable, ProductName);
                                                break;
                                        }
                                    }
                                }
                            }
                            finally
                            {
                                Cursor = Cursors.Default;
                            }
                        }
                        else if (activeControl == referenceEditorKeywordsGrid)
                        {
                            try
                            {
                                Cursor = Cursors.WaitCursor;
                                var keyword = GetSelectedReferenceEditorKeyword();
                                if (keyword != null)
                                {
                                    ProjectShell.ShowKeywordForm(keyword);
                                }
                            }
                            finally
                            {
                                Cursor = Cursors.Default;
                            }
                        }
                        else if (activeControl == uriLocationsSmartRepeater)
                        {
                            // Each smart repeater returns early when it has no active list item,
                            // before the wait cursor is set.
                            if (uriLocationsSmartRepeater.ActiveListItem == null) return;
                            try
                            {
                                Cursor = Cursors.WaitCursor;
                                ProjectShell.ShowLocationForm(this, uriLocationsSmartRepeater.ActiveListItem);
                            }
                            finally
                            {
                                Cursor = Cursors.Default;
                            }
                        }
                        else if (activeControl == sourceEntityLinksSmartRepeater)
                        {
                            if (sourceEntityLinksSmartRepeater.ActiveListItem == null) return;
                            try
                            {
                                Cursor = Cursors.WaitCursor;
                                // Source and target entity link repeaters both open the same
                                // entity link form for their active link.
                                ProjectShell.ShowEntityLinkForm(sourceEntityLinksSmartRepeater.ActiveListItem);
                            }
                            finally
                            {
                                Cursor = Cursors.Default;
                            }
                        }
                        else if (activeControl == targetEntityLinksSmartRepeater)
                        {
                            if (targetEntityLinksSmartRepeater.ActiveListItem == null) return;
                            try
                            {
                                Cursor = Cursors.WaitCursor;
                                ProjectShell.ShowEntityLinkForm(targetEntityLinksSmartRepeater.ActiveListItem);
                            }
                            finally
                            {
                                Cursor = Cursors.Default;
                            }
                        }
                        else if (activeControl == quotationSmartRepeater)
                        {
                            if (quotationSmartRepeater.ActiveListItem == null) return;
                            try
                            {
                                Cursor = Cursors.WaitCursor;
                                // Holding Alt has the same effect as EditMode.Window: the
                                // quotation opens in a separate form owned by this window.
                                // Otherwise the active row is cast to the in-place editor parent
                                // and edited inside the repeater.
                                if (editMode == EditMode.Window || (ModifierKeys & Keys.Alt) == Keys.Alt)
                                    ProjectShell.ShowKnowledgeItemFormForExistingItem(this, quotationSmartRepeater.ActiveListItem);
                                else
                                    ProjectShell.ShowKnowledgeItemFormForExistingItem(quotationSmartRepeater.ActiveRow as IKnowledgeItemTextInplaceEditorParent);
                            }
                            finally
                            {
                                Cursor = Cursors.Default;
                            }
                        }
                        else if (activeControl == tasksSmartRepeater)
                        {
                            if (tasksSmartRepeater.ActiveListItem == null) return;
                            try
                            {
                                Cursor = Cursors.WaitCursor;
                                ProjectShell.ShowTaskItemForm(this, tasksSmartRepeater.ActiveListItem);
                            }
                            finally
                            {
                                Cursor = Cursors.Default;
                            }
                        }
                        else if (activeControl == locationsSmartRepeater)
                        {
                            if (locationsSmartRepeater.ActiveListItem == null) return;
                            try
                            {
                                Cursor = Cursors.WaitCursor;
                                ProjectShell.ShowLocationForm(this, locationsSmartRepeater.ActiveListItem);
                            }
                            finally
                            {
                                Cursor = Cursors.Default;
                            }
                        }
                        break;
                    #endregion
                    #region KnowledgeOrganizer
                    case MainFormWorkspace.KnowledgeOrganizer:
                        if (activeControl == knowledgeOrganizerKeywordsGrid)
                        {
                            // Here the selection is checked before the try, so a missing keyword
                            // returns without touching the cursor.
                            var keyword = GetSelectedKnowledgeOrganizerKeyword();
                            if (keyword == null) return;
                            try
                            {
                                Cursor = Cursors.WaitCursor;
                                ProjectShell.ShowKeywordForm(keyword);
                            }
                            finally
                            {
                                Cursor = Cursors.Default;
                            }
                        }
                        else if (activeControl == knowledgeOrganizerGrid)
                        {
                            var item = ActiveKnowledgeItem;
                            if (item == null) return;
                            try
                            {
                                Cursor = Cursors.WaitCursor;
                                // Same Alt or Window rule as for quotations; the in-place path
                                // wraps the grid's active row in a helper that acts as the editor
                                // parent.
                                if (editMode == EditMode.Window || (ModifierKeys & Keys.Alt) == Keys.Alt)
                                    ProjectShell.ShowKnowledgeItemFormForExistingItem(this, item);
                                else
                                    ProjectShell.ShowKnowledgeItemFormForExistingItem(new UltraGridKnowledgeItemInplaceEditorParentHelper(knowledgeOrganizerGrid.ActiveRow));
                            }
                            finally
                            {
                                Cursor = Cursors.Default;
                            }
                        }
                        else if (activeControl == knowledgeOrganizerGroupsGrid)
                        {
                            var group = GetSelectedKnowledgeOrganizerGroup();
                            if (group == null) return;
                            try
                            {
                                Cursor = Cursors.WaitCursor;
                                ProjectShell.ShowGroupForm(group);
                            }
                            finally
                            {
                                Cursor = Cursors.Default;
                            }
                        }
                        break;
                    #endregion
                    #region TaskPlanner
                    case MainFormWorkspace.TaskPlanner:
                        if (activeControl == taskPlannerGrid)
                        {
                            // Only the task planner grid is handled; other controls in this
                            // workspace reach the break and do nothing.
                            var taskItem = ActiveTaskItem;
                            if (taskItem == null) return;
                            try
                            {
                                Cursor = Cursors.WaitCursor;
                                ProjectShell.ShowTaskItemForm(this, taskItem);
                            }
                            finally
                            {
                                Cursor = Cursors.Default;
                            }
                        }
                        break;

                        #endregion
                }
            }
        }

        /// <summary>
        /// Opens the apply-keywords form for the active reference after the keywords editor has
        /// been validated or focused; returns without effect unless the project permission resolves
        /// to ReadWrite.
        /// </summary>
        private void EditKeywords()
        {
            if (Project.DesktopProjectConfiguration.Permissions.PermissionResolved!=ProjectPermissionResolved.ReadWrite) return;

            try
            {
                Cursor = Cursors.WaitCursor;
                // A focused editor is validated in place; an unfocused one is given focus, which
                // moves focus away from the previous control before the form opens.
                if (keywordsEditor.Focused) keywordsEditor.Validate();
                else keywordsEditor.Focus();
                ProjectShell.ShowApplyKeywordsForm(_activeReference);
            }
            finally
            {
                Cursor = Cursors.Default;
            }

        }

        /// <summary>
        /// Opens the numbering type dialog for the page count of ActiveReference; the page range
        /// method below differs only in the property descriptor it passes.
        /// </summary>
        private void EditPageCountNumeralSystem(ReferencePropertyLabelEditorPair pair)
        {
            if (Project.DesktopProjectConfiguration.Permissions.PermissionResolved != ProjectPermissionResolved.ReadWrite) return;
            // Same validate-or-focus step as in EditKeywords, done before the dialog is shown for
            // ActiveReference.
            if (pair.TextEditor.Focused) pair.TextEditor.Validate(); else pair.TextEditor.Focus();
            ProjectShell.ShowNumberingTypeDialog(this, ActiveReference, ReferencePropertyDescriptor.PageCount);
        }

        private void EditPageRangeNumeralSystem(ReferencePropertyLabelEditorPair pair)
        {
            if (Project.DesktopProjectConfiguration.Permissions.PermissionResolved != ProjectPermissionResolved.ReadWrite) return;
            if (pair.TextEditor.Focused) pair.TextEditor.Validate(); else pair.TextEditor.Focus();
            ProjectShell.ShowNumberingTypeDialog(this, ActiveReference, ReferencePropertyDescriptor.PageRange);
        }

        /// <summary>
        /// Opens the persons dialog for the role of the pair's property, passing the person found
        /// at the text cursor of the pair's editor.
        /// </summary>
        private void EditPersons(ReferencePropertyLabelEditorPair pair)
        {
            if (Project.DesktopProjectConfiguration.Permissions.PermissionResolved != ProjectPermissionResolved.ReadWrite) return;
            if (pair.TextEditor.Focused) pair.TextEditor.Validate(); else pair.TextEditor.Focus();
            // The caret position SelectionStart is read after the validate-or-focus step and
            // passed to FindPersonAtCursorLocation; its result goes to the dialog as is.
            var person = FindPersonAtCursorLocation(pair.TextEditor, pair.TextEditor.SelectionStart);
            ProjectShell.ShowPersonsDialog(this, ActiveReference, pair.Property.PersonRole, person);
        }
        /// <summary>
        /// Opens the table of contents form for _activeReference, first copying unsaved rich text
        /// from the focused editor into the reference.
        /// </summary>
        private void EditTableOfContents()
        {
            try
            {
                Cursor = Cursors.WaitCursor;
                if (tableOfContentsEditor.Editor.Focused)
                {
                    // Only a focused, dirty editor is written back; an unfocused editor is just
                    // given focus and nothing is copied.
                    if (tableOfContentsEditor.Editor.Dirty)
                    {
                        var rtf = tableOfContentsEditor.Editor.Rtf;
                        // RTF with real content is stored as RTF; RTF without content, e.g. the
                        // markup of an empty document, sets the plain text to an empty string
                        // instead.
                        if (RtfUtility.HasRtfContent(rtf))
                            _activeReference.TableOfContents.TextRtf = rtf;
                        else
                            _activeReference.TableOfContents.Text = string.Empty;
                    }
                }
                else
                {
                    tableOfContentsEditor.Editor.Focus();
                }
                ProjectShell.ShowTableOfContentsForm(_activeReference);
            }
            finally
            {
                Cursor = Cursors.Default;
            }
        }

        /// <summary>
        /// Picks the control that should receive a new item from the active workspace and focus,
        /// then hands it to the overload taking a control; the modifier flags pass through
        /// unchanged.
        /// </summary>
        private void Insert(bool shift = false, bool control = false, bool alt = false)
        {
            if (Project.DesktopProjectConfiguration.Permissions.PermissionResolved != ProjectPermissionResolved.ReadWrite) return;
            switch (ActiveWorkspace)
            {
                case MainFormWorkspace.ReferenceEditor:
                    // In the reference editor the first control in this order that contains focus
                    // wins; if none does, nothing is inserted.
                    if (referenceEditorNavigationGrid.ContainsFocus)
                    {
                        Insert(referenceEditorNavigationGrid, shift, control, alt);
                    }
                    else if (uriLocationsSmartRepeater.ContainsFocus)
                    {
                        Insert(uriLocationsSmartRepeater, shift, control, alt);
                    }
                    else if (sourceEntityLinksSmartRepeater.ContainsFocus)
                    {
                        Insert(sourceEntityLinksSmartRepeater, shift, control, alt);
                    }
                    else if (targetEntityLinksSmartRepeater.ContainsFocus)
                    {
                        Insert(targetEntityLinksSmartRepeater, shift, control, alt);
                    }
                    else if (quotationSmartRepeater.ContainsFocus)
                    {
                        Insert(quotationSmartRepeater, shift, control, alt);
                    }
                    else if (tasksSmartRepeater.ContainsFocus)
                    {
                        Insert(tasksSmartRepeater, shift, control, alt);
                    }
                    else if (locationsSmartRepeater.ContainsFocus)
                    {
                        Insert(locationsSmartRepeater, shift, control, alt);
                    }
                    break;
                case MainFormWorkspace.KnowledgeOrganizer:
                    // Without Ctrl or Alt the knowledge item grid is always the target; with
                    // either, the target is the categories editor or keyword grid of the active
                    // filter tab, and any other tab inserts nothing.
                    if (!control && !alt)
                    {
                        Insert(knowledgeOrganizerGrid, shift, control, alt);
                    }
                    else
                    {
                        switch (ActiveKnowledgeOrganizerFilterTab)
                        {
                            case KnowledgeOrganizerFilterTab.Categories: Insert(knowledgeOrganizerCategoriesEditor, shift, control, alt); break;
                            case KnowledgeOrganizerFilterTab.Keywords: Insert(knowledgeOrganizerKeywordsGrid, shift, control, alt); break;
                        }
                    }
                    break;
                // The task planner always targets its grid, whatever control has focus.
                case MainFormWorkspace.TaskPlanner: Insert(taskPlannerGrid, shift, control, alt); break;
            }
        }

        /// <summary>
        /// Creates a new item suited to activeControl, choosing the kind from the Shift, Ctrl and
        /// Alt flags. The permission check is repeated, so this overload also refuses on its own in
        /// a project that is not read-write.
        /// </summary>
        private void Insert(Control activeControl, bool shift = false, bool control = false, bool alt = false)
        {
            if (Project.DesktopProjectConfiguration.Permissions.PermissionResolved != ProjectPermissionResolved.ReadWrite) return;
            if (activeControl == referenceEditorNavigationGrid)
            {
                // The navigation grid always creates a new reference; the modifier flags are not
                // used.
                NewReference();
            }
            else
            {
                if (activeControl == uriLocationsSmartRepeater)
                {
                    // For the URI locations repeater, Shift creates a remote URI location and no
                    // Shift a local file URI location.
                    if (shift)
                        NewLocationRemoteUri();
                    else
                        NewLocationLocalFileUri();
                }
                if (activeControl == sourceEntityLinksSmartRepeater)
                {
                    NewSourceEntityLink();
                }
                else if (activeControl == targetEntityLinksSmartRepeater)
                {
                    NewTargetEntityLink();
                }
                else if (activeControl == quotationSmartRepeater || activeControl == knowledgeOrganizerGrid)
                {
                    // For quotations and the knowledge organizer grid, Shift creates a text
                    // knowledge item with no quotation type passed, and no Shift a text item of
                    // type Highlight.
                    if (shift)
                        NewQuotation(KnowledgeItemType.Text);
                    else
                        NewQuotation(KnowledgeItemType.Text, QuotationType.Highlight);
                }
                if (activeControl == tasksSmartRepeater)
                {
                    if (shift)
                    {
                        // Shift opens the NewReferenceTaskMenu drop-down of the Standard toolbar
                        // instead of creating a task; without Shift a reference task is created
                        // directly.
                        var menu = ((PopupMenuTool)((UltraToolbar)ReferenceEditorTasksTBM.Toolbars["Standard"]).Tools["NewReferenceTaskMenu"]);
                        menu.DropDown();
                    }
                    else
                        NewReferenceTask();
                }
                else if (activeControl == locationsSmartRepeater)
                {
                    // Each modifier combination maps to one location kind: Shift a library, Ctrl a
                    // private collection, Shift+Ctrl a local file URI, Ctrl+Alt a remote URI, and
                    // no modifier opens the NewLocationMenu drop-down. Any other combination, e.g.
                    // Alt alone or Shift+Alt, creates nothing.
                    if (shift && !control && !alt) NewLocationLibrary();
                    else if (!shift && control && !alt) NewLocationPrivateCollection();
                    else if (shift && control && !alt) NewLocationLocalFileUri();
                    else if (!shift && control && alt) NewLocationRemoteUri();
                    else if (!shift && !control && !alt)
                    {
                        var menu = ((PopupMenuTool)((UltraToolbar)ReferenceEditorLocationsTBM.Toolbars["Standard"]).Tools["NewLocationMenu"]);
                        menu.DropDown();
                    }
                }
                else
                {
                    if (activeControl == knowledgeOrganizerCategoriesEditor)
                    {
                        // Categories are only added while Ctrl is held; Ctrl+Shift adds a
                        // subcategory, Ctrl alone a category.
                        if (control)
                        {
                            if (shift)
                                knowledgeOrganizerCategoriesEditor.NewSubcategory();
                            else
                                knowledgeOrganizerCategoriesEditor.NewCategory();
                        }
                    }
                    if (activeControl == knowledgeOrganizerKeywordsGrid)
                    {
                        // Ctrl opens the keyword form with null instead of a selected keyword;
                        // without Ctrl nothing happens.
                        if (control) ProjectShell.ShowKeywordForm(null);
                    }
                    if (activeControl == taskPlannerGrid)
                    {
                        // In the task planner, Shift creates a reference task and no Shift a
                        // project task.
                        if (shift) NewReferenceTask();
                        else NewProjectTask();
                    }
                }

            }
        }

        /// <summary>
        /// Pastes clipboard content into a target chosen from the active workspace, the clipboard
        /// contents and focus. Entity collections are handed to the PasteAsync overload for the
        /// matching control, and its task is returned without awaiting; every other path runs
        /// synchronously and returns Task.CompletedTask. The try/catch therefore only sees
        /// exceptions raised before a task is returned, and faults inside a returned task reach the
        /// caller.
        /// </summary>
        private Task PasteAsync()
        {
            // Permission is read once and checked per branch rather than at entry: the category
            // label branches below paste text without checking it.
            bool isReadWrite = Project.DesktopProjectConfiguration.Permissions.PermissionResolved == ProjectPermissionResolved.ReadWrite;
            try
            {
                switch (ActiveWorkspace)
                {
                    #region ReferenceEditor
                    case MainFormWorkspace.ReferenceEditor:
                        // Editing a category label comes first: clipboard text replaces the
                        // label's selected text and the method ends, even if the clipboard also
                        // holds entities.
                        if (referenceEditorCategoriesEditor.ContainsFocus && referenceEditorCategoriesEditor.IsEditingLabel)
                        {
                            if (Clipboard.ContainsText())
                            {
                                referenceEditorCategoriesEditor.SelectedText = Clipboard.GetText();
                            }
                            return Task.CompletedTask;
                        }
                        // Copied references are tested before the tab checks, so they paste into
                        // the navigation grid from any reference editor tab.
                        if (CitaviClipboard.ContainsEntityCollection<Reference>())
                        {
                            // When an entity branch matches in a project that is not read-write,
                            // the method returns at once and does not fall back to a plain text
                            // paste.
                            if (!isReadWrite) return Task.CompletedTask;
                            return PasteAsync(referenceEditorNavigationGrid);
                        }
                        // Locations go to the URI repeater on the Reference tab and to the
                        // locations repeater on the Tasks and Locations tab; on other tabs they
                        // fall through to the text paste below.
                        if (ActiveReferenceEditorTabPage == MainFormReferencesTabPage.Reference && CitaviClipboard.ContainsEntityCollection<Location>())
                        {
                            if (!isReadWrite) return Task.CompletedTask;
                            return PasteAsync(uriLocationsSmartRepeater);
                        }
                        if (ActiveReferenceEditorTabPage == MainFormReferencesTabPage.Quotations && CitaviClipboard.ContainsEntityCollection<KnowledgeItem>())
                        {
                            if (!isReadWrite) return Task.CompletedTask;
                            return PasteAsync(quotationSmartRepeater);
                        }
                        if (ActiveReferenceEditorTabPage == MainFormReferencesTabPage.TasksAndLocations && CitaviClipboard.ContainsEntityCollection<Location>())
                        {
                            if (!isReadWrite) return Task.CompletedTask;
                            return PasteAsync(locationsSmartRepeater);
                        }
                        // On the Tasks and Locations tab a location collection is tested before a
                        // task collection, so if both tests were true the locations repeater would
                        // get the paste.
                        if (ActiveReferenceEditorTabPage == MainFormReferencesTabPage.TasksAndLocations && CitaviClipboard.ContainsEntityCollection<TaskItem>())
                        {
                            if (!isReadWrite) return Task.CompletedTask;
                            return PasteAsync(tasksSmartRepeater);
                        }
                        break;
                    #endregion
                    #region KnowledgeOrganizer
                    case MainFormWorkspace.KnowledgeOrganizer:
                        if (knowledgeOrganizerCategoriesEditor.ContainsFocus && knowledgeOrganizerCategoriesEditor.IsEditingLabel)
                        {
                            if (Clipboard.ContainsText())
                            {
                                knowledgeOrganizerCategoriesEditor.SelectedText = Clipboard.GetText();
                            }
                            return Task.CompletedTask;
                        }
                        if (CitaviClipboard.ContainsEntityCollection<KnowledgeItem>())
                        {
                            if (!isReadWrite) return Task.CompletedTask;
                            return PasteAsync(knowledgeOrganizerGrid);
                        }
                        break;
                    #endregion
                    #region ReferenceTaskPlanner
                    case MainFormWorkspace.TaskPlanner:
                        // Task items on the clipboard are tested before the cell edit case, so
                        // they are pasted as tasks even while a cell is being edited.
                        if (CitaviClipboard.ContainsEntityCollection<TaskItem>())
                        {
                            if (!isReadWrite) return Task.CompletedTask;
                            return PasteAsync(taskPlannerGrid);
                        }
                        if (taskPlannerGrid.ActiveCell != null && taskPlannerGrid.ActiveCell.IsInEditMode)
                        {
                            if (!isReadWrite) return Task.CompletedTask;
                            try
                            {
                                // A cell in edit mode receives the clipboard text in place of its
                                // selected text; any failure is tracked and swallowed, and the
                                // method still ends here.
                                var clipboardText = Clipboard.GetText();
                                taskPlannerGrid.ActiveCell.SelText = clipboardText;
                            }
                            catch (Exception ex)
                            {
                                ex.Track();
                            }
                            return Task.CompletedTask;
                        }
                        break;
                        #endregion
                }

                // Fallback for all workspaces: the focused control, resolved through its
                // containers, gets a plain paste if it is a text editor and the preview does not
                // have focus.
                var ctrl = ControlUtility.GetActiveControlResolved(this);
                if (ctrl is ITextEditor && !PreviewControl.ContainsFocus)
                {
                    ((ITextEditor)ctrl).Paste();

                    // After the paste, whichever of the abstract, table of contents or evaluation
                    // editors has focus is checked for size.
                    WordProcessorControl wordProcessorControl = null;
                    if (abstractEditor.Editor.ContainsFocus) wordProcessorControl = abstractEditor.Editor;
                    else if (tableOfContentsEditor.Editor.ContainsFocus) wordProcessorControl = tableOfContentsEditor.Editor;
                    else if (evaluationEditor.Editor.ContainsFocus) wordProcessorControl = evaluationEditor.Editor;
                    // An RTF length above 64000 characters only shows a warning, e.g. 70000 warns
                    // and 64000 does not; the pasted content stays in the editor.
                    if (wordProcessorControl != null && wordProcessorControl.Rtf.Length > 64000)
                    {
                        MessageBox.Show(this, Strings.RtfLengthWarning_Content, ProductName, MessageBoxButtons.OK, MessageBoxIcon.Warning);
                    }
                    return Task.CompletedTask;
                }
                else if (PreviewControl.ContainsFocus)
                {
                    // A focused preview pastes through its own handler; any other control receives
                    // nothing.
                    PreviewControl.Paste();
                    return Task.CompletedTask;
                }
            }
            catch (Exception ex)
            {
                // Exceptions from the synchronous branches are tracked and swallowed, so this path
                // always ends with a completed task.
                ex.Track();
            }
            return Task.CompletedTask;
        }

        /// <summary>
        /// Redoes the last undone edit in the focused preview or text editor; nothing happens in a
        /// project that is not read-write or when the text editor reports it cannot redo.
        /// </summary>
        public void Redo()
        {
            if (Project.DesktopProjectConfiguration.Permissions.PermissionResolved != ProjectPermissionResolved.ReadWrite) return;
            if (PreviewControl != null && PreviewControl.ContainsFocus)
            {
                PreviewControl.Redo();
            }
            else
            {
                // Controls that are not text editors become null through the as cast and are
                // ignored.
                var itc = ControlUtility.GetActiveControlResolved(this) as ITextEditor;
                if (itc != null && itc.CanRedo && !PreviewControl.ContainsFocus) itc.Redo();
            }
        }

        /// <summary>
        /// Starts a rename for the renamable control that has focus: a category node, a keyword
        /// through its form, or a custom task planner filter.
        /// </summary>
        private void Rename()
        {
            if (Project.DesktopProjectConfiguration.Permissions.PermissionResolved != ProjectPermissionResolved.ReadWrite) return;
            // Category editors rename their active node and return right away, so later branches
            // are not tested.
            if (referenceEditorCategoriesEditor.ContainsFocus)
            {
                referenceEditorCategoriesEditor.RenameActiveNode();
                return;
            }
            if (knowledgeOrganizerCategoriesEditor.ContainsFocus)
            {
                knowledgeOrganizerCategoriesEditor.RenameActiveNode();
                return;
            }
            // For keyword grids the rename opens the keyword form for the selected keyword; with
            // no selection the method returns.
            if (referenceEditorKeywordsGrid.ContainsFocus)
            {
                var keyword = GetSelectedReferenceEditorKeyword();
                if (keyword == null) return;
                try
                {
                    Cursor = Cursors.WaitCursor;
                    ProjectShell.ShowKeywordForm(keyword);
                }
                finally
                {
                    Cursor = Cursors.Default;
                }
            }
            if (knowledgeOrganizerKeywordsGrid.ContainsFocus)
            {
                var keyword = GetSelectedKnowledgeOrganizerKeyword();
                if (keyword == null) return;
                try
                {
                    Cursor = Cursors.WaitCursor;
                    ProjectShell.ShowKeywordForm(keyword);
                }
                finally
                {
                    Cursor = Cursors.Default;
                }
            }
            var control = ControlUtility.GetActiveControlResolved(this);
            // Only radio buttons listed in _taskPlannerCustomFilterRadioButtons count; the
            // button's text is what RenameTaskPlannerFilter receives.
            if (control is RadioButton rb && _taskPlannerCustomFilterRadioButtons.Contains(rb))
            {
                RenameTaskPlannerFilter(rb.Text);
                return;
            }
        }

        /// <summary>
        /// Selects everything in the focused preview, text editor, grid or smart repeater; no
        /// permission check is made here.
        /// </summary>
        private void SelectAll()
        {
            if (PreviewControl.ContainsFocus)
            {
                PreviewControl.SelectAll();
            }
            else
            {
                var control = ControlUtility.GetActiveControlResolved(this);
                // Text editors are tested before the workspace switch, so a focused text field
                // selects its own text rather than grid rows.
                if (control is ITextEditor)
                {
                    ((ITextEditor)control).SelectAll();
                }
                else
                {
                    switch (ActiveWorkspace)
                    {
                        case MainFormWorkspace.ReferenceEditor:
                            // In the reference editor only the navigation grid or a focused smart
                            // repeater is handled; in the other two workspaces the main grid is
                            // selected whatever has focus.
                            if (referenceEditorNavigationGrid.ContainsFocus) SelectAll(referenceEditorNavigationGrid);
                            else if (control is ISmartRepeater)
                            {
                                ((ISmartRepeater)control).SelectAll();
                            }
                            break;
                        case MainFormWorkspace.KnowledgeOrganizer: SelectAll(knowledgeOrganizerGrid); break;
                        case MainFormWorkspace.TaskPlanner: SelectAll(taskPlannerGrid); break;
                    }
                }
            }
        }
        #endregion

        #endregion
    }
}
