/*
 * A form that shows the project's periodicals in a three-band grid, where each periodical row can
 * expand into an additional-information row and a list of its references, and runs the commands
 * for that list. OnLoad shows or hides tools by project permission, binds the grid to a display
 * collection over Project.Periodicals and selects a starting row. Toolbar and shortcut commands
 * arrive through PerformCommand, and most of them read the selection through
 * GetSelectedPeriodicals or GetSelectedReferences. The drag handlers share the highlighted row
 * field and let periodicals be dropped onto another periodical to merge them. While the grid's
 * type-ahead buffer is non-empty, the GoTo editor mirrors it.
 */
using Infragistics.Win;
using Infragistics.Win.UltraWinGrid;
using Infragistics.Win.UltraWinToolbars;
using ZenlaNia.ApplicationInsights;
using ZenlaNia.Citavi.Composition;
using ZenlaNia.Citavi.Shell.Controls.Help;
using ZenlaNia.Citavi.Shell.Properties;
using ZenlaNia.Citavi.WordAddIn;
using ZenlaNia.Controls;
using ZenlaNia.Drawing;
using ZenlaNia.Resources;
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Drawing;
using System.Drawing.Imaging;
using System.Linq;
using System.Windows.Forms;

namespace ZenlaNia.Citavi.Shell
{
    public partial class PeriodicalList : ProjectShellForm
    {
        #region Variables

        /// <summary>
        /// Periodical passed to the constructor; OnLoad reads it once to choose the starting row,
        /// and when it is null the first grid row is selected instead.
        /// </summary>
        private Periodical _initiallyActiveListItem;

        /// <summary>
        /// Top-level row currently tinted during a drag. DragOver sets it, and DragOver, DragLeave
        /// and the finally block of DragDrop reset its appearance, so only one row carries the tint
        /// at a time.
        /// </summary>
        private UltraGridRow _dragOverRow;

        #endregion

        #region Properties

        /// <summary>
        /// Tells the base form which hosting slot this window is, so the add-ons in AddOns are
        /// matched to it; OnLoad calls OnHostingFormLoaded on each of them.
        /// </summary>
        protected override AddOnHostingForm AddOnHostingForm => AddOnHostingForm.PeriodicalList;

        #endregion

        #region Constructors

        /// <summary>
        /// Opens the list with no preselected periodical, so OnLoad falls back to activating the
        /// first row.
        /// </summary>
        public PeriodicalList(ProjectShell projectShell) : this(projectShell, null) { }

        /// <summary>
        /// The active item is only stored here, because the grid has no data source until OnLoad
        /// binds it; selecting the row now would find nothing.
        /// </summary>
        public PeriodicalList(ProjectShell projectShell, Periodical activeListItem)
            : base(projectShell)
        {
            // InitializeComponent must run before the field assignment and before anything touches
            // mainGrid, goToEditor or toolbarsManager, since it is what creates them.
            this.InitializeComponent();

            this._initiallyActiveListItem = activeListItem;
        }


        #endregion

        #region Methods

        #region ActivateAndSelect

        /// <summary>
        /// Can also be called from outside once the form is loaded, to bring a given periodical's
        /// row into view and select it.
        /// </summary>
        public void ActivateAndSelect(Periodical activeListItem)
        {
            // Any failure while locating the row is tracked as a warning and swallowed, so a
            // periodical that is not in the grid never breaks the caller.
            try
            {
                if (activeListItem == null) return;

                // Searches by the Periodical entity, with PeriodicalListDisplayItem as the row's
                // list object type, so callers can pass the model object rather than a grid row.
                this.mainGrid.ActivateAndSelectRowWithListObject<Periodical, PeriodicalListDisplayItem>(activeListItem);
            }
            catch (Exception exception)
            {
                exception.TrackException(SeverityLevel.Warning, ExceptionFlow.User);
            }
        }

        #endregion

        #region ChangeColorScheme

        /// <summary>
        /// The grid is recoloured before the base form handles the rest of the scheme change.
        /// </summary>
        protected override void ChangeColorScheme(ColorScheme colorScheme)
        {
            mainGrid.ChangeColorScheme(colorScheme);

            base.ChangeColorScheme(colorScheme);
        }

        #endregion

        #region Copy 

        /// <summary>
        /// Writes the selected top-level periodicals to the clipboard in the configured output
        /// format; nothing happens when only child rows or no rows are selected.
        /// </summary>
        private void Copy()
        {
            var periodicals = GetSelectedPeriodicals();

            if (!periodicals.Any()) return;

            // The composer gets a clone of the composition from the output settings, so anything
            // done to it during this copy works on the copy and not on the settings object.
            var periodicalCollectionComposer = new PeriodicalCollectionComposer(Program.Engine, periodicals);
            periodicalCollectionComposer.PeriodicalComposition = Program.Settings.Output.PeriodicalComposition.Clone();

            // The output helper is owned by this method and disposed right after the clipboard
            // write.
            using (var outputHelper = new OutputHelper(this, periodicalCollectionComposer))
                outputHelper.OutputToClipboard();
        }

        #endregion

        #region Delete

        /// <summary>
        /// Deletes the selected periodicals after confirmation, but only when none of them is still
        /// used by a reference; one used periodical blocks the whole batch.
        /// </summary>
        private void Delete()
        {
            var periodicals = GetSelectedPeriodicals();

            if (!periodicals.Any()) return;

            // Example: selecting three periodicals where only the second has references sets this
            // to true, so the info message is shown and none of the three is removed.
            var containsReferences = periodicals.Any(periodical => periodical.References.Any());

            if (containsReferences)
            {
                // The smart format gets the count and the first selected periodical's name, so the
                // message can name a single item or speak of several.
                var text = StringUtility.FormatSmart(Strings.CannotDeletePeriodicalsInUse_Smart, periodicals.Count(), periodicals[0].Name);
                MessageBox.Show(this, text, this.ProductName, MessageBoxButtons.OK, MessageBoxIcon.Asterisk);
            }
            else
            {
                var text = StringUtility.FormatSmart(Strings.DeletePeriodicals_Smart, periodicals.Count(), periodicals[0].Name);
                
                // Button2 makes Cancel the default, so pressing Enter on the prompt does not
                // delete; any result other than OK leaves the collection untouched.
                if (MessageBox.Show(this, text, this.ProductName, MessageBoxButtons.OKCancel, MessageBoxIcon.None, MessageBoxDefaultButton.Button2) != DialogResult.OK) return;

                // Remembers whether an outer caller already suspended grid painting, so this
                // method only ends an update it began itself and never ends someone else's.
                var mainGridWasUpdating = mainGrid.IsUpdating;

                try
                {
                    this.Cursor = Cursors.WaitCursor;
                    
                    if (!mainGridWasUpdating)
                        mainGrid.BeginUpdate();

                    // All periodicals are removed in one range call while the grid is suspended,
                    // so the grid redraws once after the whole removal.
                    Project.Periodicals.RemoveRange(periodicals);
                }
                finally
                {
                    // Runs even when RemoveRange throws, so the grid never stays suspended and the
                    // cursor always returns to the default.
                    if (!mainGridWasUpdating)
                        mainGrid.EndUpdate();

                    this.Cursor = Cursors.Default;
                }
            }
        }

        #endregion

        #region Dispose

        /// <summary>
        /// Disposes the designer container, which owns the binding source and the toolbars manager
        /// created with it, before the base form cleans up.
        /// </summary>
        protected override void Dispose(bool disposing)
        {
            if (disposing)
            {
                //Dispose managed resources here
                if (this.components != null) this.components.Dispose();
            }

            //Call Dispose on your base class
            base.Dispose(disposing);
        }

        #endregion

        #region GetSelectedPeriodicals

        /// <summary>
        /// Returns the source periodicals for the selected rows, or an empty list when nothing is
        /// selected or the first selected row is not a top-level periodical row.
        /// </summary>
        public List<Periodical> GetSelectedPeriodicals()
        {
            // Only the first selected row's band is checked; band 0 is the periodical band, while
            // band 1 and 2 are its additional-information and references children.
            if (mainGrid.Selected.Rows.Count == 0 || mainGrid.Selected.Rows[0].Band.Index != 0)
                return new List<Periodical>();

            return mainGrid.Selected.Rows.GetSourceItems<Periodical, PeriodicalListDisplayItem>();
        }

        #endregion

        #region GetSelectedReferences

        /// <summary>
        /// Mirror of GetSelectedPeriodicals for the child band keyed References, returning the
        /// referenced entities behind those rows.
        /// </summary>
        public List<Reference> GetSelectedReferences()
        {
            // Compared by the band key, not by index, because the references band and the
            // additional-information band share the same depth under band 0.
            if (mainGrid.Selected.Rows.Count == 0 || mainGrid.Selected.Rows[0].Band.Key.Equals("References", StringComparison.Ordinal) == false)
                return new List<Reference>();

            return mainGrid.Selected.Rows.GetSourceItems<Reference, KeyedEntityListReferenceDisplayItem>();
        }

        #endregion

        #region Localize

        /// <summary>
        /// Sets the references band header and the GoTo placeholder text from the resource tables
        /// before the base form localises the rest.
        /// </summary>
        public override void Localize()
        {
            this.mainGrid.DisplayLayout.Bands["References"].Header.Caption = Entities.Periodical_References;
            this.goToEditor.DefaultText = Strings.GoTo;

            base.Localize();
        }

        /// <summary>
        /// Runs after the base so the captions set here replace any shared captions the base
        /// assigned.
        /// </summary>
        protected override void LocalizeToolbars()
        {
            base.LocalizeToolbars();

            ((UltraToolbar)this.toolbarsManager.Toolbars["Standard"]).Tools["Merge"].InstanceProps.Caption = Tools.Merge_ToolbarInstance;
            // Shared caption, so every instance of this tool in menus and context menu gets the
            // same text.
            this.MainToolbarsManager.Tools["ImportFromCitaviProject"].SharedProps.Caption = Tools.ImportFromCitaviProject;
        }

        #endregion

        #region OnBeforeShortcutKeyProcessed

        /// <summary>
        /// Stops Delete and EditItem shortcuts from firing while the GoTo editor has focus, so keys
        /// typed there do not act on the grid selection.
        /// </summary>
        protected override void OnBeforeShortcutKeyProcessed(BeforeShortcutKeyProcessedEventArgs e)
        {
            switch (e.Tool.Key)
            {
                case "Delete":
                // EditItem is included because OnLoad binds it to the Enter key, which the user
                // also presses inside the GoTo editor.
                case "EditItem":
                    {
                        if (this.goToEditor.ContainsFocus)
                            e.Cancel = true;

                        break;
                    }
            }

            // The base still sees the event, with Cancel already set, so it can add its own
            // handling.
            base.OnBeforeShortcutKeyProcessed(e);
        }

        #endregion

        #region OnClosing

        /// <summary>
        /// Unsubscribes from type-ahead and detaches both data sources before the base closes the
        /// form, so the grid stops tracking the project's periodical collection.
        /// </summary>
        protected override void OnClosing(CancelEventArgs e)
        {
            this.ObserveMainGrid(false);
            this.mainGrid.DataSource = null;
            this.mainGridBindingSource.DataSource = null;

            base.OnClosing(e);
        }

        #endregion

        #region OnLoad

        protected override void OnLoad(EventArgs e)
        {
            // Only a read-write permission counts as editor; any other resolved permission hides
            // or disables every tool that changes periodicals.
            var isEditor = Project.DesktopProjectConfiguration.Permissions.PermissionResolved == ProjectPermissionResolved.ReadWrite;

            // Tool changes are batched between BeginUpdate and EndUpdate so the toolbars are laid
            // out once.
            this.toolbarsManager.BeginUpdate();

            if (!isEditor)
            {
                this.toolbarsManager.Tools["Cut"].SharedProps.Enabled = false;
                this.toolbarsManager.Tools["Cut"].SharedProps.Visible = false;

                // Delete, Merge and Paste are only hidden here; UpdateToolbars also keeps them
                // disabled for non-editors on every refresh.
                this.toolbarsManager.Tools["Delete"].SharedProps.Visible = false;

                this.toolbarsManager.Tools["ImportFromCitaviProject"].SharedProps.Enabled = false;
                this.toolbarsManager.Tools["ImportFromCitaviProject"].SharedProps.Visible = false;
                this.toolbarsManager.Tools["PeriodicalsMenu"].SharedProps.Enabled = false;
                this.toolbarsManager.Tools["PeriodicalsMenu"].SharedProps.Visible = false;

                this.toolbarsManager.Tools["Merge"].SharedProps.Visible = false;

                this.toolbarsManager.Tools["New"].SharedProps.Enabled = false;
                this.toolbarsManager.Tools["New"].SharedProps.Visible = false;

                this.toolbarsManager.Tools["Paste"].SharedProps.Visible = false;
            }

            // These keys are set in code through a cast because the Shortcut enum has no named
            // member for plain Enter or for Ctrl+Shift+Alt with an arrow.
            this.toolbarsManager.Tools["EditItem"].SharedProps.Shortcut = (Shortcut)Keys.Enter;
            this.toolbarsManager.Tools["CollapseAll"].SharedProps.Shortcut = (Shortcut)(Keys.Control | Keys.Shift | Keys.Alt | Keys.Left);
            this.toolbarsManager.Tools["ExpandAll"].SharedProps.Shortcut = (Shortcut)(Keys.Control | Keys.Shift | Keys.Alt | Keys.Right);
            // Passes false to EndUpdate, as the toolbars manager requires to close the batch.
            this.toolbarsManager.EndUpdate(false);

            this.verticalLinePanel.BackColor = KnownColors.LightLineGray;

            // Enable auto-sort for periodicals
            if (this.Project.Periodicals.AutoSort == false)
            {
                // Notifications are suspended while AutoSort is switched on and then resumed with
                // both flags false, so turning on sorting does not raise its own round of change
                // events.
                this.Project.Periodicals.SuspendNotification();
                this.Project.Periodicals.AutoSort = true;
                this.Project.Periodicals.ResumeNotification(false, false);
            }

            // The display collection wraps the project's live periodicals and gets the grid too;
            // SelectUnused relies on grid list indexes matching indexes in Project.Periodicals.
            this.mainGridBindingSource.DataSource = new PeriodicalListDisplayCollection(this.mainGrid, this.Project.Periodicals);
            // Type-ahead searches the Name column, the one the designer places first in the
            // periodical band.
            this.mainGrid.ColumnForTypeAhead = this.mainGrid.GetColumnWithKey("Name");

            // Type-ahead observation starts only after the data is bound, and OnClosing stops it
            // again.
            this.ObserveMainGrid(true);

            // Starting row is picked after binding: the periodical passed to the constructor if
            // there was one, otherwise the first row.
            if (this._initiallyActiveListItem != null)
                this.ActivateAndSelect(this._initiallyActiveListItem);
            else
                this.mainGrid.ActivateAndSelectFirstRow();

            // Add-ons are told about the form only after the base load has run, so they see a
            // fully loaded and bound form.
            base.OnLoad(e);

            foreach (var addOn in this.AddOns)
                addOn.OnHostingFormLoaded(this);
        }

        #endregion

        #region ObserveMainGrid

        /// <summary>
        /// Attaches the type-ahead handler when start is true and detaches it when false; OnLoad
        /// and OnClosing call it once each, so the handler is not added twice.
        /// </summary>
        private void ObserveMainGrid(bool start)
        {
            if (start)
                this.mainGrid.TypeAheadBufferChanged += this.mainGrid_TypeAheadBufferChanged;
            else
                this.mainGrid.TypeAheadBufferChanged -= this.mainGrid_TypeAheadBufferChanged;
        }

        #endregion

        #region PerformCommand

        /// <summary>
        /// Dispatches toolbar, menu and shortcut commands by tool key. Cases that return early skip
        /// base.PerformCommand, while every case that breaks falls through to it.
        /// </summary>
        protected override async void PerformCommand(string key, ToolBase tool, ListToolItem listToolItem, object tag)
        {
            // Because the method is async void, this try block is where failures end, including
            // those from the awaited import; they go to HandlePerformCommandException.
            try
            {
                switch (key)
                {
                    case "ApplyRelatedReferencesAsSelection":
                        // Distinct keeps a reference that cites two of the selected periodicals in
                        // the filter only once.
                        var references = GetSelectedPeriodicals().SelectMany(periodical => periodical.References).Distinct();
                        // The filter is applied in the reference editor of the primary main
                        // window, which is switched to that workspace and then activated.
                        var mainForm = ProjectShell.PrimaryMainForm as MainForm;
                        mainForm.ActiveWorkspace = MainFormWorkspace.ReferenceEditor;

                        // Filter built from the gathered references and labelled with the
                        // periodical-list tool caption, so the reference editor shows only
                        // references of the selected periodicals.
                        var referenceFilter = new ReferenceFilter(references, Tools.ListOfPeriodicals, false);
                        mainForm.ReferenceEditorFilterSet.Filters.Add(referenceFilter);

                        Program.ActivateForm(mainForm);
                        break;
                    case "Close":
                        this.Close();
                        break;
                    case "CollapseAll":
                        // Collapses every periodical row, passing true to the grid's CollapseAll;
                        // ExpandAll below uses the same form.
                        this.mainGrid.Rows.CollapseAll(true);
                        break;
                    case "Copy":
                        this.Copy();
                        break;
                    case "CopyWithOptions":
                        // Opens the output options dialog for clipboard output; Print and SaveAs
                        // open the same dialog for printer and file.
                        using (var dialog = new PeriodicalListOutputOptionsDialog(this, OutputOption.Clipboard))
                            dialog.ShowDialog(this);
                        break;
                    case "Cut":
                        // Copy runs first, so the clipboard is filled even when Delete then finds
                        // references or the user cancels; in those cases the periodicals stay in
                        // the list.
                        this.Copy();
                        this.Delete();
                        break;
                    case "Delete":
                        this.Delete();
                        break;
                    case "EditItem":
                        {
                            // Returning here also skips base.PerformCommand.
                            if (this.mainGrid.ActiveRow == null)
                                return;

                            // Both the periodical band and its additional-information child open
                            // the periodical form, since that child row belongs to its parent
                            // periodical.
                            if (this.mainGrid.ActiveRow.Band.Index == 0 || this.mainGrid.ActiveRow.Band.Key.Equals("AdditionalInformation", StringComparison.Ordinal))
                            {
                                try
                                {
                                    this.Cursor = Cursors.WaitCursor;

                                    // Example: an active additional-information row resolves
                                    // through ParentRow to its periodical, while an active band-0
                                    // row resolves itself.
                                    var periodical = this.mainGrid.ActiveRow.Band.Key.Equals("AdditionalInformation", StringComparison.Ordinal) ?
                                                                 this.mainGrid.ActiveRow.ParentRow.GetSourceItem<Periodical, PeriodicalListDisplayItem>() :
                                                                 this.mainGrid.ActiveRow.GetSourceItem<Periodical, PeriodicalListDisplayItem>();

                                    if (periodical == null) return;

                                    // Returns inside the try, so finally still resets the cursor
                                    // while base.PerformCommand is skipped.
                                    ProjectShell.ShowPeriodicalForm(periodical);
                                    return;
                                }
                                finally
                                {
                                    this.Cursor = Cursors.Default;
                                }
                            }
                            else if (this.mainGrid.ActiveRow.Band.Key.Equals("References", StringComparison.Ordinal))
                            {
                                try
                                {
                                    this.Cursor = Cursors.WaitCursor;
                                    var reference = this.mainGrid.ActiveRow.GetSourceItem<Reference, KeyedEntityListReferenceDisplayItem>();

                                    if (reference == null) return;

                                    this.ProjectShell.PrimaryMainForm.ActiveReference = reference;
                                    Program.ActivateForm(this.ProjectShell.PrimaryMainForm);
                                    return;
                                }
                                finally
                                {
                                    this.Cursor = Cursors.Default;
                                }
                            }

                            break;
                        }
                    case "ExpandAll":
                        this.mainGrid.Rows.ExpandAll(true);
                        break;
                    case "GoTo":
                        // Moves focus into the GoTo editor embedded in the Standard toolbar.
                        this.goToEditor.Focus();
                        break;
                    case "ImportFromCitaviProject":
                        // The import gets this form as its owner; awaiting it keeps the message
                        // loop running while it works.
                        await this.ProjectShell.ImportPeriodicals(this);
                        break;
                    case "Merge":
                        Periodical source = null;
                        Periodical target = null;
                        var selectedItems = this.GetSelectedPeriodicals();

                        // More than two selected periodicals is rejected with a message pointing
                        // to drag and drop, which can merge several at once.
                        if (selectedItems.Count > 2)
                        {
                            MessageBox.Show(this, Strings.MergeMultipleItemsWithDragAndDrop, this.ProductName, MessageBoxButtons.OK, MessageBoxIcon.Asterisk);
                            return;
                        }

                        using (var mergeItemsDialog = new MergeItemsDialog(this))
                        {
                            // Zero, one or two selected periodicals prefill the dialog. Example:
                            // with one selected, the first slot gets it and the second is null,
                            // for the user to choose.
                            var selectedPeriodical = !selectedItems.Any() ? null : selectedItems[0];
                            var otherPeriodical = selectedItems.Count < 2 ? null : selectedItems[1];

                            mergeItemsDialog.MergePeriodicals(selectedPeriodical, otherPeriodical);

                            if (mergeItemsDialog.ShowDialog(this) == DialogResult.OK)
                            {
                                // Source and target are read only when the dialog ends with OK;
                                // otherwise both stay null and no merge happens.
                                source = (Periodical)mergeItemsDialog.Source;
                                target = (Periodical)mergeItemsDialog.Target;
                            }
                        }

                        if (source != null && target != null)
                        {
                            try
                            {
                                this.Cursor = Cursors.WaitCursor;
                                // The source is merged into the target, and the target row is then
                                // activated and selected so it stays in view.
                                target.Merge(source);
                                this.mainGrid.ActivateAndSelectRowWithListObject<Periodical, PeriodicalListDisplayItem>(target);
                            }
                            finally
                            {
                                this.Cursor = Cursors.Default;
                            }
                        }

                        break;
                    case "New":
                        // Opens the periodical form with no periodical, for creating a new one.
                        this.ProjectShell.ShowPeriodicalForm(null);
                        break;
                    case "Paste":
                        {
                            try
                            {
                                this.Cursor = Cursors.WaitCursor;
                                // Item1 of the returned tuple holds the periodicals from the
                                // clipboard, and they are added to the project in one range call.
                                var data = CitaviClipboard.GetEntityCollection<Periodical>();
                                this.Project.Periodicals.AddRange(data.Item1.ToList());
                            }
                            catch (Exception exception)
                            {
                                // A failed paste is tracked and reported in a message box, and is
                                // not passed on to the outer handler.
                                exception.TrackException(flow: ExceptionFlow.User);
                                MessageBox.Show(this, exception.Message, this.ProductName, MessageBoxButtons.OK, MessageBoxIcon.Exclamation);
                            }
                            finally
                            {
                                this.Cursor = Cursors.Default;
                            }

                            break;
                        }
                    case "Print":
                        using (var dialog = new PeriodicalListOutputOptionsDialog(this, OutputOption.Printer))
                        {
                            dialog.ShowDialog(this);
                            break;
                        }
                    case "SaveAs":
                        using (var dialog = new PeriodicalListOutputOptionsDialog(this, OutputOption.File))
                        {
                            dialog.ShowDialog(this);
                            break;
                        }
                    case "SelectAll":
                        {
                            // Grid events are switched off only while clearing the old selection
                            // and then restored to their former state, so clearing does not fire
                            // selection events.
                            var enabled = this.mainGrid.EventManager.AllEventsEnabled;
                            try
                            {
                                this.mainGrid.EventManager.AllEventsEnabled = false;
                                this.mainGrid.Selected.Rows.Clear();
                            }
                            finally
                            {
                                this.mainGrid.EventManager.AllEventsEnabled = enabled;
                            }

                            // Select all rows (when there is any grouping active, only visible rows will be selected)
                            this.mainGrid.Selected.Rows.AddRange(this.mainGrid.DisplayLayout.Rows.All);

                            // Make sure we have an appropriate row activated
                            if (this.mainGrid.ActiveRow == null)
                            {
                                // With no active row the first top-level row becomes active when
                                // one exists; an active child row is replaced by its parent, so
                                // the active row is in band 0 like the selection.
                                if (this.mainGrid.Rows.Any())
                                    this.mainGrid.ActiveRow = this.mainGrid.Rows[0];
                            }
                            else if (this.mainGrid.ActiveRow.Band.Index != 0)
                            {
                                this.mainGrid.ActiveRow = this.mainGrid.ActiveRow.ParentRow;
                            }

                            break;
                        }
                    case "SelectUnused":
                        {
                            // The previous cursor is saved and restored, not the default cursor,
                            // so a wait cursor set by a caller survives this command.
                            var currentCursor = this.Cursor;
                            List<Periodical> unusedPeriodicals;

                            try
                            {
                                this.Cursor = Cursors.WaitCursor;

                                // A periodical counts as unused when its References collection is
                                // empty.
                                unusedPeriodicals = Project.Periodicals.Where(periodical => !periodical.References.Any()).ToList();

                                if (unusedPeriodicals.Any())
                                {
                                    // select found orphaned periodicals
                                    var mainGridIsUpdating = mainGrid.IsUpdating;
                                    var rowsToSelect = new List<UltraGridRow>();

                                    try
                                    {
                                        if (!mainGridIsUpdating)
                                            mainGrid.BeginUpdate();

                                        foreach (var periodical in unusedPeriodicals)
                                        {
                                            // Rows are located by the periodical's index in
                                            // Project.Periodicals, which works because the grid is
                                            // bound to a collection over that list; a periodical
                                            // not found gives -1 and is skipped.
                                            var periodicalIndex = Project.Periodicals.IndexOf(periodical);

                                            if (periodicalIndex == -1) continue;

                                            var row = mainGrid.Rows.GetRowWithListIndex(periodicalIndex);
                                            
                                            if (row != null)
                                                rowsToSelect.Add(row);
                                        }

                                        // The old selection is cleared first so only unused
                                        // periodicals end up selected.
                                        mainGrid.Selected.Rows.Clear();
                                        mainGrid.Selected.Rows.AddRange(rowsToSelect.ToArray(), true, true);
                                    }
                                    finally
                                    {
                                        if (!mainGridIsUpdating)
                                            mainGrid.EndUpdate();
                                    }

                                    // First selected row becomes active so that EditItem and row
                                    // navigation start at the found periodicals.
                                    if (mainGrid.Selected.Rows.Count != 0)
                                        mainGrid.ActiveRow = mainGrid.Selected.Rows[0];

                                    // The count shown is the number of rows found, which can be
                                    // lower than the number of unused periodicals when a row could
                                    // not be located.
                                    MessageBox.Show(this, StringUtility.FormatSmart(Strings.UnusedRecordsFoundAndSelected_Smart, rowsToSelect.Count()), this.ProductName, MessageBoxButtons.OK, MessageBoxIcon.Asterisk);
                                }
                                else
                                {
                                    MessageBox.Show(this, Strings.NoUnusedRecordsFound, this.ProductName, MessageBoxButtons.OK, MessageBoxIcon.Asterisk);
                                }
                            }
                            finally
                            {
                                this.Cursor = currentCursor;
                            }

                            break;
                        }
                    // Activates the window picked from the WindowList tool, passing the clicked
                    // list item.
                    case "WindowList":
                        ProjectShell.ActivateWindowListForm(this, listToolItem);
                        break;
                    // Search does nothing here but still reaches base.PerformCommand.
                    case "Search":
                        break;
                    default:
                        // Unknown keys are reported with a null exception, and the base still runs
                        // afterwards.
                        this.HandlePerformCommandException(null, key, tool, listToolItem);
                        break;
                }

                base.PerformCommand(key, tool, listToolItem, tag);
            }
            catch (Exception exception)
            {
                this.HandlePerformCommandException(exception, key, tool, listToolItem);
            }
        }

        #endregion

        #region UpdateToolbars

        /// <summary>
        /// Recomputes tool enabled states from the grid and permission; errors are tracked as
        /// warnings so that base.UpdateToolbars always runs.
        /// </summary>
        protected override void UpdateToolbars()
        {
            bool isEditor = this.Project.DesktopProjectConfiguration.Permissions.PermissionResolved == ProjectPermissionResolved.ReadWrite;

            try
            {
                // EditItem needs exactly one row that is both active and selected, in any band.
                this.toolbarsManager.Tools["EditItem"].SharedProps.Enabled = this.mainGrid.HasSingleActiveAndSelectedRow();

                var mainGridHasRows = this.mainGrid.Rows.Any();

                this.toolbarsManager.Tools["CopyWithOptions"].SharedProps.Enabled = mainGridHasRows;
                this.toolbarsManager.Tools["Print"].SharedProps.Enabled = mainGridHasRows;
                this.toolbarsManager.Tools["SelectAll"].SharedProps.Enabled = mainGridHasRows;
                this.toolbarsManager.Tools["SelectUnused"].SharedProps.Enabled = mainGridHasRows;
                this.toolbarsManager.Tools["SaveAs"].SharedProps.Enabled = mainGridHasRows;

                // Copy, Delete and Merge need a selection whose first row is a top-level
                // periodical, the same check GetSelectedPeriodicals makes.
                var selected = this.mainGrid.Selected.Rows.Count != 0 && this.mainGrid.Selected.Rows[0].Band.Index == 0;

                this.toolbarsManager.Tools["Copy"].SharedProps.Enabled = selected;
                this.toolbarsManager.Tools["Delete"].SharedProps.Enabled = isEditor && selected;

                this.toolbarsManager.Tools["Merge"].SharedProps.Enabled = isEditor && selected;
                // Paste is enabled only for editors and only when the clipboard holds a periodical
                // collection.
                this.toolbarsManager.Tools["Paste"].SharedProps.Enabled = isEditor && CitaviClipboard.ContainsEntityCollection<Periodical>();

                this.toolbarsManager.Tools["CollapseAll"].SharedProps.Enabled = this.mainGrid.Rows.Count > 0;
                this.toolbarsManager.Tools["ExpandAll"].SharedProps.Enabled = this.mainGrid.Rows.Count > 0;

            }
            catch (Exception exception)
            {
                exception.TrackException(SeverityLevel.Warning, ExceptionFlow.User);
            }

            base.UpdateToolbars();
        }

        #endregion

        #region goToEditor

        /// <summary>
        /// Runs when the GoTo drop-down closes. With OK and a chosen periodical, its row is
        /// activated and selected; focus returns to the grid in every case.
        /// </summary>
        private void goToEditor_CloseDropDownCustomForm(object sender, DropDownCustomFormClosingEventArgs e)
        {
            if (e.DropDownCustomForm.DialogResult == DialogResult.OK)
            {
                // The cast yields null when the drop-down is some other form, and the method then
                // returns without moving focus.
                var form = e.DropDownCustomForm as GoToDropDownForm;
                if (form == null) return;

                var periodical = form.SelectedPeriodical;
                if (periodical == null) return;

                try
                {
                    this.Cursor = Cursors.WaitCursor;
                    this.mainGrid.ActivateAndSelectRowWithListObject<Periodical, PeriodicalListDisplayItem>(periodical);
                }
                finally
                {
                    this.Cursor = Cursors.Default;
                }
            }

            this.mainGrid.Focus();
        }

        /// <summary>
        /// Creates the drop-down form for the GoTo editor each time it opens, set to look up
        /// periodicals.
        /// </summary>
        private void goToEditor_InitializeDropDownCustomForm(object sender, DropDownCustomFormInitializingEventArgs e)
        {
            e.DropDownCustomForm = new GoToDropDownForm(this)
            {
                GoToType = GoToType.Periodical
            };
        }

        /// <summary>
        /// Handles keys only while the editor is empty, so Escape with text in the box is left to
        /// the editor itself.
        /// </summary>
        private void goToEditor_KeyDown(object sender, KeyEventArgs e)
        {
            if (!string.IsNullOrEmpty(this.goToEditor.Text)) return;

            switch (e.KeyCode)
            {
                case Keys.Escape:
                    // Marked handled so the key goes no further, and focus returns to the grid.
                    e.Handled = true;
                    this.mainGrid.Focus();
                    break;
            }
        }

        /// <summary>
        /// Clearing the text closes the drop-down; non-empty text opens it only when the editor
        /// reports it should drop down as a filter.
        /// </summary>
        private void goToEditor_UserInputChanged(object sender, EventArgs e)
        {
            if (string.IsNullOrEmpty(this.goToEditor.Text))
            {
                this.goToEditor.DroppedDown = false;
                return;
            }

            if (this.goToEditor.ShouldDropDownAsFilterEditor)
                this.goToEditor.DroppedDown = true;
        }

        #endregion

        #region mainGrid

        /// <summary>
        /// Does the same as the EditItem command for the clicked row: periodical and
        /// additional-information rows open the periodical form, reference rows activate the
        /// reference in the main window.
        /// </summary>
        private void mainGrid_DoubleClickRow(object sender, DoubleClickRowEventArgs e)
        {
            if (e.Row.Band.Index == 0 || e.Row.Band.Key.Equals("AdditionalInformation", StringComparison.Ordinal))
            {
                try
                {
                    this.Cursor = Cursors.WaitCursor;

                    var periodical = e.Row.Band.Key.Equals("AdditionalInformation", StringComparison.Ordinal) ?
                                                 e.Row.ParentRow.GetSourceItem<Periodical, PeriodicalListDisplayItem>() :
                                                 e.Row.GetSourceItem<Periodical, PeriodicalListDisplayItem>();

                    if (periodical == null)
                        return;

                    this.ProjectShell.ShowPeriodicalForm(periodical);
                }
                finally
                {
                    this.Cursor = Cursors.Default;
                }
            }
            else if (e.Row.Band.Key.Equals("References", StringComparison.Ordinal))
            {
                try
                {
                    this.Cursor = Cursors.WaitCursor;

                    var reference = e.Row.GetSourceItem<Reference, KeyedEntityListReferenceDisplayItem>();

                    if (reference == null)
                        return;

                    this.ProjectShell.PrimaryMainForm.ActiveReference = reference;
                    Program.ActivateForm(this.ProjectShell.PrimaryMainForm);
                }
                finally
                {
                    this.Cursor = Cursors.Default;
                }
            }
        }

        /// <summary>
        /// Merges the dragged periodicals into the periodical under the drop point. Each rejection
        /// sets the effect to None and still calls DropTargetHelper.Drop on OS major version 6 or
        /// higher, so the drag image is ended on every path.
        /// </summary>
        private void mainGrid_DragDrop(object sender, DragEventArgs e)
        {
            try
            {
                // Data without the drag-drop helper type did not come from a periodical drag and
                // is refused.
                if (!e.Data.GetDataPresent(typeof(CitaviEntityDragDropHelper)))
                {
                    e.Effect = DragDropEffects.None;

                    if (Environment.OSVersion.Version.Major >= 6)
                        DropTargetHelper.Drop(e.Data, new Point(e.X, e.Y), e.Effect);

                    return;
                }

                var isEditor = this.Project.DesktopProjectConfiguration.Permissions.PermissionResolved == ProjectPermissionResolved.ReadWrite;
                var dragDropHelper = e.Data.GetData(typeof(CitaviEntityDragDropHelper)) as CitaviEntityDragDropHelper;
                // Drops are accepted only from this same project, for editors, and only when the
                // payload holds at least one periodical.
                var isThisProject = dragDropHelper.GetProject() == this.Project;

                var periodicals = dragDropHelper.GetPeriodicals()?.ToList();

                if (!isEditor || !isThisProject || periodicals == null || !periodicals.Any())
                {
                    e.Effect = DragDropEffects.None;

                    if (Environment.OSVersion.Version.Major >= 6)
                        DropTargetHelper.Drop(e.Data, new Point(e.X, e.Y), e.Effect);

                    return;
                }

                var point = this.mainGrid.PointToClient(new Point(e.X, e.Y));
                // A point below the last row gives no row, and the drop is refused.
                var destinationRow = this.mainGrid.GetRowFromPoint(point);

                if (destinationRow == null)
                {
                    e.Effect = DragDropEffects.None;

                    if (Environment.OSVersion.Version.Major >= 6)
                        DropTargetHelper.Drop(e.Data, new Point(e.X, e.Y), e.Effect);

                    return;
                }

                // A drop on a child row counts as a drop on its parent periodical row.
                if (destinationRow.Band.Index > 0)
                    destinationRow = destinationRow.ParentRow;

                var destinationPeriodical = destinationRow.GetSourceItem<Periodical, PeriodicalListDisplayItem>();

                // Dropping onto one of the dragged periodicals would merge it into itself, so it
                // is refused.
                if (periodicals.Contains(destinationPeriodical))
                {
                    e.Effect = DragDropEffects.None;

                    if (Environment.OSVersion.Version.Major >= 6)
                        DropTargetHelper.Drop(e.Data, new Point(e.X, e.Y), e.Effect);

                    return;
                }

                // On the accepted path the helper is told of the drop before the confirmation
                // dialog opens.
                if (Environment.OSVersion.Version.Major >= 6)
                    DropTargetHelper.Drop(e.Data, new Point(e.X, e.Y), e.Effect);

                // The confirmation is shown only while the warning setting is on; ticking the
                // don't-show-again box switches it off for later drops.
                if (Program.Settings.Warnings.MergePeriodicalsDragDrop)
                {
                    using (var cmb = new CitaviMessageBox(this))
                    {
                        cmb.Icon = MessageBoxIcon.Exclamation;

                        if (periodicals.Count == 1)
                        {
                            // One dragged periodical is named in the message; several are given
                            // only as a count.
                            cmb.Description = string.Format(Strings.MergePeriodicals_DragDropMessage, destinationPeriodical, periodicals.First());
                        }
                        else
                        {
                            cmb.Description = string.Format(Strings.MergePeriodicals_DragDropMessage_Multi, destinationPeriodical, periodicals.Count);
                        }

                        cmb.DontShowAgainCheckBox.Visible = true;

                        if (cmb.ShowDialog(this) != DialogResult.OK)
                        {
                            e.Effect = DragDropEffects.None;

                            if (Environment.OSVersion.Version.Major >= 6)
                                DropTargetHelper.Drop(e.Data, new Point(e.X, e.Y), e.Effect);

                            return;
                        }

                        Program.Settings.Warnings.MergePeriodicalsDragDrop = !cmb.DontShowAgainCheckBox.Checked;
                    }
                }

                // All dragged periodicals are merged into the destination in one call.
                destinationPeriodical.Merge(periodicals);
            }
            finally
            {
                // Runs on every path, including the rejections, so the tinted row is always
                // cleared after a drop.
                if (_dragOverRow != null)
                {
                    _dragOverRow.Appearance.Reset();
                    _dragOverRow = null;
                }
            }
        }

        /// <summary>
        /// Non-editors get no drag image at all; DragOver later refuses their drop as well.
        /// </summary>
        private void mainGrid_DragEnter(object sender, DragEventArgs e)
        {
            if (Project.DesktopProjectConfiguration.Permissions.PermissionResolved != ProjectPermissionResolved.ReadWrite)
                return;

            // Show the drag image
            if (Environment.OSVersion.Version.Major >= 6)
                DropTargetHelper.DragEnter(mainGrid, e.Data, new Point(e.X, e.Y), e.Effect);
        }

        /// <summary>
        /// Clears the tint and ends the drag image when the drag leaves the grid without dropping.
        /// </summary>
        private void mainGrid_DragLeave(object sender, EventArgs e)
        {
            if (_dragOverRow != null)
            {
                _dragOverRow.Appearance.Reset();
                _dragOverRow = null;
            }

            if (Environment.OSVersion.Version.Major >= 6)
                DropTargetHelper.DragLeave(mainGrid);
        }

        /// <summary>
        /// Sets the drop effect and drop description as the pointer moves, tints the periodical row
        /// under it and scrolls the grid near its edges. It uses the same checks as DragDrop, so
        /// the effect shown here matches what a drop would do.
        /// </summary>
        private void mainGrid_DragOver(object sender, DragEventArgs e)
        {
            if (!e.Data.GetDataPresent(typeof(CitaviEntityDragDropHelper)))
            {
                e.Effect = DragDropEffects.None;

                if (Environment.OSVersion.Version.Major >= 6)
                {
                    // The description is reset with no text so the shell shows only the refused
                    // icon.
                    e.Data.SetDropDescription((DropImageType)e.Effect, null, null);
                    DropTargetHelper.DragOver(new Point(e.X, e.Y), e.Effect);
                }

                return;
            }

            var isEditor = this.Project.DesktopProjectConfiguration.Permissions.PermissionResolved == ProjectPermissionResolved.ReadWrite;
            var dragDropHelper = e.Data.GetData(typeof(CitaviEntityDragDropHelper)) as CitaviEntityDragDropHelper;
            var isThisProject = dragDropHelper.GetProject() == this.Project;

            var periodicals = dragDropHelper.GetPeriodicals();

            if (!isEditor || !isThisProject || periodicals == null || !periodicals.Any())
            {
                e.Effect = DragDropEffects.None;

                if (Environment.OSVersion.Version.Major >= 6)
                {
                    e.Data.SetDropDescription((DropImageType)e.Effect, null, null);
                    DropTargetHelper.DragOver(new Point(e.X, e.Y), e.Effect);
                }

                return;
            }

            var point = this.mainGrid.PointToClient(new Point(e.X, e.Y));

            // Within 20 pixels of the top or bottom edge the grid scrolls one line. Example: with
            // the designer height of 423, Y below 20 scrolls up and Y above 403 scrolls down.
            if (point.Y < 20)
                this.mainGrid.ActiveRowScrollRegion.Scroll(RowScrollAction.LineUp);
            else if (point.Y > this.mainGrid.Height - 20)
                this.mainGrid.ActiveRowScrollRegion.Scroll(RowScrollAction.LineDown);

            var destinationRow = this.mainGrid.GetRowFromPoint(point);

            if (destinationRow != null && destinationRow.Band.Index > 0)
                destinationRow = destinationRow.ParentRow;

            var dragOverRowHasChanged = false;

            // The tint moves only when the row under the pointer changes, and the old row's
            // appearance is reset before the new one is tinted.
            if (destinationRow != _dragOverRow)
            {
                dragOverRowHasChanged = true;

                if (_dragOverRow != null)
                    _dragOverRow.Appearance.Reset();

                if (destinationRow != null)
                {
                    _dragOverRow = destinationRow;
                    _dragOverRow.Appearance.BackColor = KnownColors.MarkupDuplicates;
                }
            }

            if (destinationRow == null)
            {
                e.Effect = DragDropEffects.None;

                if (Environment.OSVersion.Version.Major >= 6)
                {
                    e.Data.SetDropDescription((DropImageType)e.Effect, null, null);
                    DropTargetHelper.DragOver(new Point(e.X, e.Y), e.Effect);
                }

                return;
            }

            var destinationPeriodical = destinationRow.GetSourceItem<Periodical, PeriodicalListDisplayItem>();

            // Hovering over one of the dragged periodicals shows the refused effect but keeps its
            // tint.
            if (periodicals.Contains(destinationPeriodical))
            {
                e.Effect = DragDropEffects.None;

                if (Environment.OSVersion.Version.Major >= 6)
                {
                    e.Data.SetDropDescription((DropImageType)e.Effect, null, null);
                    DropTargetHelper.DragOver(new Point(e.X, e.Y), e.Effect);
                }
            }
            else
            {
                // Move is the only effect offered, the same one the drag source passes when it
                // starts.
                e.Effect = DragDropEffects.Move;

                if (Environment.OSVersion.Version.Major >= 6)
                {
                    // The description text is set only when the row changed, so it is not rebuilt
                    // on every mouse move. %1 is filled with the target's full name, truncated to
                    // 40 characters.
                    if (dragOverRowHasChanged)
                        e.Data.SetDropDescription((DropImageType)e.Effect, Strings.MergeAs + " %1", StringUtility.Truncate(destinationPeriodical.FullName, 40, true));

                    DropTargetHelper.DragOver(new Point(e.X, e.Y), e.Effect);
                }
            }
        }

        /// <summary>
        /// Closes the form from the grid when the key char is the escape code.
        /// </summary>
        private void mainGrid_KeyPress(object sender, KeyPressEventArgs e)
        {
            // ESC closes the PeriodicalList
            if (e.KeyChar == 27)
                this.Close();
        }

        /// <summary>
        /// Starts a periodical drag. Selections of more than 20 rows, or selections whose first row
        /// is not a periodical row, are cancelled, so only top-level periodicals are ever dragged.
        /// </summary>
        private void mainGrid_SelectionDrag(object sender, CancelEventArgs e)
        {
            if (this.mainGrid.Selected.Rows.Count > 20 || this.mainGrid.Selected.Rows[0].Band.Index != 0)
            {
                e.Cancel = true;
                return;
            }

            // The payload wraps the selected periodicals in the drag-drop helper, which the drop
            // handlers check for and unwrap.
            var periodicals = this.mainGrid.Selected.Rows.GetSourceItems<Periodical, PeriodicalListDisplayItem>();
            var periodicalDragDropHelper = new CitaviEntityDragDropHelper(periodicals);

            if (Environment.OSVersion.Version.Major >= 6)
            {
                // The drag image is the periodical icon followed by the first periodical's full
                // name, with a scaled margin around both.
                var margin = Control2.ScaleX(3);
                var periodicalIcon = Properties.Resources.Periodical;
                var textSize = TextRenderer.MeasureText(periodicals.First().FullName, this.Font);
                // Width is capped at 300, and height fits the taller of icon and text. Example: if
                // ScaleX(3) gives 3, a 16-pixel icon and 120x15 text give 142 by 22.
                var imageSize = new Size(
                    Math.Min(300, periodicalIcon.Width + (margin * 2) + textSize.Width),
                    Math.Max(periodicalIcon.Height, textSize.Height) + margin * 2);

                using (var image = new Bitmap(imageSize.Width, imageSize.Height))
                {
                    using (var graphics = Graphics.FromImage(image))
                    {
                        graphics.Clear(this.ColorScheme.Middle);
                        graphics.DrawImage(periodicalIcon, new Point(margin, (imageSize.Height - periodicalIcon.Height) / 2));

                        var textLeft = periodicalIcon.Width + (margin * 2);
                        var textRectangle = new Rectangle(textLeft, 0, imageSize.Width - textLeft, imageSize.Height);
                        // Text that does not fit the rest of the image is cut with an ellipsis and
                        // centred vertically.
                        TextRenderer.DrawText(graphics, periodicals.First().FullName, Font, textRectangle, Color.Black, this.ColorScheme.Middle, TextFormatFlags.EndEllipsis | TextFormatFlags.VerticalCenter);
                    }

                    // The cursor offset is placed right of the image's left edge and below its
                    // bottom, so the pointer does not cover the label; the bitmap is disposed once
                    // DoDragDrop returns.
                    var cursorOffset = new Point(image.Width - Control2.ScaleX(50), image.Height * 2);
                    DragSourceHelper.DoDragDrop(this.mainGrid, image, cursorOffset, DragDropEffects.Move, new KeyValuePair<string, object>(typeof(CitaviEntityDragDropHelper).FullName, periodicalDragDropHelper));
                }
            }
            else
            {
                // Below OS major version 6 a plain WinForms drag is used, carrying the same helper
                // and Move effect but no custom image.
                this.mainGrid.DoDragDrop(periodicalDragDropHelper, DragDropEffects.Move);
            }
        }

        /// <summary>
        /// Mirrors the grid's type-ahead buffer in the GoTo editor and disables the editor while
        /// the buffer is non-empty; an empty buffer clears and re-enables it.
        /// </summary>
        private void mainGrid_TypeAheadBufferChanged(TypeAheadBufferChangedEventArgs e)
        {
            var value = e.TypeAheadBuffer;

            if (string.IsNullOrEmpty(value))
            {
                this.goToEditor.ResetText();
                this.goToEditor.Enabled = true;
            }
            else
            {
                this.goToEditor.Text = value;
                this.goToEditor.Enabled = false;
            }
        }

        #endregion

        #endregion

        #region ToolbarId

        /// <summary>
        /// Wraps the Menu or Standard toolbar in a command bar object; any other id returns null.
        /// </summary>
        public PeriodicalListCommandbar GetCommandbar(PeriodicalListCommandbarId id)
        {
            switch (id)
            {
                case PeriodicalListCommandbarId.Menu:
                    return new PeriodicalListCommandbar(this.toolbarsManager.Toolbars["Menu"]);
                case PeriodicalListCommandbarId.Toolbar:
                    return new PeriodicalListCommandbar(this.toolbarsManager.Toolbars["Standard"]);
            }
            return null;
        }

        #endregion

        /// <summary>
        /// Gives access to this form's toolbars manager while hiding it from IntelliSense;
        /// LocalizeToolbars uses it for the import caption.
        /// </summary>
        [EditorBrowsable(EditorBrowsableState.Never)]
        public ToolbarsManager MainToolbarsManager
        {
            get
            {
                return this.toolbarsManager;
            }
        }
    }
}
