namespace ZenlaNia.Citavi.Shell
{
    using Aspose.Words;
    using Aspose.Words.Saving;
    using Infragistics.Win.UltraWinExplorerBar;
    using Infragistics.Win.UltraWinGrid;
    using Infragistics.Win.UltraWinGrid.ExcelExport;
    using Infragistics.Win.UltraWinTabControl;
    using Infragistics.Win.UltraWinToolbars;
    using Infragistics.Win.UltraWinTree;
    using Infragistics.Win.UltraWinEditors;
    using Newtonsoft.Json;
    using ZenlaNia.Azure;
    using ZenlaNia.Citavi.Shell.Controls;
    using ZenlaNia.Citavi.Shell.Controls.Preview;
    using ZenlaNia.Citavi.Shell.Dialogs;
    using ZenlaNia.Citavi.Shell.Properties;
    using ZenlaNia.Collections;
    using ZenlaNia.Controls;
    using System;
    using System.ComponentModel;
    using System.Data;
    using System.Data.Common;
    using System.Linq;
    using System.Windows.Forms;
    using System.Windows.Input;
    using Infragistics.Win;
    using ZenlaNia.Controls.WordProcessor;
    using System.IO.Compression;
    using ZenlaNia.Logging;

    public partial class MainForm : ProjectShellForm
    {
        #region Public Properties

        /// <summary>
        /// Gets or sets the active Reference of the AI Assistant (grid)
        /// </summary>
        public Reference ActiveAIReference
        {
            get => _activeAIReference;
            set
            {
                // Setting the same reference again does nothing, so the grid selection is only
                // realigned when the reference changes.
                if (value == _activeAIReference)
                {
                    return;
                }

                ChangeActiveAIReference(value);

                // ChangeActiveAIReference may lead to the form being closed, so the grid is not
                // touched after disposal starts.
                if (this.IsDisposed || this.Disposing)
                {
                    return;
                }

                // Is there precisely one row selected and it is the active row?
                if (AiAssistantSearchResultsGrid.ActiveRow is not null &&
                    (AiAssistantSearchResultsGrid.Selected.Rows.Count != 1 ||
                     !AiAssistantSearchResultsGrid.ActiveRow.Selected))
                {
                    // Clear the selection and select the row with the newly set reference.
                    this.AiAssistantSearchResultsGrid.Selected.Rows.Clear();
                    this.AiAssistantSearchResultsGrid.ActiveRow.Selected = true;
                }
            }
        }


        /// <summary>
        /// Gets or sets the active Reference Editor filter tab.
        /// </summary>
        public ReferenceEditorFilterTab ActiveReferenceEditorFilterTab { get => _activeReferenceEditorFilterTab; set { if (value != _activeReferenceEditorFilterTab) ChangeActiveReferenceEditorFilterTab(value); } }

        /// <summary>
        /// Gets or sets the current main form tab page.
        /// </summary>
        public MainFormReferencesTabPage ActiveReferenceEditorTabPage
        {
            get
            {
                try
                {
                    // The tab key must parse as a MainFormReferencesTabPage name; a missing
                    // selected tab or an unknown key is logged and reported as Content instead of
                    // throwing.
                    return StringUtility.ParseEnum<MainFormReferencesTabPage>(referenceEditorTabControl.SelectedTab.Key);
                }
                catch (Exception exception)
                {
                    ApplicationInsights.Telemetry.TrackException(exception);
                    return MainFormReferencesTabPage.Content;
                }
            }
            set
            {
                ApplicationInsights.Telemetry.TrackTrace("ActiveReferenceEditorTabPage > Set", ApplicationInsights.SeverityLevel.Information, ( nameof( value ), value ));
                // Tab keys are the enum member names, so a value without a matching tab key fails
                // here.
                referenceEditorTabControl.Tabs[value.ToString()].Selected = true;
            }
        }

        /// <summary>
        /// Gets or sets the active right pane tab.
        /// </summary>
        public RightPaneTab ActiveRightPaneTab { get => _activeRightPaneTab; set { if (value != ActiveRightPaneTab) ChangeActiveRightPaneTab(value); } }

        /// <summary>
        /// Gets or sets the active TaskItem of the TaskPlanner (grid).
        /// </summary>
        public TaskItem ActiveTaskItem
        {
            get
            {
                if (taskPlannerGrid.ActiveRow == null)
                {
                    return null;
                }
                else
                {
                    // The grid rows hold TaskPlannerDisplayItem wrappers; this returns the
                    // TaskItem behind the active row.
                    return UltraGridUtility.GetSourceItem<TaskItem, TaskPlannerDisplayItem>(taskPlannerGrid.ActiveRow);
                }
            }
            set
            {
                if (value == null)
                {
                    // A null value clears the active row rather than searching the grid.
                    taskPlannerGrid.ActiveRow = null;
                }
                else
                {
                    UltraGridUtility.ActivateAndSelectRowWithListObject<TaskItem, TaskPlannerDisplayItem>(taskPlannerGrid, value);
                }
            }
        }

        /// <summary>
        /// Gets the current instance of <see cref="TaskPlannerTaskItemFilter"/>.
        /// </summary>
        public TaskPlannerTaskItemFilter ActiveTaskPlannerFilter { get; private set; }

        /// <summary>
        /// Gets or sets the active task planner filter tab.
        /// </summary>
        public TaskPlannerFilterTab ActiveTaskPlannerFilterTab { get => _activeTaskPlannerFilterTab; set { if (value != ActiveTaskPlannerFilterTab) ChangeActiveTaskPlannerFilterTab(value); } }

        /// <summary>
        /// Gets or sets the active workspace.
        /// </summary>
        public MainFormWorkspace ActiveWorkspace
        {
            // The selected explorer bar group key has to be a MainFormWorkspace name; unlike
            // ActiveReferenceEditorTabPage, parse failures are not caught here.
            get => StringUtility.ParseEnum<MainFormWorkspace>(mainExplorerBar.SelectedGroup.Key);
            set
            {
                if (value == ActiveWorkspace)
                    return;

                // Validate runs before the switch so pending edits in the current workspace are
                // validated; if validation fails the workspace stays unchanged.
                if (!Validate())
                    return;

                ChangeActiveWorkspace(value);
            }
        }

        internal WordProcessorControl AbstractEditor
        {
            get { return this.abstractEditor.Editor; }
        }

        /// <summary>
        /// Gets or sets a value indicating that this <see cref="MainForm"/> contains a PreviewControl instance which has been moved into a fullscreen form.
        /// </summary>
        public bool IsPreviewFullScreenForm { get; internal set; }

        /// <summary>
        /// Gets a value indicating whether the groups text editor is focused.
        /// </summary>
        internal bool IsGroupsEditorFocused { get => groupsEditor.Focused; }
        /// <summary>
        /// Gets a value indicating whether the keywords text editor is focused.
        /// </summary>
        internal bool IsKeywordsEditorFocused { get => keywordsEditor.Focused; }

        public bool IsExportingCommon { get; internal set; }

        /// <summary>
        /// Gets the <see cref="ZenlaNia.Controls.UltraGrid"/> instance of the Knowledge Organizer tree.
        /// </summary>
        [EditorBrowsable(EditorBrowsableState.Never)]
        public ZenlaNia.Controls.UltraGrid KnowledgeOrganizerGrid { get => this.knowledgeOrganizerGrid; }

        public PdfSearchInfo LastPdfSearch { get; set; }

        protected override bool PersistFormSettings
        {
            // Settings are not persisted for a form that only hosts the full-screen preview, so
            // that form does not overwrite the main window's stored layout.
            get { return IsPreviewFullScreenForm == false; }
        }

        /// <summary>
        /// Gets the <see cref="PreviewControl"/> instance of this <see cref="MainForm"/>.
        /// </summary>
        /// <value>The preview control.</value>
        public PreviewControl PreviewControl
        {
            get
            {
                // The preview control is created lazily on first access and added to the right
                // panel once, and ObservePreviewControl is called only at that point.
                if (_previewControl == null)
                {
                    _previewControl = new PreviewControl();
                    // It is scaled by the form's auto-scale size because it is created in code,
                    // after the designer controls were scaled.
                    _previewControl.Scale(Control2.AutoScaleSize);
                    _previewControl.Dock = System.Windows.Forms.DockStyle.Fill;
                    _previewControl.Name = "previewControl";
                    _previewControl.TabIndex = 0;
                    ObservePreviewControl(true);
                    this.rightPanelInnerPanel.Controls.Add(_previewControl);
                }
                return _previewControl;
            }
        }

        /// <summary>
        /// Gets or sets the <see cref="Func{KnowledgeItem,bool}"/> used for filtering.
        /// </summary>
        public Func<KnowledgeItem, bool> QuotationFilter
        {
            get => _quotationFilter;
            set
            {
                _quotationFilter = value;
                // Quotations are refreshed only when a reference is active; with none, the new
                // filter takes effect at the next refresh.
                if (_activeReference is not null)
                {
                    RefreshQuotations();
                }
                // No preview control is created here; if it is created later, this setter has not
                // applied the filter to its annotations.
                if (_previewControl is not null)
                {
                    if (_quotationFilter is null)
                    {
                        _previewControl.AnnotationFilter = null;
                    }
                    else
                    {
                        // The annotation is judged by the first KnowledgeItem that links to it;
                        // annotations with no such link always stay visible, so the filter only
                        // hides annotations tied to quotations it rejects.
                        Func<Annotation, bool> func = (a) =>
                        {
                            KnowledgeItem ki = Project.EntityLinks.FindLinksForTarget(a).Select(el => new { el, ki = el.Source as KnowledgeItem }).Where(c => c.ki != null).Select(d => d.ki).FirstOrDefault();

                            // This reads the field on each call rather than capturing the value,
                            // so it assumes the field is non-null whenever the preview evaluates
                            // the filter; setting it to null also resets AnnotationFilter, which
                            // keeps the two in step.
                            return ki is null || _quotationFilter(ki);
                        };

                        _previewControl.AnnotationFilter = func;
                    }
                }
            }
        }

        /// <summary>
        /// Gets the <see cref="ZenlaNia.Controls.UltraGrid"></see> instance for reference editor navigation
        /// </summary>
        [EditorBrowsable(EditorBrowsableState.Never)]
        public ZenlaNia.Controls.UltraGrid ReferenceEditorNavigationGrid
        {
            get { return this.referenceEditorNavigationGrid; }
        }

        internal bool ShowWordProcessorGridLines
        {
            // The getter reads only the abstract editor and treats it as representative of all
            // three editors.
            get { return abstractEditor.Editor.TerMenuSelect2(699); }
            set
            {
                // Command 699 toggles the grid lines instead of setting them, so it is sent only
                // to editors whose state differs from the requested value. Sending it
                // unconditionally would turn lines off in editors that already show them.
                if (abstractEditor.Editor.TerMenuSelect2(699) != value) abstractEditor.Editor.Command = 699;
                if (tableOfContentsEditor.Editor.TerMenuSelect2(699) != value) tableOfContentsEditor.Editor.Command = 699;
                if (evaluationEditor.Editor.TerMenuSelect2(699) != value) evaluationEditor.Editor.Command = 699;
            }
        }

        internal WordProcessorControl TableOfContentsEditor
        {
            get { return this.tableOfContentsEditor.Editor; }
        }

        /// <summary>
        /// Gets the <see cref="ZenlaNia.Controls.UltraGrid"></see> instance for the task planner
        /// </summary>
        [EditorBrowsable(EditorBrowsableState.Never)]
        public ZenlaNia.Controls.UltraGrid TaskPlannerGrid
        {
            get { return this.taskPlannerGrid; }
        }

        /// <summary>
        /// Gets the TaskItem list which should be displayed in the TaskPlanner list.
        /// </summary>
        private NotificationCollection<TaskItem> TaskPlannerTaskItems
        {
            get
            {
                // The query excludes finished tasks. It is rebuilt on every access but used only
                // when the collection is first created, so later accesses return that same
                // collection.
                var se = (from taskItem in Project.AllTaskItems
                          where taskItem.State != TaskState.Done
                          select taskItem);

                if (_taskPlannerTaskItems == null)
                    _taskPlannerTaskItems = new NotificationCollection<TaskItem>(false, false, true, false, se);

                return _taskPlannerTaskItems;
            }
        }

        #endregion

        #region Internal Methods

        internal bool IsCommandEnabled(MainFormCommand command)
        {
            // MainFormToolbar.Any checks the command regardless of which toolbar issues it.
            return IsCommandEnabled(command, MainFormToolbar.Any);
        }

        #endregion
    }
}
