/*
 * Carries out the shell's Delete and Edit commands for whichever control or workspace currently
 * has focus. Delete compares the passed control against each known grid, smart repeater and
 * categories editor, asks for confirmation unless silent, moves the items to the project's recycle
 * bin unless _forcedDelete is set, and then removes them from the owning collection. The Edit...
 * methods first commit or focus the matching in-place editor and then open the related dialog or
 * form through ProjectShell. EditItem routes a generic edit request to the focused control's own
 * EditItem overload, giving the preview control first claim on it.
 */
using ZenlaNia.Citavi.Citations;
using System;
using System.Collections.Concurrent;
using System.Collections.Generic;
using System.ComponentModel;
using System.IO.Compression;
using System.Data;
using System.Linq;
using System.Windows.Forms;
using System.Xml.Serialization;
using Infragistics.Win.UltraWinGrid;
using ZenlaNia.Citavi.Metadata;
using ZenlaNia.Citavi.Shell.Controls;
using ZenlaNia.Citavi.Shell.Controls.Preview;
using ZenlaNia.Citavi.Shell.Controls.SmartRepeaters;
using ZenlaNia.Collections;
using ZenlaNia.Controls;
using ZenlaNia.Drawing;
using ZenlaNia.Logging;
using ZenlaNia.Pdf;


namespace ZenlaNia.Citavi.Shell
{
    public partial class MainForm : ProjectShellForm, ISupportReferenceSelection
    {
        /// <summary>
        /// Each branch matches one control by reference, and most of them end with return. When
        /// silent is true, the confirmation dialogs are skipped but the recycle-bin step still
        /// runs. Deletion is always taken from the control's current selection, never from a
        /// passed-in list.
        /// </summary>
        private void Delete(Control activeControl, bool silent = false)
        {
            if (activeControl == referenceEditorNavigationGrid)
            {
                // An unsaved new reference is not deleted from the project. Instead the
                // recent-references list is cleaned up, and the editor moves to the first recent
                // reference that remains.
                if (_activeReference == _newReference)
                {
                    RecentReferencesCleanup();

                    if (_recentReferences.Any())
                    {
                        ActiveReference = _recentReferences[0];
                    }
                    else
                    {
                        // Reset filter object after cleanup in case no active references are left
                        if (referenceEditorNavigationGrid.Rows.VisibleRowCount == 0)
                        {
                            if (_referenceEditorFilterSet.IsEmpty) { return; }
                            _referenceEditorFilterSet.Filters.Clear();
                        }
                    }

                    return;
                }

                // Any reference other than the new one goes through the shared project-level
                // delete, which is given the selected references, this form as owner, and the
                // forced-delete flag.
                ReferenceCollectionUtility.DeleteFromProject(GetSelectedReferences(), this, _forcedDelete);
            }
            // Both location repeaters share this branch because the cast treats either one as a
            // LocationSmartRepeater.
            if (activeControl == uriLocationsSmartRepeater || activeControl == locationsSmartRepeater)
            {
                var smartRepeater = (LocationSmartRepeater)activeControl;
                // The message is built from the selection count before the emptiness check. With
                // nothing selected, Any() is false, so the dialog never appears and nothing is
                // removed.
                var sr = StringUtility.FormatSmart(Resources.Strings.DeleteLocations_Smart, smartRepeater.SelectedItems.Count());
                if (smartRepeater.SelectedItems.Any() && (silent || MessageBox.Show(this, sr, ProductName, MessageBoxButtons.OKCancel, MessageBoxIcon.None, MessageBoxDefaultButton.Button2) == DialogResult.OK))
                {
                    // Unless deletion is forced, the items must first be placed in the recycle
                    // bin. If that call returns false, the method returns before anything is
                    // removed from the reference.
                    if (!_forcedDelete)
                    {
                        if (!Project.RecycleBinManager.AddEntitiesToRecycleBin(smartRepeater.SelectedItems, this))
                        {
                            return;
                        }
                    }

                    try
                    {
                        // BeginUpdate and EndUpdate surround the bulk removal, and the finally
                        // block ends the update even if RemoveRange throws.
                        smartRepeater.BeginUpdate();
                        _activeReference.Locations.RemoveRange(smartRepeater.SelectedItems);
                    }
                    finally
                    { smartRepeater.EndUpdate(); }
                }
                return;
            }


            if (activeControl == sourceEntityLinksSmartRepeater)
            {
                var sr = StringUtility.FormatSmart(Resources.Strings.DeleteEntityLink_Smart, sourceEntityLinksSmartRepeater.SelectedItems.Count());
                // Entity links are removed from the project's EntityLinks collection without any
                // recycle-bin step. The source-link and target-link branches differ only in which
                // repeater supplies the selection.
                if (sourceEntityLinksSmartRepeater.SelectedItems.Any() && (silent || MessageBox.Show(this, sr, ProductName, MessageBoxButtons.OKCancel, MessageBoxIcon.None, MessageBoxDefaultButton.Button2) == DialogResult.OK))
                {
                    try
                    {
                        sourceEntityLinksSmartRepeater.BeginUpdate();
                        Project.EntityLinks.RemoveRange(sourceEntityLinksSmartRepeater.SelectedItems);
                    }
                    finally
                    { sourceEntityLinksSmartRepeater.EndUpdate(); }
                }
                return;
            }
            
            if (activeControl == targetEntityLinksSmartRepeater)
            {
                var sr = StringUtility.FormatSmart(Resources.Strings.DeleteEntityLink_Smart, targetEntityLinksSmartRepeater.SelectedItems.Count());
                if (targetEntityLinksSmartRepeater.SelectedItems.Any() && ( silent || MessageBox.Show(this, sr, ProductName, MessageBoxButtons.OKCancel, MessageBoxIcon.None, MessageBoxDefaultButton.Button2) == DialogResult.OK))
                {
                    try
                    {
                        targetEntityLinksSmartRepeater.BeginUpdate();
                        Project.EntityLinks.RemoveRange(targetEntityLinksSmartRepeater.SelectedItems);
                    }
                    finally
                    { targetEntityLinksSmartRepeater.EndUpdate(); }
                }
                return;
            }



            if (activeControl == quotationSmartRepeater)
            {
                // This branch returns early on an empty selection, so the dialog and the recycle
                // bin are only reached when there is at least one quotation.
                if (!quotationSmartRepeater.SelectedItems.Any())
                {
                    return;
                }
                var sr = StringUtility.FormatSmart(Resources.Strings.DeleteKnowledgeItems_Smart, quotationSmartRepeater.SelectedItems.Count);
                if (silent || MessageBox.Show(this, sr, ProductName, MessageBoxButtons.OKCancel, MessageBoxIcon.None, MessageBoxDefaultButton.Button2) == DialogResult.OK)
                {
                    if (!_forcedDelete)
                    {
                        if (!Project.RecycleBinManager.AddEntitiesToRecycleBin(quotationSmartRepeater.SelectedItems, this))
                        {
                            return;
                        }
                    }

                    try
                    {
                        quotationSmartRepeater.BeginUpdate();
                        // The selected quotations are removed from the active reference's own
                        // Quotations collection, not from a project-wide list.
                        _activeReference.Quotations.RemoveRange(quotationSmartRepeater.SelectedItems);
                    }
                    finally
                    { quotationSmartRepeater.EndUpdate(); }
                }
                return;
            }

            if (activeControl == tasksSmartRepeater)
            {
                var sr = StringUtility.FormatSmart(Resources.Strings.DeleteTasks_Smart, tasksSmartRepeater.SelectedItems.Count());
                if (tasksSmartRepeater.SelectedItems.Any() && (silent || MessageBox.Show(this, sr, ProductName, MessageBoxButtons.OKCancel, MessageBoxIcon.None, MessageBoxDefaultButton.Button2) == DialogResult.OK))
                {
                    try
                    {
                        // Here the recycle-bin step sits inside the try, before BeginUpdate. A
                        // false result returns from the method, and that return still runs the
                        // finally block.
                        if (!_forcedDelete)
                        {
                            if (!Project.RecycleBinManager.AddEntitiesToRecycleBin(tasksSmartRepeater.SelectedItems, this))
                            {
                                return;
                            }
                        }
                        tasksSmartRepeater.BeginUpdate();
                        ActiveReference.Tasks.RemoveRange(tasksSmartRepeater.SelectedItems);
                    }
                    finally
                    { tasksSmartRepeater.EndUpdate(); }
                }
                return;
            }

            if (activeControl == knowledgeOrganizerCategoriesEditor)
            {
                // Confirmation and removal of categories are left entirely to the categories
                // editor.
                knowledgeOrganizerCategoriesEditor.DeleteSelectedCategories();
                return;
            }

            if (activeControl == knowledgeOrganizerKeywordsGrid)
            {
                var keyword = GetSelectedKnowledgeOrganizerKeyword();

                if (keyword == null)
                {
                    return;
                }

                // A keyword with no references and no knowledge items gets a plain prompt. A
                // keyword that is in use gets a warning icon and defaults to Cancel, so pressing
                // Enter keeps it.
                if (!keyword.References.Any() && !keyword.KnowledgeItems.Any())
                {
                    if (MessageBox.Show(this, string.Format(Resources.Strings.DeleteKeyword, keyword.Name),
                            ProductName, MessageBoxButtons.OKCancel) !=
                        DialogResult.OK)
                    {
                        return;
                    }
                }
                else
                {
                    if (MessageBox.Show(this,
                            string.Format(Resources.Strings.DeleteKeywordInUse, keyword.Name), ProductName,
                            MessageBoxButtons.OKCancel, MessageBoxIcon.Warning, MessageBoxDefaultButton.Button2) !=
                        DialogResult.OK)
                    {
                        return;
                    }
                }

                // The single keyword is wrapped in a list so that it goes through the collection's
                // RemoveRange path.
                var keywords = new List<Keyword> { keyword };

                Project.Keywords.RemoveRange(keywords);

                return;
            }

            if (activeControl == knowledgeOrganizerGroupsGrid)
            {
                var group = GetSelectedKnowledgeOrganizerGroup();

                if (group == null)
                {
                    return;
                }

                // Unlike the reference-editor groups branch, this one removes the group with a
                // single Remove call and has no return after it.
                if (MessageBox.Show(this, string.Format(Resources.Strings.DeleteGroup, @group.Name),
                        ProductName, MessageBoxButtons.OKCancel) != DialogResult.OK)
                {
                    return;
                }

                Project.Groups.Remove(@group);
            }

            if (activeControl == knowledgeOrganizerGrid)
            {
                var selectedItems = GetSelectedKnowledgeItems();

                if (!selectedItems.Any())
                {
                    return;
                }

                // In silent mode the message stays empty and is never shown, because the condition
                // below checks silent before showing the dialog.
                var message = string.Empty;

                if (!silent)
                    message = StringUtility.FormatSmart(Resources.Strings.DeleteKnowledgeItems_Smart, selectedItems.Count());

                if (!silent && MessageBox.Show(this, message, ProductName, MessageBoxButtons.OKCancel, MessageBoxIcon.None, MessageBoxDefaultButton.Button2) != DialogResult.OK)
                {
                    return;
                }

                // The grid's update state, its event switch and the preview's suspension are
                // recorded before being changed, so that the finally block can restore them
                // exactly. This keeps the method correct when a caller has already started an
                // update or disabled events.
                var isUpdating = knowledgeOrganizerGrid.IsUpdating;
                var isEventsEnabled = knowledgeOrganizerGrid.EventManager.AllEventsEnabled;
                // The preview needs suspending only when it is showing knowledge items and is not
                // already suspended. If either condition fails, it is left alone and is not
                // resumed afterwards.
                var isPreviewUpdatingOrDisabled = (PreviewControl.ActivePreviewType != PreviewType.KnowledgeItems || PreviewControl.EventsSuspended);

                try
                {
                    if (!isUpdating)
                    {
                        knowledgeOrganizerGrid.BeginUpdate();
                    }

                    // Grid events stay off during the removals so that each removed item does not
                    // fire its own grid events. They are switched back in the finally block to
                    // whatever value they had before.
                    knowledgeOrganizerGrid.EventManager.AllEventsEnabled = false;


                    if (!isPreviewUpdatingOrDisabled)
                    {
                        PreviewControl.EventsSuspended = true;
                    }

                    if (!_forcedDelete)
                    {
                        // If the recycle bin refuses the items, the return still passes through
                        // the finally block, so grid events, the update state and the preview are
                        // all restored.
                        if (!Project.RecycleBinManager.AddEntitiesToRecycleBin(selectedItems, this))
                        {
                            return;
                        }
                    }

                    foreach (var item in selectedItems)
                    {
                        // A knowledge item without a reference is a thought owned by the project.
                        // Any other item is a quotation, so it is removed from its reference's
                        // Quotations.
                        if (item.Reference == null)
                        {
                            item.Project.Thoughts.Remove(item);
                        }
                        else
                        {
                            item.Reference.Quotations.Remove(item);
                        }
                    }
                }
                finally
                {
                    knowledgeOrganizerGrid.EventManager.AllEventsEnabled = isEventsEnabled;

                    if (!isUpdating)
                    {
                        knowledgeOrganizerGrid.EndUpdate();
                    }

                    if (!isPreviewUpdatingOrDisabled)
                    {
                        PreviewControl.EventsSuspended = false;
                    }

                    // The preview is refreshed only if grid events were enabled on entry. A caller
                    // that had disabled them is left to do its own refresh.
                    if (isEventsEnabled)
                    {
                        RefreshPreview(false, true);
                    }

                }

                
            }

            if (activeControl == referenceEditorCategoriesEditor)
            {
                referenceEditorCategoriesEditor.DeleteSelectedCategories();
                return;
            }

            if (activeControl == referenceEditorGroupsGrid)
            {
                var group = GetSelectedReferenceEditorGroup();

                if (group != null)
                {
                    if (MessageBox.Show(this, string.Format(Resources.Strings.DeleteGroup, group.Name),
                            ProductName, MessageBoxButtons.OKCancel) != DialogResult.OK)
                    {
                        return;
                    }

                    var groups = new List<Group> { group };

                    Project.Groups.RemoveRange(groups);
                }

                return;
            }

            if (activeControl == referenceEditorImportGroupsGrid)
            {
                var importGroup = GetSelectedReferenceEditorImportGroup();

                if (importGroup != null)
                {
                    if (MessageBox.Show(this, string.Format(Resources.Strings.DeleteImportGroup, importGroup.ToString()),
                            ProductName, MessageBoxButtons.OKCancel) != DialogResult.OK)
                    {
                        return;
                    }

                    var groups = new List<ImportGroup> { importGroup };

                    Project.ImportGroups.RemoveRange(groups);
                }

                return;
            }


            if (activeControl == referenceEditorKeywordsGrid)
            {
                var keyword = GetSelectedReferenceEditorKeyword();

                if (keyword != null)
                {

                    if (!keyword.References.Any() && !keyword.KnowledgeItems.Any())
                    {
                        if (MessageBox.Show(this, string.Format(Resources.Strings.DeleteKeyword, keyword.Name),
                                ProductName, MessageBoxButtons.OKCancel) != DialogResult.OK)
                        {
                            return;
                        }
                    }
                    else
                    {
                        if (MessageBox.Show(this,
                            string.Format(Resources.Strings.DeleteKeywordInUse, keyword.Name), ProductName,
                            MessageBoxButtons.OKCancel, MessageBoxIcon.Warning, MessageBoxDefaultButton.Button2) !=
                        DialogResult.OK)
                        {
                            return;
                        }
                    }

                    var keywords = new List<Keyword> { keyword };

                    Project.Keywords.RemoveRange(keywords);
                }

                return;
            }

            if (activeControl == taskPlannerGrid)
            {
                // Only data rows are kept, because the next step casts each row's ListObject to
                // TaskPlannerDisplayItem.
                var gridRows = new List<UltraGridRow>(taskPlannerGrid.Selected.Rows.Count);

                foreach (var row in taskPlannerGrid.Selected.Rows)
                {
                    if (!row.IsDataRow) { continue; }

                    gridRows.Add(row);
                }

                // Distinct collapses display items that point at the same task. For example, three
                // selected rows showing two distinct tasks give a count of 2 in the message and
                // two removals.
                var taskPlannerItems = gridRows.Select(row => ((TaskPlannerDisplayItem)row.ListObject).TaskItem).Distinct().ToList();

                var message = StringUtility.FormatSmart(Resources.Strings.DeleteTasks_Smart, taskPlannerItems.Count());

                if (taskPlannerItems.Any() && ( silent || MessageBox.Show(this, message, ProductName, MessageBoxButtons.OKCancel, MessageBoxIcon.None, MessageBoxDefaultButton.Button2) == DialogResult.OK))
                {
                    // A single task is moved to the recycle bin as a one-element array and removed
                    // without BeginUpdate. Larger selections go through the batched path below.
                    if (taskPlannerItems.Count() == 1)
                    {
                        if (!_forcedDelete)
                        {
                            if (!Project.RecycleBinManager.AddEntitiesToRecycleBin(new [] { taskPlannerItems.First() }, this))
                            {
                                return;
                            }
                        }

                        // A task without a reference lives in the project's Tasks, and any other
                        // task lives in its reference's Tasks. The same rule applies inside the
                        // loop below.
                        if (taskPlannerItems.First().Reference == null)
                        {
                            Project.Tasks.Remove(taskPlannerItems.First());
                        }
                        else
                        {
                            taskPlannerItems.First().Reference.Tasks.Remove(taskPlannerItems.First());
                        }
                    }
                    else
                    {
                        if (!_forcedDelete)
                        {
                            if (!Project.RecycleBinManager.AddEntitiesToRecycleBin(taskPlannerItems, this))
                            {
                                return;
                            }
                        }

                        try
                        {
                            // The whole batch of removals runs inside one grid update, and the
                            // finally block ends it even if a removal throws.
                            taskPlannerGrid.BeginUpdate();

                            foreach (var task in taskPlannerItems)
                            {
                                if (task.Reference == null)
                                {
                                    Project.Tasks.Remove(task);
                                }
                                else
                                {
                                    task.Reference.Tasks.Remove(task);
                                }
                            }
                        }
                        finally
                        {
                            taskPlannerGrid.EndUpdate();
                        }
                    }
                }
            }
        }
        /// <summary>
        /// Returns without doing anything unless the project's resolved permission is ReadWrite.
        /// The wait cursor is reset in the finally block whatever the dialog does.
        /// </summary>
        private void EditCategories()
        {
            if (Project.DesktopProjectConfiguration.Permissions.PermissionResolved !=
                             ProjectPermissionResolved.ReadWrite)
                return;

            try
            {
                Cursor = Cursors.WaitCursor;

                var activeControl = ControlUtility.GetActiveControlResolved(this);
                // A preselected category is passed to the form only when categoriesEditor is the
                // resolved active control. In every other case null is passed.
                var category = activeControl == categoriesEditor ? categoriesEditor.ActiveCategory : null;
                ProjectShell.ShowAssignCategoriesForm(_activeReference, category);
            }
            finally
            {
                Cursor = Cursors.Default;
            }
        }
        private void EditAbstract()
        {
            try
            {
                Cursor = Cursors.WaitCursor;

                // When the abstract editor has focus and unsaved changes, its text is written to
                // the reference before the form opens, so the form starts from the current
                // content.
                if (abstractEditor.Editor.Focused)
                {
                    if (abstractEditor.Editor.Dirty)
                    {
                        var rtf = abstractEditor.Editor.Rtf;

                        // If the editor holds no RTF content, the abstract text is set to an empty
                        // string instead of storing the editor's empty RTF.
                        if (RtfUtility.HasRtfContent(rtf))
                        {
                            _activeReference.Abstract.TextRtf = rtf;
                        }
                        else
                        {
                            _activeReference.Abstract.Text = string.Empty;
                        }
                    }
                }
                else
                {
                    // If the editor is not focused it only receives focus, and no text is copied
                    // to the reference.
                    abstractEditor.Editor.Focus();
                }

                ProjectShell.ShowAbstractForm(_activeReference);
            }
            finally
            {
                Cursor = Cursors.Default;
            }
        }
        private void EditBibTeXKey(ReferencePropertyLabelEditorPair pair)
        {
            if (Project.DesktopProjectConfiguration.Permissions.PermissionResolved !=
                             ProjectPermissionResolved.ReadWrite)
                return;

            // Validating the focused text editor commits typed input before the dialog reads the
            // reference. An unfocused editor is only given focus.
            if (pair.TextEditor.Focused)
                pair.TextEditor.Validate();
            else
                pair.TextEditor.Focus();

            ProjectShell.ShowBibTeXKeyDialog(this, _activeReference);
        }
        /// <summary>
        /// Works the same way as EditBibTeXKey, including the ReadWrite permission check, but opens
        /// the citation-key dialog.
        /// </summary>
        private void EditCitationKey(ReferencePropertyLabelEditorPair pair)
        {
            if (Project.DesktopProjectConfiguration.Permissions.PermissionResolved !=
                             ProjectPermissionResolved.ReadWrite)
                return;

            if (pair.TextEditor.Focused)
                pair.TextEditor.Validate();
            else
                pair.TextEditor.Focus();

            ProjectShell.ShowCitationKeyDialog(this, _activeReference);
        }
        private void EditCustomField(ReferencePropertyLabelEditorPair pair)
        {
            if (Project.DesktopProjectConfiguration.Permissions.PermissionResolved !=
                             ProjectPermissionResolved.ReadWrite)
                return;

            if (pair.TextEditor.Focused)
                pair.TextEditor.Validate();
            else
                pair.TextEditor.Focus();

            // The dialog receives the pair's property rather than the active reference, so it
            // edits the field definition that belongs to the pair.
            ProjectShell.ShowCustomFieldDialog(this, pair.Property);
        }
        private void EditEvaluation()
        {
            try
            {
                Cursor = Cursors.WaitCursor;

                // Follows the same commit-then-open order as EditAbstract, but for the evaluation
                // text and form.
                if (evaluationEditor.Editor.Focused)
                {
                    if (evaluationEditor.Editor.Dirty)
                    {
                        var rtf = evaluationEditor.Editor.Rtf;

                        if (RtfUtility.HasRtfContent(rtf))
                        {
                            _activeReference.Evaluation.TextRtf = rtf;
                        }
                        else
                        {
                            _activeReference.Evaluation.Text = string.Empty;
                        }
                    }
                }
                else
                {
                    evaluationEditor.Editor.Focus();
                }

                ProjectShell.ShowEvaluationForm(_activeReference);
            }
            finally
            {
                Cursor = Cursors.Default;
            }
        }
        private void EditGroups()
        {
            if (Project.DesktopProjectConfiguration.Permissions.PermissionResolved !=
                             ProjectPermissionResolved.ReadWrite)
                return;

            try
            {
                Cursor = Cursors.WaitCursor;

                // A focused groups editor is validated so that pending input is applied before the
                // apply-groups form opens. Otherwise the editor only receives focus.
                if (groupsEditor.Focused)
                    groupsEditor.Validate();
                else
                    groupsEditor.Focus();

                ProjectShell.ShowApplyGroupsForm(_activeReference);
            }
            finally
            {
                Cursor = Cursors.Default;
            }
        }
        internal void EditItem(EditMode editMode = EditMode.Default)
        {
            // The preview control takes priority when it has focus and reports the EditItem
            // command as enabled. In that case the workspace switch is skipped entirely.
            if (PreviewControl.ContainsFocus && PreviewControl.IsCommandEnabled(PreviewCommand.EditItem))
            {
                EditItem(PreviewControl, editMode);
                return;
            }

            switch (ActiveWorkspace)
            {
                case MainFormWorkspace.ReferenceEditor:

                    // The checks run in order and stop at the first control that contains focus.
                    // The groups and import-groups grids are called without editMode, so their
                    // overloads receive their default mode.
                    if (referenceEditorCategoriesEditor.ContainsFocus)
                    {
                        Rename();
                    }
                    else if (referenceEditorGroupsGrid.ContainsFocus)
                    {
                        EditItem(referenceEditorGroupsGrid);
                    }
                    else if (referenceEditorImportGroupsGrid.ContainsFocus)
                    {
                        EditItem(referenceEditorImportGroupsGrid);
                    }
                    else if (referenceEditorKeywordsGrid.ContainsFocus)
                    {
                        EditItem(referenceEditorKeywordsGrid, editMode);
                    }
                    else if (uriLocationsSmartRepeater.ContainsFocus)
                    {
                        EditItem(uriLocationsSmartRepeater, editMode);
                    }
                    else if (sourceEntityLinksSmartRepeater.ContainsFocus)
                    {
                        EditItem(sourceEntityLinksSmartRepeater, editMode);
                    }
                    else if (targetEntityLinksSmartRepeater.ContainsFocus)
                    {
                        EditItem(targetEntityLinksSmartRepeater, editMode);
                    }
                    else if (quotationSmartRepeater.ContainsFocus)
                    {
                        EditItem(quotationSmartRepeater, editMode);
                    }
                    else if (tasksSmartRepeater.ContainsFocus)
                    {
                        EditItem(tasksSmartRepeater, editMode);
                    }
                    else if(locationsSmartRepeater.ContainsFocus)
                    {
                        EditItem(locationsSmartRepeater, editMode);
                    }
                    else if(ActiveReferenceEditorTabPage == MainFormReferencesTabPage.Reference)
                    {
                        // The field editors are found through a SplitContainer's own active
                        // control. A TextEditor outside a SplitContainer does not reach this path.
                        if (ActiveControl is SplitContainer)
                        {
                            if (((SplitContainer)ActiveControl).ActiveControl is TextEditor editor)
                            {
                                var coreFieldPair =
                                    _coreFieldsLabelAndEditorPairs.Find(item => item.TextEditor == editor);
                                var customFieldPair =
                                    _additionalFieldsLabelAndEditorPairs.Find(item => item.TextEditor == editor);
                                // A match among the core fields takes precedence over the
                                // additional fields. If neither list owns the editor, the method
                                // returns without doing anything.
                                var pair = coreFieldPair ?? customFieldPair;

                                if (pair == null)
                                    return;

                                switch (pair.Property.PropertyId)
                                {
                                    // Only these three properties open a dialog. They do so only
                                    // if the editor validates, and then by simulating a left-click
                                    // on the field's link label, so the same handler runs as for a
                                    // real click.
                                    case ReferencePropertyId.BibTeXKey:
                                    case ReferencePropertyId.CitationKey:
                                    case ReferencePropertyId.ShortTitle:
                                        if (editor.Validate())
                                            labelAndEditorPair_LinkLabelClicked(pair.Label,
                                                new LinkLabelLinkClickedEventArgs(null, MouseButtons.Left));
                                        break;
                                }
                            }
                        }
                    }
                    break;
                case MainFormWorkspace.KnowledgeOrganizer:
                    switch (ActiveKnowledgeOrganizerFilterTab)
                    {
                        // On the Categories or Keywords tab, a focused filter control handles the
                        // request and the method returns. Otherwise control falls through to
                        // editing the selection in the knowledge-organizer grid.
                        case KnowledgeOrganizerFilterTab.Categories:
                            if (knowledgeOrganizerCategoriesEditor.ContainsFocus)
                            {                                
                                Rename();
                                return;
                            }
                            break;
                        case KnowledgeOrganizerFilterTab.Keywords:
                            if (knowledgeOrganizerKeywordsGrid.ContainsFocus)
                            {
                                EditItem(knowledgeOrganizerKeywordsGrid, editMode);
                                return;
                            }
                            break;
                    }

                    EditItem(knowledgeOrganizerGrid, editMode);

                    break;
                // In the task planner, every edit request goes to the planner grid with the given
                // edit mode.
                case MainFormWorkspace.TaskPlanner:
                    EditItem(taskPlannerGrid, editMode);

                    break;
            }
        }
    }
}
