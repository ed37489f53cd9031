/*
 * Decides whether each main-form command is enabled for a given toolbar, based on the project's
 * resolved permission, the active workspace, which control holds focus, the current selection and
 * filter state, and clipboard contents. A single method switches on the command. Each case either
 * returns at once, breaks out to the shared false at the end of the try block, or recurses into
 * the rule of a related command. Commands not named in the switch fall into the default branch and
 * are enabled, while any exception raised while probing controls or project state is sent to
 * Telemetry and reported as disabled.
 */
using Microsoft.Win32;
using ZenlaNia.ApplicationInsights;
using ZenlaNia.Citavi.Settings;
using ZenlaNia.Citavi.Shell.Dialogs;
using ZenlaNia.Citavi.Shell.HelperClasses;
using ZenlaNia.Controls;
using ZenlaNia.Logging;
using System;
using System.Linq;
using System.Windows.Forms;
using CitationStyle = ZenlaNia.Citavi.Citations.CitationStyle;
using RadioButton = ZenlaNia.Controls.RadioButton;
using ZenlaNia.Citavi.Metadata;

namespace ZenlaNia.Citavi.Shell
{
    partial class MainForm
    {
        #region Methods

        /// <summary>
        /// Determines whether the command is enabled.
        /// </summary>
        /// <param name="command">The command.</param>
        /// <param name="toolbar">The toolbar.</param>
        /// <returns><c>true</c> if the command is enabled; otherwise, <c>false</c>.</returns>
        private bool IsCommandEnabled(MainFormCommand command, MainFormToolbar toolbar)
        {
            // Everything below reads live controls and project state, so the whole body sits
            // inside one try block. A thrown exception, such as a null Project when the permission
            // flag is computed, ends up as a disabled command and does not propagate out of this
            // method. The permission flag is computed once, before the switch, so every branch
            // that needs write access reads the same value. It is true only when the resolved
            // permission equals ReadWrite, which makes any other resolved permission read-only for
            // every gated command.
            try
            {
                //Is the current user allowed to modify the project?
                bool userIsAllowedToModifyProject = Project.DesktopProjectConfiguration.Permissions.PermissionResolved == ProjectPermissionResolved.ReadWrite;

                // Cases end in one of three ways. A direct return decides the result. A break
                // lands on the return false after the switch, so a command is disabled in any
                // workspace or toolbar its case does not handle. A recursive call reuses another
                // command's rule. Keep these patterns in mind when adding a workspace, because a
                // new MainFormWorkspace value will silently report false for most commands until
                // it is handled explicitly.
                switch (command)
                {
                    // Advanced search has no preconditions, so it stays enabled even for read-only
                    // users and empty projects.
                    case MainFormCommand.AdvancedSearch: { return true; }

                    // Adding a task to several references at once needs write access and, in the
                    // Reference Editor, at least one selected row in the navigation grid. The
                    // inner switch handles only the Reference Editor, so the Knowledge Organizer
                    // and the Task Planner reach the break and report false.
                    case MainFormCommand.BatchAddTask:
                        {
                            // The permission check comes before the workspace switch, so a
                            // read-only user is refused even when rows are selected.
                            if (!userIsAllowedToModifyProject) return false;
                            switch (ActiveWorkspace)
                            {
                                case MainFormWorkspace.ReferenceEditor: { return referenceEditorNavigationGrid.Selected.Rows.Count > 0; }
                            }
                            // This break covers every workspace other than the Reference Editor
                            // and leads to the shared false after the switch.
                            break;
                        }

                    // The library-location batch command has no rule of its own. It takes the
                    // private-collection rule through the single-argument overload, so the toolbar
                    // passed to this call is not forwarded.
                    case MainFormCommand.BatchAddLibraryLocation: { return IsCommandEnabled(MainFormCommand.BatchAddPrivateCollectionLocation); }
                    // Adding a private-collection location in a batch uses the same gate as adding
                    // a task: write access plus at least one selected navigation row in the
                    // Reference Editor, and false elsewhere.
                    case MainFormCommand.BatchAddPrivateCollectionLocation:
                        {
                            // A read-only user gets false here, before any selection is inspected.
                            if (!userIsAllowedToModifyProject) return false;
                            switch (ActiveWorkspace)
                            {
                                // The test is Rows.Count greater than zero on the selection, so a
                                // single selected reference already enables the batch command.
                                case MainFormWorkspace.ReferenceEditor: { return referenceEditorNavigationGrid.Selected.Rows.Count > 0; }
                            }
                            break;
                        }

                    // Applying groups in a batch reuses the keyword rule, including its Knowledge
                    // Organizer handling, through the single-argument overload, so the caller's
                    // toolbar is not forwarded.
                    case MainFormCommand.BatchApplyGroups: { return IsCommandEnabled(MainFormCommand.BatchApplyKeywords); }

                    // Applying keywords in a batch needs write access, then depends on the
                    // workspace. In the Reference Editor at least one navigation row must be
                    // selected. In the Knowledge Organizer the result depends on the toolbar and
                    // on the preview focus. The Task Planner breaks out to false.
                    case MainFormCommand.BatchApplyKeywords:
                        {
                            // Write access is checked once here, so both workspace branches below
                            // can assume it.
                            if (!userIsAllowedToModifyProject) return false;
                            switch (ActiveWorkspace)
                            {
                                case MainFormWorkspace.ReferenceEditor: { return referenceEditorNavigationGrid.Selected.Rows.Count > 0; }

                                // In the Knowledge Organizer only the Any, Main and
                                // knowledge-items toolbars are considered. Other toolbars, such as
                                // the category or keyword toolbars of that workspace, reach the
                                // break and get false.
                                case MainFormWorkspace.KnowledgeOrganizer:
                                    {
                                        switch (toolbar)
                                        {
                                            case MainFormToolbar.Any:
                                            case MainFormToolbar.Main:
                                            case MainFormToolbar.KnowledgeOrganizerKnowledgeItems:
                                                {
                                                    // When the preview control holds focus, the
                                                    // preview's own rule for the matching preview
                                                    // command decides. Otherwise at least one selected
                                                    // knowledge item must pass ExcludeSubheadingsFilter,
                                                    // so a selection made only of subheadings leaves the
                                                    // command disabled.
                                                    if (PreviewControl.ContainsFocus) return PreviewControl.IsCommandEnabled(ZenlaNia.Citavi.Shell.Controls.Preview.PreviewCommand.BatchApplyKeywords);
                                                    else return GetSelectedKnowledgeItems().Any(Settings.KnowledgeItemFilter.ExcludeSubheadingsFilter);
                                                }
                                        }
                                        // This break is reached for toolbars outside the three
                                        // listed above and results in false.
                                        break;
                                    }
                            }
                            break;
                        }

                    // Assigning categories in a batch is gated exactly like applying keywords,
                    // through the single-argument overload.
                    case MainFormCommand.BatchAssignCategories: { return IsCommandEnabled(MainFormCommand.BatchApplyKeywords); }

                    // The batch modify menu itself only needs write access. The individual entries
                    // under it carry their own selection rules.
                    case MainFormCommand.BatchModifyMenu: { return userIsAllowedToModifyProject; }

                    // Removing categories in a batch reuses the keyword-removal rule, through the
                    // single-argument overload, so the toolbar is not forwarded.
                    case MainFormCommand.BatchRemoveCategories: { return IsCommandEnabled(MainFormCommand.BatchRemoveKeywords); }

                    // Removing groups in a batch also reuses the keyword-removal rule.
                    case MainFormCommand.BatchRemoveGroups: { return IsCommandEnabled(MainFormCommand.BatchRemoveKeywords); }

                    // Removing keywords in a batch mirrors the apply rule: write access first,
                    // then a navigation-row selection in the Reference Editor, or a preview or
                    // knowledge-item check in the Knowledge Organizer.
                    case MainFormCommand.BatchRemoveKeywords:
                        {
                            // Without write access the command is refused before any control is
                            // probed.
                            if (!userIsAllowedToModifyProject) return false;
                            switch (ActiveWorkspace)
                            {
                                case MainFormWorkspace.ReferenceEditor: { return referenceEditorNavigationGrid.Selected.Rows.Count > 0; }

                                case MainFormWorkspace.KnowledgeOrganizer:
                                    {
                                        switch (toolbar)
                                        {
                                            case MainFormToolbar.Any:
                                            case MainFormToolbar.Main:
                                            case MainFormToolbar.KnowledgeOrganizerKnowledgeItems:
                                                {
                                                    // Preview focus takes precedence here as well. Its
                                                    // answer for the matching preview command is
                                                    // returned without looking at the grid selection.
                                                    if (PreviewControl.ContainsFocus) return PreviewControl.IsCommandEnabled(ZenlaNia.Citavi.Shell.Controls.Preview.PreviewCommand.BatchRemoveKeywords);
                                                    else
                                                    {
                                                        // The counter counts selected knowledge items that
                                                        // pass ExcludeSubheadingsFilter. The method returns
                                                        // true as soon as the first one passes, so the loop
                                                        // stops early.
                                                        int count = 0;
                                                        foreach (var item in GetSelectedKnowledgeItems())
                                                        {
                                                            // Subheadings fail the filter and do not count. For
                                                            // example, a selection of two subheadings and one
                                                            // ordinary item returns true when the loop reaches
                                                            // the ordinary item.
                                                            if (Settings.KnowledgeItemFilter.ExcludeSubheadingsFilter(item)) count++;
                                                            if (count >= 1) return true;
                                                        }
                                                    }
                                                    // This break is reached when no selected item passes
                                                    // the filter, including an empty selection, and it
                                                    // leads to false.
                                                    break;
                                                }
                                        }
                                        // This break is reached in the Knowledge Organizer for
                                        // toolbars other than the three listed, so the result is
                                        // false.
                                        break;
                                    }
                            }
                            break;
                        }

                    // The grouping-set list and menu are always enabled, regardless of workspace
                    // or permission.
                    case MainFormCommand.BibliographyGroupingSetsList: { return true; }
                    case MainFormCommand.BibliographyGroupingSetsMenu: { return true; }

                    // Importing categories changes the project, so it needs write access.
                    // Exporting does not.
                    case MainFormCommand.CategoriesImportMenu: { return userIsAllowedToModifyProject; }
                    // Export needs a category collection that is non-null and has at least one
                    // entry. It is available to read-only users.
                    case MainFormCommand.CategoriesExportMenu: { return Project.AllCategories != null && Project.AllCategories.Any(); }
                    // The citation style can be changed without write access, because the case
                    // returns true unconditionally.
                    case MainFormCommand.ChangeCitationStyle: { return true; }

                    // Changing task importance needs write access and applies only in the Task
                    // Planner, where the grid selection must exist and contain at least one row.
                    case MainFormCommand.ChangeTaskImportanceMenu:
                        {
                            if (!userIsAllowedToModifyProject) return false;
                            // Selected is checked for null before Rows is read, so a grid without
                            // a selection object reports false instead of throwing into the catch
                            // block.
                            if (ActiveWorkspace == MainFormWorkspace.TaskPlanner) return taskPlannerGrid.Selected != null && taskPlannerGrid.Selected.Rows.Count > 0;
                            break;
                        }

                    // Changing the task state uses the same gate as changing importance: write
                    // access plus a non-empty Task Planner selection.
                    case MainFormCommand.ChangeTaskStateMenu:
                        {
                            if (!userIsAllowedToModifyProject) return false;
                            if (ActiveWorkspace == MainFormWorkspace.TaskPlanner) return taskPlannerGrid.Selected != null && taskPlannerGrid.Selected.Rows.Count > 0;
                            break;
                        }

                    // The citation placeholder menu needs no write access. Its rule is reused by
                    // CopyPlaceholder, InsertPlaceholder and InsertPlaceholderAsFootnote.
                    case MainFormCommand.CitationPlaceholderMenu:
                        {
                            switch (ActiveWorkspace)
                            {
                                case MainFormWorkspace.ReferenceEditor:
                                    {
                                        // On the Quotations tab, with the quotation repeater
                                        // focused and at least one quotation selected, the result
                                        // is true. In every other situation control falls through
                                        // to the active-reference test below.
                                        if (ActiveReferenceEditorTabPage == MainFormReferencesTabPage.Quotations
                                         && quotationSmartRepeater.ContainsFocus
                                         && quotationSmartRepeater.SelectedItems.Any()) return quotationSmartRepeater.SelectedItems != null && quotationSmartRepeater.SelectedItems.Any();

                                        // The test is reference equality, so the menu is enabled
                                        // for any active reference except the same object held in
                                        // _newReference.
                                        return _activeReference != _newReference;
                                    }

                                case MainFormWorkspace.KnowledgeOrganizer:
                                    {
                                        // In the Knowledge Organizer the preview's rule wins when
                                        // it has focus. Otherwise at least one row must be
                                        // selected in the knowledge-organizer grid.
                                        if (PreviewControl.ContainsFocus) return PreviewControl.IsCommandEnabled(ZenlaNia.Citavi.Shell.Controls.Preview.PreviewCommand.CitationPlaceholderMenu);
                                        return knowledgeOrganizerGrid.Selected.Rows.Count > 0;
                                    }
                            }
                            break;
                        }

                    // Clearing a filter needs at least one filter in the workspace's filter set.
                    case MainFormCommand.ClearFilter:
                        {
                            // Only the Knowledge Organizer uses its own filter set. Every other
                            // workspace, the Task Planner included, checks the Reference Editor's
                            // filter set.
                            if (ActiveWorkspace == MainFormWorkspace.KnowledgeOrganizer) return _knowledgeOrganizerFilterSet.Filters.Any();
                            else return _referenceEditorFilterSet.Filters.Any();
                        }

                    case MainFormCommand.CloseProject: { return true; }

                    // Collapsing all categories requires the Categories filter tab to be active,
                    // with the filter tabs shown in the Reference Editor, and requires
                    // AllCategories to hold more entries than Categories.
                    case MainFormCommand.CollapseAllCategories:
                        {
                            switch (ActiveWorkspace)
                            {
                                case MainFormWorkspace.ReferenceEditor:
                                    {
                                        // The count comparison decides the result. For example,
                                        // AllCategories with 5 entries against Categories with 3
                                        // gives true, and 3 against 3 gives false. A null
                                        // AllCategories is caught by the short-circuit before
                                        // Count is read.
                                        return Program.Settings.MainForm.ReferenceEditorFilterTabsVisible
                                            && ActiveReferenceEditorFilterTab == ReferenceEditorFilterTab.Categories
                                            && Project.AllCategories != null
                                            && Project.AllCategories.Count > Project.Categories.Count;
                                    }

                                // The Knowledge Organizer has no visibility setting for its filter
                                // tabs, so only the active tab and the category counts matter
                                // here.
                                case MainFormWorkspace.KnowledgeOrganizer:
                                    {
                                        return ActiveKnowledgeOrganizerFilterTab == KnowledgeOrganizerFilterTab.Categories
                                            && Project.AllCategories != null
                                            && Project.AllCategories.Count > Project.Categories.Count;
                                    }
                            }
                            break;
                        }

                    // Copy is resolved first by toolbar and then, for the Any and Main toolbars,
                    // by workspace and focus. Toolbar-specific buttons look at their own control
                    // without any focus test.
                    case MainFormCommand.Copy:
                        {
                            switch (toolbar)
                            {
                                case MainFormToolbar.Any:
                                case MainFormToolbar.Main:
                                    {
                                        // The focus probes within each workspace run in a fixed
                                        // order, and the first focused control decides the result.
                                        // Reordering them changes which control wins when focus is
                                        // nested.
                                        switch (ActiveWorkspace)
                                        {
                                            case MainFormWorkspace.ReferenceEditor:
                                                {
                                                    // Label editing in the category tree is checked
                                                    // first. While a label is being edited, copy depends
                                                    // only on whether any label text is selected.
                                                    if (referenceEditorCategoriesEditor.ContainsFocus && referenceEditorCategoriesEditor.IsEditingLabel) return referenceEditorCategoriesEditor.SelectedText.Length > 0;
                                                    // When the navigation grid is focused, copy needs at
                                                    // least one selected reference.
                                                    if (referenceEditorNavigationGrid.ContainsFocus) return referenceEditorNavigationGrid.Selected.Rows.Count > 0;
                                                    // Each smart repeater needs a non-null, non-empty
                                                    // SelectedItems collection. The null check keeps an
                                                    // unset selection from throwing into the catch
                                                    // block.
                                                    if (uriLocationsSmartRepeater.ContainsFocus) return uriLocationsSmartRepeater.SelectedItems != null && uriLocationsSmartRepeater.SelectedItems.Any();
                                                    if (quotationSmartRepeater.ContainsFocus) return quotationSmartRepeater.SelectedItems != null && quotationSmartRepeater.SelectedItems.Any();
                                                    if (tasksSmartRepeater.ContainsFocus) return tasksSmartRepeater.SelectedItems != null && tasksSmartRepeater.SelectedItems.Any();
                                                    if (locationsSmartRepeater.ContainsFocus) return locationsSmartRepeater.SelectedItems != null && locationsSmartRepeater.SelectedItems.Any();
                                                    // When the preview is focused, its own Copy rule
                                                    // answers.
                                                    if (PreviewControl.ContainsFocus) return PreviewControl.IsCommandEnabled(ZenlaNia.Citavi.Shell.Controls.Preview.PreviewCommand.Copy);

                                                    // If no listed control has focus, the break leads to
                                                    // the generic text-editor test after this workspace
                                                    // switch.
                                                    break;
                                                }
                                            case MainFormWorkspace.KnowledgeOrganizer:
                                                {
                                                    // The Knowledge Organizer gives the same precedence
                                                    // to category label editing, then the grid
                                                    // selection, then the preview.
                                                    if (knowledgeOrganizerCategoriesEditor.ContainsFocus && knowledgeOrganizerCategoriesEditor.IsEditingLabel) return knowledgeOrganizerCategoriesEditor.SelectedText.Length > 0;
                                                    if (knowledgeOrganizerGrid.ContainsFocus) return knowledgeOrganizerGrid.Selected.Rows.Count > 0;
                                                    if (PreviewControl.ContainsFocus) return PreviewControl.IsCommandEnabled(ZenlaNia.Citavi.Shell.Controls.Preview.PreviewCommand.Copy);

                                                    break;
                                                }
                                            case MainFormWorkspace.TaskPlanner:
                                                {
                                                    // In the Task Planner, a cell in edit mode decides
                                                    // first. Its column editor must support selectable
                                                    // text, and some text must be selected.
                                                    if (taskPlannerGrid.ActiveCell != null && taskPlannerGrid.ActiveCell.IsInEditMode)
                                                    {
                                                        // A column whose editor cannot expose a text
                                                        // selection is refused outright. A column without
                                                        // any editor falls to the SelText length test.
                                                        if (taskPlannerGrid.ActiveCell.Column.Editor != null && !taskPlannerGrid.ActiveCell.Column.Editor.SupportsSelectableText) return false;
                                                        else return taskPlannerGrid.ActiveCell.SelText.Length > 0;
                                                    }

                                                    // When the grid itself is focused and no cell is
                                                    // being edited, copy needs at least one selected
                                                    // task row.
                                                    if (taskPlannerGrid.ContainsFocus) return taskPlannerGrid.Selected.Rows.Count > 0;

                                                    break;
                                                }
                                        }
                                        // This is the fallback for any workspace: if the resolved
                                        // active control is an ITextEditor, its CanCopy decides. A
                                        // control of any other type reaches the break and gets
                                        // false.
                                        if (ControlUtility.GetActiveControlResolved(this) is ITextEditor textEditor) return textEditor.CanCopy;
                                        break;
                                    }
                                // The knowledge-items toolbar looks only at the grid selection,
                                // whatever control has focus.
                                case MainFormToolbar.KnowledgeOrganizerKnowledgeItems: { return knowledgeOrganizerGrid.Selected != null && knowledgeOrganizerGrid.Selected.Rows.Count > 0; }
                                case MainFormToolbar.ReferenceEditorNavigation:
                                    {
                                        // On the navigation toolbar, a focused reference editor
                                        // with selected text takes precedence, and a null
                                        // SelectedText is treated as no selection.
                                        if (activeReferenceEditor.ContainsFocus) return activeReferenceEditor.SelectedText != null && activeReferenceEditor.SelectedText.Length > 0;
                                        // Otherwise the toolbar copies references, so at least one
                                        // navigation row must be selected.
                                        return referenceEditorNavigationGrid.Selected != null && referenceEditorNavigationGrid.Selected.Rows.Count > 0;
                                    }

                                // The tasks, URI-location, location and quotation toolbars each
                                // check their own repeater's selection, with the same null guard.
                                case MainFormToolbar.ReferenceEditorTasks: { return tasksSmartRepeater.SelectedItems != null && tasksSmartRepeater.SelectedItems.Any(); }

                                case MainFormToolbar.ReferenceEditorUriLocations: { return uriLocationsSmartRepeater.SelectedItems != null && uriLocationsSmartRepeater.SelectedItems.Any(); }
                                case MainFormToolbar.ReferenceEditorLocations: { return locationsSmartRepeater.SelectedItems != null && locationsSmartRepeater.SelectedItems.Any(); }
                                case MainFormToolbar.ReferenceEditorQuotations: { return quotationSmartRepeater.SelectedItems != null && quotationSmartRepeater.SelectedItems.Any(); }

                                // The source and target entity-link toolbars never offer copy.
                                case MainFormToolbar.ReferenceEditorSourceEntityLinks: { return false; }
                                case MainFormToolbar.ReferenceEditorTargetEntityLinks: { return false; }
                            }
                            break;
                        }

                    // Copying a citation is possible only in the Reference Editor, with at least
                    // one selected reference.
                    case MainFormCommand.CopyCitation:
                        {
                            switch (ActiveWorkspace)
                            {
                                case MainFormWorkspace.ReferenceEditor: { return referenceEditorNavigationGrid.Selected.Rows.Count > 0; }
                            }
                            break;
                        }

                    // Copying a file into the project is refused for cloud projects and is
                    // otherwise decided by the selected electronic locations.
                    case MainFormCommand.CopyFileToProject:
                        {
                            var fileLocations = GetSelectedElectronicLocations();
                            // All selected locations must be attachment files or absolute file
                            // URIs, and none may carry the ObsoleteWebCollection flag. If the
                            // collection is empty, All yields true and Any yields false, so an
                            // empty selection in a non-cloud project is reported as enabled.
                            if (Project.ProjectType != ProjectType.DesktopCloud
                                && fileLocations.All(i => i.Address.LinkedResourceType == LinkedResourceType.AttachmentFile || i.Address.LinkedResourceType == LinkedResourceType.AbsoluteFileUri)
                                && !fileLocations.Any(i => i.Address.LinkedResourceStatus.HasFlag(LinkedResourceStatus.ObsoleteWebCollection))) return true;
                            // A cloud project, a location of another resource type, or a flagged
                            // location leads here and then to false.
                            break;
                        }

                    // Copying or moving references to another project needs at least one reference
                    // in the project and applies only to the Reference Editor.
                    case MainFormCommand.CopyOrMoveReferencesToProject:
                        {
                            switch (ActiveWorkspace)
                            {
                                case MainFormWorkspace.ReferenceEditor: { return Project.References.Any(); }
                            }
                            break;
                        }

                    // Copying a placeholder follows the citation placeholder rule through the
                    // single-argument overload.
                    case MainFormCommand.CopyPlaceholder: { return IsCommandEnabled(MainFormCommand.CitationPlaceholderMenu); }
                    // Copying the project does not use the permission flag. It is gated by the
                    // admin settings, the project type, the licensing type and, for cloud
                    // projects, connectivity.
                    case MainFormCommand.CopyProject:
                        {
                            // Only the combination of both admin switches blocks copying. Either
                            // switch alone leaves the project-type checks below in charge.
                            if (AdminSettings.DisableCitaviAccount && AdminSettings.DisableNewLocalProjects) return false;
                            switch (Project.ProjectType)
                            {
                                // Local SQLite and SQL Server projects share one rule.
                                case ProjectType.DesktopSQLite:
                                case ProjectType.DesktopSqlServer:
                                    {
                                        // A free-licensed project with more than 100 references
                                        // cannot be copied. For example, 101 references returns
                                        // false, while exactly 100 passes.
                                        if (Project.DesktopProjectConfiguration.LicensingType == ProjectLicensingType.Free && Project.References.Count > 100) return false;
                                        return true;
                                    }
                                // Cloud projects apply the same 100-reference limit, after the
                                // connectivity check.
                                case ProjectType.DesktopCloud:
                                    {
                                        // The cloud connection state reported by AblyConnectivity
                                        // must be Connected, or the copy is refused before the
                                        // licensing check.
                                        if (AblyConnectivity.CurrentConnectivityState != CloudConnectivityState.Connected) return false;
                                        if (Project.DesktopProjectConfiguration.LicensingType == ProjectLicensingType.Free && Project.References.Count > 100) return false;
                                        return true;
                                    }
                            }
                            // Any other project type cannot be copied.
                            return false;
                        }

                    // Creating an archive only needs write access.
                    case MainFormCommand.CreateArchive: { return userIsAllowedToModifyProject; }
                    // Backups additionally require a local SQLite project, so SQL Server and cloud
                    // projects never offer this command.
                    case MainFormCommand.CreateBackup: { return userIsAllowedToModifyProject && Project.ProjectType == ProjectType.DesktopSQLite; }
                    // Customizing the overview is enabled only while the Overview tab of the
                    // Reference Editor is active, with no permission check.
                    case MainFormCommand.CustomizeOverview:
                        {
                            return ActiveWorkspace == MainFormWorkspace.ReferenceEditor
                                && ActiveReferenceEditorTabPage == MainFormReferencesTabPage.Overview;
                        }

                    // Cut branches on workspace only and never looks at the toolbar, so
                    // toolbar-specific calls get the same focus-based answer as the Main toolbar.
                    case MainFormCommand.Cut:
                        {
                            switch (ActiveWorkspace)
                            {
                                case MainFormWorkspace.ReferenceEditor:
                                    {
                                        // Label editing comes first and does not require write
                                        // access, because the cut affects only the label text
                                        // being edited.
                                        if (referenceEditorCategoriesEditor.ContainsFocus && referenceEditorCategoriesEditor.IsEditingLabel) return referenceEditorCategoriesEditor.SelectedText.Length > 0;
                                        // Cutting references from the navigation grid needs write
                                        // access as well as a selection.
                                        if (referenceEditorNavigationGrid.ContainsFocus) return userIsAllowedToModifyProject && referenceEditorNavigationGrid.Selected.Rows.Count > 0;

                                        // Each repeater likewise needs write access plus a
                                        // non-null, non-empty selection.
                                        if (uriLocationsSmartRepeater.ContainsFocus) return userIsAllowedToModifyProject && uriLocationsSmartRepeater.SelectedItems != null && uriLocationsSmartRepeater.SelectedItems.Any();
                                        if (quotationSmartRepeater.ContainsFocus) return userIsAllowedToModifyProject && quotationSmartRepeater.SelectedItems != null && quotationSmartRepeater.SelectedItems.Any();
                                        if (tasksSmartRepeater.ContainsFocus) return userIsAllowedToModifyProject && tasksSmartRepeater.SelectedItems != null && tasksSmartRepeater.SelectedItems.Any();
                                        if (locationsSmartRepeater.ContainsFocus) return userIsAllowedToModifyProject && locationsSmartRepeater.SelectedItems != null && locationsSmartRepeater.SelectedItems.Any();

                                        // The preview and the reference text editor decide for
                                        // themselves. For the reference editor AllowCut answers,
                                        // and the permission flag is not consulted.
                                        if (PreviewControl.ContainsFocus) return PreviewControl.IsCommandEnabled(ZenlaNia.Citavi.Shell.Controls.Preview.PreviewCommand.Cut);
                                        if (activeReferenceEditor.ContainsFocus) return activeReferenceEditor.AllowCut;

                                        break;
                                    }
                                case MainFormWorkspace.KnowledgeOrganizer:
                                    {
                                        // The Knowledge Organizer follows the same order: label
                                        // editing, then the grid with write access, then the
                                        // preview.
                                        if (knowledgeOrganizerCategoriesEditor.ContainsFocus && knowledgeOrganizerCategoriesEditor.IsEditingLabel) return knowledgeOrganizerCategoriesEditor.SelectedText.Length > 0;
                                        if (knowledgeOrganizerGrid.ContainsFocus) return userIsAllowedToModifyProject && knowledgeOrganizerGrid.Selected.Rows.Count > 0;
                                        if (PreviewControl.ContainsFocus) return PreviewControl.IsCommandEnabled(ZenlaNia.Citavi.Shell.Controls.Preview.PreviewCommand.Copy);

                                        break;
                                    }
                                case MainFormWorkspace.TaskPlanner:
                                    {
                                        // For a Task Planner cell in edit mode, write access is
                                        // checked first, then the same editor and selected-text
                                        // rules as for copy.
                                        if (taskPlannerGrid.ActiveCell != null && taskPlannerGrid.ActiveCell.IsInEditMode)
                                        {
                                            if (!userIsAllowedToModifyProject) return false;
                                            if (taskPlannerGrid.ActiveCell.Column.Editor != null && !taskPlannerGrid.ActiveCell.Column.Editor.SupportsSelectableText) return false;
                                            else return taskPlannerGrid.ActiveCell.SelText.Length > 0;
                                        }
                                        // For the focused grid, write access and at least one
                                        // selected task row are required.
                                        if (taskPlannerGrid.ContainsFocus) return userIsAllowedToModifyProject && taskPlannerGrid.Selected.Rows.Count > 0;

                                        break;
                                    }
                            }
                            // This is the generic fallback for every workspace whose focus probes
                            // found nothing: an ITextEditor's CanCut decides.
                            if (ControlUtility.GetActiveControlResolved(this) is ITextEditor textEditor) return textEditor.CanCut;
                            break;
                        }

                    // Delete and ForcedDelete share one rule. It branches on toolbar first, then
                    // on workspace and focus.
                    case MainFormCommand.Delete:
                    case MainFormCommand.ForcedDelete:
                        {
                            switch (toolbar)
                            {
                                case MainFormToolbar.Any:
                                case MainFormToolbar.Main:
                                    {
                                        // The resolved active control is looked up once here and
                                        // reused both for the Task Planner radio-button test and
                                        // for the text-editor fallback.
                                        var activeControl = ControlUtility.GetActiveControlResolved(this);

                                        switch (ActiveWorkspace)
                                        {
                                            case MainFormWorkspace.ReferenceEditor:
                                                {
                                                    // Every delete in the Reference Editor requires
                                                    // write access, which is checked before any control
                                                    // is probed.
                                                    if (!userIsAllowedToModifyProject) return false;
                                                    // Filter-tab controls are only examined while the
                                                    // tabs are shown. On each tab the top tree or top
                                                    // grid refuses deletion, and the main editor or grid
                                                    // needs a selected item.
                                                    if (Program.Settings.MainForm.ReferenceEditorFilterTabsVisible)
                                                    {
                                                        switch (ActiveReferenceEditorFilterTab)
                                                        {
                                                            case ReferenceEditorFilterTab.Categories:
                                                                {
                                                                    // When focus is in the top category tree, delete is
                                                                    // refused outright, before the category editor is
                                                                    // asked.
                                                                    if (referenceEditorCategoriesTopTree.ContainsFocus) return false;
                                                                    if (referenceEditorCategoriesEditor.ContainsFocus) return GetSelectedReferenceEditorCategory() != null;

                                                                    break;
                                                                }
                                                            case ReferenceEditorFilterTab.Groups:
                                                                {
                                                                    if (referenceEditorGroupsTopGrid.ContainsFocus) return false;
                                                                    if (referenceEditorGroupsGrid.ContainsFocus) return GetSelectedReferenceEditorGroup() != null;

                                                                    break;
                                                                }
                                                            case ReferenceEditorFilterTab.Keywords:
                                                                {
                                                                    if (referenceEditorKeywordsTopGrid.ContainsFocus) return false;
                                                                    if (referenceEditorKeywordsGrid.ContainsFocus) return GetSelectedReferenceEditorKeyword() != null;

                                                                    break;
                                                                }
                                                        }
                                                    }

                                                    // Focus in the navigation grid requires at least one
                                                    // selected reference.
                                                    if (referenceEditorNavigationGrid.ContainsFocus) return referenceEditorNavigationGrid.Selected.Rows.Count > 0;

                                                    if (uriLocationsSmartRepeater.ContainsFocus) return uriLocationsSmartRepeater.SelectedItems != null && uriLocationsSmartRepeater.SelectedItems.Any();
                                                    // The entity-link repeaters take part in delete,
                                                    // although copy and cut skip them.
                                                    if (sourceEntityLinksSmartRepeater.ContainsFocus) return sourceEntityLinksSmartRepeater.SelectedItems != null && sourceEntityLinksSmartRepeater.SelectedItems.Any();
                                                    if (targetEntityLinksSmartRepeater.ContainsFocus) return targetEntityLinksSmartRepeater.SelectedItems != null && targetEntityLinksSmartRepeater.SelectedItems.Any();
                                                    if (quotationSmartRepeater.ContainsFocus) return quotationSmartRepeater.SelectedItems != null && quotationSmartRepeater.SelectedItems.Any();
                                                    if (tasksSmartRepeater.ContainsFocus) return tasksSmartRepeater.SelectedItems != null && tasksSmartRepeater.SelectedItems.Any();
                                                    if (locationsSmartRepeater.ContainsFocus) return locationsSmartRepeater.SelectedItems != null && locationsSmartRepeater.SelectedItems.Any();
                                                    if (PreviewControl.ContainsFocus) return PreviewControl.IsCommandEnabled(ZenlaNia.Citavi.Shell.Controls.Preview.PreviewCommand.Delete);

                                                    // When nothing listed has focus, the Reference
                                                    // Editor answers true. With write access, this
                                                    // workspace therefore never reaches the text-editor
                                                    // fallback below.
                                                    return true;
                                                }

                                            // In the Knowledge Organizer the filter-tab controls
                                            // are always examined, because this workspace has no
                                            // visibility setting for its tabs.
                                            case MainFormWorkspace.KnowledgeOrganizer:
                                                {
                                                    if (!userIsAllowedToModifyProject) return false;
                                                    switch (ActiveKnowledgeOrganizerFilterTab)
                                                    {
                                                        case KnowledgeOrganizerFilterTab.Categories:
                                                            {
                                                                if (knowledgeOrganizerCategoriesTopTree.ContainsFocus) return false;
                                                                if (knowledgeOrganizerCategoriesEditor.ContainsFocus) return GetSelectedKnowledgeOrganizerCategory() != null;

                                                                break;
                                                            }
                                                        case KnowledgeOrganizerFilterTab.Keywords:
                                                            {
                                                                if (knowledgeOrganizerKeywordsTopGrid.ContainsFocus) return false;
                                                                if (knowledgeOrganizerKeywordsGrid.ContainsFocus) return GetSelectedKnowledgeOrganizerKeyword() != null;

                                                                break;
                                                            }
                                                        case KnowledgeOrganizerFilterTab.Groups:
                                                            {
                                                                if (knowledgeOrganizerGroupsTopGrid.ContainsFocus) return false;
                                                                if (knowledgeOrganizerGroupsGrid.ContainsFocus) return GetSelectedKnowledgeOrganizerGroup() != null;

                                                                break;
                                                            }
                                                    }

                                                    if (knowledgeOrganizerGrid.ContainsFocus) return knowledgeOrganizerGrid.Selected.Rows.Count > 0;
                                                    if (PreviewControl.ContainsFocus) return PreviewControl.IsCommandEnabled(ZenlaNia.Citavi.Shell.Controls.Preview.PreviewCommand.Delete);

                                                    // Without a focused grid or preview, control goes to
                                                    // the shared permission and text-editor checks after
                                                    // the workspace switch.
                                                    break;
                                                }
                                            case MainFormWorkspace.TaskPlanner:
                                                {
                                                    // A focused Task Planner grid needs write access. A
                                                    // cell in edit mode returns true regardless of the
                                                    // row selection, and otherwise at least one task row
                                                    // must be selected.
                                                    if (taskPlannerGrid.ContainsFocus)
                                                    {
                                                        if (!userIsAllowedToModifyProject) return false;
                                                        if (taskPlannerGrid.ActiveCell != null && taskPlannerGrid.ActiveCell.IsInEditMode) return true;
                                                        else return taskPlannerGrid.Selected.Rows.Count > 0;
                                                    }
                                                    // A focused custom filter radio button can be
                                                    // deleted. The list of such buttons is null-checked
                                                    // before Contains is called, and this test does not
                                                    // use the permission flag.
                                                    if (activeControl is RadioButton radioButton && _taskPlannerCustomFilterRadioButtons != null && _taskPlannerCustomFilterRadioButtons.Contains(radioButton)) return true;

                                                    break;
                                                }
                                        }

                                        // The fallback refuses read-only users, then lets a
                                        // focused text editor delete only when it is not ReadOnly.
                                        // Any other control gets false.
                                        if (!userIsAllowedToModifyProject) return false;
                                        if (activeControl is ITextEditor textEditor) return !textEditor.ReadOnly;

                                        break;
                                    }
                                // The Knowledge Organizer's category, group and keyword toolbars
                                // each need write access, the matching active filter tab and a
                                // selected item of that kind.
                                case MainFormToolbar.KnowledgeOrganizerCategories: { return userIsAllowedToModifyProject && ActiveKnowledgeOrganizerFilterTab == KnowledgeOrganizerFilterTab.Categories && GetSelectedKnowledgeOrganizerCategory() != null; }
                                case MainFormToolbar.KnowledgeOrganizerGroups: { return userIsAllowedToModifyProject && ActiveKnowledgeOrganizerFilterTab == KnowledgeOrganizerFilterTab.Groups && GetSelectedKnowledgeOrganizerGroup() != null; }
                                case MainFormToolbar.KnowledgeOrganizerKeywords: { return userIsAllowedToModifyProject && ActiveKnowledgeOrganizerFilterTab == KnowledgeOrganizerFilterTab.Keywords && GetSelectedKnowledgeOrganizerKeyword() != null; }
                                // The knowledge-items toolbar needs write access and at least one
                                // selected grid row.
                                case MainFormToolbar.KnowledgeOrganizerKnowledgeItems: { return userIsAllowedToModifyProject && knowledgeOrganizerGrid.Selected.Rows.Count > 0; }
                                case MainFormToolbar.ReferenceEditorSourceEntityLinks: { return userIsAllowedToModifyProject && sourceEntityLinksSmartRepeater.SelectedItems != null && sourceEntityLinksSmartRepeater.SelectedItems.Any(); }
                                // The explorer-bar toolbar needs write access and visible filter
                                // tabs, then a selected category, group or keyword matching the
                                // active tab. The import-groups tab is not listed and reaches
                                // false.
                                case MainFormToolbar.ReferenceEditorExplorerBar:
                                    {
                                        if (!userIsAllowedToModifyProject || !Program.Settings.MainForm.ReferenceEditorFilterTabsVisible) return false;
                                        if (ActiveReferenceEditorFilterTab == ReferenceEditorFilterTab.Categories && GetSelectedReferenceEditorCategory() != null) return true;
                                        if (ActiveReferenceEditorFilterTab == ReferenceEditorFilterTab.Groups && GetSelectedReferenceEditorGroup() != null) return true;
                                        if (ActiveReferenceEditorFilterTab == ReferenceEditorFilterTab.Keywords && GetSelectedReferenceEditorKeyword() != null) return true;

                                        break;
                                    }

                                // The remaining Reference Editor toolbars each pair write access
                                // with a non-empty selection in their own repeater or grid.
                                case MainFormToolbar.ReferenceEditorLocations: { return userIsAllowedToModifyProject && locationsSmartRepeater.SelectedItems != null && locationsSmartRepeater.SelectedItems.Any(); }
                                case MainFormToolbar.ReferenceEditorNavigation: { return userIsAllowedToModifyProject && referenceEditorNavigationGrid.Selected.Rows.Count > 0; }
                                case MainFormToolbar.ReferenceEditorTargetEntityLinks: { return userIsAllowedToModifyProject && targetEntityLinksSmartRepeater.SelectedItems != null && targetEntityLinksSmartRepeater.SelectedItems.Any(); }
                                case MainFormToolbar.ReferenceEditorQuotations: { return userIsAllowedToModifyProject && quotationSmartRepeater.SelectedItems != null && quotationSmartRepeater.SelectedItems.Any(); }
                                case MainFormToolbar.ReferenceEditorTasks: { return userIsAllowedToModifyProject && tasksSmartRepeater.SelectedItems != null && tasksSmartRepeater.SelectedItems.Any(); }
                                case MainFormToolbar.ReferenceEditorUriLocations: { return userIsAllowedToModifyProject && uriLocationsSmartRepeater.SelectedItems != null && uriLocationsSmartRepeater.SelectedItems.Any(); }
                            }
                            break;
                        }

                    // Deleting a reference applies only to the Reference Editor and needs write
                    // access plus at least one selected navigation row.
                    case MainFormCommand.DeleteReference:
                        {
                            switch (ActiveWorkspace)
                            {
                                case MainFormWorkspace.ReferenceEditor: { return userIsAllowedToModifyProject && referenceEditorNavigationGrid.Selected.Rows.Count > 0; }
                            }
                            break;
                        }

                    // Demoting a category needs write access and the Categories filter tab. The
                    // selected category's CanDemote gives the answer.
                    case MainFormCommand.DemoteCategory:
                        {
                            if (!userIsAllowedToModifyProject) return false;
                            switch (ActiveWorkspace)
                            {
                                case MainFormWorkspace.ReferenceEditor:
                                    {
                                        //Is the Filter Tabs being shown and is the currently active Filter Tab is the Categories Filter Tab
                                        if (Program.Settings.MainForm.ReferenceEditorFilterTabsVisible && ActiveReferenceEditorFilterTab == ReferenceEditorFilterTab.Categories)
                                        {
                                            // No selected category means false. Otherwise the
                                            // category object decides, so the position rules are
                                            // not repeated here.
                                            var category = GetSelectedReferenceEditorCategory();
                                            if (category == null) return false;
                                            return category.CanDemote;
                                        }
                                        break;
                                    }

                                // The Knowledge Organizer has no visibility setting for its filter
                                // tabs, so only the active tab is checked.
                                case MainFormWorkspace.KnowledgeOrganizer:
                                    {
                                        if (ActiveKnowledgeOrganizerFilterTab == KnowledgeOrganizerFilterTab.Categories)
                                        {
                                            var category = GetSelectedKnowledgeOrganizerCategory();
                                            if (category == null) return false;
                                            return category.CanDemote;
                                        }
                                        break;
                                    }
                            }
                            break;
                        }

                    // Duplicating only needs write access and does not depend on workspace or
                    // selection.
                    case MainFormCommand.Duplicate:
                        {
                            return userIsAllowedToModifyProject;
                        }

                    // Editing citation styles only needs write access.
                    case MainFormCommand.EditCitationStyles:
                        return userIsAllowedToModifyProject;
                    // Editing the current style first requires a project and the
                    // EditCitationStyles rule, so it inherits the write-access requirement.
                    case MainFormCommand.EditCurrentCitationStyle:
                        {
                            if (Project == null) return false;
                            if (IsCommandEnabled(MainFormCommand.EditCitationStyles) == false) return false;

                            // A project without a citation style in its user settings gives false.
                            var currentCitationStyle = Project.ProjectUserSettings.CitationStyle;
                            if (currentCitationStyle == null) return false;
                            // The style must exist as a file on disk. File.Exists also returns
                            // false for a null or empty path and for an inaccessible file.
                            if (System.IO.File.Exists(currentCitationStyle.FileName)) return true;
                            return false;
                        }
                    // EditItem is resolved by toolbar. The Any and Main toolbars probe the focused
                    // control within each workspace, while the specific toolbars check their own
                    // control's single-row state.
                    case MainFormCommand.EditItem:
                        {
                            switch (toolbar)
                            {
                                case MainFormToolbar.Any:
                                case MainFormToolbar.Main:
                                    {
                                        switch (ActiveWorkspace)
                                        {
                                            case MainFormWorkspace.ReferenceEditor:
                                                {
                                                    if (Program.Settings.MainForm.ReferenceEditorFilterTabsVisible)
                                                    {
                                                        switch (ActiveReferenceEditorFilterTab)
                                                        {
                                                            case ReferenceEditorFilterTab.Categories:
                                                                {
                                                                    // On the Categories tab, editing requires write
                                                                    // access. The Groups, ImportGroups and Keywords tabs
                                                                    // below do not check the permission flag.
                                                                    if (!userIsAllowedToModifyProject) return false;
                                                                    if (referenceEditorCategoriesTopTree.ContainsFocus) return false;
                                                                    if (referenceEditorCategoriesEditor.ContainsFocus)
                                                                    {
                                                                        // A category whose tree node is already in label
                                                                        // edit cannot start another edit, so false is
                                                                        // returned.
                                                                        if (referenceEditorCategoriesEditor.mainTree.ActiveNode != null && referenceEditorCategoriesEditor.mainTree.ActiveNode.IsEditing) return false;
                                                                        return GetSelectedReferenceEditorCategory() != null;
                                                                    }

                                                                    break;
                                                                }
                                                            case ReferenceEditorFilterTab.Groups:
                                                                {
                                                                    if (referenceEditorGroupsTopGrid.ContainsFocus) return false;
                                                                    if (referenceEditorGroupsGrid.ContainsFocus) return GetSelectedReferenceEditorGroup() != null;

                                                                    break;
                                                                }
                                                            case ReferenceEditorFilterTab.ImportGroups:
                                                                {
                                                                    if (referenceEditorImportGroupsTopGrid.ContainsFocus) return false;
                                                                    // The import-groups tab is handled for editing,
                                                                    // unlike delete, merge and rename.
                                                                    if (referenceEditorImportGroupsGrid.ContainsFocus) return GetSelectedReferenceEditorImportGroup() != null;

                                                                    break;
                                                                }
                                                            case ReferenceEditorFilterTab.Keywords:
                                                                {
                                                                    if (referenceEditorKeywordsTopGrid.ContainsFocus) return false;
                                                                    if (referenceEditorKeywordsGrid.ContainsFocus) return GetSelectedReferenceEditorKeyword() != null;

                                                                    break;
                                                                }
                                                        }
                                                    }

                                                    // A focused repeater enables editing only when its
                                                    // HasSingleActiveAndSelectedRow check passes, so
                                                    // multi-selections do not open an editor.
                                                    if (uriLocationsSmartRepeater.ContainsFocus) return uriLocationsSmartRepeater.HasSingleActiveAndSelectedRow();
                                                    if (sourceEntityLinksSmartRepeater.ContainsFocus) return sourceEntityLinksSmartRepeater.HasSingleActiveAndSelectedRow();
                                                    if (targetEntityLinksSmartRepeater.ContainsFocus) return targetEntityLinksSmartRepeater.HasSingleActiveAndSelectedRow();
                                                    if (quotationSmartRepeater.ContainsFocus) return quotationSmartRepeater.HasSingleActiveAndSelectedRow();
                                                    if (tasksSmartRepeater.ContainsFocus) return tasksSmartRepeater.HasSingleActiveAndSelectedRow();
                                                    if (locationsSmartRepeater.ContainsFocus) return locationsSmartRepeater.HasSingleActiveAndSelectedRow();
                                                    if (PreviewControl.ContainsFocus) return PreviewControl.IsCommandEnabled(ZenlaNia.Citavi.Shell.Controls.Preview.PreviewCommand.EditItem);
                                                    // On the Reference tab, a text editor inside a
                                                    // SplitContainer can open an item editor, but only
                                                    // for certain reference fields.
                                                    if (ActiveReferenceEditorTabPage == MainFormReferencesTabPage.Reference)
                                                    {
                                                        if (ActiveControl is SplitContainer)
                                                        {
                                                            // Only the SplitContainer's own active control is
                                                            // examined, and it must be the concrete TextEditor
                                                            // type. A control nested deeper or of another type
                                                            // reaches the break and gets false.
                                                            if ((ActiveControl as SplitContainer).ActiveControl is ZenlaNia.Controls.TextEditor textEditor)
                                                            {
                                                                // The editor is looked up first among the core-field
                                                                // label and editor pairs, then among the
                                                                // additional-field pairs. An editor found in neither
                                                                // list gives false.
                                                                var labelAndEditorPair = _coreFieldsLabelAndEditorPairs.Find(item => item.TextEditor == textEditor);
                                                                if (labelAndEditorPair == null) labelAndEditorPair = _additionalFieldsLabelAndEditorPairs.Find(item => item.TextEditor == textEditor);
                                                                if (labelAndEditorPair == null) return false;

                                                                // Only the footnotes, keywords and labels fields
                                                                // enable EditItem. Every other reference property
                                                                // returns false.
                                                                switch (labelAndEditorPair.Property.PropertyId)
                                                                {
                                                                    case ReferencePropertyId.FootnotesInternal:
                                                                    case ReferencePropertyId.KeywordsInternal:
                                                                    case ReferencePropertyId.LabelsInternal:
                                                                        {
                                                                            return true;
                                                                        }
                                                                    default:
                                                                        {
                                                                            return false;
                                                                        }
                                                                }
                                                            }
                                                        }
                                                    }
                                                    break;
                                                }

                                            case MainFormWorkspace.KnowledgeOrganizer:
                                                {
                                                    switch (ActiveKnowledgeOrganizerFilterTab)
                                                    {
                                                        case KnowledgeOrganizerFilterTab.Categories:
                                                            {
                                                                if (knowledgeOrganizerCategoriesTopTree.ContainsFocus) return false;
                                                                if (knowledgeOrganizerCategoriesEditor.ContainsFocus)
                                                                {
                                                                    if (!userIsAllowedToModifyProject) return false;
                                                                    // A Knowledge Organizer category editor needs write
                                                                    // access and a tree node that is not already being
                                                                    // label-edited.
                                                                    if (knowledgeOrganizerCategoriesEditor.mainTree.ActiveNode != null && knowledgeOrganizerCategoriesEditor.mainTree.ActiveNode.IsEditing) return false;
                                                                    return GetSelectedKnowledgeOrganizerCategory() != null;
                                                                }
                                                                break;
                                                            }
                                                        case KnowledgeOrganizerFilterTab.Keywords:
                                                            {
                                                                if (knowledgeOrganizerKeywordsTopGrid.ContainsFocus) return false;
                                                                if (knowledgeOrganizerKeywordsGrid.ContainsFocus) return GetSelectedKnowledgeOrganizerKeyword() != null;

                                                                break;
                                                            }
                                                        case KnowledgeOrganizerFilterTab.Groups:
                                                            {
                                                                if (knowledgeOrganizerGroupsTopGrid.ContainsFocus) return false;
                                                                if (knowledgeOrganizerGroupsGrid.ContainsFocus) return GetSelectedKnowledgeOrganizerGroup() != null;

                                                                break;
                                                            }
                                                    }

                                                    // The knowledge-organizer grid requires a single
                                                    // active and selected row, which keeps
                                                    // multi-selections out of the editor.
                                                    if (knowledgeOrganizerGrid.ContainsFocus) return knowledgeOrganizerGrid.HasSingleActiveAndSelectedRow();
                                                    if (PreviewControl.ContainsFocus) return PreviewControl.IsCommandEnabled(ZenlaNia.Citavi.Shell.Controls.Preview.PreviewCommand.EditItem);

                                                    break;
                                                }
                                            case MainFormWorkspace.TaskPlanner:
                                                {
                                                    if (taskPlannerGrid.ContainsFocus)
                                                    {
                                                        // A cell already in edit mode blocks EditItem, so
                                                        // the grid editor and the item editor are not active
                                                        // at the same time.
                                                        if (taskPlannerGrid.ActiveCell != null && taskPlannerGrid.ActiveCell.IsInEditMode) return false;
                                                        else return taskPlannerGrid.HasSingleActiveAndSelectedRow();
                                                    }
                                                    // A custom filter radio button can be edited when it
                                                    // is the resolved active control and belongs to the
                                                    // known list.
                                                    if (ControlUtility.GetActiveControlResolved(this) is RadioButton radioButton && _taskPlannerCustomFilterRadioButtons != null && _taskPlannerCustomFilterRadioButtons.Contains(radioButton)) return true;

                                                    break;
                                                }
                                        }
                                        break;
                                    }
                                // The knowledge-items toolbar requires a single active and
                                // selected grid row.
                                case MainFormToolbar.KnowledgeOrganizerKnowledgeItems: { return knowledgeOrganizerGrid.HasSingleActiveAndSelectedRow(); }
                                // The category toolbar requires the Categories tab, a non-empty
                                // filter set and a first filter of type Category. IsEmpty is
                                // tested before Filters[0] is read. For example, the Categories
                                // tab with a Keyword filter first gives false.
                                case MainFormToolbar.KnowledgeOrganizerCategories: { return ActiveKnowledgeOrganizerFilterTab == KnowledgeOrganizerFilterTab.Categories && !_knowledgeOrganizerFilterSet.IsEmpty && _knowledgeOrganizerFilterSet.Filters[0].FilterTypeInternal == KnowledgeItemFilterTypeInternal.Category; }
                                case MainFormToolbar.KnowledgeOrganizerGroups: { return ActiveKnowledgeOrganizerFilterTab == KnowledgeOrganizerFilterTab.Groups && !_knowledgeOrganizerFilterSet.IsEmpty && _knowledgeOrganizerFilterSet.Filters[0].FilterTypeInternal == KnowledgeItemFilterTypeInternal.Group; }
                                case MainFormToolbar.KnowledgeOrganizerKeywords: { return ActiveKnowledgeOrganizerFilterTab == KnowledgeOrganizerFilterTab.Keywords && !_knowledgeOrganizerFilterSet.IsEmpty && _knowledgeOrganizerFilterSet.Filters[0].FilterTypeInternal == KnowledgeItemFilterTypeInternal.Keyword; }
                                case MainFormToolbar.ReferenceEditorExplorerBar:
                                    {
                                        // The explorer bar offers editing only while the filter
                                        // tabs are shown. On the Categories tab at least one
                                        // selected category is required, and on the Groups and
                                        // Keywords tabs at least one selected grid row.
                                        if (!Program.Settings.MainForm.ReferenceEditorFilterTabsVisible) return false;
                                        if (ActiveReferenceEditorFilterTab == ReferenceEditorFilterTab.Categories) return referenceEditorCategoriesEditor.SelectedCategories.Any();
                                        if (ActiveReferenceEditorFilterTab == ReferenceEditorFilterTab.Groups) return referenceEditorGroupsGrid.Selected.Rows.Count > 0;
                                        if (ActiveReferenceEditorFilterTab == ReferenceEditorFilterTab.Keywords) return referenceEditorKeywordsGrid.Selected.Rows.Count > 0;

                                        break;
                                    }

                                // Each Reference Editor repeater toolbar defers to its repeater's
                                // single-row check.
                                case MainFormToolbar.ReferenceEditorQuotations:
                                    {
                                        return quotationSmartRepeater.HasSingleActiveAndSelectedRow();
                                    }

                                case MainFormToolbar.ReferenceEditorLocations:
                                    {
                                        return locationsSmartRepeater.HasSingleActiveAndSelectedRow();
                                    }

                                case MainFormToolbar.ReferenceEditorUriLocations:
                                    {
                                        return uriLocationsSmartRepeater.HasSingleActiveAndSelectedRow();
                                    }

                                case MainFormToolbar.ReferenceEditorSourceEntityLinks:
                                    return sourceEntityLinksSmartRepeater.HasSingleActiveAndSelectedRow();

                                case MainFormToolbar.ReferenceEditorTargetEntityLinks:
                                    return targetEntityLinksSmartRepeater.HasSingleActiveAndSelectedRow();

                                case MainFormToolbar.ReferenceEditorTasks:
                                    return tasksSmartRepeater.HasSingleActiveAndSelectedRow();

                            }
                            break;
                        }

                    // EditItemInWindow forwards the toolbar, so it shares every branch of the
                    // EditItem rule.
                    case MainFormCommand.EditItemInWindow: { return IsCommandEnabled(MainFormCommand.EditItem, toolbar); }

                    // Editing the short title needs write access and the Reference Editor.
                    case MainFormCommand.EditShortTitle: { return userIsAllowedToModifyProject && ActiveWorkspace == MainFormWorkspace.ReferenceEditor; }

                    // Expanding all categories uses exactly the same test as collapsing them,
                    // including the comparison of AllCategories against Categories.
                    case MainFormCommand.ExpandAllCategories:
                        {
                            switch (ActiveWorkspace)
                            {
                                case MainFormWorkspace.ReferenceEditor:
                                    {
                                        return Program.Settings.MainForm.ReferenceEditorFilterTabsVisible
                                            && ActiveReferenceEditorFilterTab == ReferenceEditorFilterTab.Categories
                                            && Project.AllCategories != null
                                            && Project.AllCategories.Count > Project.Categories.Count;
                                    }

                                case MainFormWorkspace.KnowledgeOrganizer:
                                    {
                                        return ActiveKnowledgeOrganizerFilterTab == KnowledgeOrganizerFilterTab.Categories
                                            && Project.AllCategories != null
                                            && Project.AllCategories.Count > Project.Categories.Count;
                                    }
                            }
                            break;
                        }

                    // Exporting needs at least one reference whose core fields are not all empty,
                    // so a project holding only blank references cannot export.
                    case MainFormCommand.ExportReferences:
                        {
                            switch (ActiveWorkspace)
                            {
                                case MainFormWorkspace.ReferenceEditor:
                                    {
                                        // The scan stops at the first reference with content. An
                                        // empty project leaves the flag false.
                                        bool referenceExists = false;
                                        foreach (var reference in Project.References)
                                        {
                                            if (!reference.AreCoreFieldsEmpty())
                                            {
                                                referenceExists = true;
                                                break;
                                            }
                                        }
                                        return referenceExists;
                                    }
                            }
                            break;
                        }

                    // With active filters, at least one row must be visible in the grid. Without
                    // filters, the project-wide count is used. For example, a filter that hides
                    // all rows disables filtering by category, even when the project has
                    // references.
                    case MainFormCommand.FilterByCategory:
                        {
                            switch (ActiveWorkspace)
                            {
                                case MainFormWorkspace.ReferenceEditor:
                                    {
                                        // In the Reference Editor the fallback count is
                                        // References.
                                        return _referenceEditorFilterSet.Filters.Count > 0 ? referenceEditorNavigationGrid.Rows.VisibleRowCount > 0 : Project.References.Count > 0;
                                    }

                                case MainFormWorkspace.KnowledgeOrganizer:
                                    {
                                        // In the Knowledge Organizer the fallback count is
                                        // AllKnowledgeItems.
                                        return _knowledgeOrganizerFilterSet.Filters.Count > 0 ? knowledgeOrganizerGrid.Rows.VisibleRowCount > 0 : Project.AllKnowledgeItems.Count > 0;
                                    }
                            }
                            break;
                        }

                    // The created-by and modified-by filters and the quotation filter share one
                    // rule. The Knowledge Organizer uses its grid or its filtered items, and every
                    // other workspace, including the Task Planner, goes through the quotation
                    // path.
                    case MainFormCommand.FilterByCreatedBy:
                    case MainFormCommand.FilterByCreatedByMe:
                    case MainFormCommand.FilterByCreatedByModifiedBy:
                    case MainFormCommand.FilterByCreatedByModifiedByMe:
                    case MainFormCommand.FilterByModifiedBy:
                    case MainFormCommand.FilterByModifiedByMe:
                    case MainFormCommand.FilterReferenceEditorQuotations:
                        {
                            if (ActiveWorkspace == MainFormWorkspace.KnowledgeOrganizer)
                            {
                                // Without filters this counts AllKnowledgeItemsFiltered rather
                                // than AllKnowledgeItems, unlike the category, group and keyword
                                // filters.
                                return _knowledgeOrganizerFilterSet.Filters.Count > 0 ? knowledgeOrganizerGrid.Rows.VisibleRowCount > 0 : Project.AllKnowledgeItemsFiltered.Count > 0;
                            }
                            // Outside the Knowledge Organizer an active reference is required,
                            // because its quotations are counted below.
                            if (ActiveReference == null) return false;
                            // With quotation filters active, the quotation repeater must show at
                            // least one row. Otherwise the active reference must have at least one
                            // quotation.
                            return _referenceEditorQuotationsFilterSet.Filters.Count > 0 ? quotationSmartRepeater.mainPanel.Rows.Count > 0 : ActiveReference.Quotations.Count > 0;
                        }

                    // Filtering by group follows the same visible-row or project-count rule as
                    // filtering by category, in both workspaces.
                    case MainFormCommand.FilterByGroup:
                        {
                            switch (ActiveWorkspace)
                            {
                                case MainFormWorkspace.ReferenceEditor:
                                    {
                                        return _referenceEditorFilterSet.Filters.Count > 0 ? referenceEditorNavigationGrid.Rows.VisibleRowCount > 0 : Project.References.Count > 0;
                                    }

                                case MainFormWorkspace.KnowledgeOrganizer:
                                    {
                                        return _knowledgeOrganizerFilterSet.Filters.Count > 0 ? knowledgeOrganizerGrid.Rows.VisibleRowCount > 0 : Project.AllKnowledgeItems.Count > 0;
                                    }
                            }
                            break;
                        }

                    // Filtering by keyword uses the same rule again.
                    case MainFormCommand.FilterByKeyword:
                        {
                            switch (ActiveWorkspace)
                            {
                                case MainFormWorkspace.ReferenceEditor:
                                    {
                                        return _referenceEditorFilterSet.Filters.Count > 0 ? referenceEditorNavigationGrid.Rows.VisibleRowCount > 0 : Project.References.Count > 0;
                                    }

                                case MainFormWorkspace.KnowledgeOrganizer:
                                    {
                                        return _knowledgeOrganizerFilterSet.Filters.Count > 0 ? knowledgeOrganizerGrid.Rows.VisibleRowCount > 0 : Project.AllKnowledgeItems.Count > 0;
                                    }
                            }
                            break;
                        }

                    // Saved-search filtering needs at least one saved search in the project
                    // settings, in any workspace.
                    case MainFormCommand.FilterBySavedSearch: { return Project.ProjectSettings.SavedSearches.Count > 0; }

                    // Both label filters apply only in the Reference Editor and use the
                    // visible-row or reference-count rule.
                    case MainFormCommand.FilterByLabel1:
                        {
                            switch (ActiveWorkspace)
                            {
                                case MainFormWorkspace.ReferenceEditor: { return _referenceEditorFilterSet.Filters.Count > 0 ? referenceEditorNavigationGrid.Rows.VisibleRowCount > 0 : Project.References.Count > 0; }
                            }
                            break;
                        }

                    case MainFormCommand.FilterByLabel2:
                        {
                            switch (ActiveWorkspace)
                            {
                                case MainFormWorkspace.ReferenceEditor: { return _referenceEditorFilterSet.Filters.Count > 0 ? referenceEditorNavigationGrid.Rows.VisibleRowCount > 0 : Project.References.Count > 0; }
                            }
                            break;
                        }

                    // The More filter is always enabled in the Reference Editor and disabled
                    // elsewhere.
                    case MainFormCommand.FilterByMore:
                        {
                            switch (ActiveWorkspace)
                            {
                                case MainFormWorkspace.ReferenceEditor: { return true; }
                            }
                            break;
                        }

                    // Filtering by periodical works in both workspaces.
                    case MainFormCommand.FilterByPeriodical:
                        {
                            switch (ActiveWorkspace)
                            {
                                case MainFormWorkspace.ReferenceEditor: { return _referenceEditorFilterSet.Filters.Count > 0 ? referenceEditorNavigationGrid.Rows.VisibleRowCount > 0 : Project.References.Count > 0; }
                                // In the Knowledge Organizer without filters, the ternary's false
                                // branch requires both knowledge items and references, because &&
                                // binds tighter than the conditional operator.
                                case MainFormWorkspace.KnowledgeOrganizer: { return _knowledgeOrganizerFilterSet.Filters.Count > 0 ? knowledgeOrganizerGrid.Rows.VisibleRowCount > 0 : Project.AllKnowledgeItems.Count > 0 && Project.References.Count > 0; }
                            }
                            break;
                        }

                    // Filtering by person uses the same two-workspace rule as filtering by
                    // periodical.
                    case MainFormCommand.FilterByPerson:
                        {
                            switch (ActiveWorkspace)
                            {
                                case MainFormWorkspace.ReferenceEditor: { return _referenceEditorFilterSet.Filters.Count > 0 ? referenceEditorNavigationGrid.Rows.VisibleRowCount > 0 : Project.References.Count > 0; }
                                case MainFormWorkspace.KnowledgeOrganizer: { return _knowledgeOrganizerFilterSet.Filters.Count > 0 ? knowledgeOrganizerGrid.Rows.VisibleRowCount > 0 : Project.AllKnowledgeItems.Count > 0 && Project.References.Count > 0; }
                            }
                            break;
                        }

                    // Publication-based filters require WordAddInBridge to report a running add-in
                    // with this project assigned. Workspace and permission are not considered.
                    case MainFormCommand.FilterByKnowledgeItemsInPublication: { return WordAddInBridge.WordAddInRunning && WordAddInBridge.IsProjectAssigned(Project); }
                    case MainFormCommand.FilterByQuotedReferencesInPublication: { return WordAddInBridge.WordAddInRunning && WordAddInBridge.IsProjectAssigned(Project); }
                    // Finding references with missing files is refused for cloud projects and
                    // needs at least one reference in the Reference Editor.
                    case MainFormCommand.FilterByReferencesWithMissingFiles: { return Project.ProjectType != ProjectType.DesktopCloud && ActiveWorkspace == MainFormWorkspace.ReferenceEditor && Project.References.Any(); }

                    // Filtering by reference type applies only to the Reference Editor, with the
                    // visible-row or reference-count rule.
                    case MainFormCommand.FilterByReferenceType:
                        {
                            switch (ActiveWorkspace)
                            {
                                case MainFormWorkspace.ReferenceEditor: { return _referenceEditorFilterSet.Filters.Count > 0 ? referenceEditorNavigationGrid.Rows.VisibleRowCount > 0 : Project.References.Count > 0; }
                            }
                            break;
                        }

                    // Filtering by selected references looks at the selection of whichever control
                    // the toolbar belongs to.
                    case MainFormCommand.FilterBySelectedReferences:
                        {
                            switch (ActiveWorkspace)
                            {
                                case MainFormWorkspace.ReferenceEditor:
                                    {
                                        // The source and target entity-link toolbars use their
                                        // repeater selections. Every other toolbar, including Any
                                        // and Main, uses the navigation-grid selection.
                                        switch (toolbar)
                                        {
                                            case MainFormToolbar.ReferenceEditorSourceEntityLinks: return sourceEntityLinksSmartRepeater.SelectedItems != null && sourceEntityLinksSmartRepeater.SelectedItems.Any();
                                            case MainFormToolbar.ReferenceEditorTargetEntityLinks: return targetEntityLinksSmartRepeater.SelectedItems != null && targetEntityLinksSmartRepeater.SelectedItems.Any();
                                            default:
                                                return referenceEditorNavigationGrid.Selected.Rows.Count > 0;
                                        }
                                    }
                            }
                            break;
                        }

                    // Filtering by series title mirrors filtering by periodical, including the
                    // Knowledge Organizer requirement for both knowledge items and references.
                    case MainFormCommand.FilterBySeriesTitle:
                        {
                            switch (ActiveWorkspace)
                            {
                                case MainFormWorkspace.ReferenceEditor: { return _referenceEditorFilterSet.Filters.Count > 0 ? referenceEditorNavigationGrid.Rows.VisibleRowCount > 0 : Project.References.Count > 0; }
                                case MainFormWorkspace.KnowledgeOrganizer: { return _knowledgeOrganizerFilterSet.Filters.Count > 0 ? knowledgeOrganizerGrid.Rows.VisibleRowCount > 0 : Project.AllKnowledgeItems.Count > 0 && Project.References.Count > 0; }
                            }
                            break;
                        }

                    // Filtering by year applies only to the Reference Editor.
                    case MainFormCommand.FilterByYear:
                        {
                            switch (ActiveWorkspace)
                            {
                                case MainFormWorkspace.ReferenceEditor: { return _referenceEditorFilterSet.Filters.Count > 0 ? referenceEditorNavigationGrid.Rows.VisibleRowCount > 0 : Project.References.Count > 0; }
                            }
                            break;
                        }

                    // Including child references needs an active filter and at least one reference
                    // outside the filtered set that has a parent reference.
                    case MainFormCommand.FilterIncludeChildReferences:
                        {
                            switch (ActiveWorkspace)
                            {
                                case MainFormWorkspace.ReferenceEditor:
                                    {
                                        if (_referenceEditorFilterSet.IsEmpty) return false;
                                        // The references the filter excludes are checked for a
                                        // ParentReference. For example, if a filter shows 10 of 12
                                        // references and one of the two hidden ones has a parent,
                                        // the result is true.
                                        return Project.References.Except(GetFilteredReferences()).Where(reference => reference.ParentReference != null).Any();
                                    }
                            }
                            break;
                        }

                    // Going to a source link reads the target-links repeater. Its single active
                    // item must have a non-null Source, and the Context tab must be active.
                    case MainFormCommand.GoToSourceEntityLink:
                        {
                            switch (ActiveWorkspace)
                            {
                                case MainFormWorkspace.ReferenceEditor:
                                    {
                                        return ActiveReferenceEditorTabPage == MainFormReferencesTabPage.Context &&
                                            targetEntityLinksSmartRepeater.HasSingleActiveAndSelectedRow() &&
                                            targetEntityLinksSmartRepeater.ActiveListItem.Source != null;
                                    }
                            }
                            break;
                        }

                    case MainFormCommand.GoToCategory:
                        {
                            switch (ActiveWorkspace)
                            {
                                // In the Reference Editor, the Go To commands also require
                                // _referenceEditorFilterTabsInitialized, so they stay off until
                                // the filter tabs have been set up.
                                case MainFormWorkspace.ReferenceEditor: { return _referenceEditorFilterTabsInitialized && ActiveReferenceEditorFilterTab == ReferenceEditorFilterTab.Categories; }
                                case MainFormWorkspace.KnowledgeOrganizer: { return ActiveKnowledgeOrganizerFilterTab == KnowledgeOrganizerFilterTab.Categories; }
                            }
                            break;
                        }

                    // Going to a group uses the same pattern as going to a category, with the
                    // Groups tab.
                    case MainFormCommand.GoToGroup:
                        {
                            switch (ActiveWorkspace)
                            {
                                case MainFormWorkspace.ReferenceEditor: { return _referenceEditorFilterTabsInitialized && ActiveReferenceEditorFilterTab == ReferenceEditorFilterTab.Groups; }
                                case MainFormWorkspace.KnowledgeOrganizer: { return ActiveKnowledgeOrganizerFilterTab == KnowledgeOrganizerFilterTab.Groups; }
                            }
                            break;
                        }

                    // Going to a keyword uses the same pattern, with the Keywords tab.
                    case MainFormCommand.GoToKeyword:
                        {
                            switch (ActiveWorkspace)
                            {
                                case MainFormWorkspace.ReferenceEditor: { return _referenceEditorFilterTabsInitialized && ActiveReferenceEditorFilterTab == ReferenceEditorFilterTab.Keywords; }
                                case MainFormWorkspace.KnowledgeOrganizer: { return ActiveKnowledgeOrganizerFilterTab == KnowledgeOrganizerFilterTab.Keywords; }
                            }
                            break;
                        }
                    // Going to a knowledge item only requires the Knowledge Organizer.
                    case MainFormCommand.GoToKnowledgeItem: { return ActiveWorkspace == MainFormWorkspace.KnowledgeOrganizer; }

                    // Going to a target link is the counterpart of going to a source link. It
                    // reads the source-links repeater and needs a non-null Target on its single
                    // active item.
                    case MainFormCommand.GoToTargetEntityLink:
                        {
                            switch (ActiveWorkspace)
                            {
                                case MainFormWorkspace.ReferenceEditor:
                                    {
                                        return ActiveReferenceEditorTabPage == MainFormReferencesTabPage.Context &&
                                            sourceEntityLinksSmartRepeater.HasSingleActiveAndSelectedRow() &&
                                            sourceEntityLinksSmartRepeater.ActiveListItem.Target != null;
                                    }
                            }
                            break;
                        }

                    // The generic GoTo applies only to the Reference Editor. The explorer-bar
                    // toolbar additionally needs the filter tabs to be shown.
                    case MainFormCommand.GoTo:
                        {
                            switch (ActiveWorkspace)
                            {
                                case MainFormWorkspace.ReferenceEditor:
                                    {
                                        if (toolbar == MainFormToolbar.ReferenceEditorExplorerBar) return Program.Settings.MainForm.ReferenceEditorFilterTabsVisible;
                                        else return true;
                                    }
                                // This default returns directly instead of breaking, so every
                                // other workspace gets false here.
                                default: return false;
                            }
                        }

                    // The manual is always available.
                    case MainFormCommand.HelpCitaviManual: { return true; }

                    // Importing and importing from another project file only need write access.
                    case MainFormCommand.Import: { return userIsAllowedToModifyProject; }
                    case MainFormCommand.ImportFromCitaviProject: { return userIsAllowedToModifyProject; }
                    // Inserting a placeholder, as text or as a footnote, follows the citation
                    // placeholder rule.
                    case MainFormCommand.InsertPlaceholder: { return IsCommandEnabled(MainFormCommand.CitationPlaceholderMenu); }
                    case MainFormCommand.InsertPlaceholderAsFootnote: { return IsCommandEnabled(MainFormCommand.CitationPlaceholderMenu); }
                    // Inverting a filter needs at least one filter in the active workspace's
                    // filter set. The Task Planner breaks out to false.
                    case MainFormCommand.InvertFilter:
                        {
                            switch (ActiveWorkspace)
                            {
                                case MainFormWorkspace.ReferenceEditor: { return _referenceEditorFilterSet.Filters.Count > 0; }
                                case MainFormWorkspace.KnowledgeOrganizer: { return _knowledgeOrganizerFilterSet.Filters.Count > 0; }
                            }
                            break;
                        }

                    // Opening a location in the default program requires an active item in the
                    // URI-locations repeater. Every other workspace returns false directly.
                    case MainFormCommand.OpenLocationInDefaultProgram:
                        {
                            switch (ActiveWorkspace)
                            {
                                case MainFormWorkspace.ReferenceEditor: { return uriLocationsSmartRepeater.ActiveListItem != null; }
                            }
                            return false;
                        }

                    // Stepping back in the knowledge-organizer grid needs an active row that is
                    // not the first visible row, that is, its VisibleIndex is not 0.
                    case MainFormCommand.KnowledgeOrganizerGridGoBack:
                        {
                            if (ActiveWorkspace == MainFormWorkspace.KnowledgeOrganizer)
                            {
                                return knowledgeOrganizerGrid.ActiveRow != null && knowledgeOrganizerGrid.ActiveRow.VisibleIndex != 0;
                            }

                            break;
                        }

                    // Stepping forward needs an active row that is not the last visible row. For
                    // example, with 5 visible rows an active row at index 4 gives false.
                    case MainFormCommand.KnowledgeOrganizerGridGoForward:
                        {
                            if (ActiveWorkspace == MainFormWorkspace.KnowledgeOrganizer)
                            {
                                return knowledgeOrganizerGrid.ActiveRow != null && knowledgeOrganizerGrid.ActiveRow.VisibleIndex != knowledgeOrganizerGrid.Rows.VisibleRowCount - 1;
                            }
                            break;
                        }

                    // Looking up full texts needs write access and at least one reference.
                    // Otherwise the break leads to false.
                    case MainFormCommand.LookupFullText:
                        {
                            if (userIsAllowedToModifyProject && Project.References.Any()) return true;
                            break;
                        }

                    // Looking up locations only needs write access.
                    case MainFormCommand.LookupLocations:
                        {
                            return userIsAllowedToModifyProject;
                        }

                    // Merging needs write access. In the Reference Editor the filter tabs must
                    // also be shown.
                    case MainFormCommand.Merge:
                        {
                            if (!userIsAllowedToModifyProject) return false;

                            switch (ActiveWorkspace)
                            {
                                case MainFormWorkspace.ReferenceEditor:
                                    {
                                        //Is the Filter Tabs being shown and is the currently active Filter Tab is the Categories Filter Tab
                                        if (!Program.Settings.MainForm.ReferenceEditorFilterTabsVisible) return false;
                                        // The active tab must have a selected item and at least
                                        // two items of its kind in the project, so there is
                                        // something to merge with. For example, a selected keyword
                                        // in a project with exactly one keyword gives false.
                                        return (ActiveReferenceEditorFilterTab == ReferenceEditorFilterTab.Categories && GetSelectedReferenceEditorCategory() != null && Project.AllCategories.Count > 1)
                                            || (ActiveReferenceEditorFilterTab == ReferenceEditorFilterTab.Keywords && GetSelectedReferenceEditorKeyword() != null && Project.Keywords.Count > 1)
                                            || (ActiveReferenceEditorFilterTab == ReferenceEditorFilterTab.Groups && GetSelectedReferenceEditorGroup() != null && Project.Groups.Count > 1);
                                    }

                                // The Knowledge Organizer applies the same three tab-specific
                                // tests, without any tab-visibility check.
                                case MainFormWorkspace.KnowledgeOrganizer:
                                    {
                                        return (ActiveKnowledgeOrganizerFilterTab == KnowledgeOrganizerFilterTab.Categories && GetSelectedKnowledgeOrganizerCategory() != null && Project.AllCategories.Count > 1)
                                            || (ActiveKnowledgeOrganizerFilterTab == KnowledgeOrganizerFilterTab.Keywords && GetSelectedKnowledgeOrganizerKeyword() != null && Project.Keywords.Count > 1)
                                            || (ActiveKnowledgeOrganizerFilterTab == KnowledgeOrganizerFilterTab.Groups && GetSelectedKnowledgeOrganizerGroup() != null && Project.Groups.Count > 1);
                                    }
                            }
                            break;
                        }

                    // Moving a category down needs write access and the Categories tab. The
                    // selected category's CanMoveDown decides.
                    case MainFormCommand.MoveCategoryDown:
                        {
                            if (!userIsAllowedToModifyProject) return false;
                            switch (ActiveWorkspace)
                            {
                                case MainFormWorkspace.ReferenceEditor:
                                    {
                                        //Is the Filter Tabs being shown and is the currently active Filter Tab is the Categories Filter Tab
                                        if (Program.Settings.MainForm.ReferenceEditorFilterTabsVisible && ActiveReferenceEditorFilterTab == ReferenceEditorFilterTab.Categories)
                                        {
                                            var category = GetSelectedReferenceEditorCategory();
                                            if (category == null) return false;
                                            return category.CanMoveDown;
                                        }
                                        break;
                                    }

                                case MainFormWorkspace.KnowledgeOrganizer:
                                    {
                                        //Is the currently active Filter Tab is the Categories Filter Tab
                                        if (ActiveKnowledgeOrganizerFilterTab == KnowledgeOrganizerFilterTab.Categories)
                                        {
                                            var category = GetSelectedKnowledgeOrganizerCategory();
                                            if (category == null) return false;
                                            return category.CanMoveDown;
                                        }
                                        break;
                                    }
                            }
                            break;
                        }

                    // Moving a category up mirrors moving it down, and the selected category's
                    // CanMoveUp decides.
                    case MainFormCommand.MoveCategoryUp:
                        {
                            if (!userIsAllowedToModifyProject) return false;
                            switch (ActiveWorkspace)
                            {
                                case MainFormWorkspace.ReferenceEditor:
                                    {
                                        //Is the Filter Tabs being shown and is the currently active Filter Tab is the Categories Filter Tab
                                        if (Program.Settings.MainForm.ReferenceEditorFilterTabsVisible && ActiveReferenceEditorFilterTab == ReferenceEditorFilterTab.Categories)
                                        {
                                            var category = GetSelectedReferenceEditorCategory();
                                            if (category == null) return false;
                                            return category.CanMoveUp;
                                        }
                                        break;
                                    }

                                case MainFormWorkspace.KnowledgeOrganizer:
                                    {
                                        //Is the currently active Filter Tab is the Categories Filter Tab
                                        if (ActiveKnowledgeOrganizerFilterTab == KnowledgeOrganizerFilterTab.Categories)
                                        {
                                            var category = GetSelectedKnowledgeOrganizerCategory();
                                            if (category == null) return false;
                                            return category.CanMoveUp;
                                        }
                                        break;
                                    }
                            }
                            break;
                        }

                    // Moving a file into the project uses exactly the same location test as
                    // copying one, including the result for an empty selection.
                    case MainFormCommand.MoveFileToProject:
                        {
                            var fileLocations = GetSelectedElectronicLocations();
                            if (Project.ProjectType != ProjectType.DesktopCloud
                                && fileLocations.All(i => i.Address.LinkedResourceType == LinkedResourceType.AttachmentFile || i.Address.LinkedResourceType == LinkedResourceType.AbsoluteFileUri)
                                && !fileLocations.Any(i => i.Address.LinkedResourceStatus.HasFlag(LinkedResourceStatus.ObsoleteWebCollection))) return true;
                            break;
                        }

                    // Moving knowledge items down needs write access, the Knowledge Organizer and
                    // exactly one filter. That filter must match the active tab, Category or
                    // Keyword.
                    case MainFormCommand.MoveKnowledgeItemsDown:
                        {
                            if (!userIsAllowedToModifyProject) return false;
                            if (ActiveWorkspace == MainFormWorkspace.KnowledgeOrganizer)
                            {
                                // Anything other than exactly one filter is refused, so combined
                                // filters cannot be reordered.
                                if (_knowledgeOrganizerFilterSet.IsEmpty || _knowledgeOrganizerFilterSet.Filters.Count != 1) return false;
                                switch (ActiveKnowledgeOrganizerFilterTab)
                                {
                                    // A selection is required, and the last visible row must not
                                    // be among the selected rows. For example, with 4 visible rows
                                    // and the row at index 3 selected, the result is false. The
                                    // Groups tab is not listed and reaches false.
                                    case KnowledgeOrganizerFilterTab.Categories: return _knowledgeOrganizerFilterSet.Filters[0].FilterTypeInternal == KnowledgeItemFilterTypeInternal.Category && knowledgeOrganizerGrid.Selected.Rows.Count > 0 && !knowledgeOrganizerGrid.Rows.GetRowAtVisibleIndex(knowledgeOrganizerGrid.Rows.VisibleRowCount - 1).Selected;
                                    case KnowledgeOrganizerFilterTab.Keywords: return _knowledgeOrganizerFilterSet.Filters[0].FilterTypeInternal == KnowledgeItemFilterTypeInternal.Keyword && knowledgeOrganizerGrid.Selected.Rows.Count > 0 && !knowledgeOrganizerGrid.Rows.GetRowAtVisibleIndex(knowledgeOrganizerGrid.Rows.VisibleRowCount - 1).Selected;
                                }
                            }
                            break;
                        }

                    // Moving knowledge items up mirrors moving them down, except that the row at
                    // visible index 0 must not be selected.
                    case MainFormCommand.MoveKnowledgeItemsUp:
                        {
                            if (!userIsAllowedToModifyProject) return false;
                            if (ActiveWorkspace == MainFormWorkspace.KnowledgeOrganizer)
                            {
                                if (_knowledgeOrganizerFilterSet.IsEmpty || _knowledgeOrganizerFilterSet.Filters.Count != 1) return false;
                                switch (ActiveKnowledgeOrganizerFilterTab)
                                {
                                    case KnowledgeOrganizerFilterTab.Categories: return _knowledgeOrganizerFilterSet.Filters[0].FilterTypeInternal == KnowledgeItemFilterTypeInternal.Category && knowledgeOrganizerGrid.Selected.Rows.Count > 0 && !knowledgeOrganizerGrid.Rows.GetRowAtVisibleIndex(0).Selected;
                                    case KnowledgeOrganizerFilterTab.Keywords: return _knowledgeOrganizerFilterSet.Filters[0].FilterTypeInternal == KnowledgeItemFilterTypeInternal.Keyword && knowledgeOrganizerGrid.Selected.Rows.Count > 0 && !knowledgeOrganizerGrid.Rows.GetRowAtVisibleIndex(0).Selected;
                                }
                            }
                            break;
                        }

                    // Pane navigation is always enabled.
                    case MainFormCommand.NavigatePanes: { return true; }

                    // Without an active row, going back is enabled whenever any row is visible.
                    // With an active row, that row must not be at visible index 0.
                    case MainFormCommand.NavigationGoBack:
                        {
                            switch (ActiveWorkspace)
                            {
                                case MainFormWorkspace.ReferenceEditor: return referenceEditorNavigationGrid.ActiveRow == null ? referenceEditorNavigationGrid.Rows.VisibleRowCount != 0 : referenceEditorNavigationGrid.ActiveRow.VisibleIndex != 0;
                            }
                            break;
                        }
                    case MainFormCommand.NavigationGoBackInHistory:
                        {
                            // Going back and forward in history both only check that
                            // _recentReferences has any entry.
                            if (ActiveWorkspace == MainFormWorkspace.ReferenceEditor) return _recentReferences.Any();
                            break;
                        }

                    // Going forward mirrors going back. An active row must not be at the last
                    // visible index, VisibleRowCount minus 1.
                    case MainFormCommand.NavigationGoForward:
                        {
                            switch (ActiveWorkspace)
                            {
                                case MainFormWorkspace.ReferenceEditor: return referenceEditorNavigationGrid.ActiveRow == null ? referenceEditorNavigationGrid.Rows.VisibleRowCount != 0 : referenceEditorNavigationGrid.ActiveRow.VisibleIndex != referenceEditorNavigationGrid.Rows.VisibleRowCount - 1;
                            }
                            break;
                        }
                    case MainFormCommand.NavigationGoForwardInHistory:
                        {
                            if (ActiveWorkspace == MainFormWorkspace.ReferenceEditor) return _recentReferences.Any();
                            break;
                        }

                    // Going to the first row uses the same test as going back.
                    case MainFormCommand.NavigationGoToFirst:
                        {
                            switch (ActiveWorkspace)
                            {
                                case MainFormWorkspace.ReferenceEditor: return referenceEditorNavigationGrid.ActiveRow == null ? referenceEditorNavigationGrid.Rows.VisibleRowCount != 0 : referenceEditorNavigationGrid.ActiveRow.VisibleIndex != 0;
                            }
                            break;
                        }

                    // Going to the last row uses the same test as going forward.
                    case MainFormCommand.NavigationGoToLast:
                        {
                            switch (ActiveWorkspace)
                            {
                                case MainFormWorkspace.ReferenceEditor: return referenceEditorNavigationGrid.ActiveRow == null ? referenceEditorNavigationGrid.Rows.VisibleRowCount != 0 : referenceEditorNavigationGrid.ActiveRow.VisibleIndex != referenceEditorNavigationGrid.Rows.VisibleRowCount - 1;
                            }
                            break;
                        }

                    // Creating a source or a target entity link only needs write access.
                    case MainFormCommand.NewSourceEntityLink:
                        {
                            return userIsAllowedToModifyProject;
                        }

                    // A new category needs write access and the Categories tab, which in the
                    // Reference Editor must also be shown.
                    case MainFormCommand.NewCategory:
                        {
                            if (!userIsAllowedToModifyProject)
                                return false;
                            switch (ActiveWorkspace)
                            {
                                case MainFormWorkspace.ReferenceEditor:
                                    {
                                        return Program.Settings.MainForm.ReferenceEditorFilterTabsVisible
                                            && ActiveReferenceEditorFilterTab == ReferenceEditorFilterTab.Categories;
                                    }

                                case MainFormWorkspace.KnowledgeOrganizer:
                                    {
                                        return ActiveKnowledgeOrganizerFilterTab == KnowledgeOrganizerFilterTab.Categories;
                                    }
                            }
                            break;
                        }

                    // A comment on a quotation needs write access. In the Reference Editor, the
                    // Quotations tab must be active and a single quotation must be selected.
                    case MainFormCommand.NewCommentOnQuotation:
                        {
                            if (!userIsAllowedToModifyProject) return false;
                            switch (ActiveWorkspace)
                            {
                                case MainFormWorkspace.ReferenceEditor:
                                    if (ActiveReferenceEditorTabPage != MainFormReferencesTabPage.Quotations) return false;

                                    if (quotationSmartRepeater.HasSingleActiveAndSelectedRow())
                                    {
                                        var item = quotationSmartRepeater.ActiveListItem;
                                        // The active quotation must belong to a reference and must
                                        // not itself be a comment, so comments cannot be commented
                                        // on.
                                        return item != null && item.Reference != null
                                            && item.QuotationType != QuotationType.Comment;
                                    }
                                    break;

                                case MainFormWorkspace.KnowledgeOrganizer:
                                    {
                                        // In the Knowledge Organizer the preview's rule wins when
                                        // it has focus. Otherwise the grid must have a single
                                        // active and selected row, and ActiveKnowledgeItem is
                                        // checked the same way.
                                        if (PreviewControl.ContainsFocus) return PreviewControl.IsCommandEnabled(ZenlaNia.Citavi.Shell.Controls.Preview.PreviewCommand.NewCommentOnQuotation);
                                        if (knowledgeOrganizerGrid.HasSingleActiveAndSelectedRow())
                                        {
                                            var item = ActiveKnowledgeItem;
                                            return item != null && item.Reference != null
                                            && item.QuotationType != QuotationType.Comment;
                                        }
                                        break;
                                    }
                            }
                            break;
                        }
                    // A new group needs write access and the Groups tab, which in the Reference
                    // Editor must also be shown.
                    case MainFormCommand.NewGroup:
                        {
                            if (!userIsAllowedToModifyProject) return false;
                            switch (ActiveWorkspace)
                            {
                                case MainFormWorkspace.ReferenceEditor:
                                    {
                                        return Program.Settings.MainForm.ReferenceEditorFilterTabsVisible
                                            && ActiveReferenceEditorFilterTab == ReferenceEditorFilterTab.Groups;
                                    }

                                case MainFormWorkspace.KnowledgeOrganizer:
                                    {
                                        return ActiveKnowledgeOrganizerFilterTab == KnowledgeOrganizerFilterTab.Groups;
                                    }
                            }
                            break;
                        }

                    // Every new-location command except the cloud one only needs write access.
                    case MainFormCommand.NewLocationLibrary:
                        {
                            return userIsAllowedToModifyProject;
                        }

                    case MainFormCommand.NewLocationLocalFileUri:
                        {
                            return userIsAllowedToModifyProject;
                        }

                    case MainFormCommand.NewLocationPrivateCollection:
                        {
                            return userIsAllowedToModifyProject;
                        }

                    case MainFormCommand.NewLocationRemoteUri:
                        {
                            return userIsAllowedToModifyProject;
                        }

                    // Linking a local file in a cloud project is not gated by write access. It
                    // depends on the CitaviEngine switch for such links and on the project being a
                    // cloud project.
                    case MainFormCommand.NewLocationCloudProjectLocalFile:
                        {
                            return CitaviEngine.AllowCloudProjectFileLinks && Project.ProjectType == ProjectType.DesktopCloud;
                        }

                    // A new keyword needs write access and the Keywords tab, which in the
                    // Reference Editor must also be shown.
                    case MainFormCommand.NewKeyword:
                        {
                            if (!userIsAllowedToModifyProject) return false;
                            switch (ActiveWorkspace)
                            {
                                case MainFormWorkspace.ReferenceEditor:
                                    {
                                        return Program.Settings.MainForm.ReferenceEditorFilterTabsVisible
                                            && ActiveReferenceEditorFilterTab == ReferenceEditorFilterTab.Keywords;
                                    }

                                case MainFormWorkspace.KnowledgeOrganizer:
                                    {
                                        return ActiveKnowledgeOrganizerFilterTab == KnowledgeOrganizerFilterTab.Keywords;
                                    }
                            }
                            break;
                        }

                    case MainFormCommand.NewTargetEntityLink:
                        {
                            return userIsAllowedToModifyProject;
                        }

                    // Creating a new project depends only on the DisableNewLocalProjects admin
                    // switch.
                    case MainFormCommand.NewProject: { return !AdminSettings.DisableNewLocalProjects; }

                    // New tasks, quotations of every kind and plain new references only need write
                    // access.
                    case MainFormCommand.NewProjectTask:
                        {
                            return userIsAllowedToModifyProject;
                        }

                    case MainFormCommand.NewQuotationComment:
                        {
                            return userIsAllowedToModifyProject;
                        }

                    case MainFormCommand.NewQuotationDirect:
                        {
                            return userIsAllowedToModifyProject;
                        }

                    case MainFormCommand.NewQuotationFile:
                        {
                            return userIsAllowedToModifyProject;
                        }

                    case MainFormCommand.NewQuotationIndirect:
                        {
                            return userIsAllowedToModifyProject;
                        }

                    case MainFormCommand.NewQuotationSummary:
                        {
                            return userIsAllowedToModifyProject;
                        }

                    case MainFormCommand.NewReference:
                        {
                            return userIsAllowedToModifyProject;
                        }

                    case MainFormCommand.NewReferenceAuto:
                        {
                            // The automatic new-reference command additionally requires the
                            // Reference Editor.
                            return userIsAllowedToModifyProject && ActiveWorkspace == MainFormWorkspace.ReferenceEditor;
                        }

                    // The typed new-reference commands forward the toolbar and share the plain
                    // new-reference rule.
                    case MainFormCommand.NewReferenceJournalArticle: { return IsCommandEnabled(MainFormCommand.NewReference, toolbar); }
                    case MainFormCommand.NewReferenceInternetDocument: { return IsCommandEnabled(MainFormCommand.NewReference, toolbar); }
                    case MainFormCommand.NewReferenceBook: { return IsCommandEnabled(MainFormCommand.NewReference, toolbar); }
                    case MainFormCommand.NewReferenceBookEdited: { return IsCommandEnabled(MainFormCommand.NewReference, toolbar); }
                    case MainFormCommand.NewReferenceContribution: { return IsCommandEnabled(MainFormCommand.NewReference, toolbar); }
                    case MainFormCommand.NewReferenceTask:
                        {
                            return userIsAllowedToModifyProject;
                        }

                    // A new subcategory needs write access, the Categories tab and a selected
                    // parent category. In the Reference Editor the tabs must also be shown.
                    case MainFormCommand.NewSubcategory:
                        {
                            if (!userIsAllowedToModifyProject)
                                return false;
                            switch (ActiveWorkspace)
                            {
                                case MainFormWorkspace.ReferenceEditor:
                                    {
                                        return Program.Settings.MainForm.ReferenceEditorFilterTabsVisible
                                            && ActiveReferenceEditorFilterTab == ReferenceEditorFilterTab.Categories
                                            && GetSelectedReferenceEditorCategory() != null;
                                    }

                                case MainFormWorkspace.KnowledgeOrganizer:
                                    {
                                        return ActiveKnowledgeOrganizerFilterTab == KnowledgeOrganizerFilterTab.Categories
                                            && GetSelectedKnowledgeOrganizerCategory() != null;
                                    }
                            }
                            break;
                        }

                    // A new subheading needs write access, the Knowledge Organizer and exactly one
                    // filter whose type matches the active Category or Keyword tab.
                    case MainFormCommand.NewSubheading:
                        {
                            if (!userIsAllowedToModifyProject) return false;
                            if (ActiveWorkspace == MainFormWorkspace.KnowledgeOrganizer)
                            {
                                // An empty filter set is refused before Filters[0] can be read.
                                // The Groups tab is not listed in the switch and reaches false.
                                if (_knowledgeOrganizerFilterSet.IsEmpty) return false;
                                switch (ActiveKnowledgeOrganizerFilterTab)
                                {
                                    case KnowledgeOrganizerFilterTab.Categories: return !_knowledgeOrganizerFilterSet.IsEmpty && _knowledgeOrganizerFilterSet.Filters[0].FilterTypeInternal == KnowledgeItemFilterTypeInternal.Category && _knowledgeOrganizerFilterSet.Filters.Count == 1;
                                    case KnowledgeOrganizerFilterTab.Keywords: return !_knowledgeOrganizerFilterSet.IsEmpty && _knowledgeOrganizerFilterSet.Filters[0].FilterTypeInternal == KnowledgeItemFilterTypeInternal.Keyword && _knowledgeOrganizerFilterSet.Filters.Count == 1;
                                }
                            }
                            break;
                        }

                    // New thoughts, as file or as text, only need write access.
                    case MainFormCommand.NewThoughtFile:
                        {
                            return userIsAllowedToModifyProject;
                        }

                    case MainFormCommand.NewThoughtText:
                        {
                            return userIsAllowedToModifyProject;
                        }

                    // Opening the assigned reference depends on the workspace. In the Reference
                    // Editor it needs the Context tab and a focused entity-link repeater with a
                    // single active and selected row.
                    case MainFormCommand.OpenAssignedReference:
                        {
                            switch (ActiveWorkspace)
                            {
                                case MainFormWorkspace.ReferenceEditor:
                                    {
                                        return ActiveReferenceEditorTabPage == MainFormReferencesTabPage.Context &&
                                            ((sourceEntityLinksSmartRepeater.ContainsFocus && sourceEntityLinksSmartRepeater.HasSingleActiveAndSelectedRow()) ||
                                            (targetEntityLinksSmartRepeater.ContainsFocus && targetEntityLinksSmartRepeater.HasSingleActiveAndSelectedRow()));
                                    }
                                case MainFormWorkspace.KnowledgeOrganizer:
                                    {
                                        if (PreviewControl.ContainsFocus) return PreviewControl.IsCommandEnabled(ZenlaNia.Citavi.Shell.Controls.Preview.PreviewCommand.OpenAssignedReference);
                                        // In the Knowledge Organizer the active knowledge item
                                        // must have a reference. The single-row test runs first,
                                        // before ActiveKnowledgeItem is read.
                                        return knowledgeOrganizerGrid.HasSingleActiveAndSelectedRow() && ActiveKnowledgeItem.Reference != null;
                                    }
                                case MainFormWorkspace.TaskPlanner:
                                    {
                                        // In the Task Planner the active task must be linked to a
                                        // reference.
                                        return taskPlannerGrid.HasSingleActiveAndSelectedRow() && ActiveTaskItem.Reference != null;
                                    }
                            }
                            break;
                        }

                    // Opening it in a new window shares the rule through the single-argument
                    // overload.
                    case MainFormCommand.OpenAssignedReferenceInNewWindow: { return IsCommandEnabled(MainFormCommand.OpenAssignedReference); }
                    case MainFormCommand.OpenProject: { return true; }
                    // Opening a URL link needs at least one selected reference in the Reference
                    // Editor.
                    case MainFormCommand.OpenUrlLink:
                        {
                            switch (ActiveWorkspace)
                            {
                                case MainFormWorkspace.ReferenceEditor: { return referenceEditorNavigationGrid.Selected.Rows.Count > 0; }
                            }
                            break;
                        }

                    // Paste branches on toolbar. The Any and Main toolbars ask a focused text
                    // editor first, then require write access, then probe each workspace.
                    case MainFormCommand.Paste:
                        {
                            switch (toolbar)
                            {
                                case MainFormToolbar.Any:
                                case MainFormToolbar.Main:
                                    {
                                        // A focused ITextEditor answers through CanPaste before
                                        // the permission check, so text paste does not depend on
                                        // the project permission.
                                        if (ControlUtility.GetActiveControlResolved(this) is ITextEditor textEditor) return textEditor.CanPaste();
                                        if (!userIsAllowedToModifyProject) return false;
                                        switch (ActiveWorkspace)
                                        {
                                            case MainFormWorkspace.ReferenceEditor:
                                                {
                                                    // During category label editing, paste is enabled
                                                    // whenever the clipboard holds text.
                                                    if (referenceEditorCategoriesEditor.ContainsFocus && referenceEditorCategoriesEditor.IsEditingLabel) return Clipboard.ContainsText();
                                                    if (PreviewControl.ContainsFocus) return PreviewControl.IsCommandEnabled(ZenlaNia.Citavi.Shell.Controls.Preview.PreviewCommand.Paste);
                                                    // Clipboard entity types are tested in a fixed
                                                    // order. References paste anywhere in the Reference
                                                    // Editor, quotations only on the Quotations tab,
                                                    // locations on the Reference or Tasks and Locations
                                                    // tab, and tasks on the Tasks and Locations tab.
                                                    if (CitaviClipboard.ContainsEntityCollection<Reference>()) return true;
                                                    if (CitaviClipboard.ContainsEntityCollection<KnowledgeItem>()) return ActiveReferenceEditorTabPage == MainFormReferencesTabPage.Quotations;
                                                    if (CitaviClipboard.ContainsEntityCollection<Location>()) return ActiveReferenceEditorTabPage == MainFormReferencesTabPage.Reference || ActiveReferenceEditorTabPage == MainFormReferencesTabPage.TasksAndLocations;
                                                    if (CitaviClipboard.ContainsEntityCollection<TaskItem>()) return ActiveReferenceEditorTabPage == MainFormReferencesTabPage.TasksAndLocations;
                                                    // The reference text editor also needs its
                                                    // AllowPaste flag and data in the RTF clipboard
                                                    // format.
                                                    if (activeReferenceEditor.ContainsFocus) return activeReferenceEditor.AllowPaste && Clipboard.ContainsData("RTF");

                                                    break;
                                                }
                                            case MainFormWorkspace.KnowledgeOrganizer:
                                                {
                                                    if (knowledgeOrganizerCategoriesEditor.ContainsFocus && knowledgeOrganizerCategoriesEditor.IsEditingLabel) return Clipboard.ContainsText();
                                                    if (PreviewControl.ContainsFocus) return PreviewControl.IsCommandEnabled(ZenlaNia.Citavi.Shell.Controls.Preview.PreviewCommand.Paste);

                                                    // In the Knowledge Organizer, outside label editing
                                                    // and the preview, only knowledge items on the
                                                    // clipboard enable paste.
                                                    return CitaviClipboard.ContainsEntityCollection<KnowledgeItem>();
                                                }
                                            case MainFormWorkspace.TaskPlanner:
                                                {
                                                    if (taskPlannerGrid.ContainsFocus)
                                                    {
                                                        // A Task Planner cell in edit mode accepts clipboard
                                                        // text. Otherwise the focused grid accepts tasks
                                                        // from the clipboard.
                                                        if (taskPlannerGrid.ActiveCell != null && taskPlannerGrid.ActiveCell.IsInEditMode) return Clipboard.ContainsText();
                                                        else return CitaviClipboard.ContainsEntityCollection<TaskItem>();
                                                    }

                                                    break;
                                                }
                                        }
                                        break;
                                    }
                                // Each specific toolbar needs write access and a clipboard entity
                                // collection of its own type, so both location toolbars accept
                                // Location entries.
                                case MainFormToolbar.ReferenceEditorNavigation: { return userIsAllowedToModifyProject && CitaviClipboard.ContainsEntityCollection<Reference>(); }
                                case MainFormToolbar.ReferenceEditorTasks: { return userIsAllowedToModifyProject && CitaviClipboard.ContainsEntityCollection<TaskItem>(); }
                                case MainFormToolbar.ReferenceEditorLocations: { return userIsAllowedToModifyProject && CitaviClipboard.ContainsEntityCollection<Location>(); }
                                case MainFormToolbar.ReferenceEditorUriLocations: { return userIsAllowedToModifyProject && CitaviClipboard.ContainsEntityCollection<Location>(); }
                                case MainFormToolbar.ReferenceEditorQuotations: { return userIsAllowedToModifyProject && CitaviClipboard.ContainsEntityCollection<KnowledgeItem>(); }
                                // The entity-link toolbars never offer paste.
                                case MainFormToolbar.ReferenceEditorSourceEntityLinks:
                                    {
                                        return false;
                                    }
                                case MainFormToolbar.ReferenceEditorTargetEntityLinks:
                                    {
                                        return false;
                                    }
                                case MainFormToolbar.KnowledgeOrganizerKnowledgeItems: { return userIsAllowedToModifyProject && CitaviClipboard.ContainsEntityCollection<KnowledgeItem>(); }
                            }
                            break;
                        }

                    // The preview commands use the _previewControl field and give false while it
                    // is null, instead of calling PreviewControl as the other branches do.
                    case MainFormCommand.Preview_ExportFile: { return _previewControl != null ? _previewControl.IsCommandEnabled(ZenlaNia.Citavi.Shell.Controls.Preview.PreviewCommand.ExportFile) : false; }

                    case MainFormCommand.Preview_GoToNextAnnotation: { return _previewControl != null ? _previewControl.IsCommandEnabled(ZenlaNia.Citavi.Shell.Controls.Preview.PreviewCommand.GoToNextAnnotation) : false; }
                    case MainFormCommand.Preview_GoToPreviousAnnotation: { return _previewControl != null ? _previewControl.IsCommandEnabled(ZenlaNia.Citavi.Shell.Controls.Preview.PreviewCommand.GoToPreviousAnnotation) : false; }

                    // Previewing a location needs a single active and selected row in the
                    // URI-locations repeater, whatever the workspace.
                    case MainFormCommand.PreviewLocation:
                        {
                            return uriLocationsSmartRepeater.HasSingleActiveAndSelectedRow();
                        }
                    case MainFormCommand.PreviewShowAffiliation:
                        {
                            return true;
                        }
                    // Showing the cover applies only to the Reference Editor. The active
                    // reference's own cover path is resolved first.
                    case MainFormCommand.PreviewShowCover:
                        {
                            if (ActiveWorkspace == MainFormWorkspace.ReferenceEditor)
                            {
                                Uri coverPath = _activeReference.CoverPath.Resolve();
                                // When the reference has no resolvable cover and has a parent
                                // reference, the parent's cover is used instead. The command is
                                // enabled when either one resolves.
                                if (coverPath == null && _activeReference.ParentReference != null) coverPath = _activeReference.ParentReference.CoverPath.Resolve();

                                return coverPath != null;
                            }

                            break;
                        }
                    case MainFormCommand.PreviewShowNotes:
                        {
                            return true;
                        }

                    // Printing needs visible rows in the Reference Editor or the Task Planner, and
                    // filtered knowledge items in the Knowledge Organizer.
                    case MainFormCommand.Print:
                        {
                            switch (ActiveWorkspace)
                            {
                                case MainFormWorkspace.ReferenceEditor: { return referenceEditorNavigationGrid.Rows.VisibleRowCount != 0; }
                                case MainFormWorkspace.KnowledgeOrganizer: { return Project.AllKnowledgeItemsFiltered.Any(); }
                                case MainFormWorkspace.TaskPlanner: { return taskPlannerGrid.Rows.VisibleRowCount != 0; }
                            }
                            break;
                        }

                    case MainFormCommand.PrintGroupedBibliography:
                        {
                            // The grouped bibliography is printable only in the Reference Editor
                            // while no bibliography grouping set is active. The toolbar is then
                            // forwarded to the Print rule.
                            if (ActiveWorkspace == MainFormWorkspace.ReferenceEditor && Project.ProjectSettings.ActiveBibliographyGroupingSet == null) return IsCommandEnabled(MainFormCommand.Print, toolbar);
                            break;
                        }

                    case MainFormCommand.PrintSpecial:
                        {
                            switch (ActiveWorkspace)
                            {
                                case MainFormWorkspace.ReferenceEditor:
                                // PrintSpecial reuses the Print rule in the Reference Editor and
                                // the Knowledge Organizer, but needs a selected task row in the
                                // Task Planner.
                                case MainFormWorkspace.KnowledgeOrganizer: { return IsCommandEnabled(MainFormCommand.Print); }
                                case MainFormWorkspace.TaskPlanner: { return taskPlannerGrid.Selected.Rows.Count > 0; }
                            }
                            break;
                        }

                    // Printing a table applies only to the Task Planner with visible rows.
                    case MainFormCommand.PrintTable: { return ActiveWorkspace == MainFormWorkspace.TaskPlanner && taskPlannerGrid.Rows.VisibleRowCount != 0; }
                    // Printing to a file reuses the Print rule, and the special and grouped
                    // variants reuse their printing counterparts.
                    case MainFormCommand.PrintToFile: { return IsCommandEnabled(MainFormCommand.Print); }
                    case MainFormCommand.PrintToFileGroupedBibliography:
                        {
                            if (ActiveWorkspace == MainFormWorkspace.ReferenceEditor && Project.ProjectSettings.ActiveBibliographyGroupingSet == null) return IsCommandEnabled(MainFormCommand.PrintToFile, toolbar);
                            break;
                        }

                    case MainFormCommand.PrintToFileSpecial: { return IsCommandEnabled(MainFormCommand.PrintSpecial); }

                    // Promoting a category needs write access and the Categories tab. The selected
                    // category's CanPromote decides.
                    case MainFormCommand.PromoteCategory:
                        {
                            if (!userIsAllowedToModifyProject) return false;
                            switch (ActiveWorkspace)
                            {
                                case MainFormWorkspace.ReferenceEditor:
                                    {
                                        //Is the Filter Tabs being shown and is the currently active Filter Tab is the Categories Filter Tab
                                        if (Program.Settings.MainForm.ReferenceEditorFilterTabsVisible && ActiveReferenceEditorFilterTab == ReferenceEditorFilterTab.Categories)
                                        {
                                            var category = GetSelectedReferenceEditorCategory();
                                            if (category == null) return false;
                                            return category.CanPromote;
                                        }
                                        break;
                                    }

                                case MainFormWorkspace.KnowledgeOrganizer:
                                    {
                                        //Is the currently active Filter Tab is the Categories Filter Tab
                                        if (ActiveKnowledgeOrganizerFilterTab == KnowledgeOrganizerFilterTab.Categories)
                                        {
                                            var category = GetSelectedKnowledgeOrganizerCategory();
                                            if (category == null) return false;
                                            return category.CanPromote;
                                        }
                                        break;
                                    }
                            }
                            break;
                        }

                    // Quick search is always enabled, and Search inherits that.
                    case MainFormCommand.QuickSearch: { return true; }

                    case MainFormCommand.Redo:
                        {
                            // Redo needs write access. The preview decides while it has focus.
                            // Otherwise a focused text editor's CanRedo answers, and any other
                            // control gets false.
                            if (!userIsAllowedToModifyProject) return false;
                            if (PreviewControl.ContainsFocus) return PreviewControl.IsCommandEnabled(ZenlaNia.Citavi.Shell.Controls.Preview.PreviewCommand.Redo);
                            var activeControl = ControlUtility.GetActiveControlResolved(this);
                            if (activeControl is ITextEditor textEditor) return textEditor.CanRedo;
                            break;
                        }

                    case MainFormCommand.ReferencesSortMenu:
                        {
                            // Sorting needs at least two references to order. With filters this
                            // counts visible rows, so a filter that shows a single row disables
                            // sorting even in a large project.
                            bool sortIsAllowed = _referenceEditorFilterSet.Filters.Count > 0 ? referenceEditorNavigationGrid.Rows.VisibleRowCount > 1 : Project.References.Count > 1;

                            return ActiveWorkspace == MainFormWorkspace.ReferenceEditor && sortIsAllowed;
                        }

                    // Refreshing the citation key needs write access, the Reference Editor and an
                    // active reference.
                    case MainFormCommand.RefreshBibTeXCitationKey: { return userIsAllowedToModifyProject && ActiveWorkspace == MainFormWorkspace.ReferenceEditor && ActiveReference != null; }
                    // Removing either label is gated by the SetLabel1 rule, through the
                    // single-argument overload.
                    case MainFormCommand.RemoveLabel1: { return IsCommandEnabled(MainFormCommand.SetLabel1); }
                    case MainFormCommand.RemoveLabel2: { return IsCommandEnabled(MainFormCommand.SetLabel1); }
                    // Removing references from the filter needs at least one selected navigation
                    // row in the Reference Editor.
                    case MainFormCommand.RemoveSelectedReferencesFromFilter:
                        {
                            switch (ActiveWorkspace)
                            {
                                case MainFormWorkspace.ReferenceEditor: { return referenceEditorNavigationGrid.Selected.Rows.Count > 0; }
                            }
                            break;
                        }

                    // Renaming needs write access in the Reference Editor, with visible filter
                    // tabs, and in the Knowledge Organizer. Only a selected category or keyword
                    // qualifies, not a group.
                    case MainFormCommand.Rename:
                        {
                            switch (ActiveWorkspace)
                            {
                                case MainFormWorkspace.ReferenceEditor:
                                    {
                                        if (!userIsAllowedToModifyProject) return false;
                                        if (!Program.Settings.MainForm.ReferenceEditorFilterTabsVisible) return false;
                                        return ((ActiveReferenceEditorFilterTab == ReferenceEditorFilterTab.Categories && GetSelectedReferenceEditorCategory() != null)
                                            || (ActiveReferenceEditorFilterTab == ReferenceEditorFilterTab.Keywords && GetSelectedReferenceEditorKeyword() != null));
                                    }
                                case MainFormWorkspace.KnowledgeOrganizer:
                                    {
                                        if (!userIsAllowedToModifyProject) return false;
                                        return ((ActiveKnowledgeOrganizerFilterTab == KnowledgeOrganizerFilterTab.Categories && GetSelectedKnowledgeOrganizerCategory() != null)
                                            || (ActiveKnowledgeOrganizerFilterTab == KnowledgeOrganizerFilterTab.Keywords && GetSelectedKnowledgeOrganizerKeyword() != null));
                                    }
                                case MainFormWorkspace.TaskPlanner:
                                    {
                                        // In the Task Planner only a focused custom filter radio
                                        // button can be renamed. This branch does not use the
                                        // permission flag.
                                        var activeControl = ControlUtility.GetActiveControlResolved(this);
                                        return activeControl is RadioButton && _taskPlannerCustomFilterRadioButtons != null && _taskPlannerCustomFilterRadioButtons.Contains((RadioButton)activeControl);
                                    }
                            }
                            break;
                        }

                    // Renaming an attachment needs write access and exactly one selected
                    // electronic location. It must not be flagged ObsoleteWebCollection and must
                    // be one of four file-based resource types.
                    case MainFormCommand.RenameAttachment:
                        {
                            if (!userIsAllowedToModifyProject) return false;
                            switch (ActiveWorkspace)
                            {
                                case MainFormWorkspace.ReferenceEditor:
                                    {
                                        var fileLocations = GetSelectedElectronicLocations();
                                        // Count must be 1 before fileLocations[0] is read, so an
                                        // empty or multiple selection gives false without
                                        // indexing.
                                        return fileLocations.Count == 1
                                               && !fileLocations[0].Address.LinkedResourceStatus.HasFlag(LinkedResourceStatus.ObsoleteWebCollection)
                                               && ((fileLocations[0].Address.LinkedResourceType == LinkedResourceType.AttachmentFile)
                                               || ((fileLocations[0].Address.LinkedResourceType == LinkedResourceType.AbsoluteFileUri))
                                               || ((fileLocations[0].Address.LinkedResourceType == LinkedResourceType.RelativeFileUri))
                                               || ((fileLocations[0].Address.LinkedResourceType == LinkedResourceType.AttachmentRemote)));
                                    }
                            }
                            break;
                        }
                    // RenameFile looks at every location in the project, not at a selection, and
                    // does not use the permission flag. One renamable location anywhere enables
                    // it.
                    case MainFormCommand.RenameFile:
                        {
                            return Project.AllLocations.Any(i => !i.Address.LinkedResourceStatus.HasFlag(LinkedResourceStatus.ObsoleteWebCollection)
                                                                 && ((i.Address.LinkedResourceType == LinkedResourceType.AttachmentFile)
                                                                 || (i.Address.LinkedResourceType == LinkedResourceType.AbsoluteFileUri)
                                                                 || (i.Address.LinkedResourceType == LinkedResourceType.RelativeFileUri)
                                                                 || (i.Address.LinkedResourceType == LinkedResourceType.AttachmentRemote)));
                        }
                    // All reset-settings variants are always enabled.
                    case MainFormCommand.ResetFormSettings:
                    case MainFormCommand.ResetFormSettings2:
                    case MainFormCommand.ResetFormSettings3:
                    case MainFormCommand.ResetFormSettings4:
                    case MainFormCommand.ResetFormSettings5:
                    case MainFormCommand.ResetFormSettings6:
                    case MainFormCommand.ResetFormSettings7:
                    case MainFormCommand.ResetFormSettings8:
                    case MainFormCommand.ResetFormSettings9:
                        {
                            return true;
                        }

                    case MainFormCommand.Search: { return IsCommandEnabled(MainFormCommand.QuickSearch); }

                    case MainFormCommand.SuggestRelatedArticlesUsingAI:
                        {
                            // The AI suggestion needs AI features to be enabled, the Reference
                            // Editor, and at least one selected reference carrying an identifier.
                            if (!AiConfiguration.AiFeaturesEnabled) return false;

                            switch (ActiveWorkspace)
                            {
                                case MainFormWorkspace.ReferenceEditor:
                                    {
                                        // The toolbar switch has only a default branch, so every
                                        // toolbar shares the same selection test.
                                        MainFormToolbar toolbarCommand = toolbar;
                                        switch (toolbarCommand)
                                        {
                                            default:
                                                {
                                                    var refs = GetSelectedReferences();
                                                    // A reference qualifies when any one of its arXiv,
                                                    // DOI, PubMed or PMC identifiers is non-empty. For
                                                    // example, two selected references where one has
                                                    // only a DOI give a count of 1, which enables the
                                                    // command.
                                                    var hasIds = refs.Where(r =>
                                                        (!string.IsNullOrEmpty(r.ArxivId) ||
                                                        !string.IsNullOrEmpty(r.Doi) ||
                                                        !string.IsNullOrEmpty(r.PubMedId) ||
                                                        !string.IsNullOrEmpty(r.PmcId))).Count();

                                                    return hasIds > 0;//Only allow for DOIs, ArXivId and PMCId
                                                }
                                        }
                                    }
                            }
                            break;
                        }

                    // Searching online needs the Reference Editor and write access.
                    case MainFormCommand.SearchOnline:
                        {
                            switch (ActiveWorkspace)
                            {
                                case MainFormWorkspace.ReferenceEditor: { return userIsAllowedToModifyProject; }
                            }
                            break;
                        }

                    // SelectAll asks a focused text editor first, and the editor must be in text
                    // selection mode. After that, workspace-specific controls decide.
                    case MainFormCommand.SelectAll:
                        {
                            switch (toolbar)
                            {
                                case MainFormToolbar.Any:
                                case MainFormToolbar.Main:
                                    {
                                        var activeControl = ControlUtility.GetActiveControlResolved(this);
                                        if (activeControl is ITextEditor textEditor) return textEditor.SelectionMode == ZenlaNia.Controls.SelectionMode.Text;

                                        switch (ActiveWorkspace)
                                        {
                                            case MainFormWorkspace.ReferenceEditor:
                                                {
                                                    // Grids enable SelectAll while not every visible row
                                                    // is selected. For example, 8 visible rows with 8
                                                    // selected give false.
                                                    if (referenceEditorNavigationGrid.ContainsFocus) return referenceEditorNavigationGrid.Rows.VisibleRowCount != referenceEditorNavigationGrid.Selected.Rows.Count;
                                                    // Repeaters compare their data-source count with
                                                    // their selection count and treat a null selection
                                                    // as 0, so SelectAll stays on until every item is
                                                    // selected.
                                                    if (uriLocationsSmartRepeater.ContainsFocus) return uriLocationsSmartRepeater.DataSource.Count > (uriLocationsSmartRepeater.SelectedItems == null ? 0 : uriLocationsSmartRepeater.SelectedItems.Count);
                                                    if (sourceEntityLinksSmartRepeater.ContainsFocus) return sourceEntityLinksSmartRepeater.DataSource.Count > (sourceEntityLinksSmartRepeater.SelectedItems == null ? 0 : sourceEntityLinksSmartRepeater.SelectedItems.Count);
                                                    if (targetEntityLinksSmartRepeater.ContainsFocus) return targetEntityLinksSmartRepeater.DataSource.Count > (targetEntityLinksSmartRepeater.SelectedItems == null ? 0 : targetEntityLinksSmartRepeater.SelectedItems.Count);
                                                    if (quotationSmartRepeater.ContainsFocus) return quotationSmartRepeater.DataSource.Count > (quotationSmartRepeater.SelectedItems == null ? 0 : quotationSmartRepeater.SelectedItems.Count);
                                                    if (tasksSmartRepeater.ContainsFocus) return tasksSmartRepeater.DataSource.Count > (tasksSmartRepeater.SelectedItems == null ? 0 : tasksSmartRepeater.SelectedItems.Count);
                                                    if (locationsSmartRepeater.ContainsFocus) return locationsSmartRepeater.DataSource.Count > (locationsSmartRepeater.SelectedItems == null ? 0 : locationsSmartRepeater.SelectedItems.Count);
                                                    if (PreviewControl.ContainsFocus) return PreviewControl.IsCommandEnabled(ZenlaNia.Citavi.Shell.Controls.Preview.PreviewCommand.SelectAll);

                                                    break;
                                                }
                                            case MainFormWorkspace.KnowledgeOrganizer:
                                                {
                                                    if (PreviewControl.ContainsFocus) return PreviewControl.IsCommandEnabled(ZenlaNia.Citavi.Shell.Controls.Preview.PreviewCommand.SelectAll);
                                                    // In the Knowledge Organizer, active label editing
                                                    // in the category editor disables SelectAll, whether
                                                    // or not that editor has focus.
                                                    if (knowledgeOrganizerCategoriesEditor.IsEditingLabel) return false;
                                                    return knowledgeOrganizerGrid.Rows.VisibleRowCount != knowledgeOrganizerGrid.Selected.Rows.Count;
                                                }
                                            case MainFormWorkspace.TaskPlanner:
                                                {
                                                    // A Task Planner cell in edit mode enables SelectAll
                                                    // when it has any text.
                                                    if (taskPlannerGrid.ActiveCell != null && taskPlannerGrid.ActiveCell.IsInEditMode) return !string.IsNullOrEmpty(taskPlannerGrid.ActiveCell.Text);
                                                    if (taskPlannerGrid.ContainsFocus) return taskPlannerGrid.Rows.VisibleRowCount != taskPlannerGrid.Selected.Rows.Count;

                                                    break;
                                                }
                                        }
                                        break;
                                    }
                                // The toolbar-specific cases use the same all-selected comparisons
                                // without any focus test.
                                case MainFormToolbar.ReferenceEditorNavigation: { return referenceEditorNavigationGrid.Rows.VisibleRowCount != referenceEditorNavigationGrid.Selected.Rows.Count; }
                                case MainFormToolbar.ReferenceEditorTasks: { return tasksSmartRepeater.DataSource.Count > (tasksSmartRepeater.SelectedItems == null ? 0 : tasksSmartRepeater.SelectedItems.Count); }
                                case MainFormToolbar.ReferenceEditorQuotations: { return quotationSmartRepeater.DataSource.Count > (quotationSmartRepeater.SelectedItems == null ? 0 : quotationSmartRepeater.SelectedItems.Count); }
                                case MainFormToolbar.ReferenceEditorUriLocations: { return uriLocationsSmartRepeater.DataSource.Count > (uriLocationsSmartRepeater.SelectedItems == null ? 0 : uriLocationsSmartRepeater.SelectedItems.Count); }
                                case MainFormToolbar.ReferenceEditorLocations: { return locationsSmartRepeater.DataSource.Count > (locationsSmartRepeater.SelectedItems == null ? 0 : locationsSmartRepeater.SelectedItems.Count); }
                                case MainFormToolbar.ReferenceEditorSourceEntityLinks: { return sourceEntityLinksSmartRepeater.DataSource.Count > (sourceEntityLinksSmartRepeater.SelectedItems == null ? 0 : sourceEntityLinksSmartRepeater.SelectedItems.Count); }
                                case MainFormToolbar.ReferenceEditorTargetEntityLinks: { return targetEntityLinksSmartRepeater.DataSource.Count > (targetEntityLinksSmartRepeater.SelectedItems == null ? 0 : targetEntityLinksSmartRepeater.SelectedItems.Count); }
                                case MainFormToolbar.KnowledgeOrganizerKnowledgeItems: { return knowledgeOrganizerGrid.Rows.VisibleRowCount != knowledgeOrganizerGrid.Selected.Rows.Count; }
                            }
                            break;
                        }

                    // Tab switching is always enabled. SelectPreviousTab reuses the SelectNextTab
                    // rule.
                    case MainFormCommand.SelectNextTab: { return true; }

                    case MainFormCommand.SelectPreviousTab: { return IsCommandEnabled(MainFormCommand.SelectNextTab); }

                    // Setting label 1 needs write access and at least one selected reference in
                    // the Reference Editor. Label 2 reuses this rule.
                    case MainFormCommand.SetLabel1:
                        {
                            switch (ActiveWorkspace)
                            {
                                case MainFormWorkspace.ReferenceEditor: { return userIsAllowedToModifyProject && referenceEditorNavigationGrid.Selected.Rows.Count > 0; }
                            }
                            break;
                        }

                    case MainFormCommand.SetLabel2: { return IsCommandEnabled(MainFormCommand.SetLabel1); }
                    // Sharing is possible for connected cloud projects and for SQL Server projects
                    // whose DbServerLicense is not offline. Every other project type gets false.
                    case MainFormCommand.ShareProject:
                        {
                            switch (Project.ProjectType)
                            {
                                case ProjectType.DesktopCloud: return AblyConnectivity.CurrentConnectivityState == CloudConnectivityState.Connected;
                                case ProjectType.DesktopSqlServer: return !ZenlaNia.Citavi.Licensing.DbServerLicense.IsOffline;
                            }
                            return false;
                        }

                    // The AI commands follow AiConfiguration.AiFeaturesEnabled alone, and the
                    // advanced selection tools require the Task Planner.
                    case MainFormCommand.ShowAdvancedTaskPlanningSelectionTools: { return ActiveWorkspace == MainFormWorkspace.TaskPlanner; }
                    case MainFormCommand.ShowAiAssistant: return AiConfiguration.AiFeaturesEnabled;
                    case MainFormCommand.ShowAiPaperSearch: return AiConfiguration.AiFeaturesEnabled;

                    // Showing an attachment in the file browser needs write access and exactly one
                    // selected, non-obsolete file location. Only three resource types qualify
                    // here, so remote attachments are excluded, unlike for renaming.
                    case MainFormCommand.ShowAttachmentInExplorer:
                        {
                            if (!userIsAllowedToModifyProject) return false;
                            switch (ActiveWorkspace)
                            {
                                case MainFormWorkspace.ReferenceEditor:
                                    {
                                        var fileLocations = GetSelectedElectronicLocations();
                                        return fileLocations.Count == 1
                                               && !fileLocations[0].Address.LinkedResourceStatus.HasFlag(LinkedResourceStatus.ObsoleteWebCollection)
                                               && ((fileLocations[0].Address.LinkedResourceType == LinkedResourceType.AttachmentFile)
                                               || ((fileLocations[0].Address.LinkedResourceType == LinkedResourceType.AbsoluteFileUri))
                                               || ((fileLocations[0].Address.LinkedResourceType == LinkedResourceType.RelativeFileUri)));
                                    }
                            }
                            break;
                        }

                    case MainFormCommand.ShowBibliographyGroupingSetsForm: { return true; }
                    case MainFormCommand.ShowCategoryList: { return true; }
                    // Showing the classification needs write access and the Categories tab. In the
                    // Reference Editor the tabs must also be shown.
                    case MainFormCommand.ShowClassification:
                        {
                            if (!userIsAllowedToModifyProject) return false;
                            switch (ActiveWorkspace)
                            {
                                case MainFormWorkspace.ReferenceEditor: { return Program.Settings.MainForm.ReferenceEditorFilterTabsVisible && ActiveReferenceEditorFilterTab == ReferenceEditorFilterTab.Categories; }
                                case MainFormWorkspace.KnowledgeOrganizer: { return ActiveKnowledgeOrganizerFilterTab == KnowledgeOrganizerFilterTab.Categories; }
                            }
                            break;
                        }

                    // The chat window needs a cloud project shared with more than one user.
                    case MainFormCommand.ShowChatWindow: { return Project.ProjectType == ProjectType.DesktopCloud && Project.DesktopProjectConfiguration.CloudProjectInfo.UserInfos.Count() > 1; }
                    // Showing the current style in its folder checks the same project, style and
                    // file conditions as editing it, without the write-access requirement.
                    case MainFormCommand.ShowCurrentCitationStyleInFolder:
                        {
                            if (Project == null) return false;

                            var currentCitationStyle = Project.ProjectUserSettings.CitationStyle;
                            if (currentCitationStyle == null) return false;
                            if (System.IO.File.Exists(currentCitationStyle.FileName)) return true;
                            return false;
                        }

                    case MainFormCommand.ShowFieldEditorDialog: { return true; }

                    // Full-screen view needs an active URI location in the Reference Editor. Every
                    // other workspace returns false directly.
                    case MainFormCommand.ShowFullScreen:
                        {
                            switch (ActiveWorkspace)
                            {
                                case MainFormWorkspace.ReferenceEditor: { return uriLocationsSmartRepeater.ActiveListItem != null; }
                            }
                            return false;
                        }

                    // The full-text list needs a cloud project, or a SQL Server project whose
                    // full-text search is enabled.
                    case MainFormCommand.ShowFullTextListForm: { return Project.ProjectType == ProjectType.DesktopCloud || (Project.ProjectType == ProjectType.DesktopSqlServer && Project.DesktopProjectConfiguration.SqlServerProjectInfo.IsFullTextSearchEnabled); }
                    // The preview search bar toggles only while the Preview tab of the right pane
                    // is active in the Reference Editor.
                    case MainFormCommand.ShowHidePreviewSearchBar: { return ActiveWorkspace == MainFormWorkspace.ReferenceEditor && ActiveRightPaneTab == RightPaneTab.Preview; }
                    case MainFormCommand.ShowHideReferenceEditorCategories: { return ActiveWorkspace == MainFormWorkspace.ReferenceEditor; }
                    case MainFormCommand.ShowHideReferenceEditorKeywords: { return ActiveWorkspace == MainFormWorkspace.ReferenceEditor; }
                    case MainFormCommand.ShowHideReferenceEditorGroups: { return ActiveWorkspace == MainFormWorkspace.ReferenceEditor; }
                    case MainFormCommand.ShowHideReferenceEditorImportGroups: { return ActiveWorkspace == MainFormWorkspace.ReferenceEditor; }
                    case MainFormCommand.ShowGroupList: { return true; }
                    case MainFormCommand.ShowKeywordList: { return true; }
                    case MainFormCommand.ShowKnowledgeOrganizerCategories: { return ActiveWorkspace == MainFormWorkspace.KnowledgeOrganizer; }
                    case MainFormCommand.ShowKnowledgeOrganizerKeywords: { return ActiveWorkspace == MainFormWorkspace.KnowledgeOrganizer; }
                    case MainFormCommand.ShowKnowledgeOrganizerGroups: { return ActiveWorkspace == MainFormWorkspace.KnowledgeOrganizer; }
                    case MainFormCommand.ShowMacroEditorForm: { return userIsAllowedToModifyProject; }
                    case MainFormCommand.ShowMoreFields: { return ActiveWorkspace == MainFormWorkspace.ReferenceEditor && ActiveReferenceEditorTabPage == MainFormReferencesTabPage.Reference; }
                    case MainFormCommand.ShowKnowledgeOrganizer: { return true; }
                    case MainFormCommand.ShowOptions: { return true; }
                    case MainFormCommand.ShowProjectProperties: { return true; }
                    // The publication assistant follows whether TeX support is enabled in the
                    // BibTeX citation-key settings.
                    case MainFormCommand.ShowPublicationAssistant: { return Program.Engine.Settings.BibTeXCitationKey.IsTeXEnabled; }
                    case MainFormCommand.ShowQuickTaskPlanningSelectionTools: { return ActiveWorkspace == MainFormWorkspace.TaskPlanner; }
                    case MainFormCommand.ShowReferenceEditor: { return true; }
                    case MainFormCommand.ShowReferenceEditorTabOverview: { return true; }
                    case MainFormCommand.ShowReferenceEditorTabReference: { return true; }
                    case MainFormCommand.ShowReferenceEditorTabContent: { return true; }
                    case MainFormCommand.ShowReferenceEditorTabContext: { return true; }
                    case MainFormCommand.ShowReferenceEditorTabQuotations: { return true; }
                    case MainFormCommand.ShowReferenceEditorTabTasksAndLocations: { return true; }
                    case MainFormCommand.ShowReferenceTable: { return true; }
                    // The reference-type dialog needs write access and the Reference Editor.
                    case MainFormCommand.ShowReferenceTypeSelectionDialog:
                        {
                            return userIsAllowedToModifyProject && ActiveWorkspace == MainFormWorkspace.ReferenceEditor;
                        }
                    case MainFormCommand.ShowTaskPlanner: { return true; }
                    case MainFormCommand.ShowZoomWindow:
                        {
                            // Zoom uses the ActiveControlResolved property, and the control must
                            // be the concrete TextEditor type with AllowZoom set.
                            if (ActiveControlResolved is TextEditor textEditor && textEditor.AllowZoom) return true;
                            break;
                        }

                    case MainFormCommand.SortKnowledgeItems:
                        {
                            // Sorting knowledge items needs the Knowledge Organizer with any
                            // filter tab other than Groups.
                            return ActiveWorkspace == MainFormWorkspace.KnowledgeOrganizer
                                && ActiveKnowledgeOrganizerFilterTab != KnowledgeOrganizerFilterTab.Groups;//Makes no sense when sorting by group
                        }

                    case MainFormCommand.SortReferencesCustom:
                        {
                            // Custom sorting counts every project reference, regardless of active
                            // filters, unlike the sort menu above.
                            bool sortIsAllowed = Project.References.Count > 1;

                            return ActiveWorkspace == MainFormWorkspace.ReferenceEditor && sortIsAllowed;
                        }

                    case MainFormCommand.SpecialCharsNonBreakingSpace:
                        {
                            if (!userIsAllowedToModifyProject) return false;
                            // A non-breaking space can be inserted only into a focused text editor
                            // that is enabled and not ReadOnly, after the write-access check.
                            if (ControlUtility.GetActiveControlResolved(this) is ITextEditor textEditor) return textEditor.Enabled && !textEditor.ReadOnly;
                            break;
                        }

                    case MainFormCommand.SwitchCenterPaneVisibility:
                        {
                            // Center-pane visibility and the preview quick help toggle only in the
                            // Reference Editor and the Knowledge Organizer.
                            switch (ActiveWorkspace)
                            {
                                case MainFormWorkspace.ReferenceEditor:
                                case MainFormWorkspace.KnowledgeOrganizer: { return true; }
                            }
                            break;
                        }

                    case MainFormCommand.SwitchLeftPaneVisibility: { return true; }

                    case MainFormCommand.SwitchPreviewQuickHelp:
                        {
                            switch (ActiveWorkspace)
                            {
                                case MainFormWorkspace.ReferenceEditor:
                                case MainFormWorkspace.KnowledgeOrganizer: { return true; }
                            }
                            break;
                        }

                    case MainFormCommand.SwitchRightPaneVisibility: { return true; }

                    case MainFormCommand.Undo:
                        {
                            // Undo does not check the permission flag, unlike Redo. The preview
                            // decides while focused, then a focused text editor's CanUndo.
                            if (PreviewControl.ContainsFocus) return PreviewControl.IsCommandEnabled(ZenlaNia.Citavi.Shell.Controls.Preview.PreviewCommand.Undo);
                            var activeControl = ControlUtility.GetActiveControlResolved(this);
                            if (activeControl is ITextEditor textEditor) return textEditor.CanUndo;
                            break;
                        }

                    case MainFormCommand.UndoDeletion: { return true; }

                    case MainFormCommand.UploadProjectToCloud:
                        {
                            // Uploading to the cloud is offered for local SQLite and SQL Server
                            // projects with write access. A cloud project gets false.
                            switch (Project.ProjectType)
                            {
                                case ProjectType.DesktopSQLite:
                                case ProjectType.DesktopSqlServer:
                                    return userIsAllowedToModifyProject;
                            }
                            return false;
                        }

                    case MainFormCommand.ViewRefresh: { return true; }

                    default:
                        {
                            // Commands without a case of their own are enabled by default, so a
                            // newly added command is on until it gets a rule here.
                            return true;
                        }
                }
                // Every break in the switch above lands here and reports the command as disabled.
                return false;
            }
            catch (Exception e)
            {
                // The exception is recorded through Telemetry and not rethrown, so control falls
                // through to the final return false.
                Telemetry.TrackException(e);
            }

            return false;
        }

        #endregion Methods
    }
}
