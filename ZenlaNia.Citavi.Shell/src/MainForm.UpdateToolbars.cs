/*
 * Refreshes the visibility and enabled state of the main form's toolbar tools after the form and
 * its project are ready. It first returns early during shutdown, disposal or before the project is
 * loaded, and then applies project permission restrictions. Next it updates the preview control
 * and the update state, and then walks each toolbar manager in turn. Visibility of editing tools
 * follows one write-permission flag, and enabled states come from IsCommandEnabled, often scoped
 * to a MainFormToolbar so that the same command can resolve differently per toolbar. The base
 * class refresh runs last.
 */
using Infragistics.Win.UltraWinToolbars;
using ZenlaNia.ApplicationInsights;
using ZenlaNia.Citavi.Metadata;
using ZenlaNia.Citavi.Shell.Controls;
using ZenlaNia.Citavi.Shell.Controls.Preview;
using ZenlaNia.Controls;
using System;
using System.Web.UI;
using System.Windows.Forms;

namespace ZenlaNia.Citavi.Shell
{
    public partial class MainForm : ProjectShellForm, ISupportReferenceSelection
    {
        #region Controls

        #endregion

        #region Properties

        #endregion

        #region Methods

        /// <summary>
        /// This method enabled/disables commands in the Main toolbars, based on the active workspace and whether or not references, knowledge items, categories, keywords are selected.
        /// NOTE: Right-click enabling (shortcut Callback...) is a different story, in most cases we can always right click. However, there are few cases where a Menu (with potentially sub-menus) must be enabled before the user right-clicks.
        /// </summary>
        protected override void UpdateToolbars()
        {
            // Stop when the application is shutting down, the form is disposed, or its window
            // handle does not exist yet, so that no toolbar tool is touched on a form without a
            // live window.
            if ((AppLifetime.IsShuttingDown || base.IsDisposed) || !base.IsHandleCreated) return;
            // Until the project is initialized, the command checks below have no project state to
            // work from, so the refresh waits for a later call.
            if (!IsProjectInitialized) return;
            if (IsDisposed || Disposing || Project == null || Project.DesktopProjectConfiguration == null) return;

            // Only a resolved ReadWrite permission counts as writable; any other value sets this
            // flag to false, and every tool whose Visible is bound to it below (Delete, EditItem,
            // the category move tools and others) is hidden.
            var canModifyEntity = Project.DesktopProjectConfiguration.Permissions.PermissionResolved == ProjectPermissionResolved.ReadWrite;

            // A failure while applying permission restrictions is reported to telemetry and
            // swallowed, so the rest of the toolbar refresh still runs with the flag already
            // computed above.
            try
            {
                ApplyProjectPermissionRestrictions();
            }
            catch (Exception ex)
            {
                Telemetry.TrackException(ex);
                // Do not rethrow
            }


            // The preview control keeps its own toolbars, and they are refreshed only while it is
            // shown; a hidden preview keeps whatever state it had last.
            if (PreviewControl.Visible) PreviewControl.UpdateToolbars();

            // Called on every toolbar refresh, before any main toolbar tool is set.
            UpdateCitaviUpdateState();

            #region MAIN TOOLBAR

            // Each lookup below uses a fixed key and an "as" cast, so each key must name a tool of
            // the cast type; with any other type the cast yields null and the property access
            // throws NullReferenceException.
            var toolbarsManager = MainTBM;

            // One check drives the placeholder menu and its three buttons: when the command is not
            // enabled the menu is hidden as well as disabled, and the copy and insert buttons are
            // disabled with it.
            var isEnabled = IsCommandEnabled(MainFormCommand.CitationPlaceholderMenu);

            (toolbarsManager.Tools["CitationPlaceholderMenu"] as PopupMenuTool).SharedProps.Visible = isEnabled;
            (toolbarsManager.Tools["CitationPlaceholderMenu"] as PopupMenuTool).SharedProps.Enabled = isEnabled;
            (toolbarsManager.Tools["CopyPlaceholder"] as ButtonTool).SharedProps.Enabled = isEnabled;
            (toolbarsManager.Tools["InsertPlaceholder"] as ButtonTool).SharedProps.Enabled = isEnabled;
            (toolbarsManager.Tools["InsertPlaceholderAsFootnote"] as ButtonTool).SharedProps.Enabled = isEnabled;

            // The publication assistant button follows the same pattern, so it is either visible
            // and enabled or hidden and disabled, never visible but greyed out.
            isEnabled = IsCommandEnabled(MainFormCommand.ShowPublicationAssistant);

            (toolbarsManager.Tools["ShowPublicationAssistant"] as ButtonTool).SharedProps.Enabled = isEnabled;
            (toolbarsManager.Tools["ShowPublicationAssistant"] as ButtonTool).SharedProps.Visible = isEnabled;

            // Visibility follows write permission while Enabled comes from the command check, so a
            // read-only project hides Delete even where the command itself would be enabled.
            toolbarsManager.Tools["Delete"].SharedProps.Visible = canModifyEntity;

            (toolbarsManager.Tools["LookupFullText"] as ButtonTool).SharedProps.Enabled = IsCommandEnabled(MainFormCommand.LookupFullText);
            (toolbarsManager.Tools["Delete"] as ButtonTool).SharedProps.Enabled = IsCommandEnabled(MainFormCommand.Delete);
            (toolbarsManager.Tools["EditItem"] as ButtonTool).SharedProps.Visible = canModifyEntity;
            (toolbarsManager.Tools["EditItem"] as ButtonTool).SharedProps.Enabled = IsCommandEnabled(MainFormCommand.EditItem);
            // Unlike the other main toolbar checks, this one passes MainFormToolbar.Main, so the
            // result is scoped to the main toolbar rather than taken from the default context.
            toolbarsManager.Tools["NewCommentOnQuotation"].SharedProps.Visible = canModifyEntity;
            (toolbarsManager.Tools["NewCommentOnQuotation"] as ButtonTool).SharedProps.Enabled = IsCommandEnabled(MainFormCommand.NewCommentOnQuotation, MainFormToolbar.Main);

            // Both the open and the open-in-new-window buttons share this single check, so they
            // are always enabled together.
            isEnabled = IsCommandEnabled(MainFormCommand.OpenAssignedReference);
            (toolbarsManager.Tools["OpenAssignedReference"] as ButtonTool).SharedProps.Enabled = isEnabled;
            (toolbarsManager.Tools["OpenAssignedReferenceInNewWindow"] as ButtonTool).SharedProps.Enabled = isEnabled;
            (toolbarsManager.Tools["Preview_ExportFile"] as ButtonTool).SharedProps.Enabled = IsCommandEnabled(MainFormCommand.Preview_ExportFile);
            (toolbarsManager.Tools["Preview_GoToNextAnnotation"] as ButtonTool).SharedProps.Enabled = IsCommandEnabled(MainFormCommand.Preview_GoToNextAnnotation);
            (toolbarsManager.Tools["Preview_GoToPreviousAnnotation"] as ButtonTool).SharedProps.Enabled = IsCommandEnabled(MainFormCommand.Preview_GoToPreviousAnnotation);

            (toolbarsManager.Tools["PrintMenu"] as PopupMenuTool).SharedProps.Enabled = IsCommandEnabled(MainFormCommand.Print);

            // When TeX citation keys are not enabled, NewThoughtMenu starts a new tool group on
            // the ReferenceEditor toolbar; when they are enabled it stays in the group before it.
            toolbarsManager.Toolbars["ReferenceEditor"].Tools["NewThoughtMenu"].InstanceProps.IsFirstInGroup = !Program.Engine.Settings.BibTeXCitationKey.IsTeXEnabled;
            // The same grouping rule is applied to NewThoughtMenu on the KnowledgeOrganizer
            // toolbar, so the two toolbars stay laid out alike.
            toolbarsManager.Toolbars["KnowledgeOrganizer"].Tools["NewThoughtMenu"].InstanceProps.IsFirstInGroup = !Program.Engine.Settings.BibTeXCitationKey.IsTeXEnabled;

            #endregion

            #region KNOWLEDGEORGANIZER TOOLBAR

            #region KnowledgeOrganizer Categories

            // The category tools here also appear on the ReferenceEditor explorer bar; each check
            // passes KnowledgeOrganizerCategories, so the same command can give a different result
            // than it does there.
            toolbarsManager = KnowledgeOrganizerCategoriesTBM;

            // Each category restructuring tool is shown only with write permission, while expand,
            // collapse and go-to stay visible in read-only projects.
            toolbarsManager.Tools["DemoteCategory"].SharedProps.Visible = canModifyEntity;
            (toolbarsManager.Tools["DemoteCategory"] as ButtonTool).SharedProps.Enabled = IsCommandEnabled(MainFormCommand.DemoteCategory, MainFormToolbar.KnowledgeOrganizerCategories);
            toolbarsManager.Tools["MoveCategoryDown"].SharedProps.Visible = canModifyEntity;
            (toolbarsManager.Tools["MoveCategoryDown"] as ButtonTool).SharedProps.Enabled = IsCommandEnabled(MainFormCommand.MoveCategoryDown, MainFormToolbar.KnowledgeOrganizerCategories);
            toolbarsManager.Tools["MoveCategoryUp"].SharedProps.Visible = canModifyEntity;
            (toolbarsManager.Tools["MoveCategoryUp"] as ButtonTool).SharedProps.Enabled = IsCommandEnabled(MainFormCommand.MoveCategoryUp, MainFormToolbar.KnowledgeOrganizerCategories);
            toolbarsManager.Tools["PromoteCategory"].SharedProps.Visible = canModifyEntity;
            (toolbarsManager.Tools["PromoteCategory"] as ButtonTool).SharedProps.Enabled = IsCommandEnabled(MainFormCommand.PromoteCategory, MainFormToolbar.KnowledgeOrganizerCategories);
            (toolbarsManager.Tools["GoToCategory"] as ButtonTool).SharedProps.Enabled = IsCommandEnabled(MainFormCommand.GoToCategory, MainFormToolbar.KnowledgeOrganizerCategories);
            (toolbarsManager.Tools["ExpandAllCategories"] as ButtonTool).SharedProps.Enabled = IsCommandEnabled(MainFormCommand.ExpandAllCategories, MainFormToolbar.KnowledgeOrganizerCategories);
            (toolbarsManager.Tools["CollapseAllCategories"] as ButtonTool).SharedProps.Enabled = IsCommandEnabled(MainFormCommand.CollapseAllCategories, MainFormToolbar.KnowledgeOrganizerCategories);

            #endregion

            #region KnowledgeOrganizer Groups

            // The groups toolbar holds a single go-to tool whose check is scoped to this toolbar.
            toolbarsManager = KnowledgeOrganizerGroupsTBM;

            (toolbarsManager.Tools["GoToGroup"] as ButtonTool).SharedProps.Enabled = IsCommandEnabled(MainFormCommand.GoToGroup, MainFormToolbar.KnowledgeOrganizerGroups);

            #endregion

            #region KnowledgeOrganizer Keywords

            // The keywords toolbar likewise holds only a go-to tool, checked in its own toolbar
            // context.
            toolbarsManager = KnowledgeOrganizerKeywordsTBM;

            (toolbarsManager.Tools["GoToKeyword"] as ButtonTool).SharedProps.Enabled = IsCommandEnabled(MainFormCommand.GoToKeyword, MainFormToolbar.KnowledgeOrganizerKeywords);

            #endregion

            #region KnowledgeOrganizer KnowledgeItems

            // The knowledge item checks use the overload without a toolbar argument, unlike the
            // category and group tools above.
            toolbarsManager = KnowledgeOrganizerKnowledgeItemsTBM;

            // Adding a subheading and moving knowledge items change the project, so these tools
            // are hidden when it is not writable.
            toolbarsManager.Tools["NewSubheading"].SharedProps.Visible = canModifyEntity;
            (toolbarsManager.Tools["NewSubheading"] as ButtonTool).SharedProps.Enabled = IsCommandEnabled(MainFormCommand.NewSubheading);

            toolbarsManager.Tools["MoveKnowledgeItemsDown"].SharedProps.Visible = canModifyEntity;
            (toolbarsManager.Tools["MoveKnowledgeItemsDown"] as ButtonTool).SharedProps.Enabled = IsCommandEnabled(MainFormCommand.MoveKnowledgeItemsDown);

            toolbarsManager.Tools["MoveKnowledgeItemsUp"].SharedProps.Visible = canModifyEntity;
            (toolbarsManager.Tools["MoveKnowledgeItemsUp"] as ButtonTool).SharedProps.Enabled = IsCommandEnabled(MainFormCommand.MoveKnowledgeItemsUp);

            #endregion

            #endregion

            #region REFERENCEEDITOR TOOLBAR

            #region ReferenceEditor ExplorerBar

            // Category commands are checked again here in the ReferenceEditorExplorerBar context,
            // separately from the KnowledgeOrganizer categories toolbar.
            toolbarsManager = ReferenceEditorExplorerBarTBM;

            (toolbarsManager.Tools["CollapseAllCategories"] as ButtonTool).SharedProps.Enabled = IsCommandEnabled(MainFormCommand.CollapseAllCategories, MainFormToolbar.ReferenceEditorExplorerBar);
            toolbarsManager.Tools["DemoteCategory"].SharedProps.Visible = canModifyEntity;
            (toolbarsManager.Tools["DemoteCategory"] as ButtonTool).SharedProps.Enabled = IsCommandEnabled(MainFormCommand.DemoteCategory, MainFormToolbar.ReferenceEditorExplorerBar);
            (toolbarsManager.Tools["ExpandAllCategories"] as ButtonTool).SharedProps.Enabled = IsCommandEnabled(MainFormCommand.ExpandAllCategories, MainFormToolbar.ReferenceEditorExplorerBar);
            (toolbarsManager.Tools["GoTo"] as ControlContainerTool).SharedProps.Enabled = IsCommandEnabled(MainFormCommand.GoTo, MainFormToolbar.ReferenceEditorExplorerBar);
            (toolbarsManager.Tools["GoToGroup"] as ControlContainerTool).SharedProps.Enabled = IsCommandEnabled(MainFormCommand.GoTo, MainFormToolbar.ReferenceEditorExplorerBar);
            (toolbarsManager.Tools["GoToKeyword"] as ControlContainerTool).SharedProps.Enabled = IsCommandEnabled(MainFormCommand.GoTo, MainFormToolbar.ReferenceEditorExplorerBar);
            toolbarsManager.Tools["MoveCategoryDown"].SharedProps.Visible = canModifyEntity;
            (toolbarsManager.Tools["MoveCategoryDown"] as ButtonTool).SharedProps.Enabled = IsCommandEnabled(MainFormCommand.MoveCategoryDown, MainFormToolbar.ReferenceEditorExplorerBar);
            toolbarsManager.Tools["MoveCategoryUp"].SharedProps.Visible = canModifyEntity;
            (toolbarsManager.Tools["MoveCategoryUp"] as ButtonTool).SharedProps.Enabled = IsCommandEnabled(MainFormCommand.MoveCategoryUp, MainFormToolbar.ReferenceEditorExplorerBar);
            toolbarsManager.Tools["PromoteCategory"].SharedProps.Visible = canModifyEntity;
            (toolbarsManager.Tools["PromoteCategory"] as ButtonTool).SharedProps.Enabled = IsCommandEnabled(MainFormCommand.PromoteCategory, MainFormToolbar.ReferenceEditorExplorerBar);
            // Rename is shown only with write permission; its enabled state is taken from the
            // GoToCategory check in the explorer bar context.
            toolbarsManager.Tools["Rename"].SharedProps.Visible = canModifyEntity;
            (toolbarsManager.Tools["Rename"] as ButtonTool).SharedProps.Enabled = IsCommandEnabled(MainFormCommand.GoToCategory, MainFormToolbar.ReferenceEditorExplorerBar);

            #endregion

            #region ReferenceEditor Filter

            // The filter tools are updated only while the ReferenceEditor workspace is active; in
            // any other workspace they keep the state from the last refresh made in that
            // workspace.
            if (ActiveWorkspace == MainFormWorkspace.ReferenceEditor)
            {
                toolbarsManager = ReferenceEditorFilterTBM;

                (toolbarsManager.Tools["FilterByCategory"] as PopupControlContainerTool).SharedProps.Enabled = IsCommandEnabled(MainFormCommand.FilterByCategory);
                (toolbarsManager.Tools["FilterByGroup"] as PopupControlContainerTool).SharedProps.Enabled = IsCommandEnabled(MainFormCommand.FilterByGroup);
                (toolbarsManager.Tools["FilterByKeyword"] as PopupControlContainerTool).SharedProps.Enabled = IsCommandEnabled(MainFormCommand.FilterByKeyword);
                (toolbarsManager.Tools["FilterByLabel1"] as ButtonTool).SharedProps.Enabled = IsCommandEnabled(MainFormCommand.FilterByLabel1);
                (toolbarsManager.Tools["FilterByLabel2"] as ButtonTool).SharedProps.Enabled = IsCommandEnabled(MainFormCommand.FilterByLabel2);
                (toolbarsManager.Tools["FilterByMore"] as PopupMenuTool).SharedProps.Enabled = IsCommandEnabled(MainFormCommand.FilterByMore);
                (toolbarsManager.Tools["ClearFilter"] as ButtonTool).SharedProps.Enabled = IsCommandEnabled(MainFormCommand.ClearFilter);
            }

            #endregion

            #region ReferenceEditor Navigation

            // Back and forward are each checked in the navigation toolbar context, so each button
            // is enabled independently of the other.
            toolbarsManager = ReferenceEditorNavigationTBM;

            (toolbarsManager.Tools["NavigationGoForward"] as ButtonTool).SharedProps.Enabled = IsCommandEnabled(MainFormCommand.NavigationGoForward, MainFormToolbar.ReferenceEditorNavigation);
            (toolbarsManager.Tools["NavigationGoBack"] as ButtonTool).SharedProps.Enabled = IsCommandEnabled(MainFormCommand.NavigationGoBack, MainFormToolbar.ReferenceEditorNavigation);

            #endregion

            #region ReferenceEditor UriLocationsToolbar

            // Attachment rename and show-in-explorer are checked without a toolbar argument, while
            // Delete is checked in the UriLocations context.
            toolbarsManager = ReferenceEditorUriLocationsTBM;

            toolbarsManager.Tools["Delete"].SharedProps.Visible = canModifyEntity;
            (toolbarsManager.Tools["Delete"] as ButtonTool).SharedProps.Enabled = IsCommandEnabled(MainFormCommand.Delete, MainFormToolbar.ReferenceEditorUriLocations);
            (toolbarsManager.Tools["RenameAttachment"] as ButtonTool).SharedProps.Enabled = IsCommandEnabled(MainFormCommand.RenameAttachment);
            (toolbarsManager.Tools["ShowAttachmentInExplorer"] as ButtonTool).SharedProps.Enabled = IsCommandEnabled(MainFormCommand.ShowAttachmentInExplorer);

            #endregion

            #region ReferenceEditor SourceEntityLinksToolbar

            // The enabled states here come from the checks as written: GoToTargetEntityLink uses
            // the SourceEntityLinks context, and NewSourceEntityLink uses the NewTargetEntityLink
            // command.
            toolbarsManager = ReferenceEditorSourceEntityLinksTBM;

            // Delete is hidden in read-only projects, while the go-to and new-link tools keep
            // their visibility and only their enabled state changes.
            toolbarsManager.Tools["Delete"].SharedProps.Visible = canModifyEntity;
            (toolbarsManager.Tools["Delete"] as ButtonTool).SharedProps.Enabled = IsCommandEnabled(MainFormCommand.Delete, MainFormToolbar.ReferenceEditorSourceEntityLinks);
            (toolbarsManager.Tools["GoToTargetEntityLink"] as ButtonTool).SharedProps.Enabled = IsCommandEnabled(MainFormCommand.GoToTargetEntityLink, MainFormToolbar.ReferenceEditorSourceEntityLinks);
            (toolbarsManager.Tools["NewSourceEntityLink"] as ButtonTool).SharedProps.Enabled = IsCommandEnabled(MainFormCommand.NewTargetEntityLink, MainFormToolbar.ReferenceEditorSourceEntityLinks);

            #endregion

            #region ReferenceEditor Locations

            // The field is used directly here instead of the local variable, but both refer to the
            // same manager, so the result is the same.
            toolbarsManager = ReferenceEditorLocationsTBM;

            ReferenceEditorLocationsTBM.Tools["Delete"].SharedProps.Visible = canModifyEntity;
            (ReferenceEditorLocationsTBM.Tools["Delete"] as ButtonTool).SharedProps.Enabled = IsCommandEnabled(MainFormCommand.Delete, MainFormToolbar.ReferenceEditorLocations);

            #endregion

            #region ReferenceEditor TargetEntityLinks

            // Mirroring the source links toolbar, the NewTargetEntityLink tool here takes its
            // enabled state from the NewSourceEntityLink command, and go-to uses the
            // TargetEntityLinks context.
            toolbarsManager = ReferenceEditorTargetEntityLinksTBM;

            toolbarsManager.Tools["Delete"].SharedProps.Visible = canModifyEntity;
            (toolbarsManager.Tools["Delete"] as ButtonTool).SharedProps.Enabled = IsCommandEnabled(MainFormCommand.Delete, MainFormToolbar.ReferenceEditorTargetEntityLinks);
            (toolbarsManager.Tools["GoToSourceEntityLink"] as ButtonTool).SharedProps.Enabled = IsCommandEnabled(MainFormCommand.GoToSourceEntityLink, MainFormToolbar.ReferenceEditorTargetEntityLinks);
            (toolbarsManager.Tools["NewTargetEntityLink"] as ButtonTool).SharedProps.Enabled = IsCommandEnabled(MainFormCommand.NewSourceEntityLink, MainFormToolbar.ReferenceEditorTargetEntityLinks);

            #endregion

            #region ReferenceEditor Quotations

            // The NewCommentOnQuotation tool on this toolbar is checked in the
            // ReferenceEditorQuotations context, separately from the main toolbar tool of the same
            // name.
            toolbarsManager = ReferenceEditorQuotationsTBM;

            toolbarsManager.Tools["Delete"].SharedProps.Visible = canModifyEntity;
            (toolbarsManager.Tools["Delete"] as ButtonTool).SharedProps.Enabled = IsCommandEnabled(MainFormCommand.Delete, MainFormToolbar.ReferenceEditorQuotations);
            (toolbarsManager.Tools["NewCommentOnQuotation"] as ButtonTool).SharedProps.Enabled = IsCommandEnabled(MainFormCommand.NewCommentOnQuotation, MainFormToolbar.ReferenceEditorQuotations);

            #endregion

            #region ReferenceEditor Tasks

            // The tasks toolbar exposes only Delete, hidden without write permission and otherwise
            // enabled by the scoped check.
            toolbarsManager = ReferenceEditorTasksTBM;

            toolbarsManager.Tools["Delete"].SharedProps.Visible = canModifyEntity;
            (toolbarsManager.Tools["Delete"] as ButtonTool).SharedProps.Enabled = IsCommandEnabled(MainFormCommand.Delete, MainFormToolbar.ReferenceEditorTasks);

            #endregion

            #region ReferenceEditor Uri Locations

            toolbarsManager = ReferenceEditorUriLocationsTBM;

            toolbarsManager.Tools["Delete"].SharedProps.Visible = canModifyEntity;
            (toolbarsManager.Tools["Delete"] as ButtonTool).SharedProps.Enabled = IsCommandEnabled(MainFormCommand.Delete, MainFormToolbar.ReferenceEditorUriLocations);
            // FindFullText is shown only when a reference is active and that reference is not the
            // _newReference instance; with no active reference it is hidden regardless of the
            // command check below.
            toolbarsManager.Tools["FindFullText"].SharedProps.Visible = _activeReference != null && _activeReference != _newReference;
            (toolbarsManager.Tools["FindFullText"] as ButtonTool).SharedProps.Enabled = IsCommandEnabled(MainFormCommand.LookupFullText, MainFormToolbar.ReferenceEditorUriLocations);

            #endregion

            #endregion

            // The base refresh runs after every tool on this form has been set, so whatever it
            // does comes after these settings.
            base.UpdateToolbars();
        }


        #endregion
    }
}
