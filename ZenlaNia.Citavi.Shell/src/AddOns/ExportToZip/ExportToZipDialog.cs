/*
 * Sets up and runs the reference grid that a multi-page export wizard uses to produce its
 * spreadsheet output. It also supplies static helpers that map a column key to the key of its
 * hidden "GroupBy" companion column. UpdateExcelGrid wraps a reference collection in
 * _displayCollection and binds it to mainGrid. MainGrid_InitializeLayout arranges the columns from
 * the saved reference-grid settings, and ExportToExcel writes out whatever mainGrid holds at that
 * moment, so the grid has to be filled before an export. RefreshGroupByRowDescription reads
 * _displayCollection to decide how references are counted, and MainGrid_BeforeColPosChanged stops
 * any column from being dragged in front of the mark columns.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Threading;
using System.Windows.Forms;
using Infragistics.Win;
using Infragistics.Win.UltraWinGrid;
using Infragistics.Win.UltraWinGrid.ExcelExport;
using ZenlaNia.Citavi.Settings;
using ZenlaNia.Collections;
using ZenlaNia.Logging;
using ZenlaNia.Resources;

namespace ZenlaNia.Citavi.Shell.AddOns.ExportToZip
{
    public partial class ExportToZipDialog : ProjectShellForm
    {
        /// <summary>
        /// Initializes a new instance of the <see cref="ExportToZipDialog"/> class.
        /// </summary>
        /// <param name="mainForm">The <see cref="MainForm"/>.</param>
        /// <param name="settings">The <see cref="ExporterSettings"/>.</param>
        public ExportToZipDialog(MainForm mainForm, ExporterSettings settings) : base(mainForm)
        {
            // The designer-generated controls are created first, because the field assignments
            // below and any later grid setup work on them.
            InitializeComponent();
            Owner = mainForm;
            // Taken once here, so the value records when the dialog was opened and not when an
            // export runs.
            _creationDate = DateTime.Now;
            // Asked of the Word add-in bridge once, at construction. A change in Word while the
            // dialog is open is not seen through this field.
            _isWordRunning = WordAddInBridge.IsProjectAssigned(Project);
            // The property pattern is true only when the bibliography details are non-null and
            // their citation system is InTextReferenceNumber. A null result gives false.
            _isWordRunningWithNumberStyle = WordAddInBridge.GetBibliographyDetails(Project) is { CitationSystem: ZenlaNia.Citavi.BackOffice.CitationSystem.InTextReferenceNumber };
            // The settings passed in are kept as _oldSettings. The separate _settings field is not
            // set here.
            _oldSettings = settings;
        }

        #region Methods

        #region Public Methods

        /// <summary>
        /// Maps a multi-valued column key to the key of its hidden fan-out group-by column by
        /// adding the "GroupBy" prefix. Only the sixteen keys listed below match, and matching is
        /// exact and case-sensitive. For example, "Keywords" gives "GroupByKeywords", while
        /// "keywords", "Title" or null give an empty string, so callers can test for empty.
        /// </summary>
        public static string GetGroupByFanOutReplacement(string columnKey)
        {
            if (columnKey is null)
                return string.Empty;

            switch (columnKey)
            {
                case "Authors":
                case "AuthorsOrEditorsOrOrganizations":
                case "Categories":
                case "Collaborators":
                case "Editors":
                case "Groups":
                case "Keywords":
                case "Locations":
                case "LocationsElectronic":
                case "LocationsInLibrary":
                case "LocationsInPrivateCollection":
                case "Organizations":
                case "OthersInvolved":
                case "Publishers":
                case "Tasks":
                case "Translators":
                    // Every key listed in the fall-through cases above gets the same prefix
                    // treatment.
                    return string.Concat("GroupBy", columnKey);
                default:
                    return string.Empty;
            }
        }

        /// <summary>
        /// Gets the string representing the groupby mode.
        /// </summary>
        public static string GetGroupByModeReplacement(string columnKey)
        {
            // Like the fan-out mapper, but for the nine date-like and single-valued keys below,
            // which group through a dedicated group-by-mode column. For example, "YearResolved"
            // gives "GroupByYearResolved", and any unlisted key or null gives an empty string.
            if (columnKey is null)
                return string.Empty;

            switch (columnKey)
            {
                case "AccessDate":
                case "Cover":
                case "Date":
                case "Date2":
                case "OnlineAddress":
                case "OriginalCheckedBy":
                case "OriginalPublication":
                case "Year":
                case "YearResolved":
                    return string.Concat("GroupBy", columnKey);
                default:
                    return string.Empty;
            }
        }

        #endregion Public Methods

        #region Private Methods

        /// <summary>
        /// Rewrites a group-by row's caption as its value followed by a localized reference count
        /// in parentheses. Only non-hidden data rows under the group, at any nesting depth, are
        /// counted.
        /// </summary>
        private void RefreshGroupByRowDescription(UltraGridGroupByRow groupByRow)
        {
            int countReferences = 0;
            // In fanned-out mode one reference can fill several grid rows, so the rows are turned
            // back into references and de-duplicated. For example, three visible rows of which two
            // wrap the same reference give a count of 2.
            if ((bool)_displayCollection?.IsFannedOut)
            {
                var refs = new List<Reference>();
                foreach (var i in groupByRow.Rows.GetAllNonGroupByRows())
                {
                    if (i.Hidden)
                        continue;
                    refs.Add(((ReferenceTableDisplayItem)i.ListObject).Reference);
                }
                // Distinct relies on Reference equality, so two rows that point at the same
                // reference count once.
                refs = refs.Distinct().ToList();
                countReferences = refs.Count;
            }
            else
            {
                // Without fan-out, each visible data row stands for exactly one reference.
                countReferences = groupByRow.Rows.GetAllNonGroupByRows().Count(item => !item.Hidden);
            }

            // A null value, or one whose text is empty, is shown as the localized "not available"
            // label, for example "(N/A) (5 references)".
            if (groupByRow.Value is null || string.IsNullOrEmpty(groupByRow.Value.ToString()))
            {
                string smartReferencesCountLabel = StringUtility.FormatSmart(Strings.CountReferencesLabel_Smart, countReferences);
                groupByRow.Description = string.Concat("(", Strings.NA, ")", " (", smartReferencesCountLabel, ")");
            }
            else if (groupByRow.Column.GroupByMode == GroupByMode.OutlookDate)
            {
                // For Outlook-style date grouping the grid's own caption is kept. The exception is
                // a caption that starts with the "[DayOfWeek]" placeholder and whose value parses
                // as a date; that caption is replaced by the full weekday name.
                if (DateTime.TryParse(groupByRow.Value.ToString(), out var date) && groupByRow.Description.StartsWith("[DayOfWeek]"))
                {
                    string smartReferencesCountLabel = StringUtility.FormatSmart(Strings.CountReferencesLabel_Smart, countReferences);
                    // The "dddd" format with the UI culture's DateTimeFormat gives the full
                    // localized day name, for example "Monday (3 references)".
                    groupByRow.Description = string.Concat(date.ToString("dddd", Program.Engine.Settings.General.UICulture.DateTimeFormat), " (", smartReferencesCountLabel, ")");
                }
                else
                {
                    string smartReferencesCountLabel = StringUtility.FormatSmart(Strings.CountReferencesLabel_Smart, countReferences);
                    // The grid-built caption is kept as it is and only the count is appended.
                    groupByRow.Description = string.Concat(groupByRow.Description, " (", smartReferencesCountLabel, ")");
                }
            }
            else
            {
                string smartReferencesCountLabel = StringUtility.FormatSmart(Strings.CountReferencesLabel_Smart, countReferences);

                // The three mark columns cast the group value to bool. Each gets localized
                // true/false text plus an icon: the coloured image for true and the gray image for
                // false. Every other column uses the value's ToString.
                switch (groupByRow.Column.Key)
                {
                    case "HasAttachment":
                        groupByRow.Description = ((bool)groupByRow.Value ? Strings.HasAttachment_True : Strings.HasAttachment_False) + " (" + smartReferencesCountLabel + ")";
                        groupByRow.Appearance.Image = (bool)groupByRow.Value ? Shell.Properties.Resources.Attachment : Shell.Properties.Resources.AttachmentGray;
                        break;
                    case "HasLabel1":
                        groupByRow.Description = ((bool)groupByRow.Value ? Strings.HasLabel1_True : Strings.HasLabel1_False) + " (" + smartReferencesCountLabel + ")";
                        groupByRow.Appearance.Image = ((bool)groupByRow.Value ? Shell.Properties.Resources.Label1 : Shell.Properties.Resources.Label1Gray);
                        break;
                    case "HasLabel2":
                        groupByRow.Description = ((bool)groupByRow.Value ? Strings.HasLabel2_True : Strings.HasLabel2_False) + " (" + smartReferencesCountLabel + ")";
                        groupByRow.Appearance.Image = ((bool)groupByRow.Value ? Shell.Properties.Resources.Label2 : Shell.Properties.Resources.Label2Gray);
                        break;
                    default:
                        groupByRow.Description = groupByRow.Value + " (" + smartReferencesCountLabel + ")";
                        break;
                }
            }
        }

        /// <summary>
        /// Exports to excel.
        /// </summary>
        /// <param name="filePath">The file path.</param>
        private void ExportToExcel(string filePath)
        {
            // The outlining style is set on each call, before Export writes mainGrid as it is
            // currently bound and laid out to filePath.
            gridExcelExporter.OutliningStyle = OutliningStyle.OutlineHidden;
            gridExcelExporter.Export(mainGrid, filePath);
        }

        /// <summary>
        /// Updates the excel grid.
        /// </summary>
        /// <param name="references">The references.</param>
        private void UpdateExcelGrid(NotificationCollection<Reference> references)
        {
            mainGrid.DisplayLayout.Override.RowAppearance.BorderColor = ZenlaNia.Drawing.KnownColors.DarkLineGray;
            mainGrid.DisplayLayout.GroupByBox.PromptAppearance.ForeColor = ZenlaNia.Drawing.KnownColors.FontGray;
            mainGrid.DisplayLayout.GroupByBox.ButtonBorderStyle = UIElementBorderStyle.None;
            // The group-by box is hidden unless the reference grid form settings mark it as
            // visible.
            mainGrid.DisplayLayout.GroupByBox.Hidden = Program.Settings.ReferenceGridForm.GroupByBoxVisible == false;
            // A cell still in edit mode is closed before the data source is replaced, so no
            // pending edit remains tied to the old rows.
            if (mainGrid.ActiveCell is not null && mainGrid.ActiveCell.IsInEditMode)
                mainGrid.PerformAction(UltraGridAction.ExitEditMode);
            // These three settings make the grid read-only for cells: a click selects the whole
            // row, and row selectors are not shown.
            mainGrid.AllowCellActivation = false;
            mainGrid.DisplayLayout.Override.CellClickAction = CellClickAction.RowSelect;
            mainGrid.DisplayLayout.Override.RowSelectors = Infragistics.Win.DefaultableBoolean.False;
            // A new display collection is built on every call, replacing the previous one.
            // RefreshGroupByRowDescription then counts against this new one.
            _displayCollection = new(mainGrid, references, null);
            gridBindingSource.DataSource = _displayCollection;
            // When there is no usable active row, the first visible row becomes active. If no row
            // is visible, the active row is cleared instead.
            if (mainGrid.ActiveRow is null || mainGrid.ActiveRow.Hidden)
            {
                if (mainGrid.Rows.VisibleRowCount == 0)
                    mainGrid.ActiveRow = null;
                else
                    mainGrid.Rows.GetRowAtVisibleIndex(0).Activate();
            }
            // Ensure one active reference is shown even if nothing is selected
            mainGrid.Selected.Rows.Clear();
            // After the clear above, at most one row is selected: the active one.
            if (mainGrid.ActiveRow is not null)
                mainGrid.ActiveRow.Selected = true;

            // Repaints the dialog so the restyled and rebound grid shows at once.
            Refresh();
        }

        /// <summary>
        /// Applies the saved column layout to mainGrid, or seeds a default layout when none is
        /// saved. columnDescriptorSource is the same collection as
        /// Program.Settings.ReferenceGridForm.ColumnDescriptors, so every Insert, Remove and Add
        /// below changes the stored settings.
        /// </summary>
        private void MainGrid_InitializeLayout(object sender, InitializeLayoutEventArgs e)
        {
            ColumnsCollection columns = mainGrid.DisplayLayout.Bands[0].Columns;
            ColumnDescriptorCollection columnDescriptorSource = Program.Settings.ReferenceGridForm.ColumnDescriptors;
            mainGrid.DisplayLayout.Override.GroupByColumnsHidden = Infragistics.Win.DefaultableBoolean.False;
            // The three mark columns are forced to indices 0, 1 and 2. The order matters, because
            // each Insert shifts later entries. For example, [Title, HasLabel1, Year] becomes
            // [HasAttachment, Title, HasLabel1, Year], then [HasAttachment, HasLabel2, Title,
            // HasLabel1, Year]. HasLabel1 then sits at index 3, so it is moved to index 2, giving
            // [HasAttachment, HasLabel2, HasLabel1, Title, Year].
            if (columnDescriptorSource.Any())
            {
                if (columnDescriptorSource.Contains("HasAttachment"))
                {
                    if (columnDescriptorSource.IndexOf("HasAttachment") != 0)
                    {
                        // A mark column moved this way is re-inserted with width 25, so its saved
                        // width is replaced.
                        columnDescriptorSource.Remove("HasAttachment");
                        columnDescriptorSource.Insert(0, "HasAttachment", 25);
                    }
                }
                else
                {
                    columnDescriptorSource.Insert(0, "HasAttachment", 25);
                }
                if (columnDescriptorSource.Contains("HasLabel2"))
                {
                    if (columnDescriptorSource.IndexOf("HasLabel2") != 1)
                    {
                        columnDescriptorSource.Remove("HasLabel2");
                        columnDescriptorSource.Insert(1, "HasLabel2", 25);
                    }
                }
                else
                {
                    columnDescriptorSource.Insert(1, "HasLabel2", 25);
                }
                if (columnDescriptorSource.Contains("HasLabel1"))
                {
                    if (columnDescriptorSource.IndexOf("HasLabel1") != 2)
                    {
                        columnDescriptorSource.Remove("HasLabel1");
                        columnDescriptorSource.Insert(2, "HasLabel1", 25);
                    }
                }
                else
                {
                    columnDescriptorSource.Insert(2, "HasLabel1", 25);
                }
                // Restore column widths and their visible position
                for (int i = 0; i < Program.Settings.ReferenceGridForm.ColumnDescriptors.Count; i++)
                {
                    ZenlaNia.Citavi.Settings.ColumnDescriptor column = Program.Settings.ReferenceGridForm.ColumnDescriptors[i];
                    if (columns.Exists(column.Key))
                    {
                        // A descriptor at index i gets visible position i + 1. A descriptor whose
                        // key has no grid column is skipped but still uses up its index, so the
                        // positions can have gaps.
                        columns[column.Key].Header.VisiblePosition = i + 1;
                        columns[column.Key].Width = column.Width;
                        // Only the Disabled indicator is applied here. Ascending and descending
                        // sorts are rebuilt through SortedColumns further down.
                        if (column.SortIndicator == ColumnSortIndicator.Disabled)
                            columns[column.Key].SortIndicator = SortIndicator.Disabled;
                    }
                }
            }
            else
            {
                // Default grid columns
                List<ColumnDescriptor> defaultColumnDescriptors = new List<ColumnDescriptor>
                {
                    new ColumnDescriptor("HasAttachment", 1, 25),
                    new ColumnDescriptor("HasLabel2", 2, 25),
                    new ColumnDescriptor("HasLabel1", 3, 25),
                    new ColumnDescriptor("AuthorsOrEditorsOrOrganizations", 4, 220),
                    new ColumnDescriptor("YearResolved", 5, 80),
                    new ColumnDescriptor("Title", 6, 280),
                    new ColumnDescriptor("Subtitle", 7, 200),
                    new ColumnDescriptor("ReferenceType", 8, 90),
                    new ColumnDescriptor("Edition", 9, 100),
                    new ColumnDescriptor("PlaceOfPublication", 10, 120),
                    new ColumnDescriptor("Publishers", 11, 210),
                    new ColumnDescriptor("Isbn", 12, 120),
                    new ColumnDescriptor("Periodical", 13, 120),
                    new ColumnDescriptor("Doi", 14, 70),
                    new ColumnDescriptor("Volume", 15, 50),
                    new ColumnDescriptor("Number", 16, 50),
                    new ColumnDescriptor("Date", 17, 50),
                    new ColumnDescriptor("PageRange", 18, 50)
                };
                // The counter advances only for columns that exist in the grid, so the default
                // positions run from 1 with no gaps. Each placed column is also added to the
                // settings, and the next layout then takes the saved-descriptor branch.
                int visiblePosition = 0;
                foreach (var columnDescriptor in defaultColumnDescriptors)
                {
                    if (columns.Exists(columnDescriptor.Key))
                    {
                        columns[columnDescriptor.Key].Header.VisiblePosition = ++visiblePosition;
                        columns[columnDescriptor.Key].Width = columnDescriptor.Width;
                        Program.Settings.ReferenceGridForm.ColumnDescriptors.Add(columnDescriptor.Key, columnDescriptor.Width);
                    }
                }
            }

            foreach (UltraGridColumn column in columns)
            {
                // The hidden GroupBy helper columns are always hidden. Any other column is visible
                // only when the settings hold a descriptor for it, and only those columns get the
                // reference property comparer.
                if (ReferenceTableDisplayItem.IsGroupByFanOutKey(column.Key) || ReferenceTableDisplayItem.IsGroupByModeKey(column.Key))
                {
                    column.Hidden = true;
                }
                else
                {
                    column.Hidden = !Program.Settings.ReferenceGridForm.ColumnDescriptors.Contains(column.Key);
                    column.SortComparer = UltraGridCellReferencePropertyComparer.Default;
                }
            }
            // GroupBy comparer for columns
            columns["GroupByCategories"].GroupByComparer = new CategoryGroupByRowComparer(Project);
            // The mark columns and the rating column are drawn by dedicated embeddable editors
            // rather than as plain cell text.
            columns["HasAttachment"].Editor = new HasAttachmentEmbeddableEditor();
            columns["HasLabel1"].Editor = new Label1EmbeddableEditor();
            columns["HasLabel2"].Editor = new Label2EmbeddableEditor();
            columns["Rating"].Editor = new RatingEmbeddableEditor();
            // This query is deferred, so Any, Count and each ElementAtOrDefault below run it again
            // against the current descriptors. It picks every descriptor whose indicator is
            // anything other than None and orders them by SortIndex.
            var sortedColumns = columnDescriptorSource
                .Where(item => item.SortIndicator is not ColumnSortIndicator.None)
                .OrderBy(item => item.SortIndex);

            if (sortedColumns.Any())
            {
                // The grid's existing sort is cleared first, so the saved order fully replaces it
                // instead of being added to it.
                mainGrid.DisplayLayout.Bands[0].SortedColumns.Clear();
                for (int i = 0; i < sortedColumns.Count(); i++)
                {
                    var columnDescriptor = sortedColumns.ElementAtOrDefault(i);
                    if (columnDescriptor is null)
                        continue;
                    if (columns.Exists(columnDescriptor.Key))
                    {
                        bool isDescending = columnDescriptor.SortIndicator == ColumnSortIndicator.Descending;
                        // The third argument marks the column as a group-by column, so saved
                        // grouping is restored together with the sort direction.
                        mainGrid.DisplayLayout.Bands[0].SortedColumns.Add(columnDescriptor.Key, isDescending, columnDescriptor.IsGroupByColumn);
                        if (columnDescriptor.IsGroupByColumn)
                        {
                            // The list is created on first use and filled in the same order as the
                            // saved group-by columns.
                            if (_previousGroupByColumns is null)
                                _previousGroupByColumns = new List<UltraGridColumn>();
                            _previousGroupByColumns.Add(mainGrid.DisplayLayout.Bands[0].Columns[columnDescriptor.Key]);
                        }
                    }
                }
            }
        }

        /// <summary>
        /// Cancels a user drag that would drop a column in front of the visible mark columns.
        /// Position changes other than a move are let through untouched.
        /// </summary>
        private void MainGrid_BeforeColPosChanged(object sender, BeforeColPosChangedEventArgs e)
        {
            if (e.ColumnPosChangedType is not ColumnPosChangedType.Moved)
                return;
            // offset counts the mark columns that are currently visible, from 0 to 3. With all
            // three visible the offset is 3, so a drop at visible position 3 or lower is refused
            // and position 4 is allowed.
            int offset = 0;
            ColumnsCollection columns = mainGrid.DisplayLayout.Bands[0].Columns;
            if (!columns["HasAttachment"].Hidden)
                offset += 1;
            if (!columns["HasLabel1"].Hidden)
                offset += 1;
            if (!columns["HasLabel2"].Hidden)
                offset += 1;
            // Only the first dragged header is checked. The move is cancelled before it happens
            // and a message explains why.
            if (e.ColumnHeaders[0].VisiblePosition < offset + 1)
            {
                e.Cancel = true;
                MessageBox.Show(this, Strings.CannotMoveColumnBeforeMarks, ProductName, MessageBoxButtons.OK, MessageBoxIcon.Information);
            }
        }

        #endregion Private Methods

        #endregion Methods

        #region Fields

        #region Private Fields
        /// <summary>
        /// Set by UpdateExcelGrid, and read by RefreshGroupByRowDescription to decide between
        /// counting references and counting rows.
        /// </summary>
        private ReferenceTableDisplayCollection _displayCollection;
        /// <summary>
        /// Filled by MainGrid_InitializeLayout with the columns that the saved layout marks as
        /// group-by columns.
        /// </summary>
        private List<UltraGridColumn> _previousGroupByColumns;
        private bool _wasGroupByChange;
        private bool _gridUpdateBegunOnBeforeSortChange;

        #endregion Private Fields
        #endregion Fields

        #region UI_global

        #region details_panel

        private System.Windows.Forms.Panel redrawPanel;
        private ZenlaNia.Controls.Label tab_lbl_title;
        private System.Windows.Forms.Panel paddingPanel;
        private ZenlaNia.Citavi.Shell.Controls.Help.CitaviHelpBox helpBox;
        private ZenlaNia.Controls.Button cancelledButton;

        #endregion details_panel

        #region button_panel

        private System.Windows.Forms.Panel contentPanel;

        /// <summary>
        /// Navigation buttons for moving between the wizard's tab pages.
        /// </summary>
        private ImageButton2 backButton;
        private ImageButton2 nextButton;

        #endregion button_panel

        #endregion UI_global

        #region UI_tabPages

        #region ultraTabSharedControlsPage_panel

        private ZenlaNia.Controls.CheckBox welcomePage_chb_ShowNotAgain;

        #endregion ultraTabSharedControlsPage_panel

        #region mainTabControl

        /// <summary>
        /// Hosts the wizard pages whose controls are declared in the regions below.
        /// </summary>
        private Infragistics.Win.UltraWinTabControl.UltraTabControl mainTabControl;
        private Infragistics.Win.UltraWinTabControl.UltraTabSharedControlsPage ultraTabSharedControlsPage1;

        #region welcomePage

        private Infragistics.Win.UltraWinTabControl.UltraTabPageControl welcomePage;
        private System.Windows.Forms.Label welcomePage_lbl_Steps;
        private System.Windows.Forms.Label welcomePage_lbl_Information;

        #endregion welcomePage

        #region selectExportSourcePage

        private Infragistics.Win.UltraWinTabControl.UltraTabPageControl selectExportSourcePage;
        private ZenlaNia.Controls.RadioButton selectExportSourcePage_rb_useCurrentReferenceSelection;
        private ZenlaNia.Controls.RadioButton selectExportSourcePage_rb_useBibliography;

        #endregion selectExportSourcePage

        #region selectDataFormatPage

        private Infragistics.Win.UltraWinTabControl.UltraTabPageControl selectDataFormatPage;
        private System.Windows.Forms.Panel selectDataFormatPage_panel_dataFormat;
        private System.Windows.Forms.Label selectDataFormatPage_lb_DataFormat;
        private ZenlaNia.Controls.CheckBox selectDataFormatPage_chb_pdfFile;
        private ZenlaNia.Controls.CheckBox selectDataFormatPage_chb_wordFile;

        private ZenlaNia.Controls.CheckBox selectDataFormatPage_chb_bibliography;
        private ZenlaNia.Controls.CheckBox selectDataFormatPage_chb_excelFile;
        private ZenlaNia.Controls.CheckBox selectDataFormatPage_chb_risFile;
        private ZenlaNia.Controls.CheckBox selectDataFormatPage_chb_citaviFile;

        #endregion selectDataFormatPage

        #region selectAttachmentSchemaPage

        private Infragistics.Win.UltraWinTabControl.UltraTabPageControl selectAttachmentSchemaPage;
        private System.Windows.Forms.Panel selectAttachmentSchemaPage_panel_exportAttachments;
        private System.Windows.Forms.Label selectAttachmentSchemaPage_lbl_previewNamingSchema;
        private ZenlaNia.Controls.CheckBox selectAttachmentSchemaPage_chb_addTocEntryNumber;
        private ZenlaNia.Controls.RadioButton selectAttachmentSchemaPage_rdb_attachmentsOfUsedKnowledgeItems;
        private ZenlaNia.Controls.RadioButton selectAttachmentSchemaPage_rdb_attachmentsOfMainDocument;
        private ZenlaNia.Controls.RadioButton selectAttachmentSchemaPage_rdb_allAttachments;

        private ZenlaNia.Controls.CheckBox selectAttachmentSchemaPage_chb_updateMetaDataInPDF;
        private ZenlaNia.Controls.RadioButton selectAttachmentSchemaPage_rdb_RenameAttachmentsViaTemplate;
        private ZenlaNia.Controls.Button selectAttachmentSchemaPage_btn_importSchemaTemplate;
        private ZenlaNia.Controls.CheckBox selectAttachmentSchemaPage_chb_saveAnnotationsInPDF;
        private ZenlaNia.Controls.CheckBox selectAttachmentSchemaPage_chb_exportAttachments;

        #endregion selectAttachmentSchemaPage

        #region selectMoreDataPage

        private Infragistics.Win.UltraWinTabControl.UltraTabPageControl selectMoreDataPage;

        private System.Windows.Forms.Panel selectMoreDataPage_panel_showIfNotOnlyRis;

        private ZenlaNia.Controls.CheckBox selectMoreDataPage_chb_cover;
        private ZenlaNia.Controls.CheckBox selectMoreDataPage_chb_tasks;
        private ZenlaNia.Controls.CheckBox selectMoreDataPage_chb_toc;
        private ZenlaNia.Controls.CheckBox selectMoreDataPage_groups;
        private ZenlaNia.Controls.CheckBox selectMoreDataPage_chb_categories;
        private ZenlaNia.Controls.CheckBox selectMoreDataPage_chb_rating;
        private ZenlaNia.Controls.CheckBox selectMoreDataPage_chb_citations;
        private ZenlaNia.Controls.CheckBox selectMoreDataPage_chb_abstract;
        private ZenlaNia.Controls.CheckBox selectMoreDataPage_chb_locationsInWeb;
        private ZenlaNia.Controls.CheckBox selectMoreDataPage_chb_keywords;
        private ZenlaNia.Controls.CheckBox selectMoreDataPage_chb_notices;
        private System.Windows.Forms.Label selectMoreDataPage_lbl_userTocInformation;

        #endregion selectMoreDataPage

        #region selectExportTargetPage

        private Infragistics.Win.UltraWinTabControl.UltraTabPageControl selectExportTargetPage;
        private ZenlaNia.Controls.Button selectExportTargetPage_btn_chooseDirectoryTarget;
        private ZenlaNia.Controls.TextEditor selectExportTargetPage_txt_directoryTarget;
        private ZenlaNia.Controls.Button selectExportTargetPage_btn_chooseZipTarget;
        private ZenlaNia.Controls.TextEditor selectExportTargetPage_txt_zipTarget;
        private ZenlaNia.Controls.RadioButton selectExportTargetPage_rdb_directoryTarget;
        private ZenlaNia.Controls.RadioButton selectExportTargetPage_rdb_zipTarget;

        #endregion selectExportTargetPage

        #region statusPage

        private Infragistics.Win.UltraWinTabControl.UltraTabPageControl statusPage;
        /// <summary>
        /// Set in the constructor to the moment the dialog was created.
        /// </summary>
        private System.DateTime _creationDate;
        /// <summary>
        /// Set in the constructor from the Word add-in bridge.
        /// </summary>
        private bool _isWordRunning;
        /// <summary>
        /// Set in the constructor: true only when Word reports a numeric in-text citation system
        /// for this project.
        /// </summary>
        private bool _isWordRunningWithNumberStyle;
        private bool _isNavigating;
        private bool _isExporterRunning;
        private bool _showStartPage;
        private int _tabIndex;
        private string _importTemplatePath;
        private string _templateFolder;
        private Exception _exportException;
        private CancellationTokenSource _cancellationTokenSource;
        private BatchLogger _logger;

        #endregion statusPage

        #region resultPage

        private Infragistics.Win.UltraWinTabControl.UltraTabPageControl resultPage;

        #endregion resultPage

        #region excelPage

        private Infragistics.Win.UltraWinTabControl.UltraTabPageControl excelPage;

        #endregion excelPage

        #endregion mainTabControl

        #region bibliographyOptionsPanel

        private System.Windows.Forms.Panel selectAttachmentSchemaPage_panel_bibliography;
        private TextEditor2 selectAttachmentSchemaPage_txt_Seperator;
        private System.Windows.Forms.Label selectAttachmentSchemaPage_lb_Seperator;
        private System.Windows.Forms.Label selectAttachmentSchemaPage_lb_Preview;

        #endregion bibliographyOptionsPanel

        #region freeTextfieldsPanel

        private System.Windows.Forms.Panel selectMoreDataPage_panel_showIfOnlyRis;

        #endregion freeTextfieldsPanel

        #region mainGrid

        /// <summary>
        /// The grid that UpdateExcelGrid binds through gridBindingSource and that gridExcelExporter
        /// writes out.
        /// </summary>
        private ZenlaNia.Controls.UltraGrid mainGrid;
        private Infragistics.Win.UltraWinGrid.ExcelExport.UltraGridExcelExporter gridExcelExporter;
        private BindingSource gridBindingSource;

        #endregion mainGrid
        private System.Windows.Forms.Label selectMoreDataSeparator;
        private System.Windows.Forms.TextBox statusPage_txt_status;
        private System.Windows.Forms.ProgressBar statusPage_pb_progress;
        private System.Windows.Forms.ProgressBar statusPage_pb_sub_progress;
        private System.Windows.Forms.Label resultPage_lbl_message;
        private TreeView selectMoreDataPage_trv_freeTextfields;
        private System.Windows.Forms.Label selectAttachmentSchemaPage_Separator;
        private System.Windows.Forms.LinkLabel resultPage_lbl_OpenPath;
        private System.Windows.Forms.Label resultPage_lbl_Statistics;
        private System.Windows.Forms.Label selectMoreDataPage_lbl_Header1;
        private System.Windows.Forms.Label selectMoreDataPage_lbl_Header2;
        private System.Windows.Forms.Panel selectDataFormatPage_pnl_fileNames;
        private System.Windows.Forms.Label selectDataFormatPage_lbl_previewFileName;
        private System.Windows.Forms.Label selectDataFormatPage_lbl_previewFileNameCaption;
        private System.Windows.Forms.Panel selectDataFormatPage_pnl_addDateTime;
        private System.Windows.Forms.RadioButton selectDataFormatPage_rdb_addDateTime;
        private System.Windows.Forms.RadioButton selectDataFormatPage_rdb_addDate;
        private System.Windows.Forms.CheckBox selectDataFormatPage_chb_addDateTime;
        private System.Windows.Forms.TextBox selectDataFormatPage_txb_freeName;
        private System.Windows.Forms.RadioButton selectDataFormatPage_rdb_freeName;
        private System.Windows.Forms.RadioButton selectDataFormatPage_rdb_projectName;
        private System.Windows.Forms.Label selectDataFormatPage_lbl_fileNames;
        private System.Windows.Forms.LinkLabel resultPage_ll_showLog;
        private System.Windows.Forms.Label selectExportTargetPage_lbl_directoryTarget;
        private System.Windows.Forms.Label selectExportTargetPage_lbl_zipTargetDirectory;
        private System.Windows.Forms.CheckBox selectDataFormatPage_chb_risFile_excludeParentReferences;
        private System.Windows.Forms.Panel pdfRenameOptions_panel;
        private ZenlaNia.Controls.RadioButton selectAttachmentSchemaPage_rdb_RenameAttachmentsByTitle;
        private ZenlaNia.Controls.RadioButton selectAttachmentSchemaPage_rdb_RenameAttachmentsByAuthorYear;
        private ZenlaNia.Controls.RadioButton selectAttachmentSchemaPage_rdb_RenameAttachmentsByAuthorTitle;
        private ZenlaNia.Controls.RadioButton selectAttachmentSchemaPage_rdb_RenameAttachmentsByAuthorYearTitle;
        private System.Windows.Forms.Label selectAttachmentSchemaPage_lbl_PreferencesToRenameAttachments;
        private ZenlaNia.Controls.RadioButton selectAttachmentSchemaPage_rdb_DontRename;
        private ZenlaNia.Controls.Button selectAttachmentSchemaPage_btn_CustomizeCitationKeys;
        private ZenlaNia.Controls.RadioButton selectAttachmentSchemaPage_rdb_RenameAttachmentsViaCustomTemplate;
        private ZenlaNia.Controls.TextEditor selectAttachmentSchemaPage_txt_CurrentTemplateName;
        private ZenlaNia.Controls.TextEditor selectAttachmentSchemaPage_txt_CustomTemplateName;

        #region Properties
        private ExporterSettings _settings;
        /// <summary>
        /// Holds the ExporterSettings instance passed to the constructor.
        /// </summary>
        private ExporterSettings _oldSettings;
        private ExporterStatistics _statistics;
        /// <summary>
        /// Standard Windows Forms designer container for components that the form disposes.
        /// </summary>
        private System.ComponentModel.IContainer components = null;

        #endregion Properties
    }
    #endregion UI_tabPages
}
