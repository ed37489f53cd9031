/*
 * Hosts the editable reference table: a grid bound to a filtered collection of the project's
 * references, with a toolbar, a status bar and Excel export. The constructor only stores the
 * owning main form. OnLoad then sets up the toolbar for the project's permission, builds and binds
 * the display collection, picks the starting row and only then starts observing the main form.
 * Dispose stops that observation, and the ParentMainForm setter moves it from the old form to the
 * new one. Whether cells can be edited depends on both a user setting and the project's
 * permission, and settings events later refresh column captions and date formats.
 */
using System;
using System.Diagnostics;
using System.Drawing;
using System.Linq;
using System.Windows.Forms;
using Infragistics.Shared;
using Infragistics.Win;
using Infragistics.Win.UltraWinGrid;
using Infragistics.Win.UltraWinToolbars;
using ZenlaNia;
using ZenlaNia.ApplicationInsights;
using ZenlaNia.Citavi;
using ZenlaNia.Citavi.DataExchange;
using ZenlaNia.Citavi.Metadata;
using ZenlaNia.Citavi.Shell;
using ZenlaNia.Citavi.Shell.Dialogs;
using ZenlaNia.Controls;
using ZenlaNia.Drawing;
using ZenlaNia.Resources;
using ZenlaNia.Security;

namespace ZenlaNia.Citavi.Shell
{
    #region ReferenceGridForm
    public sealed partial class ReferenceGridForm : ProjectShellForm, ISupportReferenceSelection
    {
        private bool rowUpdated   = false;
        private bool valueChanged = false;
        private bool doiChanged   = false;

        internal ReferenceGridForm(MainForm parentMainForm) : base(parentMainForm.ProjectShell)
        {
            // Assigned to the field, not through ParentMainForm, so no observation or filter
            // hookup happens yet; OnLoad starts observing once the display collection exists.
            _parentMainForm = parentMainForm;
            InitializeComponent();
        }

        #region Properties
        private bool HasFilter
        {
            // True only when a main form is attached and its reference filter set holds at least
            // one condition; with no main form this is false rather than throwing.
            get { return _parentMainForm != null && !_parentMainForm.ReferenceEditorFilterSet.IsEmpty; }
        }
        internal MainForm ParentMainForm
        {
            get { return _parentMainForm; }
            // Unsubscribes from the previous form before swapping, so a replaced form no longer
            // drives this grid. Must run after OnLoad has created _displayCollection, because the
            // new form's filter set is pushed onto it. Setting null only detaches.
            set
            {
                if (_parentMainForm != null)
                    ObserveParentMainForm(false);
                _parentMainForm = value;
                if (_parentMainForm != null)
                {
                    _displayCollection.Filter = _parentMainForm.ReferenceEditorFilterSet;
                    ObserveParentMainForm(true);
                }
            }
        }
        #endregion

        #region Methods
        /// <summary>
        /// Editing needs both the requested permission and a ReadWrite project. For example, allow
        /// = true on a read-only project still takes the else branch, so the grid stays
        /// select-only.
        /// </summary>
        private void AllowTableUpdate(bool allow)
        {
            if (allow && Project.DesktopProjectConfiguration.Permissions.PermissionResolved == ProjectPermissionResolved.ReadWrite)
            {
                mainGrid.AllowCellActivation = true;
                mainGrid.DisplayLayout.Override.CellClickAction = CellClickAction.Edit;
                mainGrid.DisplayLayout.Override.RowSelectors = DefaultableBoolean.True;
            }
            else
            {
                // Leaves edit mode before cell activation is turned off, so an open editor is not
                // left on a cell that can no longer be active.
                if (mainGrid.ActiveCell != null && mainGrid.ActiveCell.IsInEditMode)
                    mainGrid.PerformAction(UltraGridAction.ExitEditMode);
                mainGrid.AllowCellActivation = false;
                mainGrid.DisplayLayout.Override.CellClickAction = CellClickAction.RowSelect;
                mainGrid.DisplayLayout.Override.RowSelectors = DefaultableBoolean.False;
            }
        }
        /// <summary>
        /// Maps the scheme onto the grid, status bar and toolbars: DarkDark marks selected, pressed
        /// and hot-tracked items with white text, Dark and Light fill backgrounds, and Middle fills
        /// the menu icon area. The base class is called last, after these controls are set.
        /// </summary>
        protected override void ChangeColorScheme(ColorScheme colorScheme)
        {
            mainGrid.ChangeColorScheme(colorScheme);

            mainGrid.DisplayLayout.DefaultSelectedBackColor                    = colorScheme.DarkDark;
            mainGrid.DisplayLayout.DefaultSelectedForeColor                    = Color.White;
            mainGrid.DisplayLayout.Appearance.BackColor                        = colorScheme.Light;
            mainGrid.DisplayLayout.GroupByBox.Appearance.BackColor             = colorScheme.Dark;
            mainGrid.DisplayLayout.GroupByBox.ButtonConnectorColor             = colorScheme.Light;
            mainGrid.DisplayLayout.Override.RowSelectorAppearance.BackColor    = colorScheme.Dark;

            // While a filter is active, the status bar's back colour is left unchanged and the
            // scheme colour is not applied.
            if (!this.HasFilter)
                statusBar.Appearance.BackColor = colorScheme.Dark;

            toolbarsManager.ToolbarSettings.PressedAppearance.BackColor    = colorScheme.DarkDark;
            toolbarsManager.ToolbarSettings.PressedAppearance.BackColor2   = colorScheme.DarkDark;
            toolbarsManager.ToolbarSettings.PressedAppearance.BorderColor  = colorScheme.DarkDark;
            toolbarsManager.ToolbarSettings.PressedAppearance.ForeColor    = Color.White;

            toolbarsManager.ToolbarSettings.HotTrackAppearance.BackColor    = colorScheme.DarkDark;
            toolbarsManager.ToolbarSettings.HotTrackAppearance.BackColor2   = colorScheme.DarkDark;
            toolbarsManager.ToolbarSettings.HotTrackAppearance.BorderColor  = colorScheme.DarkDark;
            toolbarsManager.ToolbarSettings.HotTrackAppearance.ForeColor    = Color.White;

            toolbarsManager.MenuSettings.IconAreaAppearance.BackColor = colorScheme.Middle;

            base.ChangeColorScheme(colorScheme);
        }
        protected override void Dispose(bool disposing)
        {
            if (disposing)
            {
                if (components != null)
                    components.Dispose();
                // The unsubscribe is wrapped so that an exception is reported and swallowed, which
                // lets base.Dispose still run.
                try
                {
                    if (_parentMainForm != null)
                        ObserveParentMainForm(false);
                }
                catch (Exception exception)
                {
                    Telemetry.TrackException(exception, SeverityLevel.Error, ExceptionFlow.Eat);
                }
            }
            base.Dispose(disposing);
        }
        /// <summary>
        /// Passing an empty name makes the overload below ask the user for a target file.
        /// </summary>
        public void ExportToExcel(bool showInCorrespondingEditor)
        {
            ExportToExcel(string.Empty, showInCorrespondingEditor);
        }
        /// <summary>
        /// A null or empty fileName opens a save dialog. If the user cancels, fileName stays empty
        /// and nothing is exported, but the finally block still restores the cursor. Errors are
        /// reported to telemetry and then rethrown, so the caller still sees the failure.
        /// </summary>
        public void ExportToExcel(string fileName, bool showInCorrespondingEditor)
        {
            try
            {
                if (string.IsNullOrEmpty(fileName))
                {
                    using (SaveFileDialog saveFileDialog = new SaveFileDialog())
                    {
                        saveFileDialog.DefaultExt = FileDialogFilters.ExcelExtension;
                        saveFileDialog.Filter = FileDialogFilters.Excel;

                        // When the process runs from the installation folder, the dialog starts in
                        // the user's Personal (Documents) folder rather than offering to save
                        // among the program files.
                        if (Environment.CurrentDirectory == Program.Engine.DesktopEngineConfiguration.GetFolderPath(CitaviFolder.Installation))
                        {
                            saveFileDialog.InitialDirectory = Environment.GetFolderPath(Environment.SpecialFolder.Personal);
                        }

                        if (saveFileDialog.ShowDialog(this) == DialogResult.OK)
                        {
                            fileName = saveFileDialog.FileName;
                        }
                    }
                }
                if (!string.IsNullOrEmpty(fileName))
                {
                    Cursor = Cursors.WaitCursor;

                    // The grid is exported as it is shown, using the outlining style set here, to
                    // the chosen path.
                    gridExcelExporter.OutliningStyle = (Infragistics.Win.UltraWinGrid.ExcelExport.OutliningStyle)2;
                    gridExcelExporter.Export(mainGrid, fileName);

                    //Excel Datei für Kommandozeilenexport schnell fertigstellen
                    ExcelFetcher.GetWorkSheetCopy(fileName);

                    // Opens the written file by starting a process on its path. This happens only
                    // after the export and the worksheet step above have finished.
                    if (showInCorrespondingEditor)
                    {
                        Process process = new Process();
                        process.StartInfo = new ProcessStartInfo(fileName);
                        process.Start();
                    }
                }

            }
            catch (Exception ex)
            {
                Telemetry.TrackException(ex, SeverityLevel.Error, ExceptionFlow.Eat);
                throw;
            }
            finally
            {
                // Runs on success, cancel and failure alike, so the wait cursor never stays on.
                Cursor = Cursors.Default;
            }
        }

        protected override void OnLoad(EventArgs e)
        {
            #region Localization
            // Read once and used to decide which editing tools are hidden below. AllowTableUpdate
            // checks the same permission again on its own.
            bool isAllowed = Project.DesktopProjectConfiguration.Permissions.PermissionResolved == ProjectPermissionResolved.ReadWrite;

            // Batching updates and turning off all toolbar events stops the tool changes below
            // from repainting or raising tool events one by one. Events are turned back on before
            // EndUpdate.
            toolbarsManager.BeginUpdate();
            toolbarsManager.EventManager.AllEventsEnabled = false;

            // On a project without ReadWrite permission, every tool that changes references,
            // labels, groups, keywords, categories or the clipboard is both disabled and hidden.
            // LookupFullText is only hidden, so its Enabled state is left as the designer set it.
            if (!isAllowed)
            {
                toolbarsManager.Tools[AllowUpdateKey].SharedProps.Enabled                               = false;
                toolbarsManager.Tools[AllowUpdateKey].SharedProps.Visible                               = false;
                toolbarsManager.Tools[BatchAddPrivateCollectionLocationKey].SharedProps.Enabled         = false;
                toolbarsManager.Tools[BatchAddPrivateCollectionLocationKey].SharedProps.Visible         = false;
                toolbarsManager.Tools[BatchAddTaskKey].SharedProps.Enabled                              = false;
                toolbarsManager.Tools[BatchAddTaskKey].SharedProps.Visible                              = false;
                toolbarsManager.Tools[BatchApplyGroupsKey].SharedProps.Enabled                          = false;
                toolbarsManager.Tools[BatchApplyGroupsKey].SharedProps.Visible                          = false;
                toolbarsManager.Tools[BatchApplyKeywordsKey].SharedProps.Enabled                        = false;
                toolbarsManager.Tools[BatchApplyKeywordsKey].SharedProps.Visible                        = false;
                toolbarsManager.Tools[BatchAssignCategoriesKey].SharedProps.Enabled                     = false;
                toolbarsManager.Tools[BatchAssignCategoriesKey].SharedProps.Visible                     = false;
                toolbarsManager.Tools["BatchModifyMenu"].SharedProps.Enabled                            = false;
                toolbarsManager.Tools["BatchModifyMenu"].SharedProps.Visible                            = false;
                toolbarsManager.Tools[BatchRemoveCategoriesKey].SharedProps.Enabled                     = false;
                toolbarsManager.Tools[BatchRemoveCategoriesKey].SharedProps.Visible                     = false;
                toolbarsManager.Tools[BatchRemoveGroupsKey].SharedProps.Enabled                         = false;
                toolbarsManager.Tools[BatchRemoveGroupsKey].SharedProps.Visible                         = false;
                toolbarsManager.Tools[BatchRemoveKeywordsKey].SharedProps.Enabled                       = false;
                toolbarsManager.Tools[BatchRemoveKeywordsKey].SharedProps.Visible                       = false;
                toolbarsManager.Tools["Cut"].SharedProps.Enabled                                        = false;
                toolbarsManager.Tools["Cut"].SharedProps.Visible                                        = false;
                toolbarsManager.Tools[DeleteKey].SharedProps.Enabled                                    = false;
                toolbarsManager.Tools[DeleteKey].SharedProps.Visible                                    = false;
                toolbarsManager.Tools[DuplicateKey].SharedProps.Enabled                                 = false;
                toolbarsManager.Tools[DuplicateKey].SharedProps.Visible                                 = false;
                toolbarsManager.Tools["Label1Menu"].SharedProps.Enabled                                 = false;
                toolbarsManager.Tools["Label1Menu"].SharedProps.Visible                                 = false;
                toolbarsManager.Tools["Label2Menu"].SharedProps.Enabled                                 = false;
                toolbarsManager.Tools["Label2Menu"].SharedProps.Visible                                 = false;
                toolbarsManager.Tools["LookupFullText"].SharedProps.Visible                             = false;
                toolbarsManager.Tools[PasteKey].SharedProps.Enabled                                     = false;
                toolbarsManager.Tools[PasteKey].SharedProps.Visible                                     = false;
                toolbarsManager.Tools["ReferencesDuplicate"].SharedProps.Enabled                        = false;
                toolbarsManager.Tools["ReferencesDuplicate"].SharedProps.Visible                        = false;
                toolbarsManager.Tools[RemoveAllLabels1Key].SharedProps.Enabled                          = false;
                toolbarsManager.Tools[RemoveAllLabels1Key].SharedProps.Visible                          = false;
                toolbarsManager.Tools[RemoveAllLabels2Key].SharedProps.Enabled                          = false;
                toolbarsManager.Tools[RemoveAllLabels2Key].SharedProps.Visible                          = false;
                toolbarsManager.Tools[RemoveLabel1Key].SharedProps.Enabled                              = false;
                toolbarsManager.Tools[RemoveLabel1Key].SharedProps.Visible                              = false;
                toolbarsManager.Tools[RemoveLabel2Key].SharedProps.Enabled                              = false;
                toolbarsManager.Tools[RemoveLabel2Key].SharedProps.Visible                              = false;
                toolbarsManager.Tools[SetLabel1Key].SharedProps.Enabled                                 = false;
                toolbarsManager.Tools[SetLabel1Key].SharedProps.Visible                                 = false;
                toolbarsManager.Tools[SetLabel2Key].SharedProps.Enabled                                 = false;
                toolbarsManager.Tools[SetLabel2Key].SharedProps.Visible                                 = false;
                toolbarsManager.Tools[ShowReferenceTypeSelectionDialogKey].SharedProps.Enabled          = false;
                toolbarsManager.Tools[ShowReferenceTypeSelectionDialogKey].SharedProps.Visible          = false;
            }

            // Shortcuts are assigned whatever the permission, including those of tools that may
            // have just been hidden. Each is a Keys combination cast to Shortcut.
            toolbarsManager.Tools[ClearFilterKey].SharedProps.Shortcut                   = (Shortcut)(Keys.Control | Keys.Alt | Keys.A);
            toolbarsManager.Tools["CopyOrMoveReferencesToProject"].SharedProps.Shortcut  = (Shortcut)(Keys.Control | Keys.Alt | Keys.V);
            toolbarsManager.Tools["EditItem"].SharedProps.Shortcut                       = (Shortcut)Keys.Enter;
            toolbarsManager.Tools["LookupFullText"].SharedProps.Shortcut                 = (Shortcut)(Keys.Control | Keys.Alt | Keys.L);
            toolbarsManager.Tools[RemoveLabel1Key].SharedProps.Shortcut                  = (Shortcut)(Keys.Control | Keys.Alt | Keys.D0);
            toolbarsManager.Tools[RemoveLabel2Key].SharedProps.Shortcut                  = (Shortcut)(Keys.Control | Keys.Alt | Keys.D9);
            toolbarsManager.Tools["PrintTable"].SharedProps.Shortcut                     = (Shortcut)(Keys.Control | Keys.Alt | Keys.P);
            toolbarsManager.Tools["ViewGroupsExpandAll"].SharedProps.Shortcut            = (Shortcut)(Keys.Control | Keys.Shift | Keys.Right);
            toolbarsManager.Tools["ViewGroupsCollapseAll"].SharedProps.Shortcut          = (Shortcut)(Keys.Control | Keys.Shift | Keys.Left);

            toolbarsManager.EventManager.AllEventsEnabled = true;
            toolbarsManager.EndUpdate();

            mainGrid.DisplayLayout.Override.RowAppearance.BorderColor           =  KnownColors.DarkLineGray;
            mainGrid.DisplayLayout.GroupByBox.PromptAppearance.ForeColor        = KnownColors.FontGray;
            mainGrid.DisplayLayout.GroupByBox.ButtonBorderStyle                 = UIElementBorderStyle.Rounded1;
            #endregion Localization

            // The group-by box's visibility comes from the saved user setting, not the designer.
            mainGrid.DisplayLayout.GroupByBox.Hidden                            = !Program.Settings.ReferenceGridForm.GroupByBoxVisible;

            // Applied before the data is bound, so the grid never briefly accepts edits that the
            // permission or setting forbids.
            AllowTableUpdate(Program.Settings.ReferenceGridForm.AllowUpdate);

            // The collection wraps the project's references together with the main form's filter
            // set and is bound through the binding source. From here on, ParentMainForm can
            // redirect its filter.
            _displayCollection = new ReferenceTableDisplayCollection(mainGrid, Project.References, _parentMainForm.ReferenceEditorFilterSet);
            gridBindingSource.DataSource = _displayCollection;
            // If binding left no usable active row, the first visible row is activated. With zero
            // visible rows, for example because the filter matches nothing, the active row is
            // cleared instead.
            if (mainGrid.ActiveRow == null || mainGrid.ActiveRow.Hidden)
            {
                if (mainGrid.Rows.VisibleRowCount == 0)
                    mainGrid.ActiveRow = null;
                else
                    mainGrid.Rows.GetRowAtVisibleIndex(0).Activate();
            }
            // Clears any selection carried over from binding and selects only the active row, so
            // exactly one row is selected, or none if there is no active row.
            mainGrid.Selected.Rows.Clear();
            if (mainGrid.ActiveRow != null)
                mainGrid.ActiveRow.Selected = true;

            Refresh();

            // Observation starts only after the collection exists and the rows are settled.
            // Dispose and the ParentMainForm setter undo it.
            ObserveParentMainForm(true);
            base.OnLoad(e);

            // Add-ons are told only after the base load has completed, so they see a fully built
            // form.
            foreach (CitaviAddOn addOn in AddOns)
                addOn.OnHostingFormLoaded(this);
        }
        protected override void OnProjectSettingsChanged(ProjectSettingsEventArgs e)
        {
            // Before the project is initialized, the event is only passed to the base class and no
            // column captions are touched.
            if (!IsProjectInitialized)
                base.OnProjectSettingsChanged(e);
            else
            {
                ReferencePropertyDescriptor customFieldProperty = null;

                // Only the nine custom-field settings map to a column. Any other settings type
                // leaves customFieldProperty null and goes straight to the base call.
                switch (e.ProjectSettingsType)
                {
                    case ProjectSettingsType.CustomField1:
                        customFieldProperty = ReferencePropertyDescriptor.CustomField1;
                        break;
                    case ProjectSettingsType.CustomField2:
                        customFieldProperty = ReferencePropertyDescriptor.CustomField2;
                        break;
                    case ProjectSettingsType.CustomField3:
                        customFieldProperty = ReferencePropertyDescriptor.CustomField3;
                        break;
                    case ProjectSettingsType.CustomField4:
                        customFieldProperty = ReferencePropertyDescriptor.CustomField4;
                        break;
                    case ProjectSettingsType.CustomField5:
                        customFieldProperty = ReferencePropertyDescriptor.CustomField5;
                        break;
                    case ProjectSettingsType.CustomField6:
                        customFieldProperty = ReferencePropertyDescriptor.CustomField6;
                        break;
                    case ProjectSettingsType.CustomField7:
                        customFieldProperty = ReferencePropertyDescriptor.CustomField7;
                        break;
                    case ProjectSettingsType.CustomField8:
                        customFieldProperty = ReferencePropertyDescriptor.CustomField8;
                        break;
                    case ProjectSettingsType.CustomField9:
                        customFieldProperty = ReferencePropertyDescriptor.CustomField9;
                        break;
                }

                if (customFieldProperty != null)
                {
                    // Searches the first band for the column whose key equals the descriptor's
                    // string form. If no such column exists, the caption update is skipped.
                    UltraGridColumn prop = mainGrid.DisplayLayout.Bands[0].Columns.OfType<UltraGridColumn>().ToList().Find(column => column.Key == customFieldProperty.ToString());

                    if (prop != null)
                        prop.Header.Caption = customFieldProperty.GetNameLocalized(Project, false);
                }

                base.OnProjectSettingsChanged(e);
            }
        }
        protected override void OnUserSettingsChanged(SettingsEventArgs e)
        {
            // Only these two setting names are handled here. Every change, handled or not, still
            // reaches the base class afterwards.
            switch (e.Name)
            {
                // Reapplies the edit permission so that toggling the setting takes effect at once,
                // still subject to the project's ReadWrite permission.
                case "AllowTableUpdate":
                    AllowTableUpdate(Program.Settings.ReferenceGridForm.AllowUpdate);
                    break;
                case "DateTimeFormat":
                    // Every column in the first band gets the UI culture. Date columns also get
                    // the configured date-time format string.
                    foreach (UltraGridColumn columnConfiguration in mainGrid.DisplayLayout.Bands[0].Columns)
                    {
                        switch (columnConfiguration.Key)
                        {
                            // nameof yields the descriptor member names, so these date columns
                            // match only if their keys are exactly those names. The two group-by
                            // keys are matched as literal strings.
                            case nameof(ReferencePropertyDescriptor.AccessDate):
                            case nameof(ReferencePropertyDescriptor.CreatedOn):
                            case nameof(ReferencePropertyDescriptor.ModifiedOn):
                            case "GroupByAccessDate":
                            case "GroupByOriginalCheckedBy":
                                columnConfiguration.FormatInfo = Program.Engine.Settings.General.UICulture;
                                columnConfiguration.Format     = Program.Engine.Settings.General.DateTimeFormat;
                                break;
                            default:
                                columnConfiguration.FormatInfo = Program.Engine.Settings.General.UICulture;
                                break;
                        }
                    }
                    break;
            }
            base.OnUserSettingsChanged(e);
        }
        #endregion
    } 
    #endregion
}
