/*
 * Provides a window for choosing which categories are assigned to one reference or knowledge item,
 * and for editing the project's category tree at the same time. Reset copies the entity's
 * categories into the editor's AssignedCategories. Each later change there sets _dirty and
 * refreshes the preview text and the recently used list, which holds at most three entries. Save
 * writes the set back to the entity; the form calls it on OK, on a confirmed close, or during
 * system shutdown. Project, reference and knowledge-item collection events keep the heading
 * current and close the window without saving if its entity is removed. PerformCommand sends
 * toolbar commands to the editor, and UpdateToolbars enables them from the current selection and
 * the project's write permission.
 */
using ZenlaNia.Drawing;
using System;
using System.Collections.Generic;
using System.Linq;
using System.Windows.Forms;
using ZenlaNia.ApplicationInsights;
using ZenlaNia.Citavi.Metadata;
using ZenlaNia.Citavi.Shell.Controls.Editors;
using ZenlaNia.Citavi.Shell.Controls.Help;
using ZenlaNia.Citavi.Shell.Properties;
using ZenlaNia.Collections;
using ZenlaNia.Controls;
using Strings = ZenlaNia.Resources.Strings;
using Tools = ZenlaNia.Resources.Tools;
using ControlTexts = ZenlaNia.Resources.ControlTexts;

namespace ZenlaNia.Citavi.Shell
{
    /// <summary>
    /// The two internal constructors take the entity being edited and an optional category to
    /// select first. Both delegate to the private constructor, which builds the controls, and only
    /// afterwards store the entity, so nothing in construction may read _originalEntity.
    /// </summary>
    public class AssignCategoriesForm : ProjectShellForm, ICitaviEntityDataForm
    {
        #region Fields

        /// <summary>
        /// True once the editor's assigned categories differ from what was last loaded or saved.
        /// AssignedCategories_CollectionChanged sets it. Reset, Save, Close(true) and entity
        /// removal clear it. OnClosing reads it to decide whether to save or ask.
        /// </summary>
        private bool _dirty;
        /// <summary>
        /// True only while lastAssignedCategoriesTree_AfterCheck adds or removes a category. While
        /// it is set, AssignedCategories_CollectionChanged does not reorder the recent list or
        /// re-check nodes for a change that came from that tree.
        /// </summary>
        private bool _lastUsedCategoryChecked;
        /// <summary>
        /// The reference or knowledge item whose categories are edited. Reset and RefreshLabel
        /// dereference it, so it must be set before OnLoad or before the OriginalItem setter runs.
        /// </summary>
        private ICategorizable _originalEntity;
        /// <summary>
        /// Category to select on the first Reset only. It is cleared after use, so later resets
        /// fall back to the project's stored active category.
        /// </summary>
        private Category _initiallyActiveCategory;
        /// <summary>
        /// Set the first time the reference line is hidden, so RefreshLabel moves and grows
        /// categoriesPanel only once however often it runs.
        /// </summary>
        private bool _referenceLabelHidden;

        #endregion

        #region Overridden methods
        protected override void OnClosing(System.ComponentModel.CancelEventArgs e)
        {
            // Saving and storing editor settings both require read-write permission. With any
            // other permission the form closes without a prompt, and editor changes are never
            // written to the entity.
            var hasPermissions = Project.DesktopProjectConfiguration.Permissions.PermissionResolved == ProjectPermissionResolved.ReadWrite;

            if (hasPermissions)
            {
                // Editor settings are stored on every close with permission, whether or not the
                // assignment changed.
                mainCategoryEditor.SaveSettings();

                if (_dirty)
                {
                    // During system shutdown pending changes are saved directly instead of showing
                    // the Yes/No/Cancel prompt.
                    if (FormBase.SystemShutdown)
                    {
                        Save();
                    }
                    else
                    {
                        // Yes saves and closes, No closes and drops the changes, and Cancel keeps
                        // the form open through e.Cancel.
                        switch (MessageBox.Show(this,
                                              Strings.SaveChanges,
                                              ProductName,
                                              MessageBoxButtons.YesNoCancel))
                        {
                            case DialogResult.Yes:
                                Save();
                                break;
                            case DialogResult.No:
                                break;
                            case DialogResult.Cancel:
                                e.Cancel = true;
                                // Cache information for FormBase, because dialogs may be opened over OnClosing handler,
                                // which will reset Closing property of ProjectShell on method end.
                                if (ProjectShell.Closing) ProjectShell.ClosingCancelled = true;
                                break;
                        }
                    }
                }
            }
            
            // The base handler runs in every branch and receives e with Cancel already set if the
            // user chose Cancel.
            base.OnClosing(e);
        }

        
        /// <summary>
        /// The ShowClassification caption is recomputed each time the ToolsMenu opens, so it names
        /// the action a click would perform. While classification is shown it uses the Off text,
        /// otherwise the On text. The click itself is handled in PerformCommand.
        /// </summary>
        protected override void OnBeforeToolDropDown(Infragistics.Win.UltraWinToolbars.BeforeToolDropdownEventArgs e)
        {
            switch (e.Tool.Key)
            {
                case "ToolsMenu":
                    toolbarsManager.Tools["ShowClassification"].SharedProps.Caption =
                        Project.ProjectUserSettings.ShowCategoryClassification ? Tools.ShowClassification_Short_Off : Tools.ShowClassification_Short_On;
                    break;
            }

            base.OnBeforeToolDropDown(e);
        }

        protected override void OnLoad(EventArgs e)
        {
            ApplyScaling();

            // Shortcuts are assigned while toolbar events are switched off, so the assignments
            // raise no tool events. Events are switched back on before Reset runs.
            toolbarsManager.EventManager.AllEventsEnabled = false;
            // Each Shortcut value is a Keys combination cast to the enum. For example, Control|Up
            // moves the selected categories up, and Control|Left promotes them.
            toolbarsManager.Tools["MoveCategoryUp"].SharedProps.Shortcut = (Shortcut)(Keys.Control | Keys.Up);
            toolbarsManager.Tools["MoveCategoryDown"].SharedProps.Shortcut = (Shortcut)(Keys.Control | Keys.Down);
            toolbarsManager.Tools["NewCategory"].SharedProps.Shortcut = (Shortcut)(Keys.Control | Keys.Shift | Keys.OemMinus);
            toolbarsManager.Tools["NewSubcategory"].SharedProps.Shortcut = (Shortcut)(Keys.Control | Keys.Shift | Keys.Alt | Keys.OemMinus);
            toolbarsManager.Tools["PromoteCategory"].SharedProps.Shortcut = (Shortcut)(Keys.Control | Keys.Left);
            toolbarsManager.Tools["DemoteCategory"].SharedProps.Shortcut = (Shortcut)(Keys.Control | Keys.Right);
            toolbarsManager.Tools["ExpandAllCategories"].SharedProps.Shortcut = (Shortcut)(Keys.Control | Keys.Shift | Keys.Alt | Keys.Right);
            toolbarsManager.Tools["CollapseAllCategories"].SharedProps.Shortcut = (Shortcut)(Keys.Control | Keys.Shift | Keys.Alt | Keys.Left);
            toolbarsManager.EventManager.AllEventsEnabled = true;

            // Reset reads _originalEntity, which the constructors have already set by the time the
            // form loads.
            Reset();

            // Each subscription started here is matched by an unsubscribe in Dispose.
            ObserveProjectCategories(true);
            ObserveProjectReferences(true);
            // Knowledge-item events are watched only for a knowledge item, because
            // AllKnowledgeItems_CollectionChanged casts the entity to KnowledgeItem.
            if (_originalEntity is KnowledgeItem) ObserveAllKnowledgeItems(true);

            base.OnLoad(e);
            // focusTimer_Tick stops the timer before focusing the category editor. Focus therefore
            // moves once, on the first tick after OnLoad returns.
            focusTimer.Start();
        }

        /// <summary>
        /// Only the label-abbreviation setting is handled here; every settings change is still
        /// passed on to the base.
        /// </summary>
        protected override void OnProjectSettingsChanged(ProjectSettingsEventArgs e)
        {
            switch (e.ProjectSettingsType)
            {
                // Abbreviation changes a category's FullName text, so the preview and the
                // recent-list node texts are rebuilt.
                case ProjectSettingsType.AbbreviateCategoryLabels:
                    // update preview text content
                    RefreshPreviewText();

                    // update last used category tags
                    foreach (var node in lastAssignedCategoriesTree.Nodes)
                    {
                        // Node keys are category Ids in string form, written by
                        // ResetLastUsedCategories. A node whose category no longer exists is
                        // skipped and keeps its old text.
                        var category = Project.AllCategories.FindId(new Guid(node.Key));
                        if (category == null) continue;
                        node.Text = category.FullName;
                    }
                    break;
            }

            base.OnProjectSettingsChanged(e);
        }

        #endregion

        #region Constructors

        /// <summary>
        /// Opens the form for a knowledge item. If initiallyActiveCategory is null, the selection
        /// comes from the project's stored active category.
        /// </summary>
        internal AssignCategoriesForm(KnowledgeItem knowledgeItem, Category initiallyActiveCategory, ProjectShell projectShell)
            : this(projectShell, initiallyActiveCategory)
        {
            _originalEntity = knowledgeItem;
        }

        /// <summary>
        /// Opens the form for a reference; initiallyActiveCategory is handled as in the
        /// knowledge-item constructor.
        /// </summary>
        internal AssignCategoriesForm(Reference reference, Category initiallyActiveCategory, ProjectShell projectShell)
            : this(projectShell, initiallyActiveCategory)
        {
            _originalEntity = reference;
        }

        /// <summary>
        /// Shared constructor. It builds the controls and remembers the category to select; the
        /// calling constructor sets the entity after this returns.
        /// </summary>
        private AssignCategoriesForm(ProjectShell projectShell, Category initiallyActiveCategory)
            : base(projectShell)
        {
            InitializeComponent();

            _initiallyActiveCategory = initiallyActiveCategory;
        }
        #endregion

        #region Properties

        /// <summary>
        /// Assigning a new entity reloads everything through Reset. Unsaved editor changes are
        /// replaced and _dirty is cleared without any prompt.
        /// </summary>
        public ICategorizable OriginalItem
        {
            get
            {
                return _originalEntity;
            }
            set
            {
                _originalEntity = value;
                Reset();
            }
        }

        #endregion

        #region Overriden Methods

        /// <summary>
        /// Changes the current color scheme of the form.
        /// </summary>
        /// <param name="colorScheme">The new color scheme to use on the form.</param>
        protected override void ChangeColorScheme(ColorScheme colorScheme)
        {
            UltraTreeUtility.ChangeColorScheme(lastAssignedCategoriesTree, colorScheme);
            mainCategoryEditor.ChangeColorScheme(colorScheme);
            // The preview is read-only, so it takes the scheme's read-only background instead of
            // the normal editor colour.
            previewEditor.BackColor = colorScheme.ReadOnly;

            // Always call base.ChangeColorScheme(colorScheme) at the end!
            base.ChangeColorScheme(colorScheme);
        }

        /// <summary>
        /// With force true, _dirty is cleared first, so OnClosing neither saves nor asks.
        /// </summary>
        internal void Close(bool force)
        {
            if (force) _dirty = false;
            Close();
        }

        protected override void Dispose(bool disposing)
        {
            if (disposing)
            {
                // All four subscriptions made in OnLoad and Reset are removed here, so project and
                // editor events stop reaching this form once it is disposed.
                ObserveAllKnowledgeItems(false);
                ObserveAssignedCategories(false);
                ObserveProjectCategories(false);
                ObserveProjectReferences(false);

                if (components != null)
                    components.Dispose();
            }

            base.Dispose(disposing);
        }

        public override void Localize()
        {
            // Texts of the listed labels and buttons are replaced by LocalizationSupport;
            // goToEditor only gets its placeholder text.
            LocalizationSupport.LocalizeControls(this,
                             lastAssignedCategoriesLabel,
                             cancelledButton,
                             previewLabel,
                             titleLabel,
                             okButton);

            goToEditor.DefaultText = Strings.GoTo;

            base.Localize();
        }

        protected override void LocalizeToolbars()
        {
            // Remembers whether an update batch is already open, so BeginUpdate and EndUpdate run
            // only when this method opened it. The finally block ends the batch even if
            // localization throws.
            bool beginUpdate = toolbarsManager.IsUpdating;

            try
            {
                if (!beginUpdate) toolbarsManager.BeginUpdate();

                base.LocalizeToolbars();

                // Override
                toolbarsManager.Tools["NewSubcategory"].SharedProps.Caption = Tools.NewSubcategory_ToolbarsInstance;

                Infragistics.Win.UltraWinToolbars.ToolBase tool = toolbarsManager.Tools["DemoteCategory"];
                // The four move tools share one tooltip text, and each uses its own resolved
                // caption as the tooltip title.
                tool.SharedProps.ToolTipTitle = tool.CaptionResolved;
                tool.SharedProps.ToolTipText = Tools.MoveCategory_ToolTipText;

                tool = toolbarsManager.Tools["MoveCategoryUp"];
                tool.SharedProps.ToolTipTitle = tool.CaptionResolved;
                tool.SharedProps.ToolTipText = Tools.MoveCategory_ToolTipText;

                tool = toolbarsManager.Tools["MoveCategoryDown"];
                tool.SharedProps.ToolTipTitle = tool.CaptionResolved;
                tool.SharedProps.ToolTipText = Tools.MoveCategory_ToolTipText;

                tool = toolbarsManager.Tools["PromoteCategory"];
                tool.SharedProps.ToolTipTitle = tool.CaptionResolved;
                tool.SharedProps.ToolTipText = Tools.MoveCategory_ToolTipText;

                toolbarsManager.Tools["ImportFromCitaviProject"].SharedProps.Caption = Tools.ImportFromCitaviProject;
            }
            finally
            {
                if (!beginUpdate) toolbarsManager.EndUpdate();
            }
        }

        #endregion

        /// <summary>
        /// Both directions return early on a disposed form, leaving the subscription as it was.
        /// </summary>
        private void ObserveAllKnowledgeItems(bool start)
        {
            if (start)
            {
                if (IsDisposed) return;
                Project.AllKnowledgeItemsFiltered.CollectionChanged += AllKnowledgeItems_CollectionChanged;
            }
            else
            {
                if (IsDisposed) return;
                Project.AllKnowledgeItemsFiltered.CollectionChanged -= AllKnowledgeItems_CollectionChanged;
            }
        }

        /// <summary>
        /// Attached only after Reset has loaded the entity's categories, so the initial load
        /// neither marks the form dirty nor reorders the recent list.
        /// </summary>
        private void ObserveAssignedCategories(bool start)
        {
            if (start) mainCategoryEditor.AssignedCategories.CollectionChanged += AssignedCategories_CollectionChanged;
            else mainCategoryEditor.AssignedCategories.CollectionChanged -= AssignedCategories_CollectionChanged;
        }

        private void ObserveProjectCategories(bool start)
        {
            if (start) Project.CategoriesChanged += Project_CategoriesChanged;
            else Project.CategoriesChanged -= Project_CategoriesChanged;
        }

        private void ObserveProjectReferences(bool start)
        {
            if (start) Project.References.CollectionChanged += ProjectReferences_CollectionChanged;
            else Project.References.CollectionChanged -= ProjectReferences_CollectionChanged;
        }

        /// <summary>
        /// Reloads the heading, editor, selection, preview and recent list from _originalEntity.
        /// The assigned-categories handler is detached while the editor's set is replaced, then
        /// attached again, and _dirty is cleared last. Toolbar events stay off for the whole run
        /// and are switched back on in finally, even if a step throws.
        /// </summary>
        private void Reset()
        {
            try
            {
                toolbarsManager.EventManager.AllEventsEnabled = false;

                // Unobserve collections
                if (mainCategoryEditor.AssignedCategories != null) ObserveAssignedCategories(false);

                RefreshLabel();

                // Some labels are LinkLabels, so set them back to normal style if form is modal
                if (Modal)
                {
                    shortTitleOrCoreStatementLabel.Style = referenceLabel.Style = LabelStyle.Normal;
                }

                mainCategoryEditor.Reset();
                // The editor's set is replaced by the entity's categories, so _originalEntity must
                // be non-null here.
                mainCategoryEditor.AssignedCategories.ReplaceBy(_originalEntity.Categories);

                // Selection priority: first the category passed to the constructor, then the
                // project's stored active category, otherwise the selection is left alone. For
                // example, a form built with category X selects and scrolls to X and then forgets
                // it, so a later Reset through OriginalItem uses ActiveCategoryId instead.
                if (_initiallyActiveCategory != null)
                {
                    mainCategoryEditor.SelectedCategories.ReplaceBy(new List<Category> { _initiallyActiveCategory });
                    mainCategoryEditor.BringIntoView(_initiallyActiveCategory);
                    _initiallyActiveCategory = null;
                }
                else if (Project.ProjectUserSettings.ActiveCategoryId != Guid.Empty)
                {
                    // A stored Id whose category was deleted resolves to null, and the selection
                    // is left unchanged.
                    var category = Project.AllCategories.FindId(Project.ProjectUserSettings.ActiveCategoryId);
                    if (category != null)
                    {
                        mainCategoryEditor.SelectedCategories.ReplaceBy(new List<Category> { category });
                        mainCategoryEditor.BringIntoView(category);
                    }
                }

                // Refresh content of read only text box which displays current categories in a way to use with subject headings
                RefreshPreviewText();

                // Reset the last used categories tree
                ResetLastUsedCategories();

                // Observe collections
                ObserveAssignedCategories(true);

                // Cleared only after the handler is re-attached, so nothing done above leaves the
                // form dirty.
                _dirty = false;
            }
            finally
            {
                toolbarsManager.EventManager.AllEventsEnabled = true;
            }
        }

        /// <summary>
        /// Rebuilds the recent tree from LastAssignedCategoryIds. Ids that no longer resolve are
        /// dropped, and the rest are ordered by the Category ordering rather than by recency. Each
        /// node is checked when that category is currently assigned in the editor. Tree events are
        /// off, so setting CheckedState here does not fire AfterCheck and alter the assignment.
        /// </summary>
        private void ResetLastUsedCategories()
        {
            try
            {
                lastAssignedCategoriesTree.BeginUpdate();
                lastAssignedCategoriesTree.EventManager.AllEventsEnabled = false;
                lastAssignedCategoriesTree.Nodes.Clear();

                var lastUsedCategories = from id in Project.ProjectUserSettings.LastAssignedCategoryIds
                                         select Project.AllCategories.FindId(id);
                lastUsedCategories = from category in lastUsedCategories
                                     where category != null
                                     orderby category
                                     select category;

                foreach (var category in lastUsedCategories)
                {
                    // The key is the category Id as a string; AfterCheck and
                    // OnProjectSettingsChanged parse it back with new Guid.
                    var node = lastAssignedCategoriesTree.Nodes.Add(category.Id.ToString(), category.FullName);
                    node.CheckedState = mainCategoryEditor.AssignedCategories.Contains(category)
                                      ? CheckState.Checked
                                      : CheckState.Unchecked;
                }
            }
            finally
            {
                lastAssignedCategoriesTree.EventManager.AllEventsEnabled = true;
                lastAssignedCategoriesTree.EndUpdate();
            }
        }

        /// <summary>
        /// Builds the heading from the entity kind. A reference gets the reference prefix, a
        /// knowledge item with a reference gets the quotation prefix, and one without a reference
        /// gets the thought prefix. Any other entity gets no prefix. For example, a thought yields
        /// "&lt;thought prefix&gt;: &lt;item text&gt;", and the reference line is hidden.
        /// </summary>
        private void RefreshLabel()
        {
            // Get knowledge item level prefix
            string labelPrefix = null;
            Reference reference = _originalEntity as Reference;
            KnowledgeItem knowledgeItem = null;
            
            if (reference == null)
            {
                knowledgeItem = _originalEntity as KnowledgeItem;
                if (knowledgeItem != null && knowledgeItem.Reference == null) // Are we dealing with a quote or a thought?
                {
                    // Set "Thought:" text as a prefix to original entity short title
                    labelPrefix = Strings.EditFormLabelPrefix_Thought;
                }
                else if (knowledgeItem != null)
                {
                    // Set "Quote:" text as prefix to original entity short title
                    labelPrefix = Strings.EditFormLabelPrefix_Quotation;
                }
            }
            else
            {
                labelPrefix = Strings.EditFormLabelPrefix_Reference;
            }

            // An entity that is neither a reference nor a knowledge item shows only its ToString
            // text.
            if (string.IsNullOrEmpty(labelPrefix))
            {
                shortTitleOrCoreStatementLabel.Text = _originalEntity.ToString();
            }
            else
            {
                shortTitleOrCoreStatementLabel.Text = $"{labelPrefix}: {_originalEntity}";
            }

            // No visible reference line for references, thoughts, or anything else without a
            // parent reference. The categories panel moves up and grows by the freed 20 scaled
            // pixels. The offset is applied only once, so repeated calls keep the panel in place.
            if (knowledgeItem?.Reference == null)
            {
                referenceLabel.Visible = false;
                if (!_referenceLabelHidden)
                {
                    _referenceLabelHidden = true;
                    categoriesPanel.Top = categoriesPanel.Top - 20.ScaleY();
                    categoriesPanel.Height += 20.ScaleY();
                }
            }
            else
            {
                // Only a knowledge item with a parent reference reaches this branch; the reference
                // is inserted into the resource format string.
                referenceLabel.Text = string.Format(ControlTexts.ApplyKeywordsForm_referenceLabel, knowledgeItem.Reference);
            }
        }

        /// <summary>
        /// The assigned categories are copied, sorted by their ordering and joined with "; " into
        /// the read-only preview. The editor's own collection is not reordered. This runs after
        /// every assignment change and after category changes elsewhere in the project.
        /// </summary>
        private void RefreshPreviewText()
        {
            var allCategories = mainCategoryEditor.AssignedCategories.ToList();
            allCategories.Sort();
            previewEditor.Text = allCategories.ToString("; ");
        }

        /// <summary>
        /// Does nothing when no change is pending. Otherwise it replaces the entity's categories
        /// with the editor's set and clears _dirty, so the Close after okButton_Click finds nothing
        /// left to ask about.
        /// </summary>
        internal void Save()
        {
            if (!_dirty) return;

            _originalEntity.Categories.ReplaceBy(mainCategoryEditor.AssignedCategories);
            _dirty = false;
        }

        protected override void UpdateToolbars()
        {
            try
            {
                bool hasPermissions = Project.DesktopProjectConfiguration.Permissions.PermissionResolved == ProjectPermissionResolved.ReadWrite;


                // While the go-to box has focus, a label is being edited, or the project is not
                // read-write, every category tool is disabled together.
                if (goToEditor.Focused || mainCategoryEditor.IsEditingLabel || !hasPermissions)
                {
                    toolbarsManager.Tools["DeleteCategory"].SharedProps.Enabled = false;
                    toolbarsManager.Tools["DemoteCategory"].SharedProps.Enabled = false;
                    toolbarsManager.Tools["MoveCategoryUp"].SharedProps.Enabled = false;
                    toolbarsManager.Tools["MoveCategoryDown"].SharedProps.Enabled = false;
                    toolbarsManager.Tools["NewCategory"].SharedProps.Enabled = false;
                    toolbarsManager.Tools["NewSubcategory"].SharedProps.Enabled = false;
                    toolbarsManager.Tools["RenameCategory"].SharedProps.Enabled = false;
                    toolbarsManager.Tools["Merge"].SharedProps.Enabled = false;
                    toolbarsManager.Tools["PromoteCategory"].SharedProps.Enabled = false;
                    toolbarsManager.Tools["ExportToWord"].SharedProps.Enabled = false;
                    toolbarsManager.Tools["ExportToMindManager"].SharedProps.Enabled = false;
                    toolbarsManager.Tools["ExportToFreeMind"].SharedProps.Enabled = false;
                    toolbarsManager.Tools["ExportToWriter"].SharedProps.Enabled = false;
                    toolbarsManager.Tools["ExportToConceptDraw"].SharedProps.Enabled = false;
                    toolbarsManager.Tools["ImportFromCitaviProject"].SharedProps.Enabled = false;
                    toolbarsManager.Tools["ImportFromConceptDraw"].SharedProps.Enabled = false;
                    toolbarsManager.Tools["ImportFromFreeMind"].SharedProps.Enabled = false;
                    toolbarsManager.Tools["ImportFromMindManager"].SharedProps.Enabled = false;
                    toolbarsManager.Tools["ImportFromWordDocument"].SharedProps.Enabled = false;
                    toolbarsManager.Tools["ImportFromWriter"].SharedProps.Enabled = false;
                    toolbarsManager.Tools["ExpandAllCategories"].SharedProps.Enabled = false;
                    toolbarsManager.Tools["CollapseAllCategories"].SharedProps.Enabled = false;
                    toolbarsManager.Tools["ShowClassification"].SharedProps.Enabled = false;
                }
                else
                {
                    // Sorted so the checks below can compare each selected category with
                    // selectedCategories[0], and Move down can test the last one.
                    var selectedCategories = mainCategoryEditor.SelectedCategories.ToList();
                    selectedCategories.Sort();

                    bool siblingsSelected = selectedCategories.Any();
                    bool move = siblingsSelected;

                    // siblingsSelected stays true only if every counted category shares the first
                    // one's parent. move also needs their Index values to follow on from the first
                    // without gaps. Example: siblings at Index 2, 3 and 4 expect 3 and then 4, so
                    // move stays true. Siblings at Index 2 and 4 find 4 where 3 was expected, so
                    // move is false while siblingsSelected stays true. A category with a selected
                    // ancestor is skipped and does not advance the counter.
                    for (int i = 1, itemsInParentCollection = 0; i < selectedCategories.Count; i++)
                    {
                        // Don't count selected child categories whose parent(s) is selected too
                        if (selectedCategories.Any(category => category != selectedCategories[i] && category.IsAncestorOf(selectedCategories[i]))) continue;

                        // Category selection must contain siblings only
                        if (selectedCategories[0].Parent != selectedCategories[i].Parent)
                        {
                            siblingsSelected = false;
                            move = false;
                            break;
                        }

                        // Category selection must contain continuous items of parent collection
                        itemsInParentCollection++;
                        if (selectedCategories[i].Index != selectedCategories[0].Index + itemsInParentCollection)
                        {
                            move = false;
                            break;
                        }
                    }

                    toolbarsManager.Tools["DeleteCategory"].SharedProps.Enabled = selectedCategories.Any();
                    // With an empty selection, move and siblingsSelected are false from Any(), so
                    // the && stops before selectedCategories[0] is read.
                    toolbarsManager.Tools["DemoteCategory"].SharedProps.Enabled = move && selectedCategories[0].CanDemote;
                    toolbarsManager.Tools["MoveCategoryUp"].SharedProps.Enabled = siblingsSelected && selectedCategories[0].CanMoveUp;
                    toolbarsManager.Tools["MoveCategoryDown"].SharedProps.Enabled = siblingsSelected && selectedCategories[selectedCategories.Count - 1].CanMoveDown;
                    toolbarsManager.Tools["NewCategory"].SharedProps.Enabled = true;
                    toolbarsManager.Tools["NewSubcategory"].SharedProps.Enabled = mainCategoryEditor.ActiveCategory != null;
                    toolbarsManager.Tools["RenameCategory"].SharedProps.Enabled = mainCategoryEditor.ActiveCategory != null;
                    // Merge needs at least two categories anywhere in the project, whatever is
                    // selected.
                    toolbarsManager.Tools["Merge"].SharedProps.Enabled = Project.AllCategories.Count > 1;
                    toolbarsManager.Tools["PromoteCategory"].SharedProps.Enabled = move && selectedCategories[0].CanPromote;

                    // Exports and expand or collapse need Project.Categories to be non-empty;
                    // imports and the classification toggle are always enabled here.
                    bool categoriesExist = Project.Categories.Any();

                    toolbarsManager.Tools["ExportToWord"].SharedProps.Enabled = categoriesExist;
                    toolbarsManager.Tools["ExportToMindManager"].SharedProps.Enabled = categoriesExist;
                    toolbarsManager.Tools["ExportToFreeMind"].SharedProps.Enabled = categoriesExist;
                    toolbarsManager.Tools["ExportToWriter"].SharedProps.Enabled = categoriesExist;
                    toolbarsManager.Tools["ExportToConceptDraw"].SharedProps.Enabled = categoriesExist;
                    toolbarsManager.Tools["ImportFromCitaviProject"].SharedProps.Enabled = true;
                    toolbarsManager.Tools["ImportFromConceptDraw"].SharedProps.Enabled = true;
                    toolbarsManager.Tools["ImportFromFreeMind"].SharedProps.Enabled = true;
                    toolbarsManager.Tools["ImportFromMindManager"].SharedProps.Enabled = true;
                    toolbarsManager.Tools["ImportFromWordDocument"].SharedProps.Enabled = true;
                    toolbarsManager.Tools["ImportFromWriter"].SharedProps.Enabled = true;
                    toolbarsManager.Tools["ExpandAllCategories"].SharedProps.Enabled = categoriesExist;
                    toolbarsManager.Tools["CollapseAllCategories"].SharedProps.Enabled = categoriesExist;
                    toolbarsManager.Tools["ShowClassification"].SharedProps.Enabled = true;
                }
            }
            catch (Exception ex)
            {
                // A failure while computing states is reported to telemetry and swallowed, so
                // base.UpdateToolbars still runs.
                Telemetry.TrackException(ex);
            }
            
            base.UpdateToolbars();
        }

        /// <summary>
        /// Being async void, the method returns to its caller at the one awaited import, and the
        /// rest of that case runs when the import completes. Exceptions thrown before or after the
        /// await are caught below and passed to HandlePerformCommandException. An unrecognised key
        /// also goes there, with a null exception, and base.PerformCommand still runs afterwards.
        /// </summary>
        protected override async void PerformCommand(string key, Infragistics.Win.UltraWinToolbars.ToolBase tool, Infragistics.Win.UltraWinToolbars.ListToolItem listToolItem, object tag)
        {
            try
            {
                switch (key)
                {
                    case "CollapseAllCategories":
                        mainCategoryEditor.CollapseAll();
                        break;

                    case "DeleteCategory":
                        // With the go-to box focused, the method returns before
                        // base.PerformCommand, so the delete does not reach the categories.
                        if (goToEditor.Focused) return;
                        mainCategoryEditor.DeleteSelectedCategories();
                        break;

                    case "DemoteCategory":
                        mainCategoryEditor.DemoteSelectedCategories();
                        break;

                    case "ExpandAllCategories":
                        mainCategoryEditor.ExpandAll();
                        break;

                    case "ExportToConceptDraw":
                        mainCategoryEditor.ExportToConceptDraw();
                        break;

                    case "ExportToFreeMind":
                        mainCategoryEditor.ExportToFreeMind();
                        break;

                    case "ExportToMindManager":
                        mainCategoryEditor.ExportToMindManager();
                        break;

                    case "ExportToWord":
                        mainCategoryEditor.ExportToWord();
                        break;

                    case "ExportToWriter":
                        mainCategoryEditor.ExportToWriter();
                        break;

                    case "GoTo":
                        goToEditor.Focus();
                        break;

                    case "ImportFromCitaviProject":
                        await mainCategoryEditor.ImportFromCitaviProject();
                        break;

                    case "ImportFromConceptDraw":
                        mainCategoryEditor.ImportFromConceptDraw();
                        break;

                    case "ImportFromFreeMind":
                        mainCategoryEditor.ImportFromFreeMind();
                        break;

                    case "ImportFromMindManager":
                        mainCategoryEditor.ImportFromMindManager();
                        break;

                    case "ImportFromWordDocument":
                        mainCategoryEditor.ImportFromWordDocument();
                        break;

                    case "ImportFromWriter":
                        mainCategoryEditor.ImportFromWriter();
                        break;

                    case "MergeCategories":
                    // Both keys lead to the same merge of the selected categories.
                    case "Merge":
                        mainCategoryEditor.MergeSelectedCategories();
                        break;

                    case "MoveCategoryDown":
                        mainCategoryEditor.MoveSelectedCategoriesDown();
                        break;

                    case "MoveCategoryUp":
                        mainCategoryEditor.MoveSelectedCategoriesUp();
                        break;

                    case "NewCategory":
                    // Three keys map to creating a category.
                    case "CategoriesNew":
                    case "New":
                        mainCategoryEditor.NewCategory();
                        break;

                    case "NewSubcategory":
                        mainCategoryEditor.NewSubcategory();
                        break;

                    case "PromoteCategory":
                        mainCategoryEditor.PromoteSelectedCategories();
                        break;

                    case "RenameCategory":
                        mainCategoryEditor.RenameActiveNode();
                        break;

                    case "ShowClassification":
                        // Only the setting is toggled; the matching caption is refreshed the next
                        // time the ToolsMenu opens.
                        Project.ProjectUserSettings.ShowCategoryClassification = !Project.ProjectUserSettings.ShowCategoryClassification;
                        break;

                    default:
                        HandlePerformCommandException(null, key, tool, listToolItem);
                        break;
                }

                base.PerformCommand(key, tool, listToolItem, tag);
            }
            catch (Exception ex)
            {
                HandlePerformCommandException(ex, key, tool, listToolItem);
            }
        }
        #region Event Handlers

        /// <summary>
        /// Closing goes through OnClosing, which saves or asks if the assignment changed.
        /// </summary>
        private void cancelledButton_Click(object sender, EventArgs e)
        {
            this.Close();
        }

        /// <summary>
        /// Only an OK result from a GoToDropDownForm with a selected category changes the editor's
        /// selection. Focus returns to the category editor in every case, including when the
        /// drop-down was dismissed.
        /// </summary>
        private void goToEditor_CloseDropDownCustomForm(object sender, DropDownCustomFormClosingEventArgs e)
        {
            if (e.DropDownCustomForm.DialogResult == DialogResult.OK)
            {
                var goToDropDown = e.DropDownCustomForm as GoToDropDownForm;
                if (goToDropDown == null) return;

                var category = goToDropDown.SelectedCategory;
                if (category == null) return;

                try
                {
                    // The wait cursor is restored in finally even if changing the selection
                    // throws.
                    Cursor = Cursors.WaitCursor;
                    mainCategoryEditor.SelectedCategories.ReplaceBy(new List<Category> { category });
                }
                finally
                {
                    Cursor = Cursors.Default;
                }
            }

            mainCategoryEditor.Select();
        }

        /// <summary>
        /// While the go-to box has focus, Enter and Escape must not trigger OK or Cancel, so both
        /// form buttons are cleared. goToEditor_Leave restores them.
        /// </summary>
        private void goToEditor_Enter(object sender, EventArgs e)
        {
            this.AcceptButton = null;
            this.CancelButton = null;
        }

        private void goToEditor_InitializeDropDownCustomForm(object sender, DropDownCustomFormInitializingEventArgs e)
        {
            // A new drop-down form is created each time the box opens, and it is set to search
            // categories.
            var dropDownCustomForm = new GoToDropDownForm(this);
            dropDownCustomForm.GoToType = GoToType.Category;
            e.DropDownCustomForm = dropDownCustomForm;
        }

        /// <summary>
        /// Escape moves focus back to the category editor only when the box is empty; while text is
        /// present, the key stays with the box.
        /// </summary>
        private void goToEditor_KeyDown(object sender, KeyEventArgs e)
        {
            if (!string.IsNullOrEmpty(goToEditor.Text)) return;
            
            switch (e.KeyCode)
            {
                case Keys.Escape:
                    e.Handled = true;
                    ActiveControl = mainCategoryEditor;
                    break;
            }
        }

        private void goToEditor_Leave(object sender, EventArgs e)
        {
            this.AcceptButton = okButton;
            this.CancelButton = cancelledButton;
        }

        /// <summary>
        /// Clearing the text closes the drop-down. Typing opens it only when the box reports it
        /// should act as a filter editor.
        /// </summary>
        private void goToEditor_UserInputChanged(object sender, EventArgs e)
        {
            if (String.IsNullOrEmpty(goToEditor.Text))
            {
                goToEditor.DroppedDown = false;
            }
            else if (goToEditor.ShouldDropDownAsFilterEditor)
            {
                goToEditor.DroppedDown = true;
            }
        }

        private void focusTimer_Tick(object sender, EventArgs e)
        {
            focusTimer.Stop();
            mainCategoryEditor.Focus();
        }

        /// <summary>
        /// Restores the form's OK and Cancel buttons once a label edit has finished.
        /// </summary>
        private void mainCategoryEditor_AfterLabelEdit(object sender, Infragistics.Win.UltraWinTree.NodeEventArgs e)
        {
            this.AcceptButton = okButton;
            this.CancelButton = cancelledButton;
        }

        /// <summary>
        /// Clears the form buttons for the duration of a label edit, so Enter and Escape end the
        /// edit instead of closing the form.
        /// </summary>
        private void mainCategoryEditor_BeforeLabelEdit(object sender, Infragistics.Win.UltraWinTree.CancelableNodeEventArgs e)
        {
            //Deactivate Buttons
            this.AcceptButton = null;
            this.CancelButton = null;
        }

        /// <summary>
        /// Handles a merge request from the editor. Merging a category into one of its own
        /// descendants is refused with a warning. Otherwise the user may be asked to confirm, and
        /// then Target absorbs Source.
        /// </summary>
        private void mainCategoryEditor_MergeCategories(object sender, MergeCategoriesEventArgs e)
        {
            if (e.Source.IsAncestorOf(e.Target))
            {
                MessageBox.Show(this,
                                Strings.MergeCategoriesForbiddenSourceIsAncestorOfTarget,
                                ProductName,
                                MessageBoxButtons.OK,
                                MessageBoxIcon.Warning);
            }
            else
            {
                // The confirmation appears only while this warning setting is on. Cancel aborts
                // the merge, and ticking the checkbox turns the setting off for later merges.
                if (Program.Settings.Warnings.MergeCategoriesDragDrop)
                {
                    using (var dialog = new CitaviMessageBox(this))
                    {
                        dialog.Caption = ProductName;
                        dialog.Description = string.Format(Strings.MergeCategories, e.Source, e.Target);
                        dialog.Icon = MessageBoxIcon.Information;
                        dialog.DontShowAgainCheckBox.Visible = true;

                        if (dialog.ShowDialog(this) == DialogResult.Cancel) return;
                        if (dialog.DontShowAgainCheckBox.Checked) Program.Settings.Warnings.MergeCategoriesDragDrop = false;
                    }
                }

                if (e.Source != null && e.Target != null) e.Target.Merge(e.Source);
            }
        }

        private void okButton_Click(object sender, EventArgs e)
        {
            Save();
            this.Close();
        }

        /// <summary>
        /// Changes elsewhere in the category tree can rename, move or delete categories shown in
        /// the recent list and the preview, so both are rebuilt. For AllCategoriesCollectionChanged
        /// this happens only on the Changed type.
        /// </summary>
        private void Project_CategoriesChanged(object sender, ProjectCategoriesEventArgs e)
        {
            switch (e.ChangeType)
            {
                case ProjectCategoriesChangeType.AllCategoriesCollectionChanged:
                    if (e.CollectionChangedEventArgs.ChangeType == CollectionChangeType.Changed)
                    {
                        ResetLastUsedCategories();
                        RefreshPreviewText();
                    }
                    break;

                case ProjectCategoriesChangeType.CollectionInHierarchyChanged:
                case ProjectCategoriesChangeType.CategoryRepositioned:
                    ResetLastUsedCategories();
                    RefreshPreviewText();
                    break;
            }
        }

        private void ProjectReferences_CollectionChanged(object sender, CollectionChangedEventArgs<Reference> e)
        {
            // The reference this form depends on: the entity itself, or a knowledge item's parent
            // reference, which is null for a thought.
            Reference reference = null;
            KnowledgeItem knowledgeItem = null;
            if (_originalEntity is Reference) reference = (Reference)_originalEntity;
            else if (_originalEntity is KnowledgeItem)
            {
                knowledgeItem = (KnowledgeItem)_originalEntity;
                reference = knowledgeItem.Reference;
            }

            switch (e.ChangeType)
            {
                case CollectionChangeType.Changed:
                    if (!e.HasRecords) return;
                    var addRecord = e.Records.FirstOrDefault(item => item.Item == reference);
                    // Only a change record for that reference with a trigger property continues.
                    // Only a short-title change refreshes the heading and the window text.
                    if (addRecord == null || addRecord.Trigger == null) return;

                    if (addRecord.Trigger.Property == ReferencePropertyDescriptor.ShortTitle)
                    {
                        RefreshLabel();
                        LocalizeFormText();
                    }
                    break;

                case CollectionChangeType.Remove:
                    if (!e.HasRecords) return;
                    if (!e.Records.Any(record => record.Item == reference)) return;

                    // When that reference is removed, the form closes at once without saving or
                    // asking, because _dirty is cleared first. For a knowledge item this also
                    // happens when its parent reference is removed.
                    _dirty = false;
                    Close();
                    break;

                case CollectionChangeType.Replace:
                    // After a replace, the form closes without saving if a non-null reference is
                    // no longer in the project; otherwise the heading and window text are rebuilt.
                    if (reference != null && !Project.References.Contains(reference))
                    {
                        _dirty = false;
                        Close();
                    }
                    else
                    {
                        RefreshLabel();
                        LocalizeFormText();
                    }
                    break;
            }
        }

        private void AllKnowledgeItems_CollectionChanged(object sender, CollectionChangedEventArgs<KnowledgeItem> e)
        {
            // Subscribed only when the entity is a knowledge item, so the cast matches the entity
            // seen in OnLoad.
            var knowledgeItem = (KnowledgeItem)_originalEntity;

            switch (e.ChangeType)
            {
                case CollectionChangeType.Changed:
                    if (!e.HasRecords) return;
                    var addRecord = e.Records.FirstOrDefault(item => item.Item == knowledgeItem);
                    if (addRecord == null || addRecord.Trigger == null) return;

                    // Only a core-statement change of this item refreshes the heading and the
                    // window text.
                    if (addRecord.Trigger.Property == KnowledgeItemPropertyDescriptor.CoreStatement)
                    {
                        RefreshLabel();
                        LocalizeFormText();
                    }
                    break;

                case CollectionChangeType.Remove:
                    if (!e.HasRecords) return;
                    if (!e.Records.Any(record => record.Item == knowledgeItem)) return;

                    // Removal of this item closes the form without saving or asking.
                    _dirty = false;
                    Close();
                    break;

                case CollectionChangeType.Replace:
                    RefreshLabel();
                    LocalizeFormText();

                    // The heading is rebuilt first; the form then closes without saving if the
                    // item has left the filtered list.
                    if (!Project.AllKnowledgeItemsFiltered.Contains(knowledgeItem))
                    {
                        _dirty = false;
                        Close();
                    }
                    break;
            }
        }

        /// <summary>
        /// Every change to the editor's set marks the form dirty and refreshes the preview. Add and
        /// Remove from the main editor then move the affected categories to the front of
        /// LastAssignedCategoryIds and keep at most three. Example: starting from [A, B, C], adding
        /// D gives [D, A, B]. Removing B gives [B, A, C], because a removal also counts as use.
        /// </summary>
        private void AssignedCategories_CollectionChanged(object sender, CollectionChangedEventArgs<Category> e)
        {
            _dirty = true;
            RefreshPreviewText();

            // return if it is the result of the last 3 checked categories list or 
            // the collection changed type is not add/remove
            if (_lastUsedCategoryChecked) return;
            switch (e.ChangeType)
            {
                case CollectionChangeType.Add:
                case CollectionChangeType.Remove:
                    break;

                default:
                    return;
            }

            // update last used categories order
            var categories = e.Records.Select(record => record.Item.Id).ToList();
            Project.ProjectUserSettings.LastAssignedCategoryIds =
                categories.Concat(Project.ProjectUserSettings.LastAssignedCategoryIds.Except(categories)).Take(3).ToList();

            // update last used categories tree
            try
            {
                // Events are off so that setting CheckedState does not raise AfterCheck and feed
                // back into the assignment; finally switches them on again.
                lastAssignedCategoriesTree.EventManager.AllEventsEnabled = false;

                foreach (var record in e.Records)
                {
                    // Only categories already shown in the tree are updated. A newly used category
                    // appears there at the next ResetLastUsedCategories.
                    var node = lastAssignedCategoriesTree.GetNodeByKey(record.Item.Id.ToString());
                    if (node == null) continue;

                    node.CheckedState = mainCategoryEditor.AssignedCategories.Contains(record.Item)
                                      ? CheckState.Checked
                                      : CheckState.Unchecked;
                }
            }
            finally
            {
                lastAssignedCategoriesTree.EventManager.AllEventsEnabled = true;
            }
        }

        /// <summary>
        /// Turns a check in the recent tree into an add or remove in the editor. The flag set first
        /// keeps AssignedCategories_CollectionChanged from reshuffling the recent list, and finally
        /// clears it even on the early return. A node whose category was deleted is removed from
        /// the tree instead. Checking a category that is already assigned changes nothing.
        /// </summary>
        private void lastAssignedCategoriesTree_AfterCheck(object sender, Infragistics.Win.UltraWinTree.NodeEventArgs e)
        {
            try
            {
                // register checking/unchecking subject headings in editor
                _lastUsedCategoryChecked = true;

                // find category by using the last assigned category tree node key
                var category = Project.AllCategories.FindId(new Guid(e.TreeNode.Key));

                // remove node if the category is not exist
                if (category == null)
                {
                    e.TreeNode.Remove();
                    return;
                }

                // check or uncheck categories in editor
                if (e.TreeNode.CheckedState == CheckState.Checked && !mainCategoryEditor.AssignedCategories.Contains(category))
                {
                    mainCategoryEditor.AssignedCategories.Add(category);
                }
                else if (e.TreeNode.CheckedState == CheckState.Unchecked)
                {
                    mainCategoryEditor.AssignedCategories.Remove(category);
                }
            }
            finally
            {
                _lastUsedCategoryChecked = false;
            }
        }

        /// <summary>
        /// Opens the parent reference of the knowledge item in the shell; does nothing for a
        /// reference or a thought.
        /// </summary>
        private void referenceLabel_LinkClicked(object sender, LinkLabelLinkClickedEventArgs e)
        {
            try
            {
                Cursor = Cursors.WaitCursor;
                var knowledgeItem = _originalEntity as KnowledgeItem;
                if (knowledgeItem == null || knowledgeItem.Reference == null) return;

                ProjectShell.ShowCitaviEntity(knowledgeItem.Reference);
            }
            finally
            {
                Cursor = Cursors.Default;
            }
        }

        /// <summary>
        /// Opens the edited entity in the shell. InitializeComponent also wires the preview,
        /// recent-list and title labels to this handler.
        /// </summary>
        private void shortTitleOrCoreStatementLabel_LinkClicked(object sender, LinkLabelLinkClickedEventArgs e)
        {
            try
            {
                Cursor = Cursors.WaitCursor;

                ProjectShell.ShowCitaviEntity(_originalEntity);
            }
            finally
            {
                Cursor = Cursors.Default;
            }
        }

        #endregion

        #region ICitaviEntityDataForm Members

        /// <summary>
        /// Both entity views return the same object, because pending changes live in the editor
        /// until Save.
        /// </summary>
        ICitaviEntity ICitaviEntityDataForm.OriginalEntity
        {
            get { return _originalEntity; }
        }

        ICitaviEntity ICitaviEntityDataForm.WorkingEntity
        {
            get { return _originalEntity; }
        }
        /// <summary>
        /// Null when no entity is set; otherwise the entity's own Property.
        /// </summary>
        ZenlaNia.Citavi.Metadata.ICitaviPropertyDescriptor ICitaviEntityDataForm.Property
        {
            get
            {
                if (_originalEntity == null) return null;
                return _originalEntity.Property;
            }
        }

        #endregion

        #region Windows Form Designer generated code

        /// <summary>
        /// Tree editor whose AssignedCategories holds the pending assignment and whose
        /// SelectedCategories drives UpdateToolbars.
        /// </summary>
        private AssignCategoriesEditor mainCategoryEditor;
        private System.Windows.Forms.Panel contentPanel;
        private TextEditor previewEditor;
        /// <summary>
        /// Tool keys on this manager must match the strings used in PerformCommand, UpdateToolbars,
        /// LocalizeToolbars and OnLoad; an unknown key in those indexers fails the lookup.
        /// </summary>
        private ToolbarsManager toolbarsManager;
        private ZenlaNia.Controls.Button cancelledButton;
        private ZenlaNia.Controls.Button okButton;
        private CitaviHelpBox helpBox;
        private System.Windows.Forms.Panel paddingPanel;
        private ZenlaNia.Controls.Label shortTitleOrCoreStatementLabel;
        private System.ComponentModel.IContainer components;
        /// <summary>
        /// Checkbox nodes, one per recently assigned category, each keyed by the category Id
        /// string.
        /// </summary>
        private Tree lastAssignedCategoriesTree;
        private ZenlaNia.Controls.Label lastAssignedCategoriesLabel;
        private ZenlaNia.Controls.Label previewLabel;
        private ZenlaNia.Controls.Label titleLabel;
        private System.Windows.Forms.Panel categoriesPanel;
        private Infragistics.Win.UltraWinToolbars.UltraToolbarsDockArea _categoriesPanel_Toolbars_Dock_Area_Left;
        private Infragistics.Win.UltraWinToolbars.UltraToolbarsDockArea _categoriesPanel_Toolbars_Dock_Area_Right;
        private Infragistics.Win.UltraWinToolbars.UltraToolbarsDockArea _categoriesPanel_Toolbars_Dock_Area_Top;
        private Infragistics.Win.UltraWinToolbars.UltraToolbarsDockArea _categoriesPanel_Toolbars_Dock_Area_Bottom;
        /// <summary>
        /// Hosted on the toolbar through the GoTo container tool, which refers to it by control
        /// name.
        /// </summary>
        private TextEditor goToEditor;
        private ZenlaNia.Controls.Label referenceLabel;
        /// <summary>
        /// Started at the end of OnLoad and stopped on its first tick.
        /// </summary>
        private System.Windows.Forms.Timer focusTimer;

        /// <summary>
        /// Builds the controls and toolbar tools. Toolbar, menu and context-menu instances refer to
        /// shared tools by key, so images and shortcuts set on a shared tool apply to every
        /// instance; LocalizeToolbars overrides some captions and tooltips. The toolbar docks
        /// inside categoriesPanel. OK and Cancel serve as the form's AcceptButton and CancelButton
        /// until the go-to box or a label edit clears them.
        /// </summary>
        private void InitializeComponent()
        {
            this.components = new System.ComponentModel.Container();
            Infragistics.Win.UltraWinToolbars.UltraToolbar ultraToolbar1 = new Infragistics.Win.UltraWinToolbars.UltraToolbar("Standard");
            Infragistics.Win.UltraWinToolbars.ButtonTool buttonTool1 = new Infragistics.Win.UltraWinToolbars.ButtonTool("NewCategory");
            Infragistics.Win.UltraWinToolbars.ButtonTool buttonTool2 = new Infragistics.Win.UltraWinToolbars.ButtonTool("NewSubcategory");
            Infragistics.Win.UltraWinToolbars.ButtonTool buttonTool3 = new Infragistics.Win.UltraWinToolbars.ButtonTool("MoveCategoryUp");
            Infragistics.Win.UltraWinToolbars.ButtonTool buttonTool4 = new Infragistics.Win.UltraWinToolbars.ButtonTool("MoveCategoryDown");
            Infragistics.Win.UltraWinToolbars.ButtonTool buttonTool5 = new Infragistics.Win.UltraWinToolbars.ButtonTool("PromoteCategory");
            Infragistics.Win.UltraWinToolbars.ButtonTool buttonTool6 = new Infragistics.Win.UltraWinToolbars.ButtonTool("DemoteCategory");
            Infragistics.Win.UltraWinToolbars.ButtonTool buttonTool7 = new Infragistics.Win.UltraWinToolbars.ButtonTool("ExpandAllCategories");
            Infragistics.Win.UltraWinToolbars.ButtonTool buttonTool8 = new Infragistics.Win.UltraWinToolbars.ButtonTool("CollapseAllCategories");
            Infragistics.Win.UltraWinToolbars.ButtonTool buttonTool9 = new Infragistics.Win.UltraWinToolbars.ButtonTool("DeleteCategory");
            Infragistics.Win.UltraWinToolbars.PopupMenuTool popupMenuTool1 = new Infragistics.Win.UltraWinToolbars.PopupMenuTool("ToolsMenu");
            Infragistics.Win.UltraWinToolbars.ControlContainerTool controlContainerTool1 = new Infragistics.Win.UltraWinToolbars.ControlContainerTool("GoTo");
            Infragistics.Win.UltraWinToolbars.ButtonTool buttonTool10 = new Infragistics.Win.UltraWinToolbars.ButtonTool("NewCategory");
            Infragistics.Win.Appearance appearance1 = new Infragistics.Win.Appearance();
            Infragistics.Win.UltraWinToolbars.ButtonTool buttonTool11 = new Infragistics.Win.UltraWinToolbars.ButtonTool("DeleteCategory");
            Infragistics.Win.Appearance appearance2 = new Infragistics.Win.Appearance();
            Infragistics.Win.UltraWinToolbars.ButtonTool buttonTool12 = new Infragistics.Win.UltraWinToolbars.ButtonTool("RenameCategory");
            Infragistics.Win.UltraWinToolbars.PopupMenuTool popupMenuTool2 = new Infragistics.Win.UltraWinToolbars.PopupMenuTool("ContextMenu");
            Infragistics.Win.UltraWinToolbars.ButtonTool buttonTool13 = new Infragistics.Win.UltraWinToolbars.ButtonTool("NewCategory");
            Infragistics.Win.UltraWinToolbars.ButtonTool buttonTool14 = new Infragistics.Win.UltraWinToolbars.ButtonTool("NewSubcategory");
            Infragistics.Win.UltraWinToolbars.ButtonTool buttonTool15 = new Infragistics.Win.UltraWinToolbars.ButtonTool("RenameCategory");
            Infragistics.Win.UltraWinToolbars.ButtonTool buttonTool16 = new Infragistics.Win.UltraWinToolbars.ButtonTool("DeleteCategory");
            Infragistics.Win.UltraWinToolbars.ButtonTool buttonTool17 = new Infragistics.Win.UltraWinToolbars.ButtonTool("MoveCategoryUp");
            Infragistics.Win.UltraWinToolbars.ButtonTool buttonTool18 = new Infragistics.Win.UltraWinToolbars.ButtonTool("MoveCategoryDown");
            Infragistics.Win.UltraWinToolbars.ButtonTool buttonTool19 = new Infragistics.Win.UltraWinToolbars.ButtonTool("PromoteCategory");
            Infragistics.Win.UltraWinToolbars.ButtonTool buttonTool20 = new Infragistics.Win.UltraWinToolbars.ButtonTool("DemoteCategory");
            Infragistics.Win.UltraWinToolbars.ButtonTool buttonTool21 = new Infragistics.Win.UltraWinToolbars.ButtonTool("ExpandAllCategories");
            Infragistics.Win.UltraWinToolbars.ButtonTool buttonTool22 = new Infragistics.Win.UltraWinToolbars.ButtonTool("CollapseAllCategories");
            Infragistics.Win.UltraWinToolbars.ButtonTool buttonTool23 = new Infragistics.Win.UltraWinToolbars.ButtonTool("MoveCategoryUp");
            Infragistics.Win.Appearance appearance3 = new Infragistics.Win.Appearance();
            Infragistics.Win.UltraWinToolbars.ButtonTool buttonTool24 = new Infragistics.Win.UltraWinToolbars.ButtonTool("MoveCategoryDown");
            Infragistics.Win.Appearance appearance4 = new Infragistics.Win.Appearance();
            Infragistics.Win.UltraWinToolbars.ButtonTool buttonTool25 = new Infragistics.Win.UltraWinToolbars.ButtonTool("PromoteCategory");
            Infragistics.Win.Appearance appearance5 = new Infragistics.Win.Appearance();
            Infragistics.Win.UltraWinToolbars.ButtonTool buttonTool26 = new Infragistics.Win.UltraWinToolbars.ButtonTool("DemoteCategory");
            Infragistics.Win.Appearance appearance6 = new Infragistics.Win.Appearance();
            Infragistics.Win.UltraWinToolbars.ButtonTool buttonTool27 = new Infragistics.Win.UltraWinToolbars.ButtonTool("ImportFromWordDocument");
            Infragistics.Win.UltraWinToolbars.ButtonTool buttonTool28 = new Infragistics.Win.UltraWinToolbars.ButtonTool("ExportToWord");
            Infragistics.Win.UltraWinToolbars.ButtonTool buttonTool29 = new Infragistics.Win.UltraWinToolbars.ButtonTool("ImportFromCitaviProject");
            Infragistics.Win.UltraWinToolbars.ButtonTool buttonTool30 = new Infragistics.Win.UltraWinToolbars.ButtonTool("Merge");
            Infragistics.Win.Appearance appearance7 = new Infragistics.Win.Appearance();
            Infragistics.Win.UltraWinToolbars.ButtonTool buttonTool31 = new Infragistics.Win.UltraWinToolbars.ButtonTool("ImportFromMindManager");
            Infragistics.Win.UltraWinToolbars.ButtonTool buttonTool32 = new Infragistics.Win.UltraWinToolbars.ButtonTool("ExportToMindManager");
            Infragistics.Win.UltraWinToolbars.ButtonTool buttonTool33 = new Infragistics.Win.UltraWinToolbars.ButtonTool("ExpandAllCategories");
            Infragistics.Win.Appearance appearance8 = new Infragistics.Win.Appearance();
            Infragistics.Win.UltraWinToolbars.ButtonTool buttonTool34 = new Infragistics.Win.UltraWinToolbars.ButtonTool("CollapseAllCategories");
            Infragistics.Win.Appearance appearance9 = new Infragistics.Win.Appearance();
            Infragistics.Win.UltraWinToolbars.ButtonTool buttonTool35 = new Infragistics.Win.UltraWinToolbars.ButtonTool("ImportFromFreeMind");
            Infragistics.Win.UltraWinToolbars.ButtonTool buttonTool36 = new Infragistics.Win.UltraWinToolbars.ButtonTool("ExportToFreeMind");
            Infragistics.Win.UltraWinToolbars.ButtonTool buttonTool37 = new Infragistics.Win.UltraWinToolbars.ButtonTool("NewSubcategory");
            Infragistics.Win.Appearance appearance10 = new Infragistics.Win.Appearance();
            Infragistics.Win.UltraWinToolbars.PopupMenuTool popupMenuTool3 = new Infragistics.Win.UltraWinToolbars.PopupMenuTool("CategoriesImportMenu");
            Infragistics.Win.UltraWinToolbars.ButtonTool buttonTool38 = new Infragistics.Win.UltraWinToolbars.ButtonTool("ImportFromCitaviProject");
            Infragistics.Win.UltraWinToolbars.ButtonTool buttonTool39 = new Infragistics.Win.UltraWinToolbars.ButtonTool("ImportFromConceptDraw");
            Infragistics.Win.UltraWinToolbars.ButtonTool buttonTool40 = new Infragistics.Win.UltraWinToolbars.ButtonTool("ImportFromFreeMind");
            Infragistics.Win.UltraWinToolbars.ButtonTool buttonTool41 = new Infragistics.Win.UltraWinToolbars.ButtonTool("ImportFromMindManager");
            Infragistics.Win.UltraWinToolbars.ButtonTool buttonTool42 = new Infragistics.Win.UltraWinToolbars.ButtonTool("ImportFromWordDocument");
            Infragistics.Win.UltraWinToolbars.ButtonTool buttonTool43 = new Infragistics.Win.UltraWinToolbars.ButtonTool("ImportFromWriter");
            Infragistics.Win.UltraWinToolbars.PopupMenuTool popupMenuTool4 = new Infragistics.Win.UltraWinToolbars.PopupMenuTool("CategoriesExportMenu");
            Infragistics.Win.UltraWinToolbars.ButtonTool buttonTool44 = new Infragistics.Win.UltraWinToolbars.ButtonTool("ExportToWord");
            Infragistics.Win.UltraWinToolbars.ButtonTool buttonTool45 = new Infragistics.Win.UltraWinToolbars.ButtonTool("ExportToWriter");
            Infragistics.Win.UltraWinToolbars.ButtonTool buttonTool46 = new Infragistics.Win.UltraWinToolbars.ButtonTool("ExportToConceptDraw");
            Infragistics.Win.UltraWinToolbars.ButtonTool buttonTool47 = new Infragistics.Win.UltraWinToolbars.ButtonTool("ExportToFreeMind");
            Infragistics.Win.UltraWinToolbars.ButtonTool buttonTool48 = new Infragistics.Win.UltraWinToolbars.ButtonTool("ExportToMindManager");
            Infragistics.Win.UltraWinToolbars.ButtonTool buttonTool49 = new Infragistics.Win.UltraWinToolbars.ButtonTool("ImportFromWriter");
            Infragistics.Win.UltraWinToolbars.ButtonTool buttonTool50 = new Infragistics.Win.UltraWinToolbars.ButtonTool("ExportToWriter");
            Infragistics.Win.UltraWinToolbars.ButtonTool buttonTool51 = new Infragistics.Win.UltraWinToolbars.ButtonTool("ImportFromConceptDraw");
            Infragistics.Win.UltraWinToolbars.ButtonTool buttonTool52 = new Infragistics.Win.UltraWinToolbars.ButtonTool("ExportToConceptDraw");
            Infragistics.Win.UltraWinToolbars.PopupMenuTool popupMenuTool5 = new Infragistics.Win.UltraWinToolbars.PopupMenuTool("ToolsMenu");
            Infragistics.Win.Appearance appearance11 = new Infragistics.Win.Appearance();
            Infragistics.Win.UltraWinToolbars.ButtonTool buttonTool53 = new Infragistics.Win.UltraWinToolbars.ButtonTool("RenameCategory");
            Infragistics.Win.UltraWinToolbars.ButtonTool buttonTool54 = new Infragistics.Win.UltraWinToolbars.ButtonTool("Merge");
            Infragistics.Win.UltraWinToolbars.PopupMenuTool popupMenuTool6 = new Infragistics.Win.UltraWinToolbars.PopupMenuTool("CategoriesImportMenu");
            Infragistics.Win.UltraWinToolbars.PopupMenuTool popupMenuTool7 = new Infragistics.Win.UltraWinToolbars.PopupMenuTool("CategoriesExportMenu");
            Infragistics.Win.UltraWinToolbars.ButtonTool buttonTool55 = new Infragistics.Win.UltraWinToolbars.ButtonTool("ShowClassification");
            Infragistics.Win.UltraWinToolbars.ControlContainerTool controlContainerTool2 = new Infragistics.Win.UltraWinToolbars.ControlContainerTool("GoTo");
            Infragistics.Win.UltraWinToolbars.ButtonTool buttonTool56 = new Infragistics.Win.UltraWinToolbars.ButtonTool("ShowClassification");
            Infragistics.Win.UltraWinTree.Override override1 = new Infragistics.Win.UltraWinTree.Override();
            this.cancelledButton = new ZenlaNia.Controls.Button();
            this.shortTitleOrCoreStatementLabel = new ZenlaNia.Controls.Label();
            this.mainCategoryEditor = new AssignCategoriesEditor();
            this.previewEditor = new TextEditor();
            this.contentPanel = new System.Windows.Forms.Panel();
            this.referenceLabel = new ZenlaNia.Controls.Label();
            this.categoriesPanel = new System.Windows.Forms.Panel();
            this.goToEditor = new TextEditor();
            this._categoriesPanel_Toolbars_Dock_Area_Left = new Infragistics.Win.UltraWinToolbars.UltraToolbarsDockArea();
            this.toolbarsManager = new ToolbarsManager(this.components);
            this._categoriesPanel_Toolbars_Dock_Area_Right = new Infragistics.Win.UltraWinToolbars.UltraToolbarsDockArea();
            this._categoriesPanel_Toolbars_Dock_Area_Bottom = new Infragistics.Win.UltraWinToolbars.UltraToolbarsDockArea();
            this._categoriesPanel_Toolbars_Dock_Area_Top = new Infragistics.Win.UltraWinToolbars.UltraToolbarsDockArea();
            this.previewLabel = new ZenlaNia.Controls.Label();
            this.lastAssignedCategoriesLabel = new ZenlaNia.Controls.Label();
            this.lastAssignedCategoriesTree = new Tree();
            this.titleLabel = new ZenlaNia.Controls.Label();
            this.okButton = new ZenlaNia.Controls.Button();
            this.helpBox = new CitaviHelpBox();
            this.paddingPanel = new System.Windows.Forms.Panel();
            this.focusTimer = new System.Windows.Forms.Timer(this.components);
            this.contentPanel.SuspendLayout();
            this.categoriesPanel.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.toolbarsManager)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.lastAssignedCategoriesTree)).BeginInit();
            this.paddingPanel.SuspendLayout();
            this.SuspendLayout();
            // 
            // cancelledButton
            // 
            this.cancelledButton.Anchor = AnchorStyles.Bottom | AnchorStyles.Right;
            this.cancelledButton.DialogResult = DialogResult.Cancel;
            this.cancelledButton.Location = new System.Drawing.Point(479, 411);
            this.cancelledButton.Margin = new Padding(6, 10, 0, 10);
            this.cancelledButton.Name = "cancelledButton";
            this.cancelledButton.Size = new System.Drawing.Size(85, 23);
            this.cancelledButton.TabIndex = 8;
            this.cancelledButton.Text = "Cancel";
            this.cancelledButton.Click += new EventHandler(this.cancelledButton_Click);
            // 
            // shortTitleOrCoreStatementLabel
            // 
            this.shortTitleOrCoreStatementLabel.Anchor = AnchorStyles.Top | AnchorStyles.Left | AnchorStyles.Right;
            this.shortTitleOrCoreStatementLabel.Location = new System.Drawing.Point(0, 31);
            this.shortTitleOrCoreStatementLabel.Name = "shortTitleOrCoreStatementLabel";
            this.shortTitleOrCoreStatementLabel.Size = new System.Drawing.Size(34, 15);
            this.shortTitleOrCoreStatementLabel.Style = LabelStyle.Link;
            this.shortTitleOrCoreStatementLabel.TabIndex = 1;
            this.shortTitleOrCoreStatementLabel.TabStop = true;
            this.shortTitleOrCoreStatementLabel.Text = "Zitat:";
            this.shortTitleOrCoreStatementLabel.LinkClicked += new LinkLabelLinkClickedEventHandler(this.shortTitleOrCoreStatementLabel_LinkClicked);
            // 
            // mainCategoryEditor
            // 
            this.toolbarsManager.SetContextMenuUltra(this.mainCategoryEditor, "ContextMenu");
            this.mainCategoryEditor.Dock = DockStyle.Fill;
            this.mainCategoryEditor.Location = new System.Drawing.Point(0, 76);
            this.mainCategoryEditor.Margin = new Padding(0, 0, 0, 10);
            this.mainCategoryEditor.Name = "mainCategoryEditor";
            this.mainCategoryEditor.Size = new System.Drawing.Size(564, 84);
            this.mainCategoryEditor.TabIndex = 1;
            this.mainCategoryEditor.MergeCategories += new MergeCategoriesEventHandler(this.mainCategoryEditor_MergeCategories);
            // 
            // previewEditor
            // 
            this.previewEditor.AllowCut = false;
            this.previewEditor.AllowPaste = false;
            this.previewEditor.Anchor = AnchorStyles.Bottom | AnchorStyles.Left | AnchorStyles.Right;
            this.previewEditor.BackColor = System.Drawing.SystemColors.ControlLight;
            this.previewEditor.Location = new System.Drawing.Point(0, 365);
            this.previewEditor.Multiline = true;
            this.previewEditor.Name = "previewEditor";
            this.previewEditor.ReadOnly = true;
            this.previewEditor.Size = new System.Drawing.Size(564, 36);
            this.previewEditor.TabIndex = 6;
            this.previewEditor.TabStop = false;
            // 
            // contentPanel
            // 
            this.contentPanel.Controls.Add(this.referenceLabel);
            this.contentPanel.Controls.Add(this.categoriesPanel);
            this.contentPanel.Controls.Add(this.previewLabel);
            this.contentPanel.Controls.Add(this.lastAssignedCategoriesLabel);
            this.contentPanel.Controls.Add(this.lastAssignedCategoriesTree);
            this.contentPanel.Controls.Add(this.previewEditor);
            this.contentPanel.Controls.Add(this.titleLabel);
            this.contentPanel.Controls.Add(this.cancelledButton);
            this.contentPanel.Controls.Add(this.shortTitleOrCoreStatementLabel);
            this.contentPanel.Controls.Add(this.okButton);
            this.contentPanel.Cursor = Cursors.Default;
            this.contentPanel.Dock = DockStyle.Fill;
            this.contentPanel.Location = new System.Drawing.Point(20, 20);
            this.contentPanel.Margin = new Padding(0);
            this.contentPanel.Name = "contentPanel";
            this.contentPanel.Padding = new Padding(0, 25, 0, 33);
            this.contentPanel.Size = new System.Drawing.Size(564, 434);
            this.contentPanel.TabIndex = 0;
            // 
            // referenceLabel
            // 
            this.referenceLabel.Anchor = AnchorStyles.Top | AnchorStyles.Left | AnchorStyles.Right;
            this.referenceLabel.Location = new System.Drawing.Point(0, 51);
            this.referenceLabel.Name = "referenceLabel";
            this.referenceLabel.Size = new System.Drawing.Size(56, 15);
            this.referenceLabel.Style = LabelStyle.Link;
            this.referenceLabel.TabIndex = 9;
            this.referenceLabel.TabStop = true;
            this.referenceLabel.Text = "Aus Titel:";
            this.referenceLabel.LinkClicked += new LinkLabelLinkClickedEventHandler(this.referenceLabel_LinkClicked);
            // 
            // categoriesPanel
            // 
            this.categoriesPanel.Anchor = AnchorStyles.Top | AnchorStyles.Bottom | AnchorStyles.Left | AnchorStyles.Right;
            this.categoriesPanel.Controls.Add(this.goToEditor);
            this.categoriesPanel.Controls.Add(this.mainCategoryEditor);
            this.categoriesPanel.Controls.Add(this._categoriesPanel_Toolbars_Dock_Area_Left);
            this.categoriesPanel.Controls.Add(this._categoriesPanel_Toolbars_Dock_Area_Right);
            this.categoriesPanel.Controls.Add(this._categoriesPanel_Toolbars_Dock_Area_Bottom);
            this.categoriesPanel.Controls.Add(this._categoriesPanel_Toolbars_Dock_Area_Top);
            this.categoriesPanel.Location = new System.Drawing.Point(0, 85);
            this.categoriesPanel.Margin = new Padding(0, 0, 0, 10);
            this.categoriesPanel.Name = "categoriesPanel";
            this.categoriesPanel.Size = new System.Drawing.Size(564, 160);
            this.categoriesPanel.TabIndex = 2;
            // 
            // goToEditor
            // 
            this.goToEditor.AllowUndo = false;
            this.goToEditor.DropDownStyle = DropDownStyle.DropDownCustomForm;
            this.goToEditor.Location = new System.Drawing.Point(477, 0);
            this.goToEditor.Name = "goToEditor";
            this.goToEditor.ResetTextOnLeave = true;
            this.goToEditor.Size = new System.Drawing.Size(44, 21);
            this.goToEditor.TabIndex = 0;
            this.goToEditor.TabStop = false;
            this.goToEditor.CloseDropDownCustomForm += new DropDownCustomFormClosingEventHandler(this.goToEditor_CloseDropDownCustomForm);
            this.goToEditor.InitializeDropDownCustomForm += new DropDownCustomFormInitializingEventHandler(this.goToEditor_InitializeDropDownCustomForm);
            this.goToEditor.UserInputChanged += new EventHandler(this.goToEditor_UserInputChanged);
            this.goToEditor.Enter += new EventHandler(this.goToEditor_Enter);
            this.goToEditor.KeyDown += new KeyEventHandler(this.goToEditor_KeyDown);
            this.goToEditor.Leave += new EventHandler(this.goToEditor_Leave);
            // 
            // _categoriesPanel_Toolbars_Dock_Area_Left
            // 
            this._categoriesPanel_Toolbars_Dock_Area_Left.AccessibleRole = AccessibleRole.Grouping;
            this._categoriesPanel_Toolbars_Dock_Area_Left.BackColor = System.Drawing.Color.White;
            this._categoriesPanel_Toolbars_Dock_Area_Left.DockedPosition = Infragistics.Win.UltraWinToolbars.DockedPosition.Left;
            this._categoriesPanel_Toolbars_Dock_Area_Left.ForeColor = System.Drawing.SystemColors.ControlText;
            this._categoriesPanel_Toolbars_Dock_Area_Left.Location = new System.Drawing.Point(0, 76);
            this._categoriesPanel_Toolbars_Dock_Area_Left.Name = "_categoriesPanel_Toolbars_Dock_Area_Left";
            this._categoriesPanel_Toolbars_Dock_Area_Left.Size = new System.Drawing.Size(0, 84);
            this._categoriesPanel_Toolbars_Dock_Area_Left.ToolbarsManager = this.toolbarsManager;
            // 
            // toolbarsManager
            // 
            this.toolbarsManager.DesignerFlags = 1;
            this.toolbarsManager.DockWithinContainer = this.categoriesPanel;
            this.toolbarsManager.DrawLineBelow = false;
            this.toolbarsManager.InheritColorScheme = false;
            this.toolbarsManager.ShowFullMenusDelay = 500;
            ultraToolbar1.DockedColumn = 0;
            ultraToolbar1.DockedRow = 0;
            buttonTool3.InstanceProps.IsFirstInGroup = true;
            buttonTool9.InstanceProps.IsFirstInGroup = true;
            popupMenuTool1.InstanceProps.IsFirstInGroup = true;
            controlContainerTool1.CanSetWidth = true;
            controlContainerTool1.ControlName = "goToEditor";
            controlContainerTool1.InstanceProps.Width = 44;
            ultraToolbar1.NonInheritedTools.AddRange(new Infragistics.Win.UltraWinToolbars.ToolBase[] {
                buttonTool1,
                buttonTool2,
                buttonTool3,
                buttonTool4,
                buttonTool5,
                buttonTool6,
                buttonTool7,
                buttonTool8,
                buttonTool9,
                popupMenuTool1,
                controlContainerTool1});
            ultraToolbar1.Settings.FillEntireRow = Infragistics.Win.DefaultableBoolean.True;
            ultraToolbar1.Text = "Standard";
            this.toolbarsManager.Toolbars.AddRange(new Infragistics.Win.UltraWinToolbars.UltraToolbar[] {
                ultraToolbar1});
            appearance1.Image = Properties.Resources.CategoryAdd;
            buttonTool10.SharedPropsInternal.AppearancesSmall.Appearance = appearance1;
            buttonTool10.SharedPropsInternal.Caption = "NewCategory";
            buttonTool10.SharedPropsInternal.DisplayStyle = Infragistics.Win.UltraWinToolbars.ToolDisplayStyle.ImageAndText;
            appearance2.Image = Properties.Resources.Delete;
            buttonTool11.SharedPropsInternal.AppearancesSmall.Appearance = appearance2;
            buttonTool11.SharedPropsInternal.Caption = "DeleteCategory";
            buttonTool11.SharedPropsInternal.Shortcut = Shortcut.Del;
            buttonTool12.SharedPropsInternal.Caption = "RenameCategory";
            buttonTool12.SharedPropsInternal.Shortcut = Shortcut.F2;
            popupMenuTool2.SharedPropsInternal.Caption = "ContextMenu";
            buttonTool15.InstanceProps.IsFirstInGroup = true;
            buttonTool17.InstanceProps.IsFirstInGroup = true;
            buttonTool19.InstanceProps.IsFirstInGroup = true;
            buttonTool21.InstanceProps.IsFirstInGroup = true;
            popupMenuTool2.Tools.AddRange(new Infragistics.Win.UltraWinToolbars.ToolBase[] {
                buttonTool13,
                buttonTool14,
                buttonTool15,
                buttonTool16,
                buttonTool17,
                buttonTool18,
                buttonTool19,
                buttonTool20,
                buttonTool21,
                buttonTool22});
            appearance3.Image = Properties.Resources.ArrowBlueUp;
            buttonTool23.SharedPropsInternal.AppearancesSmall.Appearance = appearance3;
            buttonTool23.SharedPropsInternal.Caption = "MoveCategoryUp";
            appearance4.Image = Properties.Resources.ArrowBlueDown;
            buttonTool24.SharedPropsInternal.AppearancesSmall.Appearance = appearance4;
            buttonTool24.SharedPropsInternal.Caption = "MoveCategoryDown";
            appearance5.Image = Properties.Resources.ArrowBlueLeft;
            buttonTool25.SharedPropsInternal.AppearancesSmall.Appearance = appearance5;
            buttonTool25.SharedPropsInternal.Caption = "PromoteCategory";
            appearance6.Image = Properties.Resources.ArrowBlueRight;
            buttonTool26.SharedPropsInternal.AppearancesSmall.Appearance = appearance6;
            buttonTool26.SharedPropsInternal.Caption = "DemoteCategory";
            buttonTool27.SharedPropsInternal.Caption = "ImportFromWordDocument";
            buttonTool28.SharedPropsInternal.Caption = "ExportToWord";
            buttonTool29.SharedPropsInternal.Caption = "ImportFromCitaviProject";
            appearance7.Image = Properties.Resources.Merge;
            buttonTool30.SharedPropsInternal.AppearancesSmall.Appearance = appearance7;
            buttonTool30.SharedPropsInternal.Caption = "Merge";
            buttonTool31.SharedPropsInternal.Caption = "ImportFromMindManager";
            buttonTool32.SharedPropsInternal.Caption = "ExportToMindManager";
            appearance8.Image = Properties.Resources.ExpandAllCategories;
            buttonTool33.SharedPropsInternal.AppearancesSmall.Appearance = appearance8;
            buttonTool33.SharedPropsInternal.Caption = "ExpandAllCategories";
            appearance9.Image = Properties.Resources.CollapseAllCategories;
            buttonTool34.SharedPropsInternal.AppearancesSmall.Appearance = appearance9;
            buttonTool34.SharedPropsInternal.Caption = "CollapseAllCategories";
            buttonTool35.SharedPropsInternal.Caption = "ImportFromFreeMind";
            buttonTool36.SharedPropsInternal.Caption = "ExportToFreeMind";
            appearance10.Image = Properties.Resources.CategoryAdd;
            buttonTool37.SharedPropsInternal.AppearancesSmall.Appearance = appearance10;
            buttonTool37.SharedPropsInternal.Caption = "NewSubcategory";
            buttonTool37.SharedPropsInternal.DisplayStyle = Infragistics.Win.UltraWinToolbars.ToolDisplayStyle.ImageAndText;
            popupMenuTool3.SharedPropsInternal.Caption = "CategoriesImportMenu";
            popupMenuTool3.Tools.AddRange(new Infragistics.Win.UltraWinToolbars.ToolBase[] {
                buttonTool38,
                buttonTool39,
                buttonTool40,
                buttonTool41,
                buttonTool42,
                buttonTool43});
            popupMenuTool4.SharedPropsInternal.Caption = "CategoriesExportMenu";
            buttonTool46.InstanceProps.IsFirstInGroup = true;
            popupMenuTool4.Tools.AddRange(new Infragistics.Win.UltraWinToolbars.ToolBase[] {
                buttonTool44,
                buttonTool45,
                buttonTool46,
                buttonTool47,
                buttonTool48});
            buttonTool49.SharedPropsInternal.Caption = "ImportFromWriter";
            buttonTool50.SharedPropsInternal.Caption = "ExportToWriter";
            buttonTool51.SharedPropsInternal.Caption = "ImportFromConceptDraw";
            buttonTool52.SharedPropsInternal.Caption = "ExportToConceptDraw";
            popupMenuTool5.DropDownArrowStyle = Infragistics.Win.UltraWinToolbars.DropDownArrowStyle.None;
            appearance11.Image = Properties.Resources.Gear;
            popupMenuTool5.SharedPropsInternal.AppearancesSmall.Appearance = appearance11;
            popupMenuTool5.SharedPropsInternal.Caption = "ToolsMenu";
            popupMenuTool5.SharedPropsInternal.DisplayStyle = Infragistics.Win.UltraWinToolbars.ToolDisplayStyle.ImageOnly;
            buttonTool53.InstanceProps.IsFirstInGroup = true;
            popupMenuTool6.InstanceProps.IsFirstInGroup = true;
            buttonTool55.InstanceProps.IsFirstInGroup = true;
            popupMenuTool5.Tools.AddRange(new Infragistics.Win.UltraWinToolbars.ToolBase[] {
                buttonTool53,
                buttonTool54,
                popupMenuTool6,
                popupMenuTool7,
                buttonTool55});
            controlContainerTool2.CanSetWidth = true;
            controlContainerTool2.ControlName = "goToEditor";
            controlContainerTool2.SharedPropsInternal.Caption = "GoTo";
            controlContainerTool2.SharedPropsInternal.Shortcut = Shortcut.CtrlE;
            controlContainerTool2.SharedPropsInternal.Spring = true;
            controlContainerTool2.SharedPropsInternal.Width = 44;
            buttonTool56.SharedPropsInternal.Caption = "ShowClassification";
            this.toolbarsManager.Tools.AddRange(new Infragistics.Win.UltraWinToolbars.ToolBase[] {
                buttonTool10,
                buttonTool11,
                buttonTool12,
                popupMenuTool2,
                buttonTool23,
                buttonTool24,
                buttonTool25,
                buttonTool26,
                buttonTool27,
                buttonTool28,
                buttonTool29,
                buttonTool30,
                buttonTool31,
                buttonTool32,
                buttonTool33,
                buttonTool34,
                buttonTool35,
                buttonTool36,
                buttonTool37,
                popupMenuTool3,
                popupMenuTool4,
                buttonTool49,
                buttonTool50,
                buttonTool51,
                buttonTool52,
                popupMenuTool5,
                controlContainerTool2,
                buttonTool56});
            // 
            // _categoriesPanel_Toolbars_Dock_Area_Right
            // 
            this._categoriesPanel_Toolbars_Dock_Area_Right.AccessibleRole = AccessibleRole.Grouping;
            this._categoriesPanel_Toolbars_Dock_Area_Right.BackColor = System.Drawing.Color.White;
            this._categoriesPanel_Toolbars_Dock_Area_Right.DockedPosition = Infragistics.Win.UltraWinToolbars.DockedPosition.Right;
            this._categoriesPanel_Toolbars_Dock_Area_Right.ForeColor = System.Drawing.SystemColors.ControlText;
            this._categoriesPanel_Toolbars_Dock_Area_Right.Location = new System.Drawing.Point(564, 76);
            this._categoriesPanel_Toolbars_Dock_Area_Right.Name = "_categoriesPanel_Toolbars_Dock_Area_Right";
            this._categoriesPanel_Toolbars_Dock_Area_Right.Size = new System.Drawing.Size(0, 84);
            this._categoriesPanel_Toolbars_Dock_Area_Right.ToolbarsManager = this.toolbarsManager;
            // 
            // _categoriesPanel_Toolbars_Dock_Area_Bottom
            // 
            this._categoriesPanel_Toolbars_Dock_Area_Bottom.AccessibleRole = AccessibleRole.Grouping;
            this._categoriesPanel_Toolbars_Dock_Area_Bottom.BackColor = System.Drawing.Color.White;
            this._categoriesPanel_Toolbars_Dock_Area_Bottom.DockedPosition = Infragistics.Win.UltraWinToolbars.DockedPosition.Bottom;
            this._categoriesPanel_Toolbars_Dock_Area_Bottom.ForeColor = System.Drawing.SystemColors.ControlText;
            this._categoriesPanel_Toolbars_Dock_Area_Bottom.Location = new System.Drawing.Point(0, 160);
            this._categoriesPanel_Toolbars_Dock_Area_Bottom.Name = "_categoriesPanel_Toolbars_Dock_Area_Bottom";
            this._categoriesPanel_Toolbars_Dock_Area_Bottom.Size = new System.Drawing.Size(564, 0);
            this._categoriesPanel_Toolbars_Dock_Area_Bottom.ToolbarsManager = this.toolbarsManager;
            // 
            // _categoriesPanel_Toolbars_Dock_Area_Top
            // 
            this._categoriesPanel_Toolbars_Dock_Area_Top.AccessibleRole = AccessibleRole.Grouping;
            this._categoriesPanel_Toolbars_Dock_Area_Top.BackColor = System.Drawing.Color.White;
            this._categoriesPanel_Toolbars_Dock_Area_Top.DockedPosition = Infragistics.Win.UltraWinToolbars.DockedPosition.Top;
            this._categoriesPanel_Toolbars_Dock_Area_Top.ForeColor = System.Drawing.SystemColors.ControlText;
            this._categoriesPanel_Toolbars_Dock_Area_Top.Location = new System.Drawing.Point(0, 0);
            this._categoriesPanel_Toolbars_Dock_Area_Top.Name = "_categoriesPanel_Toolbars_Dock_Area_Top";
            this._categoriesPanel_Toolbars_Dock_Area_Top.Size = new System.Drawing.Size(564, 76);
            this._categoriesPanel_Toolbars_Dock_Area_Top.ToolbarsManager = this.toolbarsManager;
            // 
            // previewLabel
            // 
            this.previewLabel.Anchor = AnchorStyles.Bottom | AnchorStyles.Left;
            this.previewLabel.Location = new System.Drawing.Point(0, 345);
            this.previewLabel.Name = "previewLabel";
            this.previewLabel.Size = new System.Drawing.Size(59, 15);
            this.previewLabel.TabIndex = 5;
            this.previewLabel.Text = "Vorschau:";
            this.previewLabel.LinkClicked += new LinkLabelLinkClickedEventHandler(this.shortTitleOrCoreStatementLabel_LinkClicked);
            // 
            // lastAssignedCategoriesLabel
            // 
            this.lastAssignedCategoriesLabel.Anchor = AnchorStyles.Bottom | AnchorStyles.Left;
            this.lastAssignedCategoriesLabel.Location = new System.Drawing.Point(0, 255);
            this.lastAssignedCategoriesLabel.Name = "lastAssignedCategoriesLabel";
            this.lastAssignedCategoriesLabel.Size = new System.Drawing.Size(104, 15);
            this.lastAssignedCategoriesLabel.TabIndex = 3;
            this.lastAssignedCategoriesLabel.Text = "Zuletzt verwendet:";
            this.lastAssignedCategoriesLabel.LinkClicked += new LinkLabelLinkClickedEventHandler(this.shortTitleOrCoreStatementLabel_LinkClicked);
            // 
            // lastAssignedCategoriesTree
            // 
            this.lastAssignedCategoriesTree.Anchor = AnchorStyles.Bottom | AnchorStyles.Left | AnchorStyles.Right;
            this.lastAssignedCategoriesTree.BorderStyle = Infragistics.Win.UIElementBorderStyle.TwoColor;
            this.lastAssignedCategoriesTree.ExpansionIndicatorImageCollapsed = Properties.Resources.TriangleClosed;
            this.lastAssignedCategoriesTree.ExpansionIndicatorImageCollapsedHotTracked = Properties.Resources.TriangleClosedHover;
            this.lastAssignedCategoriesTree.ExpansionIndicatorImageExpanded = Properties.Resources.TriangleOpen;
            this.lastAssignedCategoriesTree.ExpansionIndicatorImageExpandedHotTracked = Properties.Resources.TriangleOpenHover;
            this.lastAssignedCategoriesTree.ExpansionIndicatorSize = new System.Drawing.Size(16, 16);
            this.lastAssignedCategoriesTree.Location = new System.Drawing.Point(0, 275);
            this.lastAssignedCategoriesTree.Margin = new Padding(0, 0, 0, 10);
            this.lastAssignedCategoriesTree.Name = "lastAssignedCategoriesTree";
            this.lastAssignedCategoriesTree.NodeConnectorColor = System.Drawing.SystemColors.ControlDark;
            override1.AllowCopy = Infragistics.Win.DefaultableBoolean.False;
            override1.AllowCut = Infragistics.Win.DefaultableBoolean.False;
            override1.AllowDelete = Infragistics.Win.DefaultableBoolean.False;
            override1.AllowPaste = Infragistics.Win.DefaultableBoolean.False;
            override1.LabelEdit = Infragistics.Win.DefaultableBoolean.False;
            override1.NodeStyle = Infragistics.Win.UltraWinTree.NodeStyle.CheckBox;
            override1.ReserveImageSpace = Infragistics.Win.DefaultableBoolean.True;
            override1.SelectionType = Infragistics.Win.UltraWinTree.SelectType.ExtendedAutoDrag;
            this.lastAssignedCategoriesTree.Override = override1;
            this.lastAssignedCategoriesTree.ShowLines = false;
            this.lastAssignedCategoriesTree.ShowRootLines = false;
            this.lastAssignedCategoriesTree.Size = new System.Drawing.Size(564, 60);
            this.lastAssignedCategoriesTree.TabIndex = 4;
            this.lastAssignedCategoriesTree.AfterCheck += new Infragistics.Win.UltraWinTree.AfterNodeChangedEventHandler(this.lastAssignedCategoriesTree_AfterCheck);
            // 
            // titleLabel
            // 
            this.titleLabel.Location = new System.Drawing.Point(0, 0);
            this.titleLabel.Name = "titleLabel";
            this.titleLabel.Size = new System.Drawing.Size(153, 21);
            this.titleLabel.Style = LabelStyle.Title;
            this.titleLabel.TabIndex = 0;
            this.titleLabel.Text = "Kategorien zuweisen";
            this.titleLabel.LinkClicked += new LinkLabelLinkClickedEventHandler(this.shortTitleOrCoreStatementLabel_LinkClicked);
            // 
            // okButton
            // 
            this.okButton.Anchor = AnchorStyles.Bottom | AnchorStyles.Right;
            this.okButton.Location = new System.Drawing.Point(388, 411);
            this.okButton.Margin = new Padding(6, 10, 0, 10);
            this.okButton.Name = "okButton";
            this.okButton.Size = new System.Drawing.Size(85, 23);
            this.okButton.TabIndex = 7;
            this.okButton.Text = "OK";
            this.okButton.Click += new EventHandler(this.okButton_Click);
            // 
            // helpBox
            // 
            this.helpBox.Dock = DockStyle.Right;
            this.helpBox.Location = new System.Drawing.Point(604, 0);
            this.helpBox.Name = "helpBox";
            this.helpBox.Size = new System.Drawing.Size(200, 464);
            this.helpBox.TabIndex = 0;
            // 
            // paddingPanel
            // 
            this.paddingPanel.Controls.Add(this.contentPanel);
            this.paddingPanel.Dock = DockStyle.Fill;
            this.paddingPanel.Location = new System.Drawing.Point(0, 0);
            this.paddingPanel.Name = "paddingPanel";
            this.paddingPanel.Padding = new Padding(20, 20, 20, 10);
            this.paddingPanel.Size = new System.Drawing.Size(604, 464);
            this.paddingPanel.TabIndex = 0;
            // 
            // focusTimer
            // 
            this.focusTimer.Tick += new EventHandler(this.focusTimer_Tick);
            // 
            // AssignCategoriesForm
            // 
            this.AcceptButton = this.okButton;
            this.CancelButton = this.cancelledButton;
            this.ClientSize = new System.Drawing.Size(804, 464);
            this.Controls.Add(this.paddingPanel);
            this.Controls.Add(this.helpBox);
            this.MinimumSize = new System.Drawing.Size(820, 500);
            this.Name = "AssignCategoriesForm";
            this.StaticHelpContext = HelpContext.AssignCategories;
            this.Text = "Kategorien";
            this.contentPanel.ResumeLayout(false);
            this.contentPanel.PerformLayout();
            this.categoriesPanel.ResumeLayout(false);
            ((System.ComponentModel.ISupportInitialize)(this.toolbarsManager)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.lastAssignedCategoriesTree)).EndInit();
            this.paddingPanel.ResumeLayout(false);
            this.ResumeLayout(false);
        }

        #endregion
    }
}
