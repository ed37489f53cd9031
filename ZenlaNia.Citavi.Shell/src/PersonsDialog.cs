/*
 * Shows a dialog that edits one ordered list of people, either the persons of a reference in a
 * given role or the editors of a series title, in an editable grid with a read-only preview
 * beneath it. The constructors only store their arguments. OnLoad then copies the chosen
 * collection into a PersonDisplayCollection, binds it to the grid and subscribes to its
 * ListChanged event so the preview follows every change. Toolbar commands, keyboard shortcuts,
 * header sorting and drag and drop all reorder that display collection directly by removing and
 * reinserting items. The Persons property maps the final order back to Person objects, and closing
 * the form stores the visible column widths in Program.Settings.
 */
using Infragistics.Shared;
using Infragistics.Win;
using Infragistics.Win.UltraWinGrid;
using Infragistics.Win.UltraWinToolbars;
using ZenlaNia.ApplicationInsights;
using ZenlaNia.Citavi.Metadata;
using ZenlaNia.Citavi.Shell.Controls.Help;
using ZenlaNia.Collections;
using ZenlaNia.Controls;
using ZenlaNia.Drawing;
using ZenlaNia.Resources;
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Drawing;
using System.Linq;
using System.Windows.Forms;
using UltraGrid = ZenlaNia.Controls.UltraGrid;

namespace ZenlaNia.Citavi.Shell
{
    public class PersonsDialog : ProjectShellForm
    {
        /// <summary>
        /// The role chooses which collection of _reference is edited. It is read only when
        /// _reference is set.
        /// </summary>
        private PersonRole _personRole;
        private Reference _reference;
        private SeriesTitle _seriesTitle;
        /// <summary>
        /// If this person is in the loaded list, its row is activated on load instead of the first
        /// row.
        /// </summary>
        private Person _initialPerson;
        /// <summary>
        /// Built in OnLoad and used as the grid's data source. Persons, the preview and every move
        /// command work on this list, so it must exist before any of them run.
        /// </summary>
        private PersonDisplayCollection _personDisplayItems;
        private ZenlaNia.Controls.Button okButton;
        private ZenlaNia.Controls.Button cancelledButton;
        private ZenlaNia.Controls.TextEditor previewEditor;
        private System.Windows.Forms.Panel contentPanel;
        private UltraGrid mainGrid;
        private System.Windows.Forms.SplitContainer splitContainer1;
        private ZenlaNia.Controls.ToolbarsManager toolbarsManager;
        private System.ComponentModel.IContainer components;
        private UltraToolbarsDockArea _PersonsDialog2_Toolbars_Dock_Area_Left;
        private UltraToolbarsDockArea _PersonsDialog2_Toolbars_Dock_Area_Right;
        private UltraToolbarsDockArea _PersonsDialog2_Toolbars_Dock_Area_Top;
        private UltraToolbarsDockArea _PersonsDialog2_Toolbars_Dock_Area_Bottom;
        private ZenlaNia.Controls.Label titleLabel;
        private CitaviHelpBox helpBox;
        private System.Windows.Forms.Panel paddingPanel;
        private System.Windows.Forms.BindingSource personDisplayCollectionBindingSource;

        /// <summary>
        /// Used when a specific person's row should be active when the dialog opens.
        /// </summary>
        internal PersonsDialog(ProjectShell projectShell, Reference reference, PersonRole personRole, Person initialPerson) : base(projectShell)
        {
            InitializeComponent();
            _reference = reference;
            _personRole = personRole;
            _initialPerson = initialPerson;
        }

        /// <summary>
        /// With no initial person, OnLoad activates the first row, if there is one.
        /// </summary>
        internal PersonsDialog(ProjectShell projectShell, Reference reference, PersonRole personRole) : base(projectShell)
        {
            InitializeComponent();
            _reference = reference;
            _personRole = personRole;
        }

        /// <summary>
        /// Leaves _reference null, so OnLoad, Localize and LocalizeFormText take their series-title
        /// branches.
        /// </summary>
        internal PersonsDialog(ProjectShell projectShell, SeriesTitle seriesTitle) : base(projectShell)
        {
            InitializeComponent();
            _seriesTitle = seriesTitle;
        }

        /// <summary>
        /// Resolves each display item through GetPerson(Project) in the current list order, so
        /// reordering done in the dialog shows here. Items that resolve to null are dropped.
        /// </summary>
        internal IEnumerable<Person> Persons => _personDisplayItems.Select(item => item.GetPerson(Project)).Where(person => person != null);

        /// <summary>
        /// The preview is read-only, so it takes the scheme's ReadOnly colour. The grid applies the
        /// scheme itself before the base class runs.
        /// </summary>
        protected override void ChangeColorScheme(ColorScheme colorScheme)
        {
            previewEditor.BackColor = colorScheme.ReadOnly;
            mainGrid.ChangeColorScheme(colorScheme);
            base.ChangeColorScheme(colorScheme);
        }

        /// <summary>
        /// Numbers the items from 1 in collection order, so three authors get indexes 1, 2 and 3.
        /// </summary>
        private PersonDisplayCollection ConvertPersonCollectionToBindingList(ReferencePersonCollection persons)
        {
            var displayItems = new List<PersonDisplayItem>();

            var index = 1;
            foreach (var person in persons)
            {
                displayItems.Add(new PersonDisplayItem(person, index));
                index++;
            }

            return new PersonDisplayCollection(displayItems);
        }

        /// <summary>
        /// Same numbering as the reference overload, applied to a series title's editors.
        /// </summary>
        private PersonDisplayCollection ConvertPersonCollectionToBindingList(SeriesTitleEditorCollection persons)
        {
            var displayItems = new List<PersonDisplayItem>();

            var index = 1;
            foreach (var person in persons)
            {
                displayItems.Add(new PersonDisplayItem(person, index));
                index++;
            }

            return new PersonDisplayCollection(displayItems);
        }

        /// <summary>
        /// Removes the ListChanged handler from the display list before the base class disposes the
        /// controls.
        /// </summary>
        protected override void Dispose(bool disposing)
        {
            if (disposing)
                ObservePersonDisplayItems(false);

            base.Dispose(disposing);
        }

        /// <summary>
        /// Opens the grid's add row for typing and puts the caret in the LastName cell. It does
        /// nothing when no data source is bound or when adding is switched off at the layout or
        /// band level.
        /// </summary>
        private void GoToNewPerson()
        {
            if (mainGrid.DataSource == null)
                return;

            if (mainGrid.DisplayLayout.Override.AllowAddNew == AllowAddNew.No)
                return;

            if (mainGrid.DisplayLayout.Bands[0].Override.AllowAddNew == AllowAddNew.No)
                return;

            // A new row is added unless the active row is already the untouched template add row,
            // so pressing Ctrl+N repeatedly does not create extra rows.
            if (mainGrid.ActiveRow == null || (mainGrid.ActiveRow != null && !mainGrid.ActiveRow.IsUnmodifiedTemplateAddRow))
            {
                mainGrid.DisplayLayout.Bands[0].AddNew();
            }

            // activate the first cell and enter edit mode
            UltraGridRow row = mainGrid.ActiveRow;
            if (row != null)
            {
                UltraGridCell cell = row.Cells["LastName"];
                cell.Activate();
                if (cell != null && !cell.IsInEditMode)
                {
                    mainGrid.PerformAction(UltraGridAction.EnterEditMode);
                    InputSimulator.SimulateKeyPress(VirtualKeyCode.F2);
                }
            }
        }

        /// <summary>
        /// Sets the title label and the column header captions from resources, then lets the base
        /// class localize the rest.
        /// </summary>
        public override void Localize()
        {
            LocalizationSupport.LocalizeControls(this, cancelledButton, okButton);

            // For a reference, the property descriptor is looked up by the role's enum name, so
            // PersonRole.Editor is looked up as "Editor".
            titleLabel.Text = _seriesTitle != null ? SeriesTitlePropertyDescriptor.Editors.GetNameLocalized(_seriesTitle, false) : ReferencePropertyDescriptor.GetPropertyDescriptor(_personRole.ToString()).GetNameLocalized(_reference, false, null);

            mainGrid.DisplayLayout.Override.TemplateAddRowPrompt = ControlTexts.PersonsDialog_mainGrid_TemplateAddRowPrompt;
            mainGrid.DisplayLayout.Bands[0].Columns["FirstName"].Header.Caption = Entities.Person_FirstName;
            mainGrid.DisplayLayout.Bands[0].Columns["MiddleName"].Header.Caption = Entities.Person_MiddleName;
            mainGrid.DisplayLayout.Bands[0].Columns["LastName"].Header.Caption = Entities.Person_LastName;
            mainGrid.DisplayLayout.Bands[0].Columns["Abbreviation"].Header.Caption = Entities.Person_Abbreviation;
            mainGrid.DisplayLayout.Bands[0].Columns["Prefix"].Header.Caption = Entities.Person_Prefix;
            mainGrid.DisplayLayout.Bands[0].Columns["Suffix"].Header.Caption = Entities.Person_Suffix;

            base.Localize();
        }

        /// <summary>
        /// Builds the window caption as "project - title - project type - product".
        /// </summary>
        public override void LocalizeFormText()
        {
            string title = _seriesTitle != null ? SeriesTitlePropertyDescriptor.Editors.GetNameLocalized(_seriesTitle, false) : ReferencePropertyDescriptor.GetPropertyDescriptor(_personRole.ToString()).GetNameLocalized(_reference, false, null);
            string productName = ResourceHelper.GetEnumName(Project.ProjectType) + " - " + ProductName;

            // Names longer than 15 characters are cut to 12 characters plus "...". A 20-character
            // name becomes 15 characters, and a name of exactly 15 characters is kept whole.
            string projectNameDescription = Project.Name.Length > 15 ? Project.Name.Substring(0, 12) + "..." : Project.Name;
            string windowText = projectNameDescription + " - ";
            Text = windowText + title + " - " + productName;
        }

        /// <summary>
        /// The finally block always ends the toolbar update, even if a tool key lookup throws.
        /// </summary>
        protected override void LocalizeToolbars()
        {
            try
            {
                toolbarsManager.BeginUpdate();

                base.LocalizeToolbars();

                toolbarsManager.Tools["DeletePerson"].SharedProps.Caption = Tools.DeleteGridRow;
                toolbarsManager.Tools["MoveUp"].SharedProps.Caption = Tools.MoveUp;
                toolbarsManager.Tools["MoveDown"].SharedProps.Caption = Tools.MoveDown;
            }
            finally
            {
                toolbarsManager.EndUpdate();
            }
        }

        /// <summary>
        /// Adds the handler when start is true and removes it when start is false. OnLoad and
        /// Dispose each make one call, which keeps the calls paired.
        /// </summary>
        private void ObservePersonDisplayItems(bool start)
        {
            if (start)
                _personDisplayItems.ListChanged += personDisplayItems_ListChanged;
            else
                _personDisplayItems.ListChanged -= personDisplayItems_ListChanged;
        }

        /// <summary>
        /// Column widths are saved before base closing logic runs, while the grid layout still
        /// exists.
        /// </summary>
        protected override void OnClosed(EventArgs e)
        {
            SaveColumnDescriptors();

            base.OnClosed(e);
        }

        /// <summary>
        /// The steps run in a fixed order: build the display list, bind it, fill the preview,
        /// subscribe to changes, set shortcuts, activate a row, refresh help, then call the base
        /// class.
        /// </summary>
        protected override void OnLoad(EventArgs e)
        {
            splitContainer1.Cursor = KnownCursors.HSplit;
            splitContainer1.Panel1.Cursor = Cursors.Default;
            splitContainer1.Panel2.Cursor = Cursors.Default;

            // convert to binding list

            if (_reference != null)
            {
                // Any role outside these five throws here, at load time, not in the constructor.
                switch (_personRole)
                {
                    case PersonRole.Author:
                        _personDisplayItems = ConvertPersonCollectionToBindingList(_reference.Authors);
                        break;
                    case PersonRole.Collaborator:
                        _personDisplayItems = ConvertPersonCollectionToBindingList(_reference.Collaborators);
                        break;
                    case PersonRole.Editor:
                        _personDisplayItems = ConvertPersonCollectionToBindingList(_reference.Editors);
                        break;
                    case PersonRole.OthersInvolved:
                        _personDisplayItems = ConvertPersonCollectionToBindingList(_reference.OthersInvolved);
                        break;
                    case PersonRole.Translator:
                        _personDisplayItems = ConvertPersonCollectionToBindingList(_reference.Translators);
                        break;
                    default:
                        throw new ArgumentException($"'{_personRole}' is not a valid role for PersonsDialog.", "personRole");
                }
            }
            else if (_seriesTitle != null)
            {
                _personDisplayItems = ConvertPersonCollectionToBindingList(_seriesTitle.Editors);
            }
            else
            {
                // A dialog built with neither a reference nor a series title cannot load.
                throw new ArgumentException("_reference and _seriesTitle are both null in 'PersonsDialog'.");
            }

            mainGrid.AllowDrop = true;

            // hack: enable activation of mouse clicks in grid
            mainGrid.DisplayLayout.Override.CellClickAction = CellClickAction.Edit;

            mainGrid.DataSource = _personDisplayItems;

            // The preview is filled explicitly because the ListChanged subscription is only added
            // on the next line.
            UpdatePreview();

            ObservePersonDisplayItems(true);

            // update shortcuts
            toolbarsManager.Tools["MoveUp"].SharedProps.Shortcut = (Shortcut)(Keys.Control | Keys.Up);
            // Keys values are cast to Shortcut so that Ctrl+Up and Ctrl+Down trigger MoveUp and
            // MoveDown.
            toolbarsManager.Tools["MoveDown"].SharedProps.Shortcut = (Shortcut)(Keys.Control | Keys.Down);

            // activate item
            if (_initialPerson != null && _personDisplayItems.Any(item => item.Person == _initialPerson))
            {
                // Selects the row whose list object holds the initial person. Otherwise the first
                // row is selected, and nothing is selected when the grid has no rows.
                UltraGridUtility.ActivateAndSelectRowWithListObject(mainGrid, _personDisplayItems.FirstOrDefault(item => item.Person == _initialPerson));
            }
            else
            {
                if (mainGrid.Rows != null && mainGrid.Rows.Count > 0)
                    UltraGridUtility.ActivateAndSelectRowWithListObject(mainGrid, mainGrid.Rows[0].ListObject);
            }

            // Runs after row activation so that the help box reflects the cell that is active now.
            RefreshHelpContext();

            base.OnLoad(e);
        }

        /// <summary>
        /// The body is empty and base is not called, so the base form's resize-end handling,
        /// including raising ResizeEnd, does not happen.
        /// </summary>
        protected override void OnResizeEnd(EventArgs e)
        {
        }

        /// <summary>
        /// Shows general help unless the grid is the resolved active control and has both an active
        /// row and an active cell. In that case the column key picks the topic, and a column not
        /// listed, such as Index, leaves the help unchanged.
        /// </summary>
        private void RefreshHelpContext()
        {
            var control = this.GetActiveControlResolved();

            if (control is UltraGrid == false || mainGrid.ActiveRow == null)
            {
                helpBox.ShowHelp(HelpContext.PersonsDialogGeneral);
            }
            else if (mainGrid.ActiveRow != null && mainGrid.ActiveCell == null)
            {
                helpBox.ShowHelp(HelpContext.PersonsDialogGeneral);
            }
            else if (mainGrid.ActiveRow != null && mainGrid.ActiveCell != null)
            {
                UltraGridCell cell = mainGrid.ActiveCell;
                switch (cell.Column.Key)
                {
                    case "FirstName":
                        helpBox.ShowHelp(HelpContext.PersonFirstName);
                        break;
                    case "LastName":
                        helpBox.ShowHelp(HelpContext.PersonLastName);
                        break;
                    case "MiddleName":
                        helpBox.ShowHelp(HelpContext.PersonMiddleName);
                        break;
                    case "Abbreviation":
                        helpBox.ShowHelp(HelpContext.PersonAbbreviation);
                        break;
                    case "Prefix":
                        helpBox.ShowHelp(HelpContext.PersonPrefix);
                        break;
                    case "Suffix":
                        helpBox.ShowHelp(HelpContext.PersonSuffix);
                        break;
                }
            }
            else
            {
                helpBox.ShowHelp(HelpContext.PersonsDialogGeneral);
                helpBox.Refresh();
            }
        }

        /// <summary>
        /// Rewrites the stored column list in on-screen order. For each visible position from 0
        /// upward it finds the column at that position and stores its key and width if the column
        /// is shown or grouped. Hidden columns are skipped, and a position that no column holds
        /// adds nothing.
        /// </summary>
        private void SaveColumnDescriptors()
        {
            Program.Settings.PersonsDialog.ColumnDescriptors.Clear();

            for (var index = 0; index < mainGrid.DisplayLayout.Bands[0].Columns.Count; index++)
            {
                foreach (UltraGridColumn column in mainGrid.DisplayLayout.Bands[0].Columns)
                {
                    if (column.Header.VisiblePosition == index)
                    {
                        if (column.IsGroupByColumn || !column.Hidden)
                        {
                            Program.Settings.PersonsDialog.ColumnDescriptors.Add(column.Key, column.Width);
                        }

                        break;
                    }
                }
            }
        }

        /// <summary>
        /// Only items with a non-empty LastName appear, so a blank new row does not show. They are
        /// joined through a ToString extension using "; " as the separator.
        /// </summary>
        private void UpdatePreview()
        {
            previewEditor.Text = _personDisplayItems.Where(item => !string.IsNullOrEmpty(item.LastName)).ToString("; ");
        }

        /// <summary>
        /// Handles DeletePerson, MoveUp and MoveDown locally and hands any other key to
        /// HandlePerformCommandException with no exception. The base command runs afterwards for
        /// every key, and any exception thrown along the way goes to HandlePerformCommandException.
        /// </summary>
        protected override void PerformCommand(string key, ToolBase tool, ListToolItem listToolItem, object tag)
        {
            try
            {
                switch (key)
                {
                    case "DeletePerson":
                        // When no row is selected, the active cell's row is selected in its place,
                        // except for the template add row. DeleteSelectedRows raises
                        // BeforeRowsDeleted, which asks the user to confirm.
                        if (mainGrid.Selected.Rows.Count == 0)          // if nothing is selected
                            if (mainGrid.ActiveCell == null) return;    // and there is no active cell -> return
                                                                        // select active cell and its row
                            else
                            {
                                if (mainGrid.ActiveCell.Row.IsTemplateAddRow) return;
                                mainGrid.Selected.Rows.Add(mainGrid.ActiveCell.Row);
                            }

                        mainGrid.DeleteSelectedRows(); UpdatePreview();
                        break;
                    case "MoveUp":
                        // When no row is selected, the active row is used in its place, but never
                        // the add row.
                        if (mainGrid.Selected.Rows.Count == 0)          // if nothing is selected
                            if (mainGrid.ActiveRow == null) return;     // and there is no active row -> return
                                                                        // select active row
                            else
                            {
                                var activeRow = mainGrid.ActiveRow;
                                if (activeRow.IsUnmodifiedTemplateAddRow) return;
                                if (activeRow.IsTemplateAddRow) return;    // but not the new row!!
                                mainGrid.Selected.Rows.Add(activeRow);
                                mainGrid.ActiveRow = activeRow;
                            }

                        // Nothing moves while the top row is selected, so a selected block moves
                        // only as a whole. Each item is removed and reinserted one index higher.
                        // With A,B,C,D and B then C selected, B moves first giving B,A,C,D, then C
                        // gives B,C,A,D.
                        if (mainGrid.Selected.Rows.Count > 0 && !mainGrid.Selected.Rows.Contains(mainGrid.Rows[0]))
                        {
                            try
                            {
                                var activeRow = mainGrid.DisplayLayout.ActiveRow;
                                var activeItem = (PersonDisplayItem)activeRow.ListObject;
                                var itemsToMove = new List<PersonDisplayItem>();
                                foreach (UltraGridRow row in mainGrid.Selected.Rows) itemsToMove.Add((PersonDisplayItem)row.ListObject);

                                foreach (var item in itemsToMove)
                                {
                                    var index = _personDisplayItems.IndexOf(item);
                                    _personDisplayItems.RemoveAt(index);
                                    _personDisplayItems.Insert(index - 1, item);
                                    mainGrid.Selected.Rows.Add(mainGrid.Rows.GetRowWithListObject(item));
                                }

                                // Removing and inserting items replaces grid rows, so the active
                                // row is found again by its list object.
                                if (activeItem != null) mainGrid.ActiveRow = mainGrid.Rows.FirstOrDefault(row => (PersonDisplayItem)row.ListObject == activeItem);
                            }
                            catch (Exception exception) { Telemetry.TrackException(exception, SeverityLevel.Error, ExceptionFlow.UnhandledException, ("key", "MoveUp")); }

                            UpdatePreview();
                        }
                        break;
                    case "MoveDown":
                        if (mainGrid.Selected.Rows.Count == 0)          // if nothing is selected
                            if (mainGrid.ActiveCell == null) return;    // and there is no active cell -> return
                                                                        // select active cell and its row
                            else
                            {
                                if (mainGrid.ActiveCell.Row.IsTemplateAddRow) return;
                                var row = mainGrid.ActiveCell.Row;
                                mainGrid.Selected.Rows.Add(row);
                                mainGrid.ActiveRow = row;
                            }

                        // Nothing moves while the last row is selected. The list is reversed so
                        // the lowest item moves first. With A,B,C,D and B,C selected, C moves
                        // first giving A,B,D,C, then B gives A,D,B,C.
                        if (mainGrid.Selected.Rows.Count > 0 && !mainGrid.Selected.Rows.Contains(mainGrid.Rows[mainGrid.Rows.Count - 1]))
                        {
                            try
                            {
                                var activeRow = mainGrid.DisplayLayout.ActiveRow;
                                var activeItem = (PersonDisplayItem)activeRow.ListObject;
                                var itemsToMove = new List<PersonDisplayItem>();
                                foreach (UltraGridRow row in mainGrid.Selected.Rows)
                                {
                                    itemsToMove.Add((PersonDisplayItem)row.ListObject);
                                }

                                itemsToMove.Reverse();
                                foreach (var item in itemsToMove)
                                {
                                    var index = _personDisplayItems.IndexOf(item);
                                    _personDisplayItems.RemoveAt(index);
                                    _personDisplayItems.Insert(index + 1, item);
                                    mainGrid.Selected.Rows.Add(mainGrid.Rows.GetRowWithListObject(item));
                                }

                                if (activeItem != null) mainGrid.ActiveRow = mainGrid.Rows.FirstOrDefault(row => (PersonDisplayItem)row.ListObject == activeItem);
                            }
                            catch (Exception exception) { Telemetry.TrackException(exception, SeverityLevel.Error, ExceptionFlow.UnhandledException, ("key", "MoveDown")); }

                            UpdatePreview();
                        }
                        break;
                    default:
                        HandlePerformCommandException(null, key, tool, listToolItem);
                        break;
                }

                base.PerformCommand(key, tool, listToolItem, tag);
            }
            catch (Exception exception)
            {
                HandlePerformCommandException(exception, key, tool, listToolItem);
            }
        }

        /// <summary>
        /// Keeps the help topic in step with the column of the newly active cell.
        /// </summary>
        private void mainGrid_AfterCellActivate(object sender, EventArgs e)
        {
            RefreshHelpContext();
        }

        private void mainGrid_AfterRowActivate(object sender, EventArgs e)
        {
        }

        /// <summary>
        /// Replaces the grid's built-in prompt with its own. Deleting the untouched template add
        /// row, or an empty set, proceeds without asking. Otherwise the message states the row
        /// count, and any answer other than OK cancels the deletion.
        /// </summary>
        private void mainGrid_BeforeRowsDeleted(object sender, BeforeRowsDeletedEventArgs e)
        {
            e.DisplayPromptMsg = false;

            if (e.Rows.Length == 0)
                return;

            if (e.Rows.Any(item => item.IsUnmodifiedTemplateAddRow))
                return;

            var message = Strings.DeleteRowsConfirmation_Smart.FormatSmart(e.Rows.Length);
            e.Cancel = MessageBox.Show(this, message, ProductName, MessageBoxButtons.OKCancel, MessageBoxIcon.Information) != DialogResult.OK;
        }

        /// <summary>
        /// Row edits commit to the item only after the row update, so the preview is refreshed
        /// here.
        /// </summary>
        private void mainGrid_AfterRowUpdate(object sender, RowEventArgs e)
        {
            UpdatePreview();
        }

        private void mainGrid_AfterSelectChange(object sender, AfterSelectChangeEventArgs e)
        {
            RefreshHelpContext();
        }

        /// <summary>
        /// The grid never sorts by itself. Clicking any header sorts the underlying list by
        /// LastName ascending, so the new order is the one Persons returns.
        /// </summary>
        private void mainGrid_BeforeSortChange(object sender, BeforeSortChangeEventArgs e)
        {
            e.Cancel = true;
            var lastName = mainGrid.DisplayLayout.Bands[0].Columns["LastName"].PropertyDescriptor;
            _personDisplayItems.Sort(lastName, ListSortDirection.Ascending);
        }

        /// <summary>
        /// The selected rows collection itself is the drag payload that mainGrid_DragDrop reads
        /// back.
        /// </summary>
        private void mainGrid_SelectionDrag(object sender, CancelEventArgs e)
        {
            mainGrid.DoDragDrop(mainGrid.Selected.Rows, DragDropEffects.Move);
        }

        /// <summary>
        /// Within 20 pixels of the top or bottom edge the grid scrolls one line per DragOver call.
        /// With a height of 237, any Y above 217 scrolls down.
        /// </summary>
        private void mainGrid_DragOver(object sender, DragEventArgs e)
        {
            e.Effect = DragDropEffects.Move;

            UltraGrid grid = sender as UltraGrid;
            Point point = grid.PointToClient(new Point(e.X, e.Y));
            if (point.Y < 20)
            {
                mainGrid.ActiveRowScrollRegion.Scroll(RowScrollAction.LineUp);
            }
            else if (point.Y > grid.Height - 20)
            {
                mainGrid.ActiveRowScrollRegion.Scroll(RowScrollAction.LineDown);
            }
        }

        /// <summary>
        /// Grid events are off during the move and are turned back on in finally. A drop on no row,
        /// or on a row whose Index is -1, changes nothing.
        /// </summary>
        private void mainGrid_DragDrop(object sender, DragEventArgs e)
        {
            try
            {
                mainGrid.EventManager.AllEventsEnabled = false;
                var newRow = 0;
                var element = mainGrid.DisplayLayout.UIElement.ElementFromPoint(mainGrid.PointToClient(new Point(e.X, e.Y)));
                var row = element.GetContext(typeof(UltraGridRow), true) as UltraGridRow;

                if (row != null && row.Index != -1 && row.Index < mainGrid.Rows.Count)
                {
                    newRow = row.Index;
                    var rows = (SelectedRowsCollection)e.Data.GetData(typeof(SelectedRowsCollection));
                    // After sorting, each dragged item is reinserted at the target index. With
                    // A,B,C,D,E, dropping B and C on E (index 4) gives A,C,D,E,B and then
                    // A,D,E,B,C.
                    rows.Sort();
                    var itemsToMove = new List<PersonDisplayItem>();
                    foreach (UltraGridRow rowToDrag in rows)
                    {
                        itemsToMove.Add((PersonDisplayItem)rowToDrag.ListObject);
                    }

                    var activeRow = mainGrid.ActiveRow;
                    var activeItem = (PersonDisplayItem)activeRow.ListObject;
                    foreach (var item in itemsToMove)
                    {
                        var index = _personDisplayItems.IndexOf(item);
                        _personDisplayItems.RemoveAt(index);
                        _personDisplayItems.Insert(newRow, item);
                        mainGrid.Selected.Rows.Add(mainGrid.Rows.GetRowWithListObject(item));
                    }

                    if (activeItem != null) mainGrid.ActiveRow = mainGrid.Rows.FirstOrDefault(r => (PersonDisplayItem)r.ListObject == activeItem);
                    UpdatePreview();
                }
            }
            catch (Exception ex)
            {
                Telemetry.TrackException(ex, SeverityLevel.Error, ExceptionFlow.UnhandledException);
            }
            finally
            {
                mainGrid.EventManager.AllEventsEnabled = true;
            }
        }

        /// <summary>
        /// Each column key in the list that exists in the band gets the next visible position,
        /// counting from 1, and a width scaled by Control2.ScaleX. Keys not in the band are skipped
        /// and do not use up a position.
        /// </summary>
        private void mainGrid_InitializeLayout(object sender, InitializeLayoutEventArgs e)
        {
            mainGrid.BeginUpdate();

            // set column display index
            var columns = mainGrid.DisplayLayout.Bands[0].Columns;

            var visiblePosition = 0;

            var descriptors = new List<ColumnDescriptor>();
            descriptors.Add(new ColumnDescriptor("LastName", 1, Control2.ScaleX(170)));
            descriptors.Add(new ColumnDescriptor("FirstName", 2, Control2.ScaleX(110)));
            descriptors.Add(new ColumnDescriptor("MiddleName", 3, Control2.ScaleX(100)));
            descriptors.Add(new ColumnDescriptor("Abbreviation", 4, Control2.ScaleX(100)));
            descriptors.Add(new ColumnDescriptor("Prefix", 4, Control2.ScaleX(70)));
            descriptors.Add(new ColumnDescriptor("Suffix", 5, Control2.ScaleX(70)));
            descriptors.Add(new ColumnDescriptor("Index", 6, Control2.ScaleX(25)));

            foreach (var descriptor in descriptors)
            {
                if (columns.Exists(descriptor.Key))
                {
                    columns[descriptor.Key].Header.VisiblePosition = ++visiblePosition;
                    columns[descriptor.Key].Width = descriptor.Width;
                }
            }

            e.Layout.Override.TemplateAddRowAppearance.BackColor = ColorScheme.Middle;

            mainGrid.EndUpdate();
        }

        private void mainGrid_KeyPress(object sender, KeyPressEventArgs e)
        {
        }

        /// <summary>
        /// F2 with an active row but no active cell starts editing LastName. With an active cell,
        /// F2 leaves edit mode and selects the cell's row. Ctrl+N opens the add row and Ctrl+A
        /// selects every row.
        /// </summary>
        private void mainGrid_KeyDown(object sender, KeyEventArgs e)
        {
            // F2 Rename
            if (e.KeyCode == Keys.F2 && e.Control == false && e.Shift == false && e.Alt == false)
            {
                if (mainGrid.ActiveCell == null && mainGrid.ActiveRow != null)
                {
                    e.Handled = true;
                    var cell = mainGrid.ActiveRow.Cells["LastName"];
                    if (cell != null)
                    {
                        cell.Activate();
                        if (!cell.IsInEditMode)
                        {
                            mainGrid.PerformAction(UltraGridAction.EnterEditMode);
                        }
                    }
                    return;
                }
                else if (mainGrid.ActiveCell != null)
                {
                    e.Handled = true;
                    if (mainGrid.ActiveCell.IsInEditMode) mainGrid.PerformAction(UltraGridAction.ExitEditMode);
                    mainGrid.ActiveRow = mainGrid.ActiveCell.Row;
                    mainGrid.ActiveCell = null;
                    mainGrid.Selected.Rows.Add(mainGrid.ActiveRow);
                }
            }

            // Ctrl+N New person
            if (e.KeyCode == Keys.N && e.Control && e.Shift == false && e.Alt == false)
            {
                e.Handled = true;  // Suppress the KeyPress/KeyUp event
                GoToNewPerson();
            }

            // Ctrl+A Select all
            else if (e.KeyCode == Keys.A && e.Control && e.Shift == false && e.Alt == false)
            {
                e.Handled = true;  // Suppress the KeyPress/KeyUp event
                mainGrid.Selected.Rows.AddRange((UltraGridRow[])mainGrid.Rows.All);    // select all rows
            }

            // Return ok
            else if (e.KeyCode == Keys.Return && e.Control == false && e.Shift == false && e.Alt == false)
            {
                // Return on the untouched add row discards it and closes with OK. Return while
                // editing a cell in the add row commits the cell and closes with OK. Return while
                // editing any other cell only commits that cell.
                if (mainGrid.ActiveRow != null && mainGrid.ActiveRow.IsUnmodifiedTemplateAddRow)
                {
                    e.Handled = true;  // Suppress the KeyPress/KeyUp event
                    mainGrid.ActiveRow.CancelUpdate();
                    DialogResult = DialogResult.OK;
                    Close();
                }

                if (mainGrid.ActiveRow != null && mainGrid.ActiveRow.IsAddRow && mainGrid.ActiveCell != null && mainGrid.ActiveCell.IsInEditMode)
                {
                    e.Handled = true;  // Suppress the KeyPress/KeyUp event
                    mainGrid.PerformAction(UltraGridAction.ExitEditMode);
                    mainGrid.Update();
                    DialogResult = DialogResult.OK;
                    Close();
                }

                if (mainGrid.ActiveCell != null && mainGrid.ActiveCell.IsInEditMode)
                {
                    e.Handled = true;  // Suppress the KeyPress/KeyUp event
                    mainGrid.PerformAction(UltraGridAction.ExitEditMode);
                    mainGrid.Update();
                }
            }
        }

        /// <summary>
        /// Once focus leaves the grid, the help falls back to the general topic.
        /// </summary>
        private void mainGrid_Leave(object sender, EventArgs e)
        {
            RefreshHelpContext();
        }

        /// <summary>
        /// The context menu opens only on a right-click over a data row that is not the add row.
        /// Clicks on the group-by box, region intersections and column headers are ignored.
        /// </summary>
        private void mainGrid_MouseUp(object sender, MouseEventArgs e)
        {
            if (e.Button != MouseButtons.Right)
                return;

            UIElement element = mainGrid.DisplayLayout.UIElement.ElementFromPoint(e.Location);
            if (element == null) return;

            if (element is GroupByBoxUIElement || element.GetAncestor(typeof(GroupByBoxUIElement)) is GroupByBoxUIElement)
                return;

            if (element is RowColRegionIntersectionUIElement)
                return;

            var header = element.GetContext(typeof(Infragistics.Win.UltraWinGrid.ColumnHeader)) as Infragistics.Win.UltraWinGrid.ColumnHeader;
            if (header != null)
                return;

            if (element.GetContext(typeof(UltraGridRow)) is UltraGridRow row && !row.IsAddRow)
                toolbarsManager.ShowPopup("MainGridContextMenu", this, Control.MousePosition);
        }

        /// <summary>
        /// Commits a cell that is still being edited, so the value reaches the list before the
        /// button's OK result closes the dialog.
        /// </summary>
        private void okButton_Click(object sender, EventArgs e)
        {
            if (mainGrid.ActiveCell != null && mainGrid.ActiveCell.IsInEditMode)
            {
                mainGrid.PerformAction(UltraGridAction.ExitEditMode);
                mainGrid.Update();
            }
        }

        /// <summary>
        /// Covers moves, sorting, additions and deletions made directly on the display list.
        /// </summary>
        private void personDisplayItems_ListChanged(object sender, ListChangedEventArgs e)
        {
            UpdatePreview();
        }

        /// <summary>
        /// Lays out the grid above the preview in a horizontal split, with the title above them, OK
        /// and Cancel below, and the help box docked on the right. It defines the columns, a fixed
        /// add row on top, header-click sorting, and the context menu holding MoveUp, MoveDown and
        /// DeletePerson, and it wires the grid event handlers.
        /// </summary>
        private void InitializeComponent()
        {
            components = new System.ComponentModel.Container();
            var appearance1 = new Infragistics.Win.Appearance();
            var ultraGridBand1 = new UltraGridBand("PersonDisplayItem", -1);
            var ultraGridColumn1 = new UltraGridColumn("FirstName");
            var ultraGridColumn2 = new UltraGridColumn("LastName");
            var ultraGridColumn3 = new UltraGridColumn("MiddleName");
            var ultraGridColumn4 = new UltraGridColumn("Abbreviation");
            var ultraGridColumn5 = new UltraGridColumn("Prefix");
            var ultraGridColumn6 = new UltraGridColumn("Suffix");
            var appearance2 = new Infragistics.Win.Appearance();
            var appearance3 = new Infragistics.Win.Appearance();
            var popupMenuTool1 = new PopupMenuTool("MainGridContextMenu");
            var buttonTool1 = new ButtonTool("MoveUp");
            var buttonTool2 = new ButtonTool("MoveDown");
            var buttonTool3 = new ButtonTool("DeletePerson");
            var buttonTool4 = new ButtonTool("DeletePerson");
            var appearance4 = new Infragistics.Win.Appearance();
            var buttonTool5 = new ButtonTool("MoveDown");
            var appearance5 = new Infragistics.Win.Appearance();
            var buttonTool6 = new ButtonTool("MoveUp");
            var appearance6 = new Infragistics.Win.Appearance();
            okButton = new ZenlaNia.Controls.Button();
            cancelledButton = new ZenlaNia.Controls.Button();
            paddingPanel = new System.Windows.Forms.Panel();
            contentPanel = new System.Windows.Forms.Panel();
            titleLabel = new ZenlaNia.Controls.Label();
            splitContainer1 = new System.Windows.Forms.SplitContainer();
            mainGrid = new UltraGrid();
            previewEditor = new ZenlaNia.Controls.TextEditor();
            _PersonsDialog2_Toolbars_Dock_Area_Left = new UltraToolbarsDockArea();
            toolbarsManager = new ZenlaNia.Controls.ToolbarsManager(components);
            _PersonsDialog2_Toolbars_Dock_Area_Right = new UltraToolbarsDockArea();
            _PersonsDialog2_Toolbars_Dock_Area_Bottom = new UltraToolbarsDockArea();
            _PersonsDialog2_Toolbars_Dock_Area_Top = new UltraToolbarsDockArea();
            helpBox = new CitaviHelpBox();
            personDisplayCollectionBindingSource = new System.Windows.Forms.BindingSource(components);
            paddingPanel.SuspendLayout();
            contentPanel.SuspendLayout();
            ((ISupportInitialize)splitContainer1).BeginInit();
            splitContainer1.Panel1.SuspendLayout();
            splitContainer1.Panel2.SuspendLayout();
            splitContainer1.SuspendLayout();
            ((ISupportInitialize)mainGrid).BeginInit();
            ((ISupportInitialize)toolbarsManager).BeginInit();
            ((ISupportInitialize)personDisplayCollectionBindingSource).BeginInit();
            SuspendLayout();
            // 
            // okButton
            // 
            okButton.Anchor = AnchorStyles.Bottom | AnchorStyles.Right;
            okButton.DialogResult = DialogResult.OK;
            okButton.Location = new Point(555, 383);
            okButton.Name = "okButton";
            okButton.Size = new Size(85, 23);
            okButton.TabIndex = 2;
            okButton.Text = "OK";
            okButton.Click += okButton_Click;
            // 
            // cancelledButton
            // 
            cancelledButton.Anchor = AnchorStyles.Bottom | AnchorStyles.Right;
            cancelledButton.DialogResult = DialogResult.Cancel;
            cancelledButton.Location = new Point(646, 383);
            cancelledButton.Name = "cancelledButton";
            cancelledButton.Size = new Size(85, 23);
            cancelledButton.TabIndex = 3;
            cancelledButton.Text = "Cancel";
            // 
            // paddingPanel
            // 
            paddingPanel.Controls.Add(contentPanel);
            paddingPanel.Dock = DockStyle.Fill;
            paddingPanel.Location = new Point(0, 0);
            paddingPanel.Name = "paddingPanel";
            paddingPanel.Padding = new System.Windows.Forms.Padding(20, 20, 20, 10);
            paddingPanel.Size = new Size(774, 439);
            paddingPanel.TabIndex = 7;
            // 
            // contentPanel
            // 
            contentPanel.Controls.Add(titleLabel);
            contentPanel.Controls.Add(splitContainer1);
            contentPanel.Controls.Add(okButton);
            contentPanel.Controls.Add(cancelledButton);
            contentPanel.Cursor = Cursors.Default;
            contentPanel.Dock = DockStyle.Fill;
            contentPanel.Location = new Point(20, 20);
            contentPanel.Name = "contentPanel";
            contentPanel.Padding = new System.Windows.Forms.Padding(0, 40, 0, 43);
            contentPanel.Size = new Size(734, 409);
            contentPanel.TabIndex = 0;
            // 
            // titleLabel
            // 
            titleLabel.Location = new Point(0, 0);
            titleLabel.Name = "titleLabel";
            titleLabel.Size = new Size(39, 21);
            titleLabel.Style = LabelStyle.Title;
            titleLabel.TabIndex = 0;
            titleLabel.Text = "Title";
            // 
            // splitContainer1
            // 
            splitContainer1.Dock = DockStyle.Fill;
            splitContainer1.Location = new Point(0, 40);
            splitContainer1.Name = "splitContainer1";
            splitContainer1.Orientation = System.Windows.Forms.Orientation.Horizontal;
            splitContainer1.Panel1.Controls.Add(mainGrid);
            splitContainer1.Panel2.Controls.Add(previewEditor);
            splitContainer1.Size = new Size(734, 326);
            splitContainer1.SplitterDistance = 237;
            splitContainer1.TabIndex = 1;
            // 
            // mainGrid
            // 
            mainGrid.AllowCellActivation = true;
            mainGrid.AllowDrop = true;
            appearance1.BackColor = Color.White;
            mainGrid.DisplayLayout.Appearance = appearance1;
            mainGrid.DisplayLayout.AutoFitStyle = AutoFitStyle.ExtendLastColumn;
            ultraGridColumn1.Header.VisiblePosition = 1;
            ultraGridColumn1.Nullable = Infragistics.Win.UltraWinGrid.Nullable.EmptyString;
            ultraGridColumn1.Width = 175;
            ultraGridColumn2.Header.VisiblePosition = 0;
            ultraGridColumn2.Nullable = Infragistics.Win.UltraWinGrid.Nullable.EmptyString;
            ultraGridColumn2.Width = 118;
            ultraGridColumn3.Header.VisiblePosition = 2;
            ultraGridColumn3.Nullable = Infragistics.Win.UltraWinGrid.Nullable.EmptyString;
            ultraGridColumn3.Width = 127;
            ultraGridColumn4.Header.VisiblePosition = 3;
            ultraGridColumn5.Header.VisiblePosition = 4;
            ultraGridColumn5.Nullable = Infragistics.Win.UltraWinGrid.Nullable.EmptyString;
            ultraGridColumn5.Width = 65;
            ultraGridColumn6.Header.VisiblePosition = 5;
            ultraGridColumn6.Nullable = Infragistics.Win.UltraWinGrid.Nullable.EmptyString;
            ultraGridColumn6.Width = 85;
            ultraGridBand1.Columns.AddRange(new object[] { ultraGridColumn1, ultraGridColumn2, ultraGridColumn3, ultraGridColumn4, ultraGridColumn5, ultraGridColumn6 });
            ultraGridBand1.Override.HeaderClickAction = HeaderClickAction.SortSingle;
            mainGrid.DisplayLayout.BandsSerializer.Add(ultraGridBand1);
            mainGrid.DisplayLayout.BorderStyle = UIElementBorderStyle.None;
            mainGrid.DisplayLayout.GroupByBox.BorderStyle = UIElementBorderStyle.Raised;
            mainGrid.DisplayLayout.InterBandSpacing = 0;
            mainGrid.DisplayLayout.MaxBandDepth = 1;
            mainGrid.DisplayLayout.MaxColScrollRegions = 1;
            mainGrid.DisplayLayout.MaxRowScrollRegions = 2;
            appearance2.BackColor = Color.White;
            mainGrid.DisplayLayout.Override.AddRowAppearance = appearance2;
            mainGrid.DisplayLayout.Override.AddRowEditNotificationInterface = AddRowEditNotificationInterface.ICancelAddNew;
            mainGrid.DisplayLayout.Override.AllowAddNew = AllowAddNew.FixedAddRowOnTop;
            mainGrid.DisplayLayout.Override.AllowColMoving = AllowColMoving.NotAllowed;
            mainGrid.DisplayLayout.Override.AllowColSwapping = AllowColSwapping.NotAllowed;
            mainGrid.DisplayLayout.Override.AllowDelete = DefaultableBoolean.True;
            mainGrid.DisplayLayout.Override.AllowUpdate = DefaultableBoolean.True;
            mainGrid.DisplayLayout.Override.BorderStyleCell = UIElementBorderStyle.Solid;
            mainGrid.DisplayLayout.Override.BorderStyleHeader = UIElementBorderStyle.None;
            mainGrid.DisplayLayout.Override.BorderStyleRow = UIElementBorderStyle.Solid;
            mainGrid.DisplayLayout.Override.CellClickAction = CellClickAction.Edit;
            mainGrid.DisplayLayout.Override.CellDisplayStyle = CellDisplayStyle.FormattedText;
            mainGrid.DisplayLayout.Override.HeaderStyle = HeaderStyle.Standard;
            mainGrid.DisplayLayout.Override.SelectTypeCol = SelectType.None;
            appearance3.BorderColor = Color.Transparent;
            mainGrid.DisplayLayout.Override.TemplateAddRowCellAppearance = appearance3;
            mainGrid.DisplayLayout.ScrollBounds = ScrollBounds.ScrollToLastItem;
            mainGrid.DisplayLayout.ScrollStyle = ScrollStyle.Immediate;
            mainGrid.Dock = DockStyle.Fill;
            mainGrid.EnableTypeAhead = false;
            mainGrid.Font = new Font("Segoe UI", 9F);
            mainGrid.Location = new Point(0, 0);
            mainGrid.Margin = new System.Windows.Forms.Padding(0, 0, 0, 10);
            mainGrid.Name = "mainGrid";
            mainGrid.Size = new Size(734, 237);
            mainGrid.TabIndex = 0;
            mainGrid.AfterCellActivate += mainGrid_AfterCellActivate;
            mainGrid.InitializeLayout += mainGrid_InitializeLayout;
            mainGrid.AfterRowActivate += mainGrid_AfterRowActivate;
            mainGrid.AfterRowUpdate += mainGrid_AfterRowUpdate;
            mainGrid.AfterSelectChange += mainGrid_AfterSelectChange;
            mainGrid.SelectionDrag += mainGrid_SelectionDrag;
            mainGrid.BeforeRowsDeleted += mainGrid_BeforeRowsDeleted;
            mainGrid.BeforeSortChange += mainGrid_BeforeSortChange;
            mainGrid.BeforeSortChange += mainGrid_BeforeSortChange;
            mainGrid.DragDrop += mainGrid_DragDrop;
            mainGrid.DragOver += mainGrid_DragOver;
            mainGrid.KeyDown += mainGrid_KeyDown;
            mainGrid.KeyPress += mainGrid_KeyPress;
            mainGrid.Leave += mainGrid_Leave;
            mainGrid.MouseUp += mainGrid_MouseUp;
            // 
            // previewEditor
            // 
            previewEditor.AllowContextMenu = false;
            previewEditor.AllowCut = false;
            previewEditor.AllowPaste = false;
            previewEditor.BackColor = SystemColors.ControlLight;
            previewEditor.Dock = DockStyle.Fill;
            previewEditor.Location = new Point(0, 0);
            previewEditor.Multiline = true;
            previewEditor.Name = "previewEditor";
            previewEditor.ReadOnly = true;
            previewEditor.ScrollBars = RichTextBoxScrollBars.Vertical;
            previewEditor.Size = new Size(734, 85);
            previewEditor.TabIndex = 1;
            // 
            // _PersonsDialog2_Toolbars_Dock_Area_Left
            // 
            _PersonsDialog2_Toolbars_Dock_Area_Left.AccessibleRole = AccessibleRole.Grouping;
            _PersonsDialog2_Toolbars_Dock_Area_Left.BackColor = SystemColors.ControlLightLight;
            _PersonsDialog2_Toolbars_Dock_Area_Left.DockedPosition = DockedPosition.Left;
            _PersonsDialog2_Toolbars_Dock_Area_Left.ForeColor = SystemColors.ControlText;
            _PersonsDialog2_Toolbars_Dock_Area_Left.Location = new Point(0, 0);
            _PersonsDialog2_Toolbars_Dock_Area_Left.Name = "_PersonsDialog2_Toolbars_Dock_Area_Left";
            _PersonsDialog2_Toolbars_Dock_Area_Left.Size = new Size(0, 439);
            _PersonsDialog2_Toolbars_Dock_Area_Left.ToolbarsManager = toolbarsManager;
            // 
            // toolbarsManager
            // 
            toolbarsManager.DesignerFlags = 1;
            toolbarsManager.DockWithinContainer = this;
            toolbarsManager.DockWithinContainerBaseType = typeof(ProjectShellForm);
            toolbarsManager.ShowFullMenusDelay = 500;
            popupMenuTool1.SharedPropsInternal.Caption = "MainGridContextMenu";
            buttonTool3.InstanceProps.IsFirstInGroup = true;
            popupMenuTool1.Tools.AddRange(new ToolBase[] { buttonTool1, buttonTool2, buttonTool3 });
            appearance4.Image = Properties.Resources.Delete;
            buttonTool4.SharedPropsInternal.AppearancesSmall.Appearance = appearance4;
            buttonTool4.SharedPropsInternal.Caption = "DeletePerson";
            appearance5.Image = Properties.Resources.ArrowBlueDown;
            buttonTool5.SharedPropsInternal.AppearancesSmall.Appearance = appearance5;
            buttonTool5.SharedPropsInternal.Caption = "MoveDown";
            appearance6.Image = Properties.Resources.ArrowBlueUp;
            buttonTool6.SharedPropsInternal.AppearancesSmall.Appearance = appearance6;
            buttonTool6.SharedPropsInternal.Caption = "MoveUp";
            toolbarsManager.Tools.AddRange(new ToolBase[] { popupMenuTool1, buttonTool4, buttonTool5, buttonTool6 });
            // 
            // _PersonsDialog2_Toolbars_Dock_Area_Right
            // 
            _PersonsDialog2_Toolbars_Dock_Area_Right.AccessibleRole = AccessibleRole.Grouping;
            _PersonsDialog2_Toolbars_Dock_Area_Right.BackColor = SystemColors.ControlLightLight;
            _PersonsDialog2_Toolbars_Dock_Area_Right.DockedPosition = DockedPosition.Right;
            _PersonsDialog2_Toolbars_Dock_Area_Right.ForeColor = SystemColors.ControlText;
            _PersonsDialog2_Toolbars_Dock_Area_Right.Location = new Point(974, 0);
            _PersonsDialog2_Toolbars_Dock_Area_Right.Name = "_PersonsDialog2_Toolbars_Dock_Area_Right";
            _PersonsDialog2_Toolbars_Dock_Area_Right.Size = new Size(0, 439);
            _PersonsDialog2_Toolbars_Dock_Area_Right.ToolbarsManager = toolbarsManager;
            // 
            // _PersonsDialog2_Toolbars_Dock_Area_Bottom
            // 
            _PersonsDialog2_Toolbars_Dock_Area_Bottom.AccessibleRole = AccessibleRole.Grouping;
            _PersonsDialog2_Toolbars_Dock_Area_Bottom.BackColor = SystemColors.ControlLightLight;
            _PersonsDialog2_Toolbars_Dock_Area_Bottom.DockedPosition = DockedPosition.Bottom;
            _PersonsDialog2_Toolbars_Dock_Area_Bottom.ForeColor = SystemColors.ControlText;
            _PersonsDialog2_Toolbars_Dock_Area_Bottom.Location = new Point(0, 439);
            _PersonsDialog2_Toolbars_Dock_Area_Bottom.Name = "_PersonsDialog2_Toolbars_Dock_Area_Bottom";
            _PersonsDialog2_Toolbars_Dock_Area_Bottom.Size = new Size(974, 0);
            _PersonsDialog2_Toolbars_Dock_Area_Bottom.ToolbarsManager = toolbarsManager;
            // 
            // _PersonsDialog2_Toolbars_Dock_Area_Top
            // 
            _PersonsDialog2_Toolbars_Dock_Area_Top.AccessibleRole = AccessibleRole.Grouping;
            _PersonsDialog2_Toolbars_Dock_Area_Top.BackColor = SystemColors.ControlLightLight;
            _PersonsDialog2_Toolbars_Dock_Area_Top.DockedPosition = DockedPosition.Top;
            _PersonsDialog2_Toolbars_Dock_Area_Top.ForeColor = SystemColors.ControlText;
            _PersonsDialog2_Toolbars_Dock_Area_Top.Location = new Point(0, 0);
            _PersonsDialog2_Toolbars_Dock_Area_Top.Name = "_PersonsDialog2_Toolbars_Dock_Area_Top";
            _PersonsDialog2_Toolbars_Dock_Area_Top.Size = new Size(974, 0);
            _PersonsDialog2_Toolbars_Dock_Area_Top.ToolbarsManager = toolbarsManager;
            // 
            // helpBox
            // 
            helpBox.Dock = DockStyle.Right;
            helpBox.Location = new Point(774, 0);
            helpBox.Name = "helpBox";
            helpBox.Size = new Size(200, 439);
            helpBox.TabIndex = 6;
            // 
            // personDisplayCollectionBindingSource
            // 
            personDisplayCollectionBindingSource.DataSource = typeof(PersonDisplayCollection);
            // 
            // PersonsDialog
            // 
            AcceptButton = okButton;
            BackColor = SystemColors.ControlLightLight;
            CancelButton = cancelledButton;
            ClientSize = new Size(974, 439);
            Controls.Add(paddingPanel);
            Controls.Add(helpBox);
            Controls.Add(_PersonsDialog2_Toolbars_Dock_Area_Left);
            Controls.Add(_PersonsDialog2_Toolbars_Dock_Area_Right);
            Controls.Add(_PersonsDialog2_Toolbars_Dock_Area_Bottom);
            Controls.Add(_PersonsDialog2_Toolbars_Dock_Area_Top);
            MaximizeBox = false;
            MinimizeBox = false;
            MinimumSize = new Size(600, 350);
            Name = "PersonsDialog";
            Text = "PersonDialog";
            paddingPanel.ResumeLayout(false);
            contentPanel.ResumeLayout(false);
            contentPanel.PerformLayout();
            splitContainer1.Panel1.ResumeLayout(false);
            splitContainer1.Panel2.ResumeLayout(false);
            ((ISupportInitialize)splitContainer1).EndInit();
            splitContainer1.ResumeLayout(false);
            ((ISupportInitialize)mainGrid).EndInit();
            ((ISupportInitialize)toolbarsManager).EndInit();
            ((ISupportInitialize)personDisplayCollectionBindingSource).EndInit();
            ResumeLayout(false);
        }

        /// <summary>
        /// Holds a column key, a visible position and a width for the list that
        /// mainGrid_InitializeLayout walks through.
        /// </summary>
        internal struct ColumnDescriptor
        {
            private string _key;
            private int _visiblePosition;
            private int _width;

            public ColumnDescriptor(string key, int visiblePosition, int width)
            {
                _key = key;
                _visiblePosition = visiblePosition;
                _width = width;
            }

            public string Key => _key;

            public int VisiblePostion => _visiblePosition;

            public int Width => _width;
        }
    }
}
