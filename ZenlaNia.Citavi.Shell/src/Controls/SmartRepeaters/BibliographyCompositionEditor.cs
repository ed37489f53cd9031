/*
 * Shows the rows of a bibliography composition as a vertical stack of row controls and lets the
 * user select, reorder and toggle them by mouse, drag and drop and keyboard.
 * SetBibliographyComposition builds one row control per composition row not listed as hidden, and
 * RefreshLayout stacks them in the order of _rows. Every reorder, by drop or by the move methods,
 * first moves the composition rows with MoveRange, then re-sorts _rows by their new index in the
 * composition and lays them out again, so the composition's order decides the display order.
 * Selection lives in _selectedRows with _activeRow as anchor, and each change raises
 * SelectionChanged. In the Overview context, rows for the Authors, Editors, SeriesEditors,
 * Creators and Collaborators properties can't be dragged or moved.
 */
#region Using Directives

using System;
using System.Linq;
using System.Drawing;
using System.Windows.Forms;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.ComponentModel;
using System.ComponentModel.Design;
using ZenlaNia.ApplicationInsights;
using ZenlaNia.Citavi.Metadata;
using ZenlaNia.Citavi.Composition;

#endregion

namespace ZenlaNia.Citavi.Shell.Controls.SmartRepeaters
{
    public sealed partial class BibliographyCompositionEditor : CitaviUserControl
    {
        #region Variables
        /// <summary>
        /// Decides whether person rows (Authors, Editors, SeriesEditors, Creators, Collaborators)
        /// are locked; in Overview they can't be dragged, dropped on or moved.
        /// </summary>
        BibliographyCompositionEditorContext _context = BibliographyCompositionEditorContext.Overview;

        /// <summary>
        /// Row controls in display order, one per composition row that was not hidden; kept sorted
        /// by the composition's row order after every move.
        /// </summary>
        readonly List<BibliographyCompositionEditorRow> _rows = new List<BibliographyCompositionEditorRow>();
        /// <summary>
        /// Selected rows in the order they were selected, not in display order; the last entry is
        /// the row that keyboard navigation, Left/Right and Space act on.
        /// </summary>
        readonly List<BibliographyCompositionEditorRow> _selectedRows = new List<BibliographyCompositionEditorRow>();

        /// <summary>
        /// Anchor for Shift range selection and the row a drag started from; drops onto it are
        /// refused.
        /// </summary>
        BibliographyCompositionEditorRow _activeRow;
        /// <summary>
        /// Row that a Ctrl+mouse-down just added to the selection, so the matching mouse-up does
        /// not deselect it again; cleared on every mouse-up that gets past the Overview check.
        /// </summary>
        BibliographyCompositionEditorRow _addedOnMouseDownRow; 

        /// <summary>
        /// Drag threshold box around the last mouse-down point; Rectangle.Empty means no drag is
        /// pending.
        /// </summary>
        Rectangle _dragBoxFromMouseDown = new Rectangle();

        BibliographyComposition _bibliographyComposition;
        #endregion

        #region Events
        /// <summary>
        /// Raised after every select, deselect and move, including moves that end early because
        /// they are not allowed.
        /// </summary>
        public event EventHandler SelectionChanged;
        #endregion

        #region Constructors
        public BibliographyCompositionEditor()
        {
            InitializeComponent();
        }
        #endregion

        #region Methods

        #region (protected) override Methods

        /// <summary>
        /// Completes a drop by moving the dragged rows in the composition. Only Move drops carrying
        /// a List of editor rows are accepted, which matches the data and effect that row_MouseMove
        /// hands to DoDragDrop.
        /// </summary>
        protected override void OnDragDrop(DragEventArgs drgevent)
        {
            // The drop line and autoscroll timer are ended first so they stop on every exit path,
            // including the rejected ones.
            dragDropLine.Visible = false;
            dragDropTimer.Stop();

            // Effect here is the value OnDragOver last set, so a Copy or None decided there also
            // rejects the drop.
            if (drgevent.Effect != DragDropEffects.Move || !drgevent.Data.GetDataPresent(typeof(List<BibliographyCompositionEditorRow>)))
            {
                drgevent.Effect = DragDropEffects.None;
                base.OnDragDrop(drgevent);
                return;
            }

            var coords = new Point(drgevent.X, drgevent.Y);
            var formCoords = this.PointToClient(coords);

            // Disabled children are skipped so the disabled drop-line panel under the cursor is
            // never hit instead of the row behind it.
            var row = this.GetChildAtPoint(formCoords, GetChildAtPointSkip.Disabled) as BibliographyCompositionEditorRow;

            if (row == null || row == _activeRow)
            {
                drgevent.Effect = DragDropEffects.None;
                base.OnDragDrop(drgevent);
                return;
            }

            var rowCoords = row.PointToClient(coords);
            // The upper half of a row means "before it", so the anchor becomes the row above;
            // above the first row the anchor is null. For example, a drop on the top half of row 3
            // passes row 2, on the bottom half it passes row 3.
            if (rowCoords.Y < row.Height / 2)
            {
                var i = _rows.IndexOf(row) - 1;
                row = i < 0 ? null : _rows[i];
            }

            drgevent.Effect = DragDropEffects.Move;

            // The dragged list is _selectedRows itself, so it is copied before sorting to keep the
            // selection order that the keyboard handling depends on.
            var draggedRows = new List<BibliographyCompositionEditorRow>((List<BibliographyCompositionEditorRow>)drgevent.Data.GetData(typeof(List<BibliographyCompositionEditorRow>)));

            // Sorting by Top makes the moved block keep its on-screen order; e.g. rows selected as
            // 5 then 2 are passed as 2, 5.
            if (draggedRows.Count > 1)
                draggedRows.Sort((x, y) => x.Top.CompareTo(y.Top));

            _bibliographyComposition.BeginUpdate();
            _bibliographyComposition.Rows.MoveRange(draggedRows.ConvertAll(item => item.CompositionRow), row == null ? null : row.CompositionRow);
            _bibliographyComposition.EndUpdate();
            // Brings the controls back into line with the composition; RefreshLayout positions
            // rows purely by their order in _rows.
            _rows.Sort((x, y) => { return _bibliographyComposition.Rows.IndexOf(x.CompositionRow).CompareTo(_bibliographyComposition.Rows.IndexOf(y.CompositionRow)); });

            this.BeginUpdate();

            RefreshLayout();

            this.EndUpdate();

            base.OnDragDrop(drgevent);
        }

        /// <summary>
        /// Starts the 200 ms timer that scrolls the editor when the cursor is held near its top or
        /// bottom edge during a drag.
        /// </summary>
        protected override void OnDragEnter(DragEventArgs drgevent)
        {
            dragDropTimer.Start();

            base.OnDragEnter(drgevent);
        }

        protected override void OnDragLeave(EventArgs e)
        {
            // Clearing the drag box here keeps a later mouse move from starting a second drag from
            // the old press.
            _dragBoxFromMouseDown = Rectangle.Empty;

            dragDropLine.Visible = false;
            dragDropTimer.Stop();

            base.OnDragLeave(e);
        }

        /// <summary>
        /// Sets the effect shown while dragging and places the horizontal drop line at the gap
        /// where the rows would land. Only drags whose allowed effect is exactly Move are
        /// considered.
        /// </summary>
        protected override void OnDragOver(DragEventArgs drgevent)
        {
            if (drgevent.AllowedEffect != DragDropEffects.Move)
            {
                drgevent.Effect = DragDropEffects.None;
            }
            else if (drgevent.Data.GetDataPresent(typeof(List<BibliographyCompositionEditorRow>)))
            {
                var coords = new Point(drgevent.X, drgevent.Y);
                var formCoords = this.PointToClient(coords);

                var row = this.GetChildAtPoint(formCoords, GetChildAtPointSkip.Disabled) as BibliographyCompositionEditorRow;

                // Hovering nothing or the active row itself gives no target, so the line is
                // hidden.
                if (row == null || row == _activeRow)
                {
                    drgevent.Effect = DragDropEffects.None;
                    dragDropLine.Visible = false;
                }
                else
                {
                    switch (row.CompositionRow.Property.PropertyId)
                    {
                        case ReferencePropertyId.Authors:
                        case ReferencePropertyId.Editors:
                        case ReferencePropertyId.SeriesEditors:
                        case ReferencePropertyId.Creators:
                        case ReferencePropertyId.Collaborators:
                            // Person rows are never a Move target: None in Overview, Copy
                            // elsewhere; Copy still ends in a rejected drop, because OnDragDrop
                            // accepts only Move.
                            drgevent.Effect = _context == BibliographyCompositionEditorContext.Overview ? DragDropEffects.None : DragDropEffects.Copy;
                            break;
                        default:
                            drgevent.Effect = DragDropEffects.Move;
                            break;
                    }

                    if (drgevent.Effect == DragDropEffects.Move)
                    {
                        // These two flags find the gaps right next to the active row, where
                        // dropping would leave it in place.
                        var isOneUpFromActive = _rows.IndexOf(row) == _rows.IndexOf(_activeRow) - 1;
                        var isOneDownFromActive = _rows.IndexOf(row) == _rows.IndexOf(_activeRow) + 1;

                        var p = Point.Empty;
                        // Upper half of a row: the line goes at its top edge, unless the row is
                        // directly below the active row, since that gap is just under the active
                        // row. Lower half works the same way for the row directly above it.
                        if (row.PointToClient(coords).Y < row.Height / 2)
                        {
                            if (isOneDownFromActive)
                            {
                                drgevent.Effect = DragDropEffects.None;
                            }
                            else
                            {
                                drgevent.Effect = DragDropEffects.Move;
                                p = new Point(0, row.Top);
                            }
                        }
                        else
                        {
                            if (isOneUpFromActive)
                            {
                                drgevent.Effect = DragDropEffects.None;
                            }
                            else
                            {
                                drgevent.Effect = DragDropEffects.Move;
                                p = new Point(0, row.Bottom);
                            }
                        }
                        // The line is only moved when its position changes, and only resized and
                        // raised above the rows when it first appears.
                        if (drgevent.Effect == DragDropEffects.Move)
                        {
                            if (dragDropLine.Location != p)
                            {
                                dragDropLine.Location = p;
                            }

                            if (!dragDropLine.Visible)
                            {
                                dragDropLine.Width = this.ClientSize.Width;
                                dragDropLine.Visible = true;
                                dragDropLine.BringToFront();
                            }
                        }
                    }
                }
            }
            else
            {
                drgevent.Effect = DragDropEffects.None;
            }

            base.OnDragOver(drgevent);
        }

        /// <summary>
        /// Handles keys for the whole editor before the focused child sees them. Up/Down move a
        /// single selection, Left/Right step the lines track bar of the last selected row, and
        /// Space toggles its visibility check box. With nothing selected, each key acts on the
        /// first row.
        /// </summary>
        protected override bool ProcessCmdKey(ref Message msg, Keys keyData)
        {
            switch (keyData)
            {
                case Keys.Up:
                case Keys.Down:
                    {
                        // Tooltips of all rows are hidden so none stays open over a row that is no
                        // longer selected.
                        foreach (var row in _rows)
                        {
                            row.toolTipManager.HideToolTip();
                        }

                        BibliographyCompositionEditorRow activeRow;
                        if (!_selectedRows.Any())
                            activeRow = _rows[0];
                        else
                            activeRow = _selectedRows[_selectedRows.Count - 1];
                        var activeRowIndex = _rows.IndexOf(activeRow);
                        switch (keyData)
                        {
                            case Keys.Down:
                                // At the last or first row the key is reported as not handled and
                                // the selection stays put.
                                if (activeRowIndex == _rows.Count - 1) return false;
                                activeRowIndex++;
                                break;
                            case Keys.Up:
                                if (activeRowIndex == 0) return false;
                                activeRowIndex--;
                                break;
                        }
                        var rowToSelect = _rows[activeRowIndex];
                        // Navigation replaces the selection with one row; e.g. with rows 1 and 4
                        // selected in that order, Down selects only row 5.
                        SelectRow(rowToSelect, false, false);
                        _activeRow = rowToSelect;
                        _activeRow.visibleCheckBox.Select();
                        return true;
                    }
                case Keys.Left:
                    {
                        BibliographyCompositionEditorRow renderOptionsFor;
                        if (!_selectedRows.Any())
                            renderOptionsFor = _rows[0];
                        else
                            renderOptionsFor = _selectedRows[_selectedRows.Count - 1];
                        // The value only changes while the track bar is visible and not already at
                        // MinValue; the key counts as handled either way.
                        if (renderOptionsFor.linesTrackBar.Visible && renderOptionsFor.linesTrackBar.Value > renderOptionsFor.linesTrackBar.MinValue)
                        {
                            renderOptionsFor.linesTrackBar.Value--;
                        }
                        return true;
                    }
                case Keys.Right:
                    {
                        BibliographyCompositionEditorRow renderOptionsFor;
                        if (!_selectedRows.Any())
                            renderOptionsFor = _rows[0];
                        else
                            renderOptionsFor = _selectedRows[_selectedRows.Count - 1];
                        // Same as Left, stepping up to MaxValue.
                        if (renderOptionsFor.linesTrackBar.Visible && renderOptionsFor.linesTrackBar.Value < renderOptionsFor.linesTrackBar.MaxValue)
                        {
                            renderOptionsFor.linesTrackBar.Value++;
                        }
                        return true;
                    }
                case Keys.Space:
                    {
                        BibliographyCompositionEditorRow toggleVisibilityFor;
                        if (!_selectedRows.Any())
                            toggleVisibilityFor = _rows[0];
                        else
                            toggleVisibilityFor = _selectedRows[_selectedRows.Count - 1];
                        toggleVisibilityFor.visibleCheckBox.Checked = !toggleVisibilityFor.visibleCheckBox.Checked;
                        return true;
                    }
            }
            return base.ProcessCmdKey(ref msg, keyData);
        }

        #endregion

        #region Private Methods
        /// <summary>
        /// Creates the control for one composition row, hooks its mouse events and adds it at the
        /// end of _rows and Controls; its position comes from the next RefreshLayout.
        /// </summary>
        void AddRow(BibliographyCompositionRow compositionRow)
        {
            var row = new BibliographyCompositionEditorRow(this, compositionRow);
            row.Anchor = AnchorStyles.Top | AnchorStyles.Left | AnchorStyles.Right;
            ObserveRow(row, true);
            _rows.Add(row);
            this.Controls.Add(row);
        }

        /// <summary>
        /// Removes one row from the selection and restores the editor's background on it. The
        /// editor repaints itself only when not hosted in a ProjectShellForm, and SelectionChanged
        /// is raised even if a step throws.
        /// </summary>
        void DeselectRow(BibliographyCompositionEditorRow row)
        {
            try
            {
                row.BackColor = this.BackColor;
                _selectedRows.Remove(row);
                var form = this.TopLevelControl as ProjectShellForm;
                if (form == null)
                    this.Refresh();
            }
            finally
            {
                OnSelectionChanged(EventArgs.Empty);
            }
        }

        /// <summary>
        /// Rebuilds all row controls from the current composition, leaves out hiddenRows, lays them
        /// out, then selects the first row and makes it active.
        /// </summary>
        void Initialize(IEnumerable<ReferencePropertyDescriptor> hiddenRows)
        {
            try
            {
                // AutoScroll is turned off and the scroll position reset so the new rows are laid
                // out from the origin; the finally block turns it back on.
                this.AutoScroll = false;
                this.BeginUpdate();
                this.AutoScrollPosition = new Point(0, 0);

                foreach (var row in _rows)
                {
                    // Mouse handlers are detached before removal so discarded rows no longer call
                    // back into the editor.
                    ObserveRow(row, false);
                    this.Controls.Remove(row);
                }

                _rows.Clear();

                foreach (var row in _bibliographyComposition.Rows)
                {
                    // Hidden rows are matched against the row's property with ==; a null list
                    // hides nothing.
                    if (hiddenRows != null && hiddenRows.Any(hiddenRow => hiddenRow == row.Property))
                    {
                        continue;
                    }

                    AddRow(row);
                }

                RefreshLayout();

                SelectRow(_rows[0], false, false);
                _activeRow = _rows[0];
                _activeRow.Select();
            }
            finally
            {
                this.EndUpdate();
                this.AutoScroll = true;
            }
        }

        /// <summary>
        /// Moves the selected rows one step down, as a block, after the row below the lowest
        /// selected row. For example, with rows 2 and 4 of 6 selected, the anchor is row 5 and the
        /// block is placed after it.
        /// </summary>
        public void MoveSelectedRowsDown()
        {
            try
            {
                // The guard also covers an empty selection and a selection that includes the last
                // row; SelectionChanged is still raised from the finally block.
                if (!CanMoveSelectedRowsDown) return;

                var sortedRows = SelectedRowsInternal.ToList();
                sortedRows.Sort((x, y) => x.Top.CompareTo(y.Top));

                var insertAfterRow = _rows[_rows.IndexOf(sortedRows[sortedRows.Count - 1]) + 1].CompositionRow;

                _bibliographyComposition.BeginUpdate();
                _bibliographyComposition.Rows.MoveRange(sortedRows.ConvertAll(item => item.CompositionRow), insertAfterRow);
                _bibliographyComposition.EndUpdate();

                _rows.Sort((x, y) => _bibliographyComposition.Rows.IndexOf(x.CompositionRow).CompareTo(_bibliographyComposition.Rows.IndexOf(y.CompositionRow)));

                this.BeginUpdate();

                RefreshLayout();

                this.EndUpdate();
                // Scrolls so the top-most moved row is visible.
                this.ScrollControlIntoView(sortedRows[0]);
            }
            finally
            {
                OnSelectionChanged(EventArgs.Empty);
            }
        }
        /// <summary>
        /// Moves the selected rows one step up. The anchor is two rows above the top-most selected
        /// row, so the block lands directly above the row that was above it. For example, with rows
        /// 3 and 4 selected the anchor is row 1 and the block ends at indices 2 and 3; with row 1
        /// selected the index is -1 and null is passed, as OnDragDrop does for a drop above the
        /// first row.
        /// </summary>
        public void MoveSelectedRowsUp()
        {
            try
            {
                if (!CanMoveSelectedRowsUp) return;

                var sortedRows = SelectedRowsInternal.ToList();
                sortedRows.Sort((x, y) => x.Top.CompareTo(y.Top));

                var insertAfterRowIndex = _rows.IndexOf(sortedRows[0]) - 2;
                BibliographyCompositionRow insertAfterRow = insertAfterRowIndex < 0 ? null : _rows[insertAfterRowIndex].CompositionRow;

                _bibliographyComposition.BeginUpdate();
                _bibliographyComposition.Rows.MoveRange(sortedRows.ConvertAll(item => item.CompositionRow), insertAfterRow);
                _bibliographyComposition.EndUpdate();

                _rows.Sort((x, y) => _bibliographyComposition.Rows.IndexOf(x.CompositionRow).CompareTo(_bibliographyComposition.Rows.IndexOf(y.CompositionRow)));

                this.BeginUpdate();

                RefreshLayout();

                this.EndUpdate();
                this.ScrollControlIntoView(sortedRows[0]);
            }
            finally
            {
                OnSelectionChanged(EventArgs.Empty);
            }
        }

        /// <summary>
        /// Attaches (start true) or detaches the three mouse handlers that drive selection and
        /// dragging on a row.
        /// </summary>
        void ObserveRow(BibliographyCompositionEditorRow row, bool start)
        {
            if (start)
            {
                row.MouseDown += row_MouseDown;
                row.MouseMove += row_MouseMove;
                row.MouseUp += row_MouseUp;
            }
            else
            {
                row.MouseDown -= row_MouseDown;
                row.MouseMove -= row_MouseMove;
                row.MouseUp -= row_MouseUp;
            }
        }

        /// <summary>
        /// Stacks all rows from the top without gaps, each as wide as the client area, and
        /// repaints. Positions start at AutoScrollPosition, which is negative when scrolled; e.g.
        /// at Y -40 with rows 25 high the rows go to -40, -15 and 10.
        /// </summary>
        public void RefreshLayout()
        {
            var left = this.AutoScrollPosition.X;
            var top = this.AutoScrollPosition.Y;

            if (_rows != null && _rows.Any())
            {
                for (var i = 0; i < _rows.Count; i++)
                {
                    var row = _rows[i];

                    // The first row hides its top separator line; every other row shows it.
                    if (i == 0)
                        row.ShowTopLine = false;
                    else
                        row.ShowTopLine = true;

                    row.Location = new Point(left, top);
                    row.Size = new Size(this.ClientSize.Width, row.Height);
                    row.Anchor = AnchorStyles.Top | AnchorStyles.Left | AnchorStyles.Right;
                    top = row.Bottom;
                }
            }

            this.Refresh();
        }

        /// <summary>
        /// Changes the selection. With span, every row between the active row and row is added,
        /// leaving the active row and the earlier selection as they are; otherwise row replaces the
        /// selection or, with addToSelection, joins it. Nothing is added twice.
        /// </summary>
        void SelectRow(BibliographyCompositionEditorRow row, bool addToSelection, bool span)
        {
            try
            {
                if (span)
                {
                    // Without an active row, the range starts at the first row.
                    if (_activeRow == null)
                        _activeRow = _rows[0];

                    if (row == _activeRow)
                        return;

                    var clickedIndex = _rows.IndexOf(row);
                    var activeIndex = _rows.IndexOf(_activeRow);
                    // The range always excludes the active row and includes the clicked one:
                    // active 2 and clicked 5 add 3, 4, 5; active 5 and clicked 2 add 2, 3, 4. Each
                    // nested call raises SelectionChanged too.
                    if (activeIndex < clickedIndex)
                    {
                        for (var i = activeIndex + 1; i <= clickedIndex; i++)
                        {
                            SelectRow(_rows[i], true, false);
                        }
                    }
                    else
                    {
                        for (var i = clickedIndex; i < activeIndex; i++)
                        {
                            SelectRow(_rows[i], true, false);
                        }
                    }
                }
                else
                {
                    if (!addToSelection)
                    {
                        _selectedRows.ForEach(item => { item.BackColor = this.BackColor; });
                        _selectedRows.Clear();
                    }
                    if (!_selectedRows.Contains(row))
                        _selectedRows.Add(row);

                    // The highlight colour comes from the project's colour scheme; without a
                    // project the row is selected but not highlighted.
                    if (this.Project != null)
                        row.BackColor = this.Project.ProjectSettings.ColorScheme.Middle;
                }

                var form = this.TopLevelControl as ProjectShellForm;
                if (form == null)
                    this.Refresh();
            }
            finally
            {
                OnSelectionChanged(EventArgs.Empty);
            }
        }
        #endregion

        #region Public Methods
        /// <summary>
        /// Replaces the edited composition and rebuilds the rows; the drop and move methods use
        /// _bibliographyComposition, so this has to be called before they run.
        /// </summary>
        public void SetBibliographyComposition(BibliographyComposition bibliographyComposition, IEnumerable<ReferencePropertyDescriptor> hiddenRows)
        {
            _bibliographyComposition = bibliographyComposition;
            Initialize(hiddenRows);
        }
        #endregion

        #endregion

        #region EventHandlers

        /// <summary>
        /// While a drag is over the editor, scrolls 30 pixels per tick when the cursor is within 50
        /// pixels of the top or bottom edge.
        /// </summary>
        void dragDropTimer_Tick(object sender, EventArgs e)
        {
            var mousePoint = this.PointToClient(Control.MousePosition);

            // Scrolling up only happens when already scrolled, i.e. AutoScrollPosition.Y is below
            // zero.
            if (mousePoint.Y > 0 && mousePoint.Y < 50 && this.AutoScrollPosition.Y < 0)
            {
                foreach (var row in _rows)
                {
                    if (row.Top > 0)
                    {
                        this.ActiveControl = row;
                        break;
                    }
                }
                // AutoScrollPosition is read as negative and set as positive, so the signs are
                // flipped; e.g. Y -100 becomes 70, leaving the view at -70, 30 pixels higher.
                this.AutoScrollPosition = new Point(-this.AutoScrollPosition.X, -(this.AutoScrollPosition.Y + 30));
            }
            else if (mousePoint.Y < this.ClientRectangle.Bottom && mousePoint.Y > this.ClientRectangle.Bottom - 50)
            {
                // Makes active the last row whose top is inside the view and whose next row starts
                // below it.
                for (var i = 0; i < _rows.Count - 1; i++)
                {
                    if (_rows[i].Top < this.ClientRectangle.Bottom && _rows[i + 1].Top > this.ClientRectangle.Bottom)
                    {
                        this.ActiveControl = _rows[i];
                        break;
                    }
                }
                // With Y -100 this sets 130, scrolling 30 pixels further down.
                this.AutoScrollPosition = new Point(-this.AutoScrollPosition.X, -(this.AutoScrollPosition.Y - 30));
            }
        }

        /// <summary>
        /// Left press on a row: may arm a drag, updates the selection and makes the row active. A
        /// press on an already selected row leaves the selection alone so the whole selection can
        /// be dragged; row_MouseUp then narrows it.
        /// </summary>
        void row_MouseDown(object sender, MouseEventArgs e)
        {
            var row = sender as BibliographyCompositionEditorRow;

            if (e.Button == MouseButtons.Left)
            {
                var allowDrag = true;

                // In Overview, no drag is armed when either the current active row or the pressed
                // row is a person row.
                if (_context == BibliographyCompositionEditorContext.Overview)
                {
                    if (_activeRow != null)
                    {
                        switch (_activeRow.CompositionRow.Property.PropertyId)
                        {
                            case ReferencePropertyId.Authors:
                            case ReferencePropertyId.Editors:
                            case ReferencePropertyId.SeriesEditors:
                            case ReferencePropertyId.Creators:
                            case ReferencePropertyId.Collaborators:
                                allowDrag = false;
                                break;
                        }
                    }

                    switch (row.CompositionRow.Property.PropertyId)
                    {
                        case ReferencePropertyId.Authors:
                        case ReferencePropertyId.Editors:
                        case ReferencePropertyId.SeriesEditors:
                        case ReferencePropertyId.Creators:
                        case ReferencePropertyId.Collaborators:
                            allowDrag = false;
                            break;
                    }
                }


                if (allowDrag)
                {
                    Size dragSize = SystemInformation.DragSize;
                    // The box is DragSize wide and high and centred on the press; row_MouseMove
                    // starts the drag once the cursor leaves it.
                    _dragBoxFromMouseDown = new Rectangle(new Point(e.X - (dragSize.Width / 2), e.Y - (dragSize.Height / 2)), dragSize);
                }

                if (!_selectedRows.Contains(row))
                {
                    // Shift selects a range only when a drag is allowed; otherwise it falls back
                    // to a plain single selection.
                    if ((ModifierKeys & Keys.Shift) == Keys.Shift)
                    {
                        SelectRow(row, false, allowDrag);
                    }
                    else if ((ModifierKeys & Keys.Control) == Keys.Control)
                    {
                        // Ctrl adds the row when a drag is allowed, otherwise replaces the
                        // selection; either way the row is remembered so the mouse-up does not
                        // deselect it again.
                        _addedOnMouseDownRow = row;
                        SelectRow(row, allowDrag, false);
                    }
                    else
                    {
                        SelectRow(row, false, false);
                    }
                }

                _activeRow = row;
                _activeRow.visibleCheckBox.Select();
            }
        }

        /// <summary>
        /// Starts the drag of all selected rows once the left button is held and the cursor has
        /// left the drag box. In Overview, person rows never start a drag.
        /// </summary>
        void row_MouseMove(object sender, MouseEventArgs e)
        {
            var row = (BibliographyCompositionEditorRow)sender;
            if (_context == BibliographyCompositionEditorContext.Overview)
            {
                switch (row.CompositionRow.Property.PropertyId)
                {
                    case ReferencePropertyId.Authors:
                    case ReferencePropertyId.Editors:
                    case ReferencePropertyId.SeriesEditors:
                    case ReferencePropertyId.Creators:
                    case ReferencePropertyId.Collaborators:
                        return;
                }
            }
            try
            {
                if (this.AllowDrop && e.Button == MouseButtons.Left)
                {
                    if (_dragBoxFromMouseDown != Rectangle.Empty && !_dragBoxFromMouseDown.Contains(e.X, e.Y))
                    {
                        // The box is cleared before DoDragDrop so one press starts at most one
                        // drag.
                        _dragBoxFromMouseDown = Rectangle.Empty;
                        // The data is the live _selectedRows list, retrieved again in OnDragDrop
                        // by its type.
                        this.DoDragDrop(_selectedRows, DragDropEffects.Move);
                    }
                }
            }
            catch (Exception ex)
            {
                // Any exception from starting or running the drag is reported to telemetry and not
                // rethrown.
                Telemetry.TrackException(ex);
            }
        }


        /// <summary>
        /// Finishes the click on an already selected row: Ctrl deselects it unless this press just
        /// added it, and a click without modifiers narrows the selection to that row. In Overview,
        /// person rows return before any of this.
        /// </summary>
        void row_MouseUp(object sender, MouseEventArgs e)
        {
            var row = (BibliographyCompositionEditorRow)sender;
            if (_context == BibliographyCompositionEditorContext.Overview)
            {
                switch (row.CompositionRow.Property.PropertyId)
                {
                    case ReferencePropertyId.Authors:
                    case ReferencePropertyId.Editors:
                    case ReferencePropertyId.SeriesEditors:
                    case ReferencePropertyId.Creators:
                    case ReferencePropertyId.Collaborators:
                        return;
                }
            }

            if (e.Button == MouseButtons.Left)
            {
                if (_selectedRows.Contains(row))
                {
                    if ((ModifierKeys & Keys.Control) == Keys.Control)
                    {
                        if (row != _addedOnMouseDownRow)
                        {
                            DeselectRow(row);
                        }
                    }
                    else if (ModifierKeys == Keys.None)
                    {
                        SelectRow(row, false, false);
                    }
                }
            }


            _addedOnMouseDownRow = null;
       }

        #endregion

        #region Properties
        [DefaultValue(typeof(BibliographyCompositionEditorContext), "Overview")]
        public BibliographyCompositionEditorContext Context
        {
            get { return _context; }
            set { _context = value; }
        }

        /// <summary>
        /// The live list of row controls, not a copy.
        /// </summary>
        internal List<BibliographyCompositionEditorRow> RowsInternal
        {
            get { return _rows; }
        }

        [DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
        [Browsable(false)]
        public ReadOnlyCollection<BibliographyCompositionRow> Rows
        {
            // Builds a new read-only list of the composition rows in display order on every call;
            // hidden rows are not included.
            get { return _rows.ConvertAll(row => row.CompositionRow).AsReadOnly(); }
        }

        [DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
        [Browsable(false)]
        public ReadOnlyCollection<BibliographyCompositionRow> SelectedRows
        {
            // The composition rows of the selection in selection order, built anew on every call.
            get { return _selectedRows.ConvertAll(row => row.CompositionRow).AsReadOnly(); }
        }

        internal List<BibliographyCompositionEditorRow> SelectedRowsInternal
        {
            get { return _selectedRows; }
        }

        [DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
        [Browsable(false)]
        public BibliographyComposition BibliographyComposition
        {
            get { return _bibliographyComposition; }
        }

        /// <summary>
        /// False when nothing is selected, when the last row is selected, or in Overview when any
        /// selected row is a person row.
        /// </summary>
        [DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
        [Browsable(false)]
        public bool CanMoveSelectedRowsDown
        {
            get
            {
                if (_selectedRows == null || !_selectedRows.Any())
                    return false;

                if (_context == BibliographyCompositionEditorContext.Overview)
                {
                    foreach (var item in _selectedRows)
                    {
                        switch (item.CompositionRow.Property.PropertyId)
                        {
                            case ReferencePropertyId.Authors:
                            case ReferencePropertyId.Editors:
                            case ReferencePropertyId.SeriesEditors:
                            case ReferencePropertyId.Creators:
                            case ReferencePropertyId.Collaborators:
                                return false;
                        }
                    }
                }
                return !_selectedRows.Contains(_rows[_rows.Count - 1]);
            }
        }

        [DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
        [Browsable(false)]
        public bool CanMoveSelectedRowsUp
        {
            // False when nothing is selected or the top-most selected row is the first row. In
            // Overview it is also false when any selected row is a person row or the row directly
            // above the selection is one, so nothing can be moved past a person row from below.
            get
            {
                if (_selectedRows == null || !_selectedRows.Any())
                    return false;

                if (_context == BibliographyCompositionEditorContext.Overview)
                {
                    foreach (var item in _selectedRows)
                    {
                        switch (item.CompositionRow.Property.PropertyId)
                        {
                            case ReferencePropertyId.Authors:
                            case ReferencePropertyId.Editors:
                            case ReferencePropertyId.SeriesEditors:
                            case ReferencePropertyId.Creators:
                            case ReferencePropertyId.Collaborators:
                                return false;
                        }
                    }

                    var sortedRows = SelectedRowsInternal.ToList();
                    sortedRows.Sort((x, y) => x.Top.CompareTo(y.Top));

                    var previousRowIndex = _rows.IndexOf(sortedRows[0]) - 1;
                    if (previousRowIndex < 0)
                        return false;

                    var previousRow = _rows[previousRowIndex];
                    switch (previousRow.CompositionRow.Property.PropertyId)
                    {
                        case ReferencePropertyId.Authors:
                        case ReferencePropertyId.Editors:
                        case ReferencePropertyId.SeriesEditors:
                        case ReferencePropertyId.Creators:
                        case ReferencePropertyId.Collaborators:
                            return false;
                        default:
                            return true;
                    }
                }
                else return _rows.IndexOf(SelectedRowsInternal.ToList().OrderBy(item=>item.Top).First()) != 0;
            }
        }
        #endregion

        #region Events
        /// <summary>
        /// Raises SelectionChanged with this editor as sender; no handlers means nothing happens.
        /// </summary>
        void OnSelectionChanged(EventArgs e)
        {
            SelectionChanged?.Invoke(this, e);
        }
        #endregion
    }
}
