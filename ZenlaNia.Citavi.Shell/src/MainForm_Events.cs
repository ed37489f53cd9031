/*
 * Keeps the main window's context menus and recent-project list in step with what the user points
 * at, and switches the AI Assistant controls by the open project's permissions. Before the
 * publisher or series-title editor menu opens, text from the editor is matched to a project
 * entity. That entity's Id is put into the Tag of the edit, show-list and filter tools, and the
 * ReferencesList tool on MainTBM is refilled with the entity's other references. The
 * recent-projects list is rebuilt from the known projects in the general settings. Permission
 * handling reads the resolved project permission and the trial-licence restriction and passes both
 * on to the AI Assistant switching.
 */
using Infragistics.Win.UltraWinToolbars;
using ZenlaNia.Citavi;
using ZenlaNia.Citavi.Settings;
using ZenlaNia.Controls;
using ZenlaNia.Drawing;
using ZenlaNia.Resources;
using System;
using System.Collections.Generic;
using System.Linq;
using System.Windows.Forms;

namespace ZenlaNia.Citavi.Shell
{
    /////////////////////////////////////////////////////////////////////////
    /// <summary>
    /// This is the Main Form of Citavi 5
    /// </summary>
    /////////////////////////////////////////////////////////////////////////
    public partial class MainForm : ProjectShellForm, ISupportReferenceSelection
    {
        #region Methods

        private void UpdatePublishersEditorContextMenu(PopupMenuTool contextMenu, TextEditor textEditor)
        {
            contextMenu.Tools["ShowPublisherList"].InstanceProps.Caption = Tools.ShowPublisherList_Long;
            contextMenu.Tools["Copy"].SharedProps.Enabled = IsCommandEnabled(MainFormCommand.Copy);
            contextMenu.Tools["Cut"].SharedProps.Enabled = IsCommandEnabled(MainFormCommand.Cut);
            contextMenu.Tools["Paste"].SharedProps.Enabled = IsCommandEnabled(MainFormCommand.Paste);
            // Tags are cleared before the early return below, so no publisher Id from an earlier
            // opening stays on these tools when this opening finds none.
            contextMenu.Tools["EditPublisher"].SharedProps.Tag = null;
            contextMenu.Tools["ShowPublisherList"].SharedProps.Tag = null;

            // Without the go-to submenu nothing more is updated: visibility, captions and the
            // reference list keep whatever state they had.
            if (!(contextMenu.Tools["GoToPublisherReferencesMenu"] is PopupMenuTool goToPublisherReferencesMenu))
                return;

            goToPublisherReferencesMenu.Tools["FilterByPublisher"].SharedProps.Tag = null;

            // Empty text means no publisher can be found, so the publisher-specific entries are
            // hidden; ShowPublisherList stays available with a null Tag.
            if (string.IsNullOrEmpty(textEditor.Text))
            {
                contextMenu.Tools["EditPublisher"].SharedProps.Visible = false;
                goToPublisherReferencesMenu.SharedProps.Visible = false;
            }
            else
            {
                // The mouse's screen position is mapped to a character index, so with several
                // publishers in the text the one under the pointer is chosen, not the one at the
                // caret.
                var position = textEditor.GetCharIndexFromPosition(textEditor.PointToClient(Control.MousePosition));
                var publisher = FindPublisherAtCursorLocation(textEditor, position);

                if (publisher == null)
                {
                    contextMenu.Tools["EditPublisher"].SharedProps.Visible = false;
                    goToPublisherReferencesMenu.SharedProps.Visible = false;
                }
                else
                {
                    // The same Id goes onto three tools, so whichever of them the user picks acts
                    // on this one publisher.
                    contextMenu.Tools["EditPublisher"].SharedProps.Tag = publisher.Id;
                    contextMenu.Tools["ShowPublisherList"].SharedProps.Tag = publisher.Id;
                    goToPublisherReferencesMenu.Tools["FilterByPublisher"].SharedProps.Tag = publisher.Id;

                    contextMenu.Tools["EditPublisher"].SharedProps.Visible = true;
                    // The edit and go-to captions are shortened with ResourceHelper.Shorten, while
                    // the filter entry below is cut at 40 characters with Truncate.
                    contextMenu.Tools["EditPublisher"].SharedProps.Caption = string.Format(Tools.EditPublisher, ResourceHelper.Shorten(publisher.ToString())).ToToolbarString();

                    goToPublisherReferencesMenu.SharedProps.Visible = true;
                    goToPublisherReferencesMenu.SharedProps.Caption = string.Format(Tools.GoToPublisherReferencesMenu, ResourceHelper.Shorten(publisher.ToString())).ToToolbarString();
                    goToPublisherReferencesMenu.Tools["FilterByPublisher"].InstanceProps.Caption = string.Format(Tools.GoToPublisherReferencesMenu_FilterByPublisher, publisher.ToString().Truncate(40)).ToToolbarString();

                    // ReferencesList is one tool on MainTBM that the series-title menu also fills,
                    // so it is cleared and refilled on every opening; its More Items dialog title
                    // is set through the toolbar library's static resource customizer.
                    var referencesListTool = (ListTool)MainTBM.Tools["ReferencesList"];
                    referencesListTool.MoreItemsText = Tools.ListTool_MoreItems;
                    Infragistics.Win.UltraWinToolbars.Resources.Customizer.SetCustomizedString("MoreItemsDlgTitle", ResourceHelper.Shorten(publisher.ToString()));

                    referencesListTool.ListToolItems.Clear();

                    // The publisher's references are copied, the reference being edited is dropped
                    // (List.Remove does nothing if it is not there) and the rest is sorted by
                    // short title. Example: references A, B and the active C give a list of A and
                    // B.
                    var references = publisher.References.ToList();
                    references.Remove(ActiveReference);
                    references.Sort(ReferenceComparer.ShortTitleAscending);

                    // With no other references, a single placeholder item keyed "empty" is shown,
                    // and the list, the go-to submenu and its filter entry are disabled but stay
                    // visible.
                    if (!references.Any())
                    {
                        referencesListTool.ListToolItems.Add("empty", Tools.NoReferences.ToToolbarString());
                        referencesListTool.SharedProps.Enabled = false;
                        goToPublisherReferencesMenu.SharedProps.Enabled = false;
                        goToPublisherReferencesMenu.Tools["FilterByPublisher"].SharedProps.Enabled = false;
                    }
                    else
                    {
                        referencesListTool.SharedProps.Enabled = true;
                        referencesListTool.SharedProps.AppearancesSmall.Appearance.ForeColor = ZenlaNia.Drawing.KnownColors.LinkBlue;
                        goToPublisherReferencesMenu.SharedProps.Enabled = true;
                        goToPublisherReferencesMenu.Tools["FilterByPublisher"].SharedProps.Enabled = true;

                        // Each item is keyed by the reference Id as a string, which identifies the
                        // chosen reference; captions are cut to 80 characters.
                        foreach (var reference in references)
                            referencesListTool.ListToolItems.Add(reference.Id.ToString(), reference.ToString().Truncate(80).ToToolbarString());
                    }
                }
            }
        }

        /// <summary>
        /// Takes the semicolon-separated segment of the editor text that contains position and
        /// looks it up by full name; a result of -1 from either search is treated as no separator
        /// on that side, and the lookup's result, null included, is returned to the caller.
        /// </summary>
        private Publisher FindPublisherAtCursorLocation(TextEditor editor, int position)
        {
            var nextPosition = editor.Text.IndexOf(';', position);
            var previousPosition = editor.PreviousIndexOf(editor.Text, ';', position);
            string publisherFullName;

            // The separator before position is kept in the substring, which is why both spaces and
            // semicolons are trimmed afterwards. Example: text "A; B; C" with position 3 on B
            // gives next 4 and, if PreviousIndexOf returns the last ';' before position, previous
            // 1, so Substring(1, 3) is "; B", trimmed to "B".
            if (previousPosition == -1 && nextPosition == -1) publisherFullName = editor.Text;
            else if (nextPosition == -1) publisherFullName = editor.Text.Substring(previousPosition);
            else if (previousPosition == -1) publisherFullName = editor.Text.Substring(0, nextPosition);
            else publisherFullName = editor.Text.Substring(previousPosition, nextPosition - previousPosition);

            publisherFullName = publisherFullName.Trim(' ', ';');
            return Project.Publishers.FindFullName(publisherFullName);
        }

        /// <summary>
        /// Follows the same steps as the publisher menu, but the whole editor text is looked up as
        /// one series title, so the mouse position plays no part.
        /// </summary>
        private void UpdateSeriesTitleEditorContextMenu(PopupMenuTool contextMenu, TextEditor textEditor)
        {
            contextMenu.Tools["ShowSeriesTitleList"].InstanceProps.Caption = Tools.ShowSeriesTitleList_Long;
            contextMenu.Tools["Copy"].SharedProps.Enabled = IsCommandEnabled(MainFormCommand.Copy);
            contextMenu.Tools["Cut"].SharedProps.Enabled = IsCommandEnabled(MainFormCommand.Cut);
            contextMenu.Tools["Paste"].SharedProps.Enabled = IsCommandEnabled(MainFormCommand.Paste);
            contextMenu.Tools["EditSeriesTitle"].SharedProps.Tag = null;
            contextMenu.Tools["ShowSeriesTitleList"].SharedProps.Tag = null;

            if (!(contextMenu.Tools["GoToSeriesTitleReferencesMenu"] is PopupMenuTool goToSeriesTitleReferencesMenu))
                return;

            goToSeriesTitleReferencesMenu.Tools["FilterBySeriesTitle"].SharedProps.Tag = null;

            if (string.IsNullOrEmpty(textEditor.Text))
            {
                contextMenu.Tools["EditSeriesTitle"].SharedProps.Visible = false;
                goToSeriesTitleReferencesMenu.SharedProps.Visible = false;
            }
            else
            {
                var seriesTitle = Project.SeriesTitles.FindFullName(textEditor.Text);

                if (seriesTitle == null)
                {
                    contextMenu.Tools["EditSeriesTitle"].SharedProps.Visible = false;
                    goToSeriesTitleReferencesMenu.SharedProps.Visible = false;
                }
                else
                {
                    contextMenu.Tools["EditSeriesTitle"].SharedProps.Tag = seriesTitle.Id;
                    contextMenu.Tools["ShowSeriesTitleList"].SharedProps.Tag = seriesTitle.Id;
                    goToSeriesTitleReferencesMenu.Tools["FilterBySeriesTitle"].SharedProps.Tag = seriesTitle.Id;

                    contextMenu.Tools["EditSeriesTitle"].SharedProps.Visible = true;
                    contextMenu.Tools["EditSeriesTitle"].SharedProps.Caption = string.Format(Tools.EditSeriesTitle, ResourceHelper.Shorten(seriesTitle.ToString())).ToToolbarString();

                    goToSeriesTitleReferencesMenu.SharedProps.Visible = true;
                    // Unlike the publisher menu, this submenu caption is cut with Truncate(40)
                    // rather than ResourceHelper.Shorten.
                    goToSeriesTitleReferencesMenu.SharedProps.Caption = string.Format(Tools.GoToSeriesTitleReferencesMenu, seriesTitle.ToString().Truncate(40)).ToToolbarString();
                    goToSeriesTitleReferencesMenu.Tools["FilterBySeriesTitle"].InstanceProps.Caption = string.Format(Tools.GoToSeriesTitleReferencesMenu_FilterBySeriesTitle, seriesTitle.ToString().Truncate(40)).ToToolbarString();

                    var referencesListTool = (ListTool)MainTBM.Tools["ReferencesList"];
                    referencesListTool.MoreItemsText = Tools.ListTool_MoreItems;
                    Infragistics.Win.UltraWinToolbars.Resources.Customizer.SetCustomizedString("MoreItemsDlgTitle", ResourceHelper.Shorten(seriesTitle.ToString()));

                    referencesListTool.ListToolItems.Clear();

                    // The filtering matches the publisher menu: the active reference is left out
                    // and the rest is sorted by short title ascending.
                    var references = seriesTitle.References.ToList();
                    references.Remove(ActiveReference);
                    references.Sort(ReferenceComparer.ShortTitleAscending);

                    if (!references.Any())
                    {
                        referencesListTool.ListToolItems.Add("empty", Tools.NoReferences.ToToolbarString());
                        referencesListTool.SharedProps.Enabled = false;
                        goToSeriesTitleReferencesMenu.SharedProps.Enabled = false;
                        goToSeriesTitleReferencesMenu.Tools["FilterBySeriesTitle"].SharedProps.Enabled = false;
                    }
                    else
                    {
                        referencesListTool.SharedProps.Enabled = true;
                        referencesListTool.SharedProps.AppearancesSmall.Appearance.ForeColor = ZenlaNia.Drawing.KnownColors.LinkBlue;
                        goToSeriesTitleReferencesMenu.SharedProps.Enabled = true;
                        goToSeriesTitleReferencesMenu.Tools["FilterBySeriesTitle"].SharedProps.Enabled = true;

                        foreach (var reference in references)
                            referencesListTool.ListToolItems.Add(reference.Id.ToString(), reference.ToString().Truncate(80).ToToolbarString());
                    }
                }
            }
        }

        private void UpdateRecentProjectsList()
        {
            try
            {
                // BeginUpdate is paired with EndUpdate in the finally block, so the toolbar
                // manager resumes drawing even if rebuilding the list throws.
                MainTBM.BeginUpdate();

                var openRecentProject = (ListTool)MainTBM.Tools["OpenRecentProject"];
                openRecentProject.DisplayCheckmark = false;
                openRecentProject.ListToolItems.Clear();

                // With no known projects, one placeholder item keyed "empty" is shown and the list
                // is disabled.
                if (!Program.Engine.Settings.General.KnownProjects.Any())
                {
                    openRecentProject.ListToolItems.Add("empty", Tools.ProjectMruListEmpty.ToToolbarString());
                    openRecentProject.SharedProps.Enabled = false;
                }
                else
                {
                    var count = 0;
                    foreach (var knownProject in Program.Engine.Settings.General.KnownProjects)
                    {
                        // At most 15 items are added, and count rises only for items actually
                        // added, so skipping the open project uses no slot. Example: with 20 known
                        // projects and the open one third, the first, second and fourth to
                        // sixteenth are shown.
                        if (count == 15)
                            break;

                        // Only show recent projects that are not opened in this Citavi instance
                        if (knownProject.ConnectionString.Equals(Project.DesktopProjectConfiguration.ConnectionIdentifier, StringComparison.OrdinalIgnoreCase))
                            continue;

                        // Items are keyed by connection string, so the selected key identifies the
                        // project to open; the icon is chosen by project type.
                        var item = openRecentProject.ListToolItems.Add(knownProject.ConnectionString, knownProject.Name.ToToolbarString(), false);
                        item.Appearance.Image = ColorSchemeUtility.GetProjectPng16(knownProject.ProjectType);
                        count++;
                    }

                    openRecentProject.SharedProps.Enabled = true;
                }
            }
            finally
            {
                MainTBM.EndUpdate();
            }
        }

        /// <summary>
        /// Applies the current project's permission restrictions to UI elements.
        /// </summary>
        private void ApplyProjectPermissionRestrictions()
        {
            // With no project or desktop configuration, nothing is changed and the controls keep
            // their previous state.
            if (Project?.DesktopProjectConfiguration == null) return;

            // Only a resolved ReadWrite permission counts as write access; every other resolved
            // value takes the read-only branch.
            bool hasWritePermission = Project.DesktopProjectConfiguration.Permissions.PermissionResolved == ProjectPermissionResolved.ReadWrite;
            bool isTrialUserRestricted = CitaviEngine.LicenseManager.ShouldRestrictTrialUserAccess(Project.DesktopProjectConfiguration);

            ApplyAIAssistantRestrictions(hasWritePermission, isTrialUserRestricted);
        }

        /// <summary>
        /// Applies AI Assistant restrictions based on project permissions.
        /// Disables all AI assistant functionality when user has ReadOnly permission.
        /// For Citavi Basic users with ReadWrite: allows search but disables saving.
        /// </summary>
        /// <param name="hasWritePermission">True if user has ReadWrite permission</param>
        /// <param name="isTrialUserRestricted">True if project is restricted by trial user access (Citavi Basic)</param>
        private void ApplyAIAssistantRestrictions(bool hasWritePermission, bool isTrialUserRestricted)
        {
            // Handle trial/Basic user restrictions: search allowed, saving disabled
            if (isTrialUserRestricted)
            {
                // The trial flag is checked first, so a trial-restricted project gets this branch
                // whatever its permission. Each control is null-checked, so a control that is not
                // present is skipped.
                if (AiAssistant_FindPapersTextEditor != null) 
                    AiAssistant_FindPapersTextEditor.Enabled = true;
                if (AiAssistant_FindSearchButton != null) 
                    AiAssistant_FindSearchButton.Enabled = true;
                if (AiAssistant_FindSearchCheckBox != null) 
                    AiAssistant_FindSearchCheckBox.Enabled = true;
                if (AiAssistant_MoreResultsButton != null) 
                    AiAssistant_MoreResultsButton.Enabled = true;
                if (AiAssistant_SaveReferencesButton != null) 
                {
                    // The save button is both disabled and hidden. Note that the read/write branch
                    // below sets it visible and enabled again.
                    AiAssistant_SaveReferencesButton.Enabled = false;
                    AiAssistant_SaveReferencesButton.Visible = false;
                }
                // Abstract editable, Summary read-only
                if (abstractTextBox != null) 
                    abstractTextBox.ReadOnly = false;
                // Summary is read-only here, although the read/write branch makes it editable.
                if (summaryTextBox != null) 
                    summaryTextBox.ReadOnly = true;
            }
            // Handle direct project permission restrictions
            else if (hasWritePermission)
            {
                // RW user: Full access, all AI Assistant features enabled
                if (AiAssistant_FindPapersTextEditor != null) 
                    AiAssistant_FindPapersTextEditor.Enabled = true;
                if (AiAssistant_FindSearchButton != null) 
                    AiAssistant_FindSearchButton.Enabled = true;
                if (AiAssistant_FindSearchCheckBox != null) 
                    AiAssistant_FindSearchCheckBox.Enabled = true;
                if (AiAssistant_MoreResultsButton != null) 
                    AiAssistant_MoreResultsButton.Enabled = true;
                // Both visibility and enabled state are restored here.
                if (AiAssistant_SaveReferencesButton != null) 
                {
                    AiAssistant_SaveReferencesButton.Enabled = true;
                    AiAssistant_SaveReferencesButton.Visible = true;
                }
                // Abstract and Summary editable
                if (abstractTextBox != null) 
                    abstractTextBox.ReadOnly = false;
                if (summaryTextBox != null) 
                    summaryTextBox.ReadOnly = false;
            }
            else
            {
                // RO user (direct project permission): Disable ALL AI Assistant functionality
                if (AiAssistant_FindPapersTextEditor != null) 
                    AiAssistant_FindPapersTextEditor.Enabled = false;
                if (AiAssistant_FindSearchButton != null) 
                    AiAssistant_FindSearchButton.Enabled = false;
                if (AiAssistant_FindSearchCheckBox != null) 
                    AiAssistant_FindSearchCheckBox.Enabled = false;
                if (AiAssistant_MoreResultsButton != null) 
                    AiAssistant_MoreResultsButton.Enabled = false;
                // This branch only disables the save button and leaves Visible untouched, so the
                // button stays hidden or shown as the previous call left it.
                if (AiAssistant_SaveReferencesButton != null) 
                    AiAssistant_SaveReferencesButton.Enabled = false;
                // Abstract and Summary entirely read-only
                if (abstractTextBox != null) 
                    abstractTextBox.ReadOnly = true;
                if (summaryTextBox != null) 
                    summaryTextBox.ReadOnly = true;
            }
        }

        #endregion Methods
    }
}
