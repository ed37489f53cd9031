/*
 * Displays a virtualized vertical list of items: only the rows that fit the panel exist as row
 * controls, and a scroll value measured in pixels decides which data-source item sits at the top.
 * Each item's height is measured once through a hidden dummy row and cached. From those heights
 * the scroll maximum is either summed exactly or, for long lists, estimated from a sample, with -1
 * in the total-height field meaning "not exactly known". RefreshInternal rebuilds the visible rows
 * and reuses row controls whose items are still shown. It is reached from resizing, scrolling, key
 * navigation, selection calls and the data source's collection-change notifications. Selection is
 * a separate notification collection whose changes only restyle affected rows. The active item is
 * tracked on its own and drives keyboard navigation and drag-and-drop placement.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Diagnostics;
using System.Drawing;
using System.Linq;
using System.Windows.Forms;
using ZenlaNia.ApplicationInsights;
using ZenlaNia.Collections;
using ZenlaNia.Controls;
using ZenlaNia.Drawing;
using ZenlaNia.Resources;
using Infragistics.Win.UltraWinScrollBar;
using Localization = ZenlaNia.Resources.Localization;
using BorderStyle = ZenlaNia.Controls.BorderStyle;
using Label = ZenlaNia.Controls.Label;
using ScrollBar = ZenlaNia.Controls.ScrollBar;

namespace ZenlaNia.Citavi.Shell.Controls.SmartRepeaters
{
	/// <summary>
	/// Derived classes supply the concrete row control through CreateRow. Everything else (virtual
	/// scrolling, selection, keyboard and drag handling) lives here and works on those rows through
	/// their ListItem, Refresh and selection members.
	/// </summary>
	[DesignerCategory("code")]
	public abstract class SmartRepeater<T> : CitaviControl, ISmartRepeater, ISupportInitialize
		where T          : class
	{
        #region Constants

        /// <summary>
        /// Vertical gap below every row. Rows are laid out at previous Bottom + 1, every cached
        /// height includes this pixel, and drag hit tests probe one pixel above and below the
        /// cursor so the gap itself still finds a row.
        /// </summary>
        private const  int       InterRowDistance = 1;
        /// <summary>
        /// Non-client messages intercepted in WndProc so a line border can be drawn around the
        /// client area when BorderStyle is Line.
        /// </summary>
        private const  int       WM_NCCALCSIZE    = 0x0083;
        private const  int       WM_NCPAINT       = 0x0085;

        #endregion

        #region Declarations

        /// <summary>
        /// Size seen by the last OnResize. OnResize compares against it to skip repeated work, and
        /// PrepareRefresh treats Size.Empty as "not laid out yet" and defers the refresh.
        /// </summary>
        private        Size     _lastSize;
		private        Label              listIsEmptyLabel;
		private        Label              errorLabel;
		internal       SmartRepeaterPanel<T> mainPanel;
		internal       ScrollBar          mainScrollBar;
		/// <summary>
		/// Data-source index of the last item laid out by RefreshInternal. It falls back to Count -
		/// 1 when the rows end before the panel bottom, and collection-change handling compares
		/// record indexes against it.
		/// </summary>
		private        int                _bottomIndex;
		/// <summary>
		/// Data-source index of the first item whose rows reach past the scroll value. It is -1
		/// when the scroll value lies beyond all rows, which RefreshInternal answers by scrolling
		/// back to the end.
		/// </summary>
		private        int                _topIndex;
		private        Timer              _dragDropTimer;
		private        Panel              _dragDropLine;
		/// <summary>
		/// Pixels of the top item that are scrolled above the panel. The first row is placed at y =
		/// -this value, and rescrolling after inserts or removals subtracts it again to keep the
		/// view steady.
		/// </summary>
		private        int                _invisiblePartOfRowAtScrollValue;
		/// <summary>
		/// Area around the mouse-down point within which movement does not start a drag.
		/// Rectangle.Empty means no drag is armed.
		/// </summary>
		private        Rectangle          _dragBoxFromMouseDown = Rectangle.Empty;
		/// <summary>
		/// Height per item including InterRowDistance. It is created with the data source and
		/// cleared on width change or layout reset. When it holds an entry for every item, the
		/// total height is their exact sum.
		/// </summary>
		private        Dictionary<T, int> _cachedRowHeights;
		/// <summary>
		/// Non-null only while mainScrollBar_Scroll runs. During that time scroll-dependent code
		/// reads and writes NewValue instead of the scroll bar's Value, so the value the scroll bar
		/// is about to apply is the one used.
		/// </summary>
		private        ScrollEventArgs    _scrollEventArgs;
		private        Timer              _keyboardSearchTimer;
		private        string             _keyboardSearchBuffer;
		private        bool               _mouseEntered;
		private        T                  _activeListItem;
		private        NotificationCollection<T> _dataSource;
		private        SmartRepeaterRow<T>       _dummyRow;
		private        int                       _rowSpacingAfter;
		private        NotificationCollection<T> _selectedItems;
		private        Color                     _selectionColorResolved;
		private        bool                      _showLineBetweenRows;
		private        bool                      _showTopLine;
		/// <summary>
		/// Counts consecutive self-recursive RefreshInternal calls. After three, the chain is cut
		/// off to avoid endless recursion.
		/// </summary>
		private        int                       _refreshInternalCounter;
		/// <summary>
		/// Nesting depth of SuspendRefresh. While above zero, PrepareRefresh only records that a
		/// reload is due, and UpdateRowState does nothing.
		/// </summary>
		private        int                       _suspendRefreshCounter;
		/// <summary>
		/// While above zero, collection-change notifications from the data source are dropped
		/// entirely; they are not queued.
		/// </summary>
		private        int                       _suspendUpdateCounter;
		/// <summary>
		/// Exact sum of all row heights, or -1 when unknown or only estimated. A value of -1 makes
		/// CalculateScrollBarMaximum recompute, and it also disables the incremental updates in
		/// AdjustCachedHeight.
		/// </summary>
		private        int                       _totalHeight                                          = -1;

		private bool              _autoSelectAfterDataSourceChange = true;
		private BorderStyle       _borderStyle                     = BorderStyle.None;
		private KnownColorIdentifier _borderColorRow               = KnownColorIdentifier.LightLineGray;
		private ColorScheme       _colorScheme                     = ColorSchemes.Blue;
		private bool              _drawFocusRectangle              = true;
		private bool              _delayDataSourceUpdatesWhenInvisible = true;
		private int               _maxWidth                        = 2000;
		private int               _minWidth                        = 200;
		/// <summary>
		/// Flags telling rows how much to redo on the next refresh (combined with |=).
		/// RefreshInternal resets it to RefreshDisplay after a successful layout, so only a reload
		/// request makes existing rows refresh their content.
		/// </summary>
		private SmartRepeaterRefresh _refreshAction                = SmartRepeaterRefresh.ReloadData;
		private int               _rowPaddingLeft                  = 10;
		private int               _rowPaddingRight                 = 10;
		private int               _rowSpacingBefore                = 3;
		private KnownColorIdentifier _selectionColor               = KnownColorIdentifier.White;
		private ColorSchemeMember _selectionColorMember            = ColorSchemeMember.Middle;
		private bool              _selectedOnMouseDown;
		private bool               _showBottomLine = false;

		#endregion

		#region Constructors

		protected SmartRepeater()
		{
			// In the designer only the empty InitializeComponent runs: no labels, panel or scroll
			// bar exist. The null checks in OnEnter, OnLeave, OnPaint and the scroll-bar
			// properties exist for this case.
			if (LicenseManager.UsageMode == LicenseUsageMode.Designtime)
			{
				InitializeComponent();
				return;
			}

			var scrollBarLook = new ScrollBarLook { ShowMinMaxButtons = Infragistics.Win.DefaultableBoolean.True };

			#region Create Components

			listIsEmptyLabel = new Label();
		    listIsEmptyLabel.AutoSize = true;
		    listIsEmptyLabel.ForeColor  = KnownColors.FontGray;
			listIsEmptyLabel.Visible    = false;
			listIsEmptyLabel.MouseDown += listIsEmptyLabel_MouseDown;
			listIsEmptyLabel.MouseUp   += listIsEmptyLabel_MouseUp;

			// The error label shares the empty label's MouseDown handler, so clicking it also
			// focuses the control, but it has no MouseUp forwarding.
			errorLabel = new Label();
		    errorLabel.AutoSize = true;
		    errorLabel.ForeColor = Color.Red;
			errorLabel.Visible  = false;
			errorLabel.MouseDown += listIsEmptyLabel_MouseDown;

			mainPanel             =  new SmartRepeaterPanel<T>();
			mainPanel.Click       += mainPanel_Click;
			mainPanel.MouseEnter  += mainPanel_MouseEnter;
			mainPanel.MouseLeave  += mainPanel_MouseLeave;
			mainPanel.MouseUp     += mainPanel_MouseUp;

			#region mainScrollBar

			mainScrollBar = new ScrollBar();

			// Dock Right places the scroll bar along the right edge; layout computes its position,
			// so the Location set here is only a starting value.
			mainScrollBar.Dock                                        = DockStyle.Right;
			mainScrollBar.Location                                    = new Point(658, 0);
			mainScrollBar.Name                                        = "mainScrollBar";
			mainScrollBar.NonAutoSize                                 = new Size(17, 390);
			mainScrollBar.ScrollBarInfo.Enabled                       = true;
			// Placeholder page size; OnResize replaces it with the panel height, which the
			// clamping in SetScrollBarValue relies on.
			mainScrollBar.ScrollBarInfo.LargeChange                   = 50;
			mainScrollBar.ScrollBarInfo.Orientation                   = Orientation.Vertical;
			mainScrollBar.ScrollBarInfo.ScrollBarLook                 = scrollBarLook;
			mainScrollBar.ScrollBarInfo.SetFocusOnClick               = true;
			mainScrollBar.ScrollBarInfo.SmallChange                   = 20;
			mainScrollBar.TabIndex                                    = 5;
			mainScrollBar.Visible                                     = false;
			mainScrollBar.MouseEnter                                  += mainScrollBar_MouseEnter;
            mainScrollBar.MouseLeave                                  += mainScrollBar_MouseLeave;
			mainScrollBar.Scroll                                      += mainScrollBar_Scroll;
			mainScrollBar.ScrollBarInfo.Scroll                        += ScrollBarInfo_Scroll;

			#endregion

			// Children are added between SuspendLayout and ResumeLayout(false) so docking is
			// computed once. The panel is added last, which puts it lowest in the z-order beneath
			// the labels and scroll bar.
			SuspendLayout();

			Controls.Add(listIsEmptyLabel);
			Controls.Add(errorLabel);
			Controls.Add(mainScrollBar);
			Controls.Add(mainPanel);
			Name = "SmartRepeater";

			ResumeLayout(false);

			#endregion

			InitializeComponent();

			// Makes the repeater itself focusable, since the key handlers below are on the
			// repeater rather than on its rows.
			SetStyle(ControlStyles.Selectable, true);

			// The panel receives a back-reference to this repeater for its own use.
			mainPanel.SmartRepeater = this;
		}

		#endregion

		#region Events

        public event EventHandler         ActiveListItemChanged;
        protected internal virtual void OnActiveListItemChanged(EventArgs e)
        {
            ActiveListItemChanged?.Invoke(this, e);
        }

        /// <summary>
        /// Handlers can set Cancel on the event arguments to keep the current data source; the
        /// DataSource setter then returns before detaching anything.
        /// </summary>
        public event SmartRepeaterDataSourceChangingEventHandler<T> DataSourceChanging;
		protected virtual
		    void OnDataSourceChanging(SmartRepeaterDataSourceChangingEventArgs<T> e)
			{ if (DataSourceChanging != null) DataSourceChanging(this, e); }

		public event EventHandler         DataSourceChanged;
		protected virtual 
		    void OnDataSourceChanged(EventArgs e)
			{ if (DataSourceChanged != null) DataSourceChanged(this, e); }

		public event CollectionChangedEventHandler<T> DataSourceCollectionChanging;
		protected virtual
		    void OnDataSourceCollectionChanging(CollectionChangedEventArgs<T> e)
		    { if (DataSourceCollectionChanging != null) DataSourceCollectionChanging(this, e); }

		public event CollectionChangedEventHandler<T> DataSourceCollectionChanged;
		protected virtual
		    void OnDataSourceCollectionChanged(CollectionChangedEventArgs<T> e)
		    { if (DataSourceCollectionChanged != null) DataSourceCollectionChanged(this, e); }

	    public event DragItemsEventHandler<T> DragItems;
		protected virtual
            void OnDragItems(DragItemsEventArgs<T> e)
            { if (DragItems != null) DragItems(this, e); }

		public event DragItemsEventHandler<T> DragDropItems;
        protected virtual
            void OnDragDropItems(DragItemsEventArgs<T> e)
            { if (DragDropItems != null) DragDropItems(this, e); }

        public event CancelEventHandler DragStart;
        protected virtual
		    void OnDragStart(CancelEventArgs e)
		    { if (DragStart != null) DragStart(this, e); }

        public event SmartRepeaterRowEventHandler<T> RowCheckedChanged;
        /// <summary>
        /// Each row event is forwarded only while neither this control nor the originating row
        /// control is disposing or disposed, so subscribers never see a row that is being torn
        /// down.
        /// </summary>
        protected internal virtual
            void OnRowCheckedChanged(SmartRepeaterRowEventArgs<T> e)
            { if (RowCheckedChanged != null && !Disposing && !IsDisposed && e.Control != null && !e.Control.Disposing && !e.Control.IsDisposed) RowCheckedChanged(this, e); }

        public event SmartRepeaterRowMouseEventHandler<T> RowClick;
        protected virtual
            void OnRowClick(SmartRepeaterRowMouseEventArgs<T> e)
            { if (RowClick != null && !Disposing && !IsDisposed && e.Control != null && !e.Control.Disposing && !e.Control.IsDisposed) RowClick(this, e); }

        public event SmartRepeaterRowMouseEventHandler<T> RowDoubleClick;
        protected virtual
            void OnRowDoubleClick(SmartRepeaterRowMouseEventArgs<T> e)
            { if (RowDoubleClick != null && !Disposing && !IsDisposed && e.Control != null && !e.Control.Disposing && !e.Control.IsDisposed) RowDoubleClick(this, e); }

        public event SmartRepeaterRowMouseEventHandler<T> RowMouseDown;
        protected virtual
            void OnRowMouseDown(SmartRepeaterRowMouseEventArgs<T> e)
            { if (RowMouseDown != null && !Disposing && !IsDisposed && e.Control != null && !e.Control.Disposing && !e.Control.IsDisposed) if (RowMouseDown != null) RowMouseDown(this, e); }
		
        public event SmartRepeaterRowEventHandler<T> RowMouseEnter;
        protected virtual
            void OnRowMouseEnter(SmartRepeaterRowEventArgs<T> e)
            {
                // Row enter is turned into a single MouseEnter for the whole repeater. The
                // _mouseEntered flag suppresses repeats as the mouse moves from row to row, and a
                // RowMouseEnter subscriber can set Handled to suppress it.
                if (e.Control != null && !Disposing && !IsDisposed && !e.Control.Disposing && !e.Control.IsDisposed)
                {
                    if (RowMouseEnter == null) 
                    { 
                        if (!_mouseEntered)
                        {
                            _mouseEntered = true;
                            OnMouseEnter(e);
                        } 
                    }
                    else
                    {
                        RowMouseEnter(this, e);
                        if (!e.Handled && !_mouseEntered) 
                        { 
                            _mouseEntered = true;
                            OnMouseEnter(e); 
                        } 
                    }
                }
            }

        public event SmartRepeaterRowEventHandler<T> RowMouseLeave;
        protected virtual
            void OnRowMouseLeave(SmartRepeaterRowEventArgs<T> e)
            {
                if (e.Control != null && !Disposing && !IsDisposed && !e.Control.Disposing && !e.Control.IsDisposed)
                {
                    if (RowMouseLeave == null)
                    {
                        // Bounds are in parent coordinates, so converting them through Parent
                        // gives the repeater's screen rectangle. MouseLeave is raised only once
                        // the cursor is outside the whole repeater, not merely when it leaves one
                        // row.
                        if (_mouseEntered && Parent != null && !Parent.RectangleToScreen(Bounds).Contains(MousePosition))
                        {
                            _mouseEntered = false;
                            OnMouseLeave(e);
                        }
                    }
                    else
                    {
                        RowMouseLeave(this, e);
                        if (!e.Handled && _mouseEntered && Parent != null && !Parent.RectangleToScreen(Bounds).Contains(MousePosition))
                        {
                            _mouseEntered = false;
                            OnMouseLeave(e);
                        }
                    }
                }
            }

        public event SmartRepeaterRowMouseEventHandler<T> RowMouseMove;
        protected virtual
            void OnRowMouseMove(SmartRepeaterRowMouseEventArgs<T> e)
            { if (RowMouseMove != null && !Disposing && !IsDisposed && e.Control != null && !e.Control.Disposing && !e.Control.IsDisposed) RowMouseMove(this, e); }
		
        public event SmartRepeaterRowMouseEventHandler<T> RowMouseUp;
        protected virtual
            void OnRowMouseUp(SmartRepeaterRowMouseEventArgs<T> e)
            { if (RowMouseUp != null && !Disposing && !IsDisposed && e.Control != null && !e.Control.Disposing && !e.Control.IsDisposed) RowMouseUp(this, e); }
		
		protected override
		    void OnDragDrop(DragEventArgs drgevent)
			{
				// A drop ends the drag: the autoscroll timer stops and the insertion line is
				// hidden before the drop position is resolved.
				if (_dragDropTimer != null) _dragDropTimer.Stop();
				if (_dragDropLine  != null) _dragDropLine.Visible = false;

				var screenPosition = MousePosition;

				SmartRepeaterRow<T> row =
				    mainPanel.Rows.Find(row1 => row1.RectangleToScreen(row1.DisplayRectangle).Contains(screenPosition));
				
				if (row == null)
				{
                    // If the cursor is over the one-pixel gap between rows, no row contains it, so
                    // the point one pixel below is tried and then the point one pixel above (Y + 1
                    // - 2 = Y - 1).
                    screenPosition = new Point(screenPosition.X, screenPosition.Y + 1);
				    row = mainPanel.Rows.Find(row2 => row2.RectangleToScreen(row2.DisplayRectangle).Contains(screenPosition));
					if (row == null)
					{
                        screenPosition = new Point(screenPosition.X, screenPosition.Y - 2);
				        row = mainPanel.Rows.Find(row3 => row3.RectangleToScreen(row3.DisplayRectangle).Contains(screenPosition));
					}
				}
				
				if (row == null)
				{
					base.OnDragDrop(drgevent);
				}
				else
				{
					T           droppedAboveOf;
					T           droppedBelowOf;
					Point       pos = mainPanel.PointToScreen(row.Location);
                    // A drop in the upper half of a row inserts before it, and one in the lower
                    // half inserts after it. For a row at index 0 hit in its upper half,
                    // droppedBelowOf is null. For the last row hit in its lower half,
                    // droppedAboveOf is null.
                    if (screenPosition.Y < pos.Y + (row.Height / 2))
					{
						int i = _dataSource.IndexOf(row.ListItem);
						if (i == 0) droppedBelowOf =  null;
						else droppedBelowOf = _dataSource[i - 1];
						droppedAboveOf = row.ListItem;
					}
					else
					{
						droppedBelowOf = row.ListItem;
						int i = _dataSource.IndexOf(row.ListItem);
						if (i == _dataSource.Count - 1) droppedAboveOf = null;
						else droppedAboveOf = _dataSource[i + 1];
					}

                    var e = new DragItemsEventArgs<T>(drgevent.AllowedEffect, drgevent.Data, drgevent.Effect,
					                                  droppedAboveOf, droppedBelowOf, drgevent.KeyState);

					// Handlers of DragDropItems receive the two neighbouring items rather than a
					// position; base.OnDragDrop then still raises the ordinary DragDrop event.
					OnDragDropItems(e);
					base.OnDragDrop(drgevent);
				}
			}

		protected override
		    void OnDragLeave(EventArgs e)
			{
				// Clearing the drag box disarms drag start until the next row mouse-down.
				this._dragBoxFromMouseDown = Rectangle.Empty;
				
				if (this._dragDropLine != null) this._dragDropLine.Visible = false;
				if (this._dragDropTimer !=  null) this._dragDropTimer.Stop();
				
				base.OnDragLeave(e);
			}
		
		protected override
		    void OnDragOver(DragEventArgs drgevent)
			{
                var screenPosition = MousePosition;

				// Same three-point probe as OnDragDrop, so the insertion line and the final drop
				// agree on which row and half were hit.
				SmartRepeaterRow<T> row = mainPanel.Rows.Find(row1 => row1.RectangleToScreen(row1.DisplayRectangle).Contains(screenPosition));

				if (row == null)
				{
				    screenPosition = new Point(screenPosition.X, screenPosition.Y + 1);
				    row            = mainPanel.Rows.Find(row2 => row2.RectangleToScreen(row2.DisplayRectangle).Contains(screenPosition));

					if (row == null)
					{
					    screenPosition = new Point(screenPosition.X, screenPosition.Y - 2);
				        row            = mainPanel.Rows.Find(row3 => row3.RectangleToScreen(row3.DisplayRectangle).Contains(screenPosition));
					}
				}

				if (row == null)
				{
                    if (_dragDropLine != null) _dragDropLine.Visible = false;
					base.OnDragOver(drgevent);
				}
				else
				{
					Point? pos = mainPanel.PointToScreen(row.Location);
					Point  newLinePos;
					T      droppedAboveOf;
					T      droppedBelowOf;
					if (screenPosition.Y < pos.Value.Y + row.Height / 2)
					{
						// The line goes one pixel above the row so it sits in the gap to the
						// previous row. For the first item there is no gap above, so it stays at
						// the row's top edge.
						if (row.ListItem == _dataSource[0])
							newLinePos = PointToClient(new Point(pos.Value.X, pos.Value.Y));
						else
							newLinePos = PointToClient(new Point(pos.Value.X, pos.Value.Y - 1));

						int i = _dataSource.IndexOf(row.ListItem);
						if (i == 0) droppedBelowOf =  null;
						else droppedBelowOf = _dataSource[i - 1];
						droppedAboveOf = row.ListItem;
					}
					else
					{
						// In the lower half the line is drawn at pos.Y + row.Height, which is the
						// gap pixel directly below the row.
						newLinePos = PointToClient(new Point(pos.Value.X, pos.Value.Y + row.Height));
						droppedBelowOf = row.ListItem;
						int i = _dataSource.IndexOf(row.ListItem);
						if (i == _dataSource.Count - 1) droppedAboveOf = null;
						else droppedAboveOf = _dataSource[i + 1];
					}
					
					var e = new DragItemsEventArgs<T>(drgevent.AllowedEffect, drgevent.Data, drgevent.Effect,
					                                  droppedAboveOf, droppedBelowOf, drgevent.KeyState);

					OnDragItems(e);
					// DragItems handlers decide the effect. Copying it back into the platform
					// event sets the cursor feedback and what a later drop is allowed to do.
					drgevent.Effect = e.Effect;

					// The insertion line is only shown when the handler allowed Copy or Move; any
					// other effect hides it.
					if ((drgevent.Effect & DragDropEffects.Copy) != DragDropEffects.Copy && (drgevent.Effect & DragDropEffects.Move) != DragDropEffects.Move)
					{
					    if (_dragDropLine != null) _dragDropLine.Visible = false;
					    base.OnDragOver(drgevent);
					}
					else
					{
						if (_dragDropLine == null) InitializeDragDropLine();
						_dragDropLine.Location = newLinePos;
						_dragDropLine.Width = row.Width;
						_dragDropLine.Visible = true;
						
						base.OnDragOver(drgevent);
					}
				}
			}

		protected override
		    void OnEnter(EventArgs e)
		    {
		        if (listIsEmptyLabel == null || mainPanel == null) { base.OnEnter(e); return; }

				if (listIsEmptyLabel.Visible)
				{
					if (_drawFocusRectangle) Invalidate();
				}
				else
				{
					SmartRepeaterRow<T> row = mainPanel.ActiveRow;
					if (row != null) row.Invalidate();
			    }

				base.OnEnter(e);
			}
		
		protected override
		    void OnGiveFeedback(GiveFeedbackEventArgs gfbevent)
			{
				// Feedback is raised repeatedly during a drag this control started. It keeps the
				// line above the rows and (re)starts the 200 ms timer that autoscrolls near the
				// top and bottom edges.
				if (_dragDropLine == null) InitializeDragDropLine();
				_dragDropLine.BringToFront();
				
				if (_dragDropTimer == null) InitializeDragDropTimer();

                _dragDropTimer.Start();
				base.OnGiveFeedback(gfbevent);
			}

		protected override
		    void OnHandleCreated(EventArgs e)
			{
				// Widens the scroll bar from its initial 17-pixel size once a window handle
				// exists.
				if (mainScrollBar != null) mainScrollBar.Width = 19;
				base.OnHandleCreated(e);
			}
		
		protected override
		    void OnKeyDown(KeyEventArgs e)
			{
				// Keys already handled by a subclass or handler are passed on untouched, so
				// overriding OnKeyDown and setting Handled first disables this navigation.
				if (e.Handled)
				{
					base.OnKeyDown(e);
					return;
				}
				
				switch (e.KeyCode)
				{
					case Keys.Down:
						// Navigation needs a non-empty source and a visible panel with rows.
						// Otherwise the method returns without calling base.OnKeyDown.
						if (DataSource == null || !DataSource.Any() || mainPanel.Visible == false || mainPanel.Controls.Count == 0) return;
						// Moves from the active item, not the selection. With no active item
						// ActiveListIndex is -1, so Down goes to index 0.
						int i1 = ActiveListIndex + 1;
						if (i1 >= DataSource.Count) return;
						T nextItem = _dataSource[i1];
						// Shift extends the selection from the anchor (first selected item) to the
						// target while moving the active item; without Shift the target becomes
						// the single selection.
						if (e.Shift)
						{
							EnsureVisible(nextItem);
							ExtendSelection(nextItem);
							ActiveListItem = nextItem;
						}
						else
						{
							SelectAndActivate(nextItem);
						}
						break;
					case Keys.End:
						if (DataSource == null || !DataSource.Any() || mainPanel.Visible == false || mainPanel.Controls.Count == 0) return;
						T lastItem = _dataSource[_dataSource.Count - 1];

						if (e.Shift)
						{
							EnsureVisible(lastItem);
							ExtendSelection(lastItem);
							ActiveListItem = lastItem;
						}
						else
						{
							SelectAndActivate(lastItem);
						}
						break;
					case Keys.Home:
						if (DataSource == null || !DataSource.Any() || mainPanel.Visible == false || mainPanel.Controls.Count == 0) return;
						T firstItem = _dataSource[0];

						if (e.Shift)
						{
							EnsureVisible(firstItem);
							ExtendSelection(firstItem);
							ActiveListItem = firstItem;
						}
						else
						{
							SelectAndActivate(firstItem);
						}
						break;
					case Keys.Next:
						if (DataSource == null || !DataSource.Any() || mainPanel.Visible == false || mainPanel.Controls.Count == 0) return;

						// When every item already has a row, PageDown jumps to the last item
						// instead of scrolling.
						if (IsCompleteDataSourceVisible())
						{
							SelectAndActivate(DataSource[DataSource.Count - 1]);
						}
						else
						{
							// Scrolls by one page (LargeChange equals the panel height), then
							// selects the first row of the new view. PageUp mirrors this by
							// selecting the last row after scrolling back.
							SetScrollBarValue(Math.Min(mainScrollBar.Maximum, mainScrollBar.Value + mainScrollBar.LargeChange));
							List<SmartRepeaterRow<T>> visibleRows = mainPanel.GetSortedRows();
							SelectAndActivate(visibleRows[0].ListItem);
						}
						break;
					case Keys.Prior:
						if (DataSource == null || !DataSource.Any() || mainPanel.Visible == false || mainPanel.Controls.Count == 0) return;

						if (IsCompleteDataSourceVisible())
						{
							SelectAndActivate(DataSource[0]);
						}
						else
						{
							SetScrollBarValue(Math.Max(0, mainScrollBar.Value - mainScrollBar.LargeChange));
							List<SmartRepeaterRow<T>> visibleRows = mainPanel.GetSortedRows();
							SelectAndActivate(visibleRows[visibleRows.Count - 1].ListItem);
						}
						break;
					case Keys.Up:
						if (DataSource == null || !DataSource.Any() || mainPanel.Visible == false || mainPanel.Controls.Count == 0) return;

						int i2 = ActiveListIndex - 1;
						if (i2 < 0) return;
						T previousItem = _dataSource[i2];

						if (e.Shift)
						{
							EnsureVisible(previousItem);
							ExtendSelection(previousItem);
							ActiveListItem = previousItem;
						}
						else
						{
							SelectAndActivate(previousItem);
						}
						break;
				}
				
				base.OnKeyDown(e);
			}
		
		protected override
		    void OnKeyPress(KeyPressEventArgs e)
			{
				if (e.Handled)
				{
					base.OnKeyPress(e);
					return;
				}
				
				// Every key press not already handled is marked handled, including characters that
				// fall outside the buffered set below.
				e.Handled = true;

				if ((Char.IsLetterOrDigit(e.KeyChar) || e.KeyChar == ' ') || e.KeyChar == '\b')
				{
					e.Handled = true;
					
					// Letters, digits, space and backspace build a type-ahead buffer. A backspace
					// with no buffer or one that empties it leaves without touching the timer.
					if (_keyboardSearchBuffer == null)
					{
						if (e.KeyChar == '\b')
						{
                            base.OnKeyPress(e);
						    return;
						}
						_keyboardSearchBuffer = e.KeyChar.ToString();
					}
					else
					{
						if (e.KeyChar == '\b')
						{
						    if (_keyboardSearchBuffer.Length == 0)
						    {
						        base.OnKeyPress(e);
						        return;
						    }
						    _keyboardSearchBuffer = _keyboardSearchBuffer.Substring(0, _keyboardSearchBuffer.Length - 1);
						    if (_keyboardSearchBuffer.Length == 0)
						    {
						        base.OnKeyPress(e);
						        return;
						    }
						}
						else
						{
                            _keyboardSearchBuffer += e.KeyChar.ToString();
						}
					}
					
					// The 500 ms timer restarts on each buffered key, so it ticks only after half
					// a second without typing.
					if (_keyboardSearchTimer == null)
					{
						_keyboardSearchTimer = new Timer();
						_keyboardSearchTimer.Tick += keyboardSearchTimer_Tick;
						_keyboardSearchTimer.Interval = 500;
						_keyboardSearchTimer.Start();
					}
					else
					{
						_keyboardSearchTimer.Stop();
						_keyboardSearchTimer.Start();
					}
				}
			}

		protected override
		    void OnLeave(EventArgs e)
			{
		        if (listIsEmptyLabel == null || mainPanel == null) { base.OnLeave(e); return; }

				if (listIsEmptyLabel.Visible)
				{
					if (_drawFocusRectangle) Invalidate();
				}
				else
				{
					SmartRepeaterRow<T> activeRow = mainPanel.ActiveRow;
					if (activeRow != null) activeRow.Invalidate();
				}

				base.OnLeave(e);
			}

		protected override
		    void OnMouseWheel(MouseEventArgs e)
			{
				// The wheel scrolls only when the scroll bar is shown. For example, SmallChange 20
				// with three wheel lines moves 60 pixels up or down, clamped at 0 or Maximum
				// before SetScrollBarValue clamps further.
				if (mainScrollBar == null || _dataSource == null || !mainScrollBar.Visible || e.Delta == 0) return;

                if (e.Delta > 0)
				{
					var value = mainScrollBar.Value - mainScrollBar.SmallChange * SystemInformation.MouseWheelScrollLines;
					value = Math.Max(0, value);

					SetScrollBarValue(value);
				}
                else
                {
                    var value = mainScrollBar.Value + mainScrollBar.SmallChange * SystemInformation.MouseWheelScrollLines;
                    value = Math.Min(mainScrollBar.Maximum, value);

                    SetScrollBarValue(value);
                }
				
				base.OnMouseWheel(e);
			}
		
		protected override
		    void OnPaint(PaintEventArgs e)
			{
				base.OnPaint(e);
				// With an empty list there is no active row to show focus, so a focus rectangle is
				// drawn one pixel outside the "empty" label instead.
				if (_drawFocusRectangle && listIsEmptyLabel != null && listIsEmptyLabel.Visible && ContainsFocus)
				{
					var focusRectangle = new Rectangle(
					    listIsEmptyLabel.Left - 1,
						listIsEmptyLabel.Top  - 1, 
					    listIsEmptyLabel.Width + 2, 
                        listIsEmptyLabel.Height + 2);

					ControlPaint.DrawFocusRectangle(e.Graphics, focusRectangle);
				}
			}
		
		internal void OnResize()
		    { OnResize(EventArgs.Empty); }

		/// <summary>Whether a size change is handled later (BeginInvoke, after the current layout pass) instead of at once.</summary>
		internal virtual bool AllowInvokeOnSizeChanged => true;

		protected override
		    void OnSizeChanged(EventArgs e)
			{
				// Raising SizeChanged later through BeginInvoke lets the current layout pass
				// finish first. The deferred call checks IsDisposed because the control may be
				// gone when the message is processed.
				if (AllowInvokeOnSizeChanged && IsHandleCreated) BeginInvoke(new Action(() => { if (!IsDisposed) base.OnSizeChanged(e); }));
				else base.OnSizeChanged(e);
			}

		protected override
		    void OnResize(EventArgs e)
			{
				try
				{
					base.OnResize(e);

                    // Returns when the size is unchanged since the last resize, so repeated resize
                    // notifications do not rebuild rows.
                    if (Size == _lastSize) return;

					if (mainPanel == null)  return;
					mainPanel.Size = Size;

					// Any size change invalidates the exact total height, because the panel height
					// also feeds the scroll maximum.
					_totalHeight = -1;

					// Heights were measured by the dummy row at the old width, so a width change
					// empties the cache and resizes the dummy row. A height-only change keeps the
					// cache.
					if (Size.Width != _lastSize.Width)
					{
						if (_cachedRowHeights != null) _cachedRowHeights.Clear();
						if (_dummyRow != null) _dummyRow.Width = mainPanel.Width;
					}

					_lastSize = Size;

					// The page size equals the visible height, so the largest reachable scroll
					// value is Maximum - panel height + 1.
					mainScrollBar.LargeChange = mainPanel.Height;
					RefreshInternal();

					// Both framed styles need the non-client area repainted at the new size.
					if (_borderStyle == BorderStyle.Line || _borderStyle == BorderStyle.Shadow)
					{
                        BorderPaint.InvalidateNC(Handle);
					}
				}
				catch (Exception ex)
				{
					if (LicenseManager.UsageMode != LicenseUsageMode.Designtime) Telemetry.TrackException(ex);
				}
			}

		[DebuggerStepThrough]
		protected override 
		    void WndProc(ref Message m) 
			{
				switch (m.Msg)
				{
					// For Line borders, BorderPaint sizes the non-client frame and paints it; all
					// messages still reach base.WndProc.
					case WM_NCCALCSIZE:
						if (_borderStyle == BorderStyle.Line)
                            BorderPaint.CalculateNonClientArea(ref m);
						break;
					case WM_NCPAINT:
						if (_borderStyle == BorderStyle.Line)
                            BorderPaint.DrawNonClientArea(ref m, this, true);
						break;
				}

				base.WndProc(ref m);
			}
		
		#endregion

		#region Properties
		
		[DefaultValue(true)]
		public             bool AutoSelectAfterDataSourceChange
		{
			get { return _autoSelectAfterDataSourceChange; }
			set 
			{ 
				// Plain flag; it decides whether data-source changes select the new active item or
				// only activate it.
				if (value == _autoSelectAfterDataSourceChange) return;
				_autoSelectAfterDataSourceChange = value;
			}
		}
		
		[DefaultValue(typeof(BorderStyle), "None")]
		new public BorderStyle BorderStyle
		{
			get { return _borderStyle; }
			set
			{
                if (value == _borderStyle) return;

				_borderStyle = value;
                // Forces WM_NCCALCSIZE and WM_NCPAINT so WndProc re-lays out and repaints the
                // frame for the new style.
                BorderPaint.InvalidateNC(Handle);
			}
		}
		
		[DefaultValue(typeof(KnownColorIdentifier), "LightLineGray")]
		public KnownColorIdentifier BorderColorRow
		{
            get { return _borderColorRow; }
            set 
            {
                _borderColorRow = value;
				if (DataSource != null) mainPanel.Invalidate();
			}
		}
		
		[Browsable(false)]
	    [DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
        public T ActiveListItem
        {
			get { return _activeListItem; }
			set 
			{ 
				// Changes during or after disposal are ignored because mainPanel rows may already
				// be gone.
				if (Disposing || IsDisposed) return;
				if (value == _activeListItem) return;

				// Clearing the active item also clears the panel's active row and raises
				// ActiveListItemChanged.
				if (value == null)
				{
					_activeListItem   = null;
                    mainPanel.ActiveRow = null;
				    OnActiveListItemChanged(EventArgs.Empty);
				}
				else
				{
                    // An item not contained in the current data source is silently ignored, so
                    // ActiveListItem stays unchanged and no event is raised.
                    if (_dataSource == null || !_dataSource.Contains(value)) return;
					_activeListItem     = value;
                    // FindRow may return null when the item is scrolled out of view.
                    // RefreshInternal re-resolves the active row after every layout.
                    mainPanel.ActiveRow = mainPanel.FindRow(value);
                    OnActiveListItemChanged(EventArgs.Empty);
				}
			}
		}

		[Browsable(false)]
		[DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
		public int ActiveListIndex
		{
			get
			{
				if (_activeListItem == null || _dataSource == null) return -1;
				return _dataSource.IndexOf(_activeListItem);
			}
			set
			{
				// Setting an index requires a data source; the index is then resolved through the
				// collection indexer and assigned like ActiveListItem.
				if (_dataSource == null) throw new InvalidOperationException();
				ActiveListItem = _dataSource[value];
			}
		}

		[Browsable(false)]
		[DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
		public SmartRepeaterRow<T> ActiveRow { get { return mainPanel.ActiveRow;} }
		
		[DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
		[Browsable(false)]
		public ColorScheme ColorScheme { get { return _colorScheme; } }
		
		[Browsable(false)]
	    [DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
	    public NotificationCollection<T> DataSource
		{
			get { return _dataSource; }
			set
			{
			    // Assigning the same collection instance is a no-op; a different instance with
			    // equal content is a full reload.
			    if (ReferenceEquals(value, _dataSource)) return;
				var eventArgs = new SmartRepeaterDataSourceChangingEventArgs<T>(value);
				OnDataSourceChanging(eventArgs);
				if (eventArgs.Cancel) return;
				// The old source is detached before the swap, and selection and height cache are
				// emptied so no item of the old list survives into the new one.
				if (_dataSource != null)
				{
					ObserveDataSource(false);
					ObserveSelectedItems(false);
					_selectedItems.Clear();
					_cachedRowHeights.Clear();
				}

				// Clearing the active item first raises ActiveListItemChanged while the old source
				// is still assigned.
				ActiveListItem              = null;
				_dataSource                 = value;
				_invisiblePartOfRowAtScrollValue = 0;
				_totalHeight = -1;

                if (_dataSource == null)
                {
                    _selectedItems     = null;
                    _cachedRowHeights  = null;
                }
                else
                {
                    // The selection collection object is kept across data sources and only
                    // recreated after the source was set to null.
                    if (_selectedItems == null) _selectedItems = new NotificationCollection<T>(false, false, true, false);
                    	
                    ObserveSelectedItems(true);
                    // The height cache is sized for the new list; _totalHeight stays -1 until
                    // heights are summed or estimated.
                    _cachedRowHeights = new Dictionary<T, int>(_dataSource.Count);
                    _totalHeight = -1;
                    ObserveDataSource(true);
                    _refreshAction = SmartRepeaterRefresh.ReloadData;
                }

				// Runs with ReloadData, so all rows are rebuilt for the new items, or the "empty"
				// label is shown.
				RefreshInternal();
				
				OnDataSourceChanged(EventArgs.Empty);
				// After subscribers heard DataSourceChanged, the first item becomes active, and it
				// is selected as well unless AutoSelectAfterDataSourceChange is false.
				if (DataSource != null && DataSource.Any())
				{
					if (_autoSelectAfterDataSourceChange) 
						SelectAndActivate(DataSource[0], false);
					else 
						ActiveListItem = DataSource[0];
				}
			}
		}
		
		[DefaultValue(false)]
		public bool IgnoreDataSourceChangeEvents { get; set; } = false;

		[DefaultValue(true)]
		public             bool DrawFocusRectangle
		{
			get {return _drawFocusRectangle; }
			set { _drawFocusRectangle = value; }
		}

        /// <summary>
        /// The dummy row is created on first use and kept hidden. GetRowHeight refreshes it with an
        /// item to measure that item's height at the panel width without showing a row.
        /// </summary>
        private SmartRepeaterRow<T> DummyRow
        {
	        get
	        {
		        if (_dummyRow == null)
                {
                    _dummyRow = CreateRow();
                    _dummyRow.IsDummy = true;
                    _dummyRow.Location = new Point(0, 0);
                    _dummyRow.Width = mainPanel.Width;
                    _dummyRow.Visible = false;
                    Controls.Add(_dummyRow);
                }

		        return _dummyRow;
	        }
        }
        
		[DefaultValue(true)]
        public bool DelayDataSourceUpdatesWhenInvisible
		{
			get { return _delayDataSourceUpdatesWhenInvisible; }
			set 
			{ 
				if (value == _delayDataSourceUpdatesWhenInvisible) return;
				_delayDataSourceUpdatesWhenInvisible = value;
			}
		}

		[Browsable(false)]
		[DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
		public bool HasSingleActiveAndSelectedRow()
		{
			// True only when exactly one item is selected and it is the active item.
			return _activeListItem != null && _selectedItems != null && _selectedItems.Count == 1 && _selectedItems[0] == _activeListItem;
		}
		
		[DefaultValue(2000)]
		public             int MaxWidth
		{
			get { return _maxWidth; }
			set
			{
                if (value == _maxWidth) return;

				_maxWidth = value;
				// Padding, spacing and width limits change row heights, so rows and cached heights
				// are rebuilt through ResetLayout.
				if (_dataSource != null) ResetLayout();
			}
		}
		
		[DefaultValue(200)]
		public             int MinWidth
		{
			get { return _minWidth; }
			set
			{
				if (value == _minWidth) return;

				_minWidth = value;
				if (_dataSource != null) ResetLayout();
			}
		}
		
		protected          SmartRepeaterRefresh RefreshAction { get { return _refreshAction; } set { _refreshAction = value; } }
		
		[DefaultValue(10)]
		public             int RowPaddingLeft
		{
			get { return _rowPaddingLeft; }
			set
			{
				if (value == _rowPaddingLeft) return;

				// Negative values throw; the unchanged-value check before it means setting the
				// current value never throws.
				if (value < 0) throw new ArgumentOutOfRangeException();

				_rowPaddingLeft = value;
				if (_dataSource != null) ResetLayout();
			}
		}

		[DefaultValue(10)]
		public             int RowPaddingRight
		{
			get { return _rowPaddingRight; }
			set
			{
				if (value == _rowPaddingRight) return;

				if (value < 0) throw new ArgumentOutOfRangeException();

				_rowPaddingRight = value;
				if (_dataSource != null) ResetLayout();
			}
		}
		
		[DefaultValue(0)]
		public             int RowSpacingAfter
		{
			get { return _rowSpacingAfter; }
			set
			{
				if (value == _rowSpacingAfter) return;

				if (value < 0) throw new ArgumentOutOfRangeException();

				_rowSpacingAfter = value;
				if (_dataSource != null) ResetLayout();
			}
		}
		
		[DefaultValue(3)]
		public             int RowSpacingBefore
		{
			get { return _rowSpacingBefore; }
			set
			{
				if (value == _rowSpacingBefore) return;

				if (value < 0) throw new ArgumentOutOfRangeException();

				_rowSpacingBefore = value;
				if (_dataSource != null) ResetLayout();
			}
		}

		[DefaultValue(typeof(Infragistics.Win.DefaultableBoolean), "Default")]
		public             Infragistics.Win.DefaultableBoolean ScrollBarMinMaxButtonsVisible
        {
            get { return mainScrollBar?.ShowMinMaxButtons ?? Infragistics.Win.DefaultableBoolean.Default; }
            set { if (mainScrollBar != null) mainScrollBar.ShowMinMaxButtons = value; }
        }

		[DefaultValue(typeof(ScrollBarArrowStyle), "Default")]
		public             ScrollBarArrowStyle ScrollBarArrowStyle
        {
            get { return mainScrollBar?.ScrollBarArrowStyle ?? ScrollBarArrowStyle.Default; }
            set { if (mainScrollBar != null) mainScrollBar.ScrollBarArrowStyle = value; }
        }
        
        public             int ScrollValue
        {
            get { return mainScrollBar?.Value ?? 0; }
            // Clamps to 0..Maximum and writes Value directly. Unlike SetScrollBarValue it does not
            // limit to Maximum - LargeChange + 1 and does not call RefreshInternal itself.
            set { if (mainScrollBar != null) mainScrollBar.Value = Math.Max(0, Math.Min(mainScrollBar.Maximum, value)); }
        }
        
		[Browsable(false)]
		[DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
		public             NotificationCollection<T> SelectedItems
        {
            get { return _selectedItems; }
        }
        
		[DefaultValue(typeof(KnownColorIdentifier), "White")]
		public             KnownColorIdentifier SelectionColor
		{
            get { return _selectionColor; }
			set
			{
                if (value == _selectionColor) return;

				_selectionColor            = value;
				// Color.Empty marks the cached color as stale, and existing rows are restyled
				// right away.
				_selectionColorResolved = Color.Empty;

                if (mainPanel != null) mainPanel.Rows.ForEach(row => UpdateRowState(row));
			}
		}

		private Color SelectionColorResolved
		{
	        get
	        {
		        // Resolves lazily. With member None the fixed known color is used; otherwise the
		        // color comes from the current color scheme.
		        if (_selectionColorResolved == Color.Empty)
		        {
			        if (_selectionColorMember == ColorSchemeMember.None)
				        _selectionColorResolved = KnownColors.GetColor(_selectionColor);
			        else
				        _selectionColorResolved = ColorScheme.GetMember(_selectionColorMember);
		        }
		        return _selectionColorResolved;
	        }
        } 
        
		[DefaultValue(typeof(ColorSchemeMember), "Middle")]
		public             ColorSchemeMember SelectionColorMember
        {
            get { return _selectionColorMember; }
            set
            {
                if (value == _selectionColorMember) return;

                _selectionColorMember   = value;
                _selectionColorResolved = Color.Empty;

                if (mainPanel != null) mainPanel.Rows.ForEach(row => UpdateRowState(row));
            }
        }
        
        [DefaultValue(false)]
        public virtual bool ShowBottomLine
        {
	        get { return _showBottomLine; }
	        set
	        {
		        if (value == _showBottomLine) return;
		        _showBottomLine = value;
		        if (mainPanel != null) mainPanel.Invalidate();
	        }
        }
        
        [DefaultValue(false)]
        public             bool ShowLineBetweenRows
        {
            get { return _showLineBetweenRows; }
            set
            {
                if (value == _showLineBetweenRows) return;

                _showLineBetweenRows = value;
                if (mainPanel != null) mainPanel.Invalidate();
            }
        }
		
		[DefaultValue(false)]
		public virtual     bool ShowTopLine
        {
            get { return _showTopLine; }
            set
            {
                if (value == _showTopLine) return;

                _showTopLine = value;
                if (mainPanel != null) mainPanel.Invalidate();
            }
        }
		
		#endregion

		#region Methods

		/// <summary>
		/// Called by RefreshInternal for each newly visible item and once for the measuring dummy
		/// row.
		/// </summary>
		internal abstract SmartRepeaterRow<T> CreateRow();

		public void ChangeColorScheme(ColorScheme colorScheme)
		{
			if (colorScheme == null) throw new ArgumentNullException("colorScheme");
		    // The same scheme object is ignored. Otherwise every visible row adopts the scheme and
		    // gets its selection color recomputed.
		    if (colorScheme == _colorScheme) return;
            _colorScheme            = colorScheme;
			_selectionColorResolved = Color.Empty;

			mainPanel.Rows.ForEach(row =>
			                       {
				                       row.ChangeColorScheme();
				                       UpdateRowState(row);
			                       });
		    
			mainPanel.Invalidate();
		}

		/// <summary>
		/// Keeps the scroll maximum in step with a collection change. An unknown total is
		/// recomputed with estimation allowed, while a known total is rebuilt by measuring only the
		/// changed items so the cache becomes complete again.
		/// </summary>
		private void CalculateScrollbarChange(CollectionChangedEventArgs<T> e)
		{
			if (_totalHeight == -1)
			{
				CalculateScrollBarMaximum(true);
			}
			else
			{
				switch (e.ChangeType)
				{
					case CollectionChangeType.Added:
						_totalHeight = -1;

						// More than 30 records, or a change without records, would cost too many
						// measurements, so the maximum is recomputed as a whole with estimation
						// allowed.
						if (!e.HasRecords || e.Records.Count() > 30)
						{
							CalculateScrollBarMaximum(true);
							return;
						}
						
						foreach (CollectionChangeRecord<T> record in e.Records)
						{
							// Measuring each added item fills the cache. If it was complete
							// before, CalculateScrollBarMaximum(false) can then sum the cache
							// without measuring anything else.
							GetRowHeight(record.Item);
						}

						CalculateScrollBarMaximum(false);
						break;
						
					case CollectionChangeType.Replaced:
						_totalHeight = -1;

						if (!e.HasRecords || e.Records.Count() > 30)
						{
							CalculateScrollBarMaximum(true);
							return;
						}
						
						foreach (CollectionChangeRecord<T> record in e.Records)
						{
							// Replaced items may differ in height, so their cache entries are
							// dropped before remeasuring.
							_cachedRowHeights.Remove(record.Item);
							GetRowHeight(record.Item);
						}

						CalculateScrollBarMaximum(false);
						break;
						
					case CollectionChangeType.Removed:
						_totalHeight = -1;

						if (!e.HasRecords || e.Records.Count() > 30)
						{
							CalculateScrollBarMaximum(true);
							return;
						}
						
						foreach (CollectionChangeRecord<T> record in e.Records)
						{
							_cachedRowHeights.Remove(record.Item);
						}

						CalculateScrollBarMaximum(false);
						break;
						
					case CollectionChangeType.Moved:
					// Moves and invalidations keep the same items, so the total height stays
					// valid.
					case CollectionChangeType.Invalidated:
						break;
						
					case CollectionChangeType.Refresh:
						_totalHeight = -1;
						break;
				}
			}
		}

		/// <summary>
		/// Sets mainScrollBar.Maximum and returns it; the result is never below the panel height. A
		/// complete cache is summed, missing heights are measured when exactness is required or few
		/// items lack a height, and otherwise the total is extrapolated from the cached average.
		/// </summary>
		private int CalculateScrollBarMaximum(bool allowEstimate)
		{
			int ret;

			if (_dataSource == null || _dataSource.Any() == false)
			{
				ret = mainPanel.Height;
			}
			else if (_totalHeight != -1)
			{
				// A known total shorter than the panel raises Maximum to the panel height. A known
				// total that fills the panel is returned without reassigning Maximum.
				if (_totalHeight < mainPanel.Height)
				{
					ret = Math.Max(_totalHeight, mainPanel.Height);
					mainScrollBar.Maximum = ret;
				}
				else
				{
					ret = _totalHeight;
				}
			}
			else
			{
				int h = 0;
				
				if (_cachedRowHeights.Count == _dataSource.Count)
				{
					h = _cachedRowHeights.Values.Sum();
					ret = h;
					_totalHeight = h;
				}
				else if (allowEstimate == false || _cachedRowHeights.Count + 30 > _dataSource.Count)
				{
					try
					{
						Cursor = Cursors.WaitCursor;

                        h = _dataSource.Sum(listItem => GetRowHeight(listItem));
						ret = h;
						_totalHeight = h;
					}
					finally
					{
						Cursor = Cursors.Default;
					}
				}
				else
				{
					// With nothing cached, the first 30 items are measured. This path is only
					// reached when Count ≥ cached + 30, so indexes 0 to 29 exist.
					if (_cachedRowHeights.Any() == false)
					{
						for (int i = 0; i < 30; i++) h += GetRowHeight(_dataSource[i]);
					}
					else
					{
						h = _cachedRowHeights.Values.Sum();
					}
					
					_totalHeight = -1;// Estimating
					// Extrapolates the average. For example, 1000 items with 30 cached heights
					// summing to 1500 gives 1000 × 1500 / 30 = 50000. The long multiply avoids
					// overflow on long lists, and _totalHeight stays -1 because this is only an
					// estimate.
					ret = (int)((long)_dataSource.Count * h / _cachedRowHeights.Count);
				}
				
				ret = Math.Max(ret, mainPanel.Height);
				mainScrollBar.Maximum = ret;
			}
			
			return ret;
		}
		
		protected override
		    void Dispose(bool disposing)
			{
				if (disposing)
				{
					// Unsubscribes from the data source, drag timer and selection, and drops all
					// event subscribers so no outside object stays attached to this control.
					if (_dataSource != null) ObserveDataSource(false);
					if (_dragDropTimer != null) ObserveDragDropTimer(false);
					if (_selectedItems != null) _selectedItems.ReleaseEvents();
                    
                    ActiveListItemChanged = null;
                    DataSourceChanging = null;
					DataSourceChanged = null;
					DragItems = null;
					DragDropItems = null;
					RowCheckedChanged = null;
					RowClick = null;
					RowDoubleClick = null;
					RowMouseDown = null;
                    RowMouseEnter = null;
                    RowMouseLeave = null;
					RowMouseMove = null;
					RowMouseUp = null;

					_dataSource   = null;
					
					// Each row is detached from its sub-control events, removed from the panel and
					// disposed before the list is cleared.
					if (mainPanel != null && mainPanel.Rows != null)
					{
						foreach (SmartRepeaterRow<T> row in mainPanel.Rows)
						{
							ObserveRow(row, false);
							mainPanel.Controls.Remove(row);
							row.Dispose();
						}
						mainPanel.Rows.Clear();
					}
				}
				
				base.Dispose(disposing);
			}
		
		public             void EnsureVisible(T listItem)
			{
				if (listItem == null || _dataSource == null) return;
				
				SmartRepeaterRow<T> row = mainPanel.FindRow(listItem);
				// Recomputes the scroll position from item heights when the item has no row,
				// starts above the view, a reload is pending, or the row is taller than the panel
				// and runs past its bottom. In the tall case the row's top is aligned with the
				// panel top.
				if (row == null || row.Top < 0 || _refreshAction != SmartRepeaterRefresh.RefreshDisplay || row.Bottom > mainPanel.Height && row.Height > mainPanel.Height)
				{
					SetScrollBarValue(GetYPosition(listItem));
					RefreshInternal();
				}
				else if (row.Bottom > mainPanel.Height)
				{
					// A row that only overhangs the bottom is revealed by scrolling exactly the
					// overhang. For example, Bottom 430 in a 400-pixel panel at value 100 gives
					// 130.
					SetScrollBarValue(Math.Max(0, mainScrollBar.Value + (row.Bottom - mainPanel.Height)));
					RefreshInternal();
				}
			}
		
		private void ExtendSelection(T listItem)
		{
			// The anchor is the first selected item; SelectRange builds its list starting from
			// that anchor.
			if (_selectedItems.Any() == false)
			{
				SelectSingleListItem(listItem);
			}
			else
			{
				SelectRange(_selectedItems[0], listItem);
			}
		}
		
		/// <summary>
		/// Walks cached heights until the running sum passes the scroll value. For example, heights
		/// 40, 60, 50 with value 70 give 40 + 60 &gt; 70 at index 1, so _topIndex = 1 and 40 is
		/// returned; RefreshInternal then shows 30 pixels of that row above the panel.
		/// </summary>
		private int GetHeightOfRowsAboveScrollValue()
		{
			_topIndex = -1;

			// While scrolling, use the new value of the pending scroll event.
			int value = _scrollEventArgs == null ? mainScrollBar.Value : _scrollEventArgs.NewValue;
			int heightOfRowsAboveScrollValue = 0;
			int rowHeight;

			for (int i = 0; i < DataSource.Count; i++)
			{
				rowHeight = GetRowHeight(_dataSource[i]);
				
				if (heightOfRowsAboveScrollValue + rowHeight > value)
				{
					_topIndex = i;
					break;
				}
				
				heightOfRowsAboveScrollValue += rowHeight;
			}
			
			return heightOfRowsAboveScrollValue;
		}
		
		/// <summary>
		/// Returns the cached height, or measures the item by reloading the dummy row with it.
		/// Every measured height includes InterRowDistance and is cached, so each item is laid out
		/// on the dummy at most once until the cache is cleared.
		/// </summary>
		private int GetRowHeight(T listItem)
		{
			int ret;

			if (_cachedRowHeights.TryGetValue(listItem, out ret))
				return ret;
			
			DummyRow.Refresh(listItem, SmartRepeaterRefresh.ReloadData);
			
			ret = _dummyRow.Height + InterRowDistance;
			_cachedRowHeights[listItem] = ret;

			return ret;
		}
		
		/// <summary>
		/// Forces an exact computation. With a null or empty data source _totalHeight is not
		/// recomputed and is returned as it stands.
		/// </summary>
		public             int GetTotalHeight() 
		{ 
			CalculateScrollBarMaximum(false);
			return _totalHeight;
		}
		
        /// <summary>
        /// Only items that currently have row controls are returned, not the whole data source.
        /// </summary>
        public             List<T> GetVisibleItems() { return mainPanel.Rows.ConvertAll(row => row.ListItem); }
        
		/// <summary>
		/// Pixel offset of an item's top: the sum of heights before it. For example, heights 40 and
		/// 60 put index 2 at 100; an item not in the list yields 0.
		/// </summary>
		private int GetYPosition(T listItem)
		{
			int targetIndex = DataSource.IndexOf(listItem);
			if (targetIndex == -1) return 0;
			
			int ret = 0;
			
			for (int i = 0; i < targetIndex; i++)
			{
				ret += GetRowHeight(DataSource[i]);
			}
			
			return ret;
		}
		
		/// <summary>
		/// After a layout failure all rows are torn down and the panel is hidden, and the error
		/// label shows the standard message followed by the exception text in place of the list.
		/// </summary>
		private void HandleRefreshException(Exception exception)
		{
			mainPanel.Visible = false;

			SetScrollBarValue(0);
			mainPanel.Rows.ForEach(row =>
			                       {
			                       		ObserveRow(row, false);
										mainPanel.Controls.Remove(row);
			                       		row.Dispose();
			                       });
			mainPanel.Rows.Clear();

			listIsEmptyLabel.Visible = false;
			errorLabel.Location      = new Point(_rowPaddingLeft, _rowSpacingBefore + 3);
			errorLabel.Visible       = true;
			errorLabel.Text          = Strings.CitaviListControl_ErrorLabelMessage + "\r\n\r\n" + exception.Message;
		}
		
		private void InitializeDragDropLine()
		{
			// The insertion line is a one-pixel black panel placed on the repeater itself, above
			// the rows, and is shown only during drag over.
			_dragDropLine           = new Panel();
			_dragDropLine.BackColor = Color.Black;
			_dragDropLine.Location  = new Point(0, 0);
            _dragDropLine.Size      = new Size(mainPanel.Width, 1);
			_dragDropLine.Visible   = false;
			
			Controls.Add(_dragDropLine);
		}

		private void InitializeDragDropTimer()
		{
			_dragDropTimer          = new Timer();
			// Drives edge autoscrolling during a drag every 200 ms; OnGiveFeedback starts it and
			// drop or leave stop it.
			_dragDropTimer.Interval = 200;

			ObserveDragDropTimer(true);
		}

		public             void Localize()
        {
	        listIsEmptyLabel.Text     = Localization.GetControlText("SmartRepeater_ListContainsNoItems");
	        errorLabel.Text           = Localization.GetControlText("SmartRepeater_InternalErrorBuildingList");

	        mainPanel.Rows.ForEach(row => row.Localize());
        }
        
		private void ObserveDataSource(bool start)
		{
			if (start)
				_dataSource.CollectionChanged += dataSource_CollectionChanged;
			else
				_dataSource.CollectionChanged -= dataSource_CollectionChanged;
		}

		private void ObserveDragDropTimer(bool start)
		{
			if (start)
				_dragDropTimer.Tick += dragDropTimer_Tick;
			else
    			_dragDropTimer.Tick -= dragDropTimer_Tick;
		}
		
		/// <summary>
		/// Rows raise events for clicks and mouse actions on their sub-controls. These are routed
		/// to the row handlers here, and every subscribe has a matching unsubscribe wherever a row
		/// is removed.
		/// </summary>
		private void ObserveRow(SmartRepeaterRow<T> row, bool start)
		{
			if (start)
			{
				row.ControlClick      += row_SubControlClick;
				row.ControlDoubleClick+= row_SubControlDoubleClick;
				row.ControlMouseDown  += row_SubControlMouseDown;
                row.ControlMouseEnter += row_SubControlMouseEnter;
                row.ControlMouseLeave += row_SubControlMouseLeave;
				row.ControlMouseMove  += row_SubControlMouseMove;
				row.ControlMouseUp    += row_SubControlMouseUp;
			}
			else
			{
				row.ControlClick      -= row_SubControlClick;
				row.ControlDoubleClick-= row_SubControlDoubleClick;
				row.ControlMouseDown  -= row_SubControlMouseDown;
				row.ControlMouseEnter -= row_SubControlMouseEnter;
                row.ControlMouseLeave -= row_SubControlMouseLeave;
				row.ControlMouseMove  -= row_SubControlMouseMove;
				row.ControlMouseUp    -= row_SubControlMouseUp;
			}
		}
		private void ObserveSelectedItems(bool start)
		{
			if (start)
				_selectedItems.CollectionChanged += selectedItems_CollectionChanged;
			else
				_selectedItems.CollectionChanged -= selectedItems_CollectionChanged;
		}
		
		/// <summary>
		/// Decides whether a layout can run. An empty source shows the "empty" label and disposes
		/// all rows. A control that is not ready (designer, no handle, no size, suspended or
		/// disposing) only records that a reload is due. Otherwise hidden panels are shown again.
		/// </summary>
		private void PrepareRefresh(out bool quit)
		{
			quit = false;

			if (_dataSource == null || _dataSource.Any() == false) // no content
			{
				mainPanel.Visible = false;

				// Events are switched off while the value is reset, so resetting does not raise
				// Scroll and re-enter the refresh handlers.
				mainScrollBar.EventManager.AllEventsEnabled = false;
                mainScrollBar.Value = 0;
				mainScrollBar.EventManager.AllEventsEnabled = true;

				errorLabel.Visible       = false;

			    listIsEmptyLabel.Location = new Point(Math.Max(_rowPaddingLeft, 1), _rowSpacingBefore + 3);
				listIsEmptyLabel.Visible = true;

				mainPanel.Rows.ForEach(row =>
					{
						ObserveRow(row, false);
						mainPanel.Controls.Remove(row);
			           	row.Dispose();
					});
				mainPanel.Rows.Clear();

				quit = true;
			}
			else if (Environment.DesignTime || IsHandleCreated == false || _lastSize == Size.Empty || _suspendRefreshCounter > 0 || Disposing) // not ready, refresh later
			{
				_refreshAction |= SmartRepeaterRefresh.ReloadData;

				quit = true;
			}
			else if (mainPanel.Visible == false) // everything ok
			{
				listIsEmptyLabel.Visible    = false;
				errorLabel.Visible          = false;
				mainPanel.Visible           = true;
			}
		}
		
		/// <summary>
		/// Near the end of the list (within 30 items) an estimated maximum can leave blank space
		/// below the last row. If the rows from the top index onward fill less than the panel
		/// height minus 10, the exact maximum is computed and the view is scrolled so the last row
		/// meets the panel bottom.
		/// </summary>
		private bool RefreshAfterRecalculatingHeightNearBottomWithoutEstimating(int indexOfListItemAtScrollValue)
		{
			// Index 0 is skipped because a list shorter than the panel legitimately leaves blank
			// space when scrolled to the top.
			if (indexOfListItemAtScrollValue == 0 || indexOfListItemAtScrollValue + 30 < DataSource.Count) return false;

			int h = GetRowHeight(DataSource[indexOfListItemAtScrollValue]) - _invisiblePartOfRowAtScrollValue;

			for (int i = indexOfListItemAtScrollValue + 1; i < DataSource.Count; i++)
			{
				h += GetRowHeight(DataSource[i]);
				
				if (h > mainPanel.Height)
				{
					break;
				}
			}
			
			if (h + 10 < mainPanel.Height)
			{
				// recalculate height of rows above
				SetScrollBarValue(CalculateScrollBarMaximum(false) - mainPanel.Height);
				
				return true;
			}
			else return false;
		}
		
		public             void Refresh(SmartRepeaterRefresh action)
		{
			// Ignored without a data source; otherwise the requested action replaces the pending
			// one before the layout runs.
			if (_dataSource == null) return;

			_refreshAction = action;
			RefreshInternal();
		}
		private void RefreshInternal(bool increment = false)
		{
			// Only the recursive call from the near-bottom correction passes true; after three
			// nested retries the chain stops and leaves the current rows as they are.
			if (increment)
			{
			    _refreshInternalCounter++;
			    if (_refreshInternalCounter > 3)
			    {
			        Telemetry.TrackTrace("Taking emergency exit from SmartRepeater - RefreshInternal()");
			        _refreshInternalCounter = 0;
			        return;
			    }
			}
			else
			{
                _refreshInternalCounter = 0;
			}

            PrepareRefresh(out var quit);
			if (quit) return;
			
			try
			{
				#region Get Top and Bottom Index
				
				int heightOfRowsAbove = GetHeightOfRowsAboveScrollValue();
				
				// A scroll value past all rows happens when heights shrank or the estimate was too
				// high. Scrolling to the exact maximum triggers a fresh layout through
				// SetScrollBarValue instead of building rows here.
				if (_topIndex == -1)
				{
					SetScrollBarValue(CalculateScrollBarMaximum(false) - mainPanel.Height + 1);
					return;
				}

				// Reads the pending scroll value when called from the Scroll handler, so rows
				// match the position the bar is moving to.
				_invisiblePartOfRowAtScrollValue = (_scrollEventArgs == null ? mainScrollBar.Value : _scrollEventArgs.NewValue) - heightOfRowsAbove;

				// special case near bottom, estimated height is not useful here
				if (_totalHeight == -1 && RefreshAfterRecalculatingHeightNearBottomWithoutEstimating(_topIndex))
				{
					_refreshAction |= SmartRepeaterRefresh.ReloadData;
					RefreshInternal(true);
					return;
				}

				_bottomIndex = -1;
				#endregion
				
				#region Create Rows
				
				// Existing rows are kept aside so controls for items still in view can be moved
				// instead of recreated.
				List<SmartRepeaterRow<T>> oldRows = mainPanel.Rows.ToList();
				mainPanel.Rows.Clear();

				int yPos = 0 - _invisiblePartOfRowAtScrollValue;
				bool forceUpdateMax = false;

				for (int i = _topIndex; i < DataSource.Count; i++)
				{
					T listItem = DataSource[i];

					// Rows are matched by item reference; an item shown twice in the list would
					// match the same row.
					SmartRepeaterRow<T> row = oldRows.Find(r => r.ListItem == listItem);
					
					if (row == null)
					{
						row = CreateRow();
						row.Location  = new Point(0, yPos);
						if (row.Width != mainPanel.Width) row.Width = mainPanel.Width;
						mainPanel.Controls.Add(row);
						mainPanel.Rows.Add(row);
						
						row.ListItem  = listItem;
						
						// AdjustCachedHeight runs after ListItem is set, so a known exact total is
						// corrected by the new row's real height.
						AdjustCachedHeight(row);
						
						ObserveRow(row, true);
						forceUpdateMax = true;
					}
					else
					{
						var pos = new Point(0, yPos);
						if (row.Location != pos)
						{
							row.Location  = pos;
							forceUpdateMax = true;
						}

						mainPanel.Rows.Add(row);
						// Reused rows refresh their content only when a reload or similar action
						// is pending; a pure display refresh only re-lays out rows whose width no
						// longer matches the panel.
						if (_refreshAction != SmartRepeaterRefresh.RefreshDisplay)
						{
							row.Refresh(listItem, _refreshAction);
							AdjustCachedHeight(row);
						}
						else if (row.Width != mainPanel.Width)
						{
							row.Width = mainPanel.Width;
							row.Refresh(SmartRepeaterRefresh.RefreshDisplay);
							AdjustCachedHeight(row);
							forceUpdateMax = true;
						}
					}

					UpdateRowState(row);

					// The rendered height overwrites the cached measurement, so later scrolling
					// uses real row heights.
					_cachedRowHeights[listItem] = row.Height + InterRowDistance;
					yPos = row.Bottom + InterRowDistance;

					// Layout stops with the first row that reaches the panel bottom; items below
					// it get no control.
					if (yPos >= mainPanel.Height)
					{
						_bottomIndex = i;
						break;
					}
				}
				
				// Rows no longer in view are unsubscribed, removed and disposed.
				oldRows.FindAll(row => mainPanel.Rows.Contains(row) == false).ForEach(row =>
					{
						ObserveRow(row, false);
			           	mainPanel.Controls.Remove(row);
			           	row.Dispose();
					});

				mainPanel.Invalidate();

				// New or moved rows may have changed cached heights, so an unknown total is
				// re-estimated.
				if (forceUpdateMax && _totalHeight == -1)
				{
                    CalculateScrollBarMaximum(true);
                }
                
                if (_bottomIndex == -1) _bottomIndex = DataSource.Count - 1;

                // The scroll bar is shown only when something is cut off: rows above the top, a
                // partly hidden first row, items after the last row, or a last row reaching past
                // the bottom.
                mainScrollBar.Visible = _topIndex != 0 || mainPanel.Rows[0].Top < 0 || _bottomIndex != DataSource.Count - 1 || mainPanel.Rows[mainPanel.Rows.Count - 1].Bottom > mainPanel.Height;
				
				#endregion

				// The panel's active row is re-resolved after every layout because row controls
				// may have been replaced or dropped.
				mainPanel.ActiveRow = mainPanel.FindRow(ActiveListItem);
				_refreshAction = SmartRepeaterRefresh.RefreshDisplay;
			}
			catch (Exception ex)
			{
				Telemetry.TrackException(ex, SeverityLevel.Error);
				HandleRefreshException(ex);
			}
		}
		
		protected void ResetLayout()
		{
			// All rows are removed from the panel and the height cache is cleared, then the view
			// is rebuilt at the active item if there is one, otherwise at the current scroll
			// value.
			ControlUtility.BeginUpdate(this);
			mainPanel.Rows.ForEach(row =>
							 {
							 	ObserveRow(row, false);
								mainPanel.Controls.Remove(row);
							 });
			mainPanel.Rows.Clear();

			if (_cachedRowHeights != null) _cachedRowHeights.Clear();
			
			_invisiblePartOfRowAtScrollValue = 0;
			_totalHeight = -1;

			if (_activeListItem == null)
			{
				RefreshInternal();
			}
			else
			{
				EnsureVisible(_activeListItem);
			}
			ControlUtility.EndUpdate(this);
		}
		
		/// <summary>
		/// Calls must pair with SuspendRefresh. Extra calls at zero are ignored, and when the count
		/// returns to zero the list is reloaded.
		/// </summary>
		public             void ResumeRefresh()
        {
            if (_suspendRefreshCounter == 0) return;
            
            _suspendRefreshCounter--;

			if (_suspendRefreshCounter == 0 && _dataSource != null)
			{
				_refreshAction |= SmartRepeaterRefresh.ReloadData;
				RefreshInternal();
			}
        }

        internal void ResumeUpdate()
        {
            // Extra calls at zero are ignored. Notifications dropped while suspended are not
            // replayed, so callers must refresh themselves afterwards.
            if (_suspendUpdateCounter == 0) return;
            
            _suspendUpdateCounter--;
        }

		public             void SelectAll() { SelectedItems.ReplaceBy(DataSource); }
		
		public             void SelectRange(T startListItem, T endListItem)
		{
			if (startListItem == null || endListItem == null) return;

			// Equal ends collapse to a single selection. Indexes outside the list are only traced,
			// and the selection stays as it was.
			if (startListItem == endListItem)
			{
				SelectSingleListItem(startListItem);
			}
			else
			{
				int startIndex = _dataSource.IndexOf(startListItem);
				int endIndex   = _dataSource.IndexOf(endListItem);
				
				if (startIndex < 0 || startIndex > _dataSource.Count - 1)
				{
					Telemetry.TrackTrace("Start index must not be smaller than 0 or larger then highest index of data source", SeverityLevel.Warning, ("Start", startIndex), ("DataSource Count", _dataSource.Count));
				}
				else if (endIndex < 0 || endIndex > _dataSource.Count - 1)
				{
					Telemetry.TrackTrace("End index must not be smaller than 0 or larger then highest index of data source", SeverityLevel.Warning, ("End", endIndex), ("DataSource Count", _dataSource.Count));
				}
				else
				{
					// The list runs from the start item towards the end item in either direction.
					// For example, start 5 and end 2 give items 5, 4, 3, 2, so the start item is
					// first.
					var valuesBetweenStartAndEndObjects = new List<T>(Math.Abs(endIndex - startIndex));
					
					if (endIndex > startIndex)
					{
						for (int i = startIndex; i <= endIndex; i++)
						{
							valuesBetweenStartAndEndObjects.Add(_dataSource[i]);
						}
					}
					else
					{
						for (int i = startIndex; i >= endIndex; i--)
						{
							valuesBetweenStartAndEndObjects.Add(_dataSource[i]);
						}
					}
					
					_selectedItems.ReplaceBy(valuesBetweenStartAndEndObjects);
				}
			}
		}
		
		public             void SelectAndActivate(T listItem)
		{
			SelectAndActivate(listItem, true);
		}

		public             void SelectAndActivate(T listItem, bool focus)
		{
			if (listItem != null)
			{
				// The item is scrolled into view before selecting and activating, so the active
				// row found by ActiveListItem is already laid out.
				EnsureVisible(listItem);
			}

			SelectSingleListItem(listItem);
			ActiveListItem = listItem;
			
			if (focus) Focus();
		}
		/// <summary>
		/// Null clears the selection. An item that is already the only selection is left alone, so
		/// no change notification is raised.
		/// </summary>
		internal void SelectSingleListItem(T listItem)
		{
			if (listItem == null)
			{
				_selectedItems.Clear();
			}
			else
			{
				if (_selectedItems.Count == 1 && _selectedItems[0] == listItem) return;
				_selectedItems.ReplaceBy(new List<T> { listItem });
			}
		}
        
		/// <summary>
		/// Clamps the value to 0..Maximum - LargeChange + 1 (for example Maximum 1000 and page 300
		/// give 701), recomputing an estimated maximum once before the upper clamp. During a Scroll
		/// event it only rewrites NewValue; otherwise it sets Value and lays out again when the
		/// value changed.
		/// </summary>
		private void SetScrollBarValue(int value)
		{
			if (_dataSource == null) return;
			
			try
			{
                if (_dataSource.Any() == false)
				{
				    RefreshInternal();
				}
				else
				{
					if (value < 0) value = 0;
					else if (value > mainScrollBar.Maximum - mainScrollBar.LargeChange + 1)
					{
						CalculateScrollBarMaximum(true);
						if (value > mainScrollBar.Maximum - mainScrollBar.LargeChange + 1)
						{
							value = mainScrollBar.Maximum - mainScrollBar.LargeChange + 1;
						}
					}
					if (_scrollEventArgs == null)
					{
						if (mainScrollBar.Value != value)
						{
							mainScrollBar.Value = value;
							RefreshInternal();
						}
					}
                    else
                    {
                        _scrollEventArgs.NewValue = value;
                    }
				}
			}
			catch (Exception ex)
			{
				Telemetry.TrackException(ex);
			}
		}

        /// <summary>
        /// Subclasses can return true to skip the incremental handling of a change after the
        /// empty-list and hidden-panel cases have been dealt with.
        /// </summary>
        protected virtual bool ShouldIgnoreDataSourceChange(CollectionChangedEventArgs<T> e) { return false; }
        
		public             void SuspendRefresh() { _suspendRefreshCounter++; }

        internal void SuspendUpdate() { _suspendUpdateCounter++; }
        
		public             void SwitchSelection(T listItem)
		{
			if (listItem != null)
			{
				// Toggles membership: a selected item is removed, an unselected one is inserted in
				// data-source order.
				if (SelectedItems.Contains(listItem))
				{
					SelectedItems.Remove(listItem);
				}
				else
				{
					AddSelectedItem(listItem);
				}
			}
		}

		private void AddSelectedItem(T item)
		{
			int newItemIndex = DataSource.IndexOf(item);
			// Keeps the selection in list order. For example, with selected items at indexes 2 and
			// 7, adding index 5 finds index 7 as the first later item and inserts before it; with
			// no later item it is appended.
			int insertioNIndex = SelectedItems.ToList().FindIndex(it =>
			{
				int currentItemIndex = DataSource.IndexOf(it);
        
				return currentItemIndex > newItemIndex;
			});

			if (insertioNIndex == -1) insertioNIndex = SelectedItems.Count;

			SelectedItems.Insert(insertioNIndex, item);
		}

		private void AdjustCachedHeight(SmartRepeaterRow<T> row)
		{
			// Only a known exact total is adjusted incrementally. An unknown total is recomputed
			// elsewhere, so the cache is left untouched here.
			if (_totalHeight == -1) return;

			// When the item had no cached height, h stays 0, and the total grows by the full row
			// height.
			if (_cachedRowHeights.TryGetValue(row.ListItem, out var h) && h == row.Height + InterRowDistance) return;

            _cachedRowHeights[row.ListItem] = row.Height + InterRowDistance;
            _totalHeight                   += row.Height + InterRowDistance - h;

            mainScrollBar.Maximum = Math.Max(_totalHeight, mainPanel.Height);
		}

		private bool IsCompleteDataSourceVisible()
		{
			List<T> visibleItems = GetVisibleItems();

			// True when every data-source item currently has a row, meaning no scrolling is
			// possible.
			return DataSource.Any(item => visibleItems.Contains(item) == false) == false;
		}

        internal void UpdateRowState(SmartRepeaterRow<T> row)
        {
            // While refreshes are suspended, row styling is skipped. Rows get restyled during the
            // layout that follows ResumeRefresh.
            if (_suspendRefreshCounter != 0) return;

	        var isSelected = false;
	        if (_selectedItems != null) isSelected = _selectedItems.Contains(row.ListItem);
	        
            if (isSelected)
            {
	            // Full-row selection paints the resolved selection color and notifies the row on
	            // every call. Other selection types keep a white background and notify only when
	            // the color actually changes.
	            switch (row.SelectionType)
	            {
		            case SmartRepeaterRowSelectionType.FullRow:
			            if (row.BackColor != SelectionColorResolved)
			            {
				            row.BackColor = SelectionColorResolved;
			            }
			            row.OnSelectionChanged();
			            break;
		            
		            default:
			            if (row.BackColor != Color.White)
			            {
				            row.BackColor = Color.White;
				            row.OnSelectionChanged();
			            }
			            break;
	            }
            }
            else if (row.BackColor != Color.White)
            {
	            row.BackColor = Color.White;
	            row.OnSelectionChanged();
            }
        }
		#endregion

		#region EventHandlers
		
		private void dataSource_CollectionChanged(object sender, CollectionChangedEventArgs<T> e)
		{
			// Ignored while disposing or suspended; replacements are also ignored when
			// IgnoreDataSourceChangeEvents is set.
			if (Disposing || IsDisposed || _suspendUpdateCounter > 0 || (e.ChangeType == CollectionChangeType.Replaced && IgnoreDataSourceChangeEvents)) return;

            if (InvokeRequired)
            {
                // Notifications may arrive on another thread. Invoke reruns this handler on the UI
                // thread synchronously before the change continues.
                Invoke((MethodInvoker)(() =>
                       {
                           dataSource_CollectionChanged(sender, e);
                       }));

                return;
            }

            try
			{
				OnDataSourceCollectionChanging(e);

                if (Disposing || IsDisposed) return;

				// An emptied list clears selection, heights and the active item; the layout then
				// shows the "empty" label.
				if (_dataSource.Any() == false)
				{
					_selectedItems.Clear();
					_cachedRowHeights.Clear();
					_totalHeight = -1;
					RefreshInternal();

					ActiveListItem = null;

					return;
				}

				// A hidden panel with delayed updates, or no rows at all, is simply reloaded and
				// the first item activated, since there is no visible view to preserve.
				if (mainPanel.Visible == false && _delayDataSourceUpdatesWhenInvisible || mainPanel.Controls.Count == 0)
				{
					CalculateScrollbarChange(e);
					Refresh(SmartRepeaterRefresh.ReloadData);

					if (_dataSource.Any())
					{
						if (_autoSelectAfterDataSourceChange)
							SelectAndActivate(_dataSource[0], false);
						else
							ActiveListItem = _dataSource[0];
					}
					else
					{
						ActiveListItem = null;
					}

					return;
				}

				if (ShouldIgnoreDataSourceChange(e)) return;
					
				// When everything fits there is no scroll position to keep: the maximum is
				// updated, the rows are rebuilt, and the selection is repaired.
				if (IsCompleteDataSourceVisible())
				{
					CalculateScrollbarChange(e);

					if (e.ChangeType == CollectionChangeType.Replaced || e.ChangeType == CollectionChangeType.Refresh)
					{
						_refreshAction |= SmartRepeaterRefresh.ReloadData;
					}

					RefreshInternal();

					T itemToBeSelected = null;
					if (e.ChangeType == CollectionChangeType.Removed)
					{
						// After a removal, the item now at the last removed position (or the new
						// last item) takes over as active when it is on screen.
						if (e.HasRecords) itemToBeSelected = DataSource[Math.Min(e.Records.Last().NewIndex, DataSource.Count - 1)];
						if (itemToBeSelected != null && mainPanel.FindRow(itemToBeSelected) != null)
						{
							if (_autoSelectAfterDataSourceChange)
								SelectAndActivate(itemToBeSelected, false);
							else
								ActiveListItem = itemToBeSelected;
						}

						// Remove deleted item from selection 
						IEnumerable<T> items = e.Records.Select(record => record.Item);
						_selectedItems.RemoveRange(items);
					}

					// An active item that was removed or never set falls back to the first item.
					if (_activeListItem == null || DataSource.Contains(_activeListItem) == false)
					{
						if (_autoSelectAfterDataSourceChange)
							SelectAndActivate(DataSource[0], false);
						else
							ActiveListItem = DataSource[0];
					}

					return;
				}
				
				// From here on only part of the list is visible. Each change is classified by
				// whether it lies above the view (refresh: the scroll value must shift to keep the
				// same rows) or within it (the rows must be rebuilt).
				List<SmartRepeaterRow<T>> visibleRows = mainPanel.GetSortedRows();

				#region Adjust Scrollbar's Hight and if neccessary scrollValue by Changed CollectionType
				
				bool refresh                          = false;
				bool changesAffectVisibleRows         = false;

				switch (e.ChangeType)
				{
					case CollectionChangeType.Added:
						
						// Visible rows are sorted by position, so the first and last entries give
						// the data-source range on screen.
						int firstIndex = DataSource.IndexOf(visibleRows[0].ListItem);
						int lastIndex  = DataSource.IndexOf(visibleRows[visibleRows.Count - 1].ListItem);

						// check for white space at the bottom and special case
						if (visibleRows[visibleRows.Count - 1].Bottom < mainPanel.Height ||
							(firstIndex == 0 && lastIndex == DataSource.Count - 2))
						{
							changesAffectVisibleRows = true;
						}
						else if (e.HasRecords)
						{
							foreach (CollectionChangeRecord<T> record in e.Records)
							{
								// An insert above the first visible item pushes the view down,
								// while one inside the visible range changes the rows themselves.
								if (record.NewIndex < firstIndex) refresh = true;
								else if (record.NewIndex <= lastIndex) changesAffectVisibleRows = true;
							}
						}

						CalculateScrollbarChange(e);

						break;
					case CollectionChangeType.Replaced:
						if (e.HasRecords)
						{
							foreach (CollectionChangeRecord<T> record in e.Records)
							{
								if (record.NewIndex < _topIndex) refresh = true;
								else if (record.NewIndex <= _bottomIndex) changesAffectVisibleRows = true;
							}
						}

						CalculateScrollbarChange(e);
						break;
					case CollectionChangeType.Removed:

						if (e.HasRecords)
						{
							foreach (CollectionChangeRecord<T> record in e.Records)
							{
								// Unlike the other cases both checks run, so a removal above the
								// view also counts as affecting it.
								if (record.NewIndex < _topIndex) refresh = true;
								if (record.NewIndex <= _bottomIndex) changesAffectVisibleRows = true;
							}
						}
						
						CalculateScrollbarChange(e);
						break;
						
					case CollectionChangeType.Refresh:

						// A refresh may change any item, so all cached heights are discarded
						// before recomputing.
						if (_cachedRowHeights != null) _cachedRowHeights.Clear();
						
						changesAffectVisibleRows = true;
						CalculateScrollbarChange(e);
						
						break;
						
					case CollectionChangeType.Moved:
					
						if (e.HasRecords)
						{
							int visibleFirstIndex = DataSource.IndexOf(visibleRows[0].ListItem);
							int visibleLastIndex = DataSource.IndexOf(visibleRows[visibleRows.Count - 1].ListItem);

							foreach (CollectionChangeRecord<T> record in e.Records)
							{
								// A move counts as above the view if either its old or new index
								// lies before it, and as visible if either index falls inside it.
								if (record.NewIndex < visibleFirstIndex || record.OldIndex < _topIndex) refresh = true;
								if (record.NewIndex <= visibleLastIndex || record.OldIndex <= _bottomIndex) changesAffectVisibleRows = true;
							}
						}
						break;
				}
				
				#endregion
				
				switch (e.ChangeType)
				{
					case CollectionChangeType.Added:
						if (refresh && changesAffectVisibleRows)
						{
							_refreshAction |= SmartRepeaterRefresh.ReloadData;
							// Rescrolls to the new offset of the previously first visible item
							// minus its hidden part, so the same content stays at the top while
							// the rows reload.
							SetScrollBarValue(GetYPosition(visibleRows[0].ListItem) - _invisiblePartOfRowAtScrollValue);
							RefreshInternal();
						}
						else if (changesAffectVisibleRows)
						{
							RefreshInternal();
						}
						else if (refresh)
						{
							bool noVisibleRowChange = false;
							if (mainScrollBar.Value == 0 && e.HasRecords)
							{
								// At scroll value 0, an insert at index 0 should appear at the top
								// rather than push the view down, so only a relayout is done.
								noVisibleRowChange = e.Records.Any(record => record.NewIndex == 0);
							}
							
							if (noVisibleRowChange)
							{
								RefreshInternal();
							}
							else
							{
								SetScrollBarValue(GetYPosition(visibleRows[0].ListItem) - _invisiblePartOfRowAtScrollValue);
							}
						}
						break;

					case CollectionChangeType.Replaced:
						if (refresh && changesAffectVisibleRows)
						{
							_refreshAction |= SmartRepeaterRefresh.ReloadData;
							SetScrollBarValue(GetYPosition(visibleRows[0].ListItem) - _invisiblePartOfRowAtScrollValue);
						  	RefreshInternal();
						}
						else if (changesAffectVisibleRows)
						{
							_refreshAction |= SmartRepeaterRefresh.ReloadData;
						    RefreshInternal();
						}
						else if (refresh)
						{
							SetScrollBarValue(GetYPosition(visibleRows[0].ListItem) - _invisiblePartOfRowAtScrollValue);
						}
						break;

					case CollectionChangeType.Removed:

				        // A removal without records cannot be located, so nothing beyond the
				        // maximum update above is done.
				        if (e.HasRecords == false) return;
						
						// Remove deleted items from selection.
						IEnumerable<T> items = e.Records.Select(record => record.Item);
						_selectedItems.RemoveRange(items);
						
						if (changesAffectVisibleRows)
						{
							// Find the first visible row that is still part of the list.
							SmartRepeaterRow<T> remainingRow = visibleRows.Find(row => _dataSource.Contains(row.ListItem));
							if (remainingRow == null)
							{
								// No visible row is left, select the item at the position of the last removed one.
								Refresh(SmartRepeaterRefresh.ReloadData);
								int newSelectedIndex = Math.Min(e.Records.Last().NewIndex, DataSource.Count - 1);
								if (_autoSelectAfterDataSourceChange)
									SelectAndActivate(_dataSource[newSelectedIndex], false);
								else
									ActiveListItem = _dataSource[newSelectedIndex];
							}
							else if (visibleRows[0] == remainingRow)
							{
								// The top row survived, so the view stays put, and the item now at
								// the last removed position becomes active if it is on screen.
								RefreshInternal();
								
								T itemToSelect = _dataSource[Math.Min(e.Records.Last().NewIndex, DataSource.Count - 1)];

								if (mainPanel.FindRow(itemToSelect) != null)
								{
									if (_autoSelectAfterDataSourceChange)
										SelectAndActivate(itemToSelect, false);
									else
										ActiveListItem = itemToSelect;
								}
							}
							else
							{
								// The top rows were removed, so the first surviving formerly
								// visible item becomes active.
								Refresh(SmartRepeaterRefresh.ReloadData);
								if (_autoSelectAfterDataSourceChange)
									SelectAndActivate(remainingRow.ListItem, false);
								else
									ActiveListItem = remainingRow.ListItem;
							}
						}
						else if ( refresh)
						{
							SetScrollBarValue(GetYPosition(visibleRows[0].ListItem) - _invisiblePartOfRowAtScrollValue);
						}
						break;

					case CollectionChangeType.Moved:
						if (refresh && changesAffectVisibleRows)
						{
							_refreshAction |= SmartRepeaterRefresh.ReloadData;
							SetScrollBarValue(GetYPosition(visibleRows[0].ListItem) - _invisiblePartOfRowAtScrollValue);
						  	RefreshInternal();
						}
						else if (changesAffectVisibleRows)
						{
						    RefreshInternal();
						}
						else if (refresh)
						{
							SetScrollBarValue(GetYPosition(visibleRows[0].ListItem) - _invisiblePartOfRowAtScrollValue);
						}
						break;

					case CollectionChangeType.Refresh:
						if (_selectedItems != null && _selectedItems.Any())
						{
							// A refresh keeps only selected items that are still in the list, then
							// reloads and activates the first item.
							_selectedItems.RemoveAll(listItem => DataSource.Contains(listItem) == false);
						}

						_refreshAction |= SmartRepeaterRefresh.ReloadData;
						RefreshInternal();
						
						if (_dataSource.Any() == false)
						{
							ActiveListItem = null;
						}
						else
						{
							if (_autoSelectAfterDataSourceChange)
								SelectAndActivate(_dataSource[0], false);
							else
								ActiveListItem = _dataSource[0];
						}
						
						break;

					case CollectionChangeType.Invalidated:
						// Invalidation reloads the visible rows' content and keeps the active item
						// in view.
						_refreshAction |= SmartRepeaterRefresh.ReloadData;
						RefreshInternal();

						if (_activeListItem != null) EnsureVisible(_activeListItem);
						break;
				}
			}
			catch (Exception ex)
			{
				Telemetry.TrackException(ex);
			}
			finally
			{
			    OnDataSourceCollectionChanged(e);
			}
		}
		
		private void dragDropTimer_Tick(object sender, EventArgs e)
		{
			// Autoscrolls while the cursor is inside the top or bottom 50 pixels of the control,
			// one small step per tick; at the top it stops once the scroll value reaches 0.
			Point clientMousePosition = PointToClient(MousePosition);
			
			if (clientMousePosition.Y > 0 && 
				clientMousePosition.Y < 50 &&
			    mainScrollBar.Value > 0)
			{
				mainScrollBar.PerformAction(ScrollBarAction.SmallDecrement);
			}
			else if (
				clientMousePosition.Y < ClientRectangle.Bottom && 
				clientMousePosition.Y > ClientRectangle.Bottom - 50)
			{
				mainScrollBar.PerformAction(ScrollBarAction.SmallIncrement);
			}
		}
		
		private void keyboardSearchTimer_Tick(object sender, EventArgs e)
		{
			try
			{
                if (string.IsNullOrEmpty(_keyboardSearchBuffer) || DataSource == null || DataSource.Any() == false)
				{
					return;
				}
			}
			catch (Exception ex)
			{
                // A failure while reading the buffer or data source disposes the timer, so the
                // next key press creates a new one.
                _keyboardSearchTimer.Stop();
                _keyboardSearchTimer.Tick -= keyboardSearchTimer_Tick;
                _keyboardSearchTimer.Dispose();
                _keyboardSearchTimer = null;

                Telemetry.TrackException(ex);
			    return;
			}

		    // The timer is one-shot: the first tick unsubscribes and disposes it, and the buffer
		    // is cleared afterwards, so the next key starts a new buffer.
		    _keyboardSearchTimer.Stop();
		    _keyboardSearchTimer.Tick -= keyboardSearchTimer_Tick;
		    _keyboardSearchTimer.Dispose();
		    _keyboardSearchTimer = null;

            try
			{
				Cursor = Cursors.WaitCursor;
			}
			catch (Exception ex)
			{
				Telemetry.TrackException(ex);
			}
			finally
			{
				Cursor          = Cursors.Default;
				_keyboardSearchBuffer = null;
			}
		}
		
		private void listIsEmptyLabel_MouseDown(object sender, MouseEventArgs e)
		{
			// Clicks on the empty-list label focus the repeater and are reported as the repeater's
			// own mouse events.
			Select();
			OnMouseDown(e);
		}
		
		private void listIsEmptyLabel_MouseUp(object sender, MouseEventArgs e)
		{
			Select();
			OnMouseUp(e);
		}

		private void mainScrollBar_MouseEnter(object sender, EventArgs e)
		{
			// The scroll bar and the panel share the _mouseEntered flag with rows, so moving
			// between them produces no extra MouseEnter.
			if (!_mouseEntered)
			{
				_mouseEntered = true;
				OnMouseEnter(e);
			}
		}

		private void mainScrollBar_MouseLeave(object sender, EventArgs e)
		{
			if (_mouseEntered && Parent != null && !Parent.RectangleToScreen(ClientRectangle).Contains(MousePosition))
			{
				_mouseEntered = false;
				OnMouseLeave(e);
			}
		}

		private void mainScrollBar_Scroll(object sender, ScrollEventArgs e)
		{
			try
			{
				// Stored so SetScrollBarValue and layout work on the value the bar is about to
				// apply; it is cleared in finally even when layout throws.
				_scrollEventArgs = e;

				switch (e.Type)
				{
					case ScrollEventType.LargeIncrement:
					case ScrollEventType.ThumbPosition:
					case ScrollEventType.ThumbTrack:
						// At the largest reachable value the maximum may only be estimated, so it
						// is recomputed exactly and the new value points at the true end: Maximum
						// - panel height + 1.
						if (e.NewValue == mainScrollBar.Maximum - mainScrollBar.LargeChange + 1)
						{
							e.NewValue = CalculateScrollBarMaximum(false) - mainPanel.Height + 1;
						}
                        RefreshInternal();
						break;
						
					case ScrollEventType.SmallDecrement:
					case ScrollEventType.SmallIncrement:
					case ScrollEventType.LargeDecrement:
					case ScrollEventType.First:
                        RefreshInternal();
						break;
						
					case ScrollEventType.Last:
                        // End jumps straight to the exact end of the list, recomputing the maximum
                        // without estimation.
                        e.NewValue = CalculateScrollBarMaximum(false) - mainPanel.Height + 1;
                        RefreshInternal();
						break;
				}
			}
			catch (Exception ex)
			{
				Telemetry.TrackException(ex);
			}
			finally
			{
				_scrollEventArgs = null;
			}
		}

        private void ScrollBarInfo_Scroll(object sender, ScrollEventArgs e)
        {
            // Raises Maximum to NewValue + 1 when a scroll would go past it, so assigning that
            // value does not fail.
            if (e.NewValue > mainScrollBar.Maximum) 
            {
                mainScrollBar.Maximum = e.NewValue + 1;
            }
        }

        private void mainPanel_Click(object sender, EventArgs e)
		{
			// Clicking empty panel space below the rows clears the selection but leaves the active
			// item.
			if (_selectedItems != null) _selectedItems.Clear();
		}
		
		private void mainPanel_MouseEnter(object sender, EventArgs e)
		{
			if (!_mouseEntered)
			{
				_mouseEntered = true;
				OnMouseEnter(e);
			}
		}

		private void mainPanel_MouseLeave(object sender, EventArgs e)
		{
			if (_mouseEntered && Parent != null && !Parent.RectangleToScreen(ClientRectangle).Contains(MousePosition))
			{
				_mouseEntered = false;
				OnMouseLeave(e);
			}
		}
		
		private void mainPanel_MouseUp(object sender, MouseEventArgs e)
		{
			Select();
			OnMouseUp(e);
		}
		
		private void row_SubControlClick(object sender, SmartRepeaterRowMouseEventArgs<T> e)
		{
			if (Disposing || IsDisposed || e.Control == null || e.Control.Disposing || e.Control.IsDisposed) return;

			OnRowClick(e);
		}
		
		private void row_SubControlDoubleClick(object sender, SmartRepeaterRowMouseEventArgs<T> e)
		{
			if (Disposing || IsDisposed || e.Control == null || e.Control.Disposing || e.Control.IsDisposed) return;

			OnRowDoubleClick(e);
		}
		
		private void row_SubControlMouseDown(object sender, SmartRepeaterRowMouseEventArgs<T> e)
		{
			if (Disposing || IsDisposed || e.Control == null || e.Control.Disposing || e.Control.IsDisposed) return;

			OnRowMouseDown(e);
			// A subscriber setting Handled skips focus, selection and drag arming.
			if (e.Handled) return;

			Select();

			_selectedOnMouseDown = false;

			// Remember the point where the mouse down occurred. The DragSize indicates the size that the mouse can move before a drag event is considered to start.
			Size dragSize = SystemInformation.DragSize;
			// Centres the drag threshold on the press point. For example, DragSize 4×4 at (100,
			// 20) gives the rectangle (98, 18, 4, 4), and a move outside it starts a drag.
			_dragBoxFromMouseDown = new Rectangle(new Point(e.X - (dragSize.Width / 2), e.Y - (dragSize.Height / 2)), dragSize);
			
			// If mouse button is pressed, deselect other items or use modifier keys.
			if (Control.ModifierKeys == Keys.None)
			{
				// A plain press on an already selected row keeps a multi-selection so it can be
				// dragged. Mouse-up then reduces it to the clicked item.
				if (_selectedItems.Contains(e.Row.ListItem))
				{
					EnsureVisible(e.Row.ListItem);
					ActiveListItem = e.Row.ListItem;
				}
				else
				{
					SelectAndActivate(e.Row.ListItem);
				}
			}
			else
			{
				// If shift key was held down, select multiple items.
				if ((Control.ModifierKeys & Keys.Shift) == Keys.Shift)
				{
					ExtendSelection(e.Row.ListItem);
					EnsureVisible(e.Row.ListItem);
					ActiveListItem = e.Row.ListItem;
				}
					
				// If ctrl key was held down, select/deselect single item.
				else if ((Control.ModifierKeys & Keys.Control) == Keys.Control)
				{
					// Ctrl on an unselected row adds it at once and sets _selectedOnMouseDown, so
					// the following mouse-up does not toggle it straight back off.
					if (!_selectedItems.Contains(e.Row.ListItem))
					{
						_selectedOnMouseDown = true;
						EnsureVisible(e.Row.ListItem);
						AddSelectedItem(e.Row.ListItem);
						ActiveListItem = e.Row.ListItem;
					}
				}
			}
		}
		
		private void row_SubControlMouseEnter(object sender, SmartRepeaterRowEventArgs<T> e)
		{
			OnRowMouseEnter(e);
		}

        private void row_SubControlMouseLeave(object sender, SmartRepeaterRowEventArgs<T> e)
		{
			OnRowMouseLeave(e);
		}
		
		private void row_SubControlMouseMove(object sender, SmartRepeaterRowMouseEventArgs<T> e)
		{
			if (Disposing || IsDisposed || e.Control == null || e.Control.Disposing || e.Control.IsDisposed) return;

			OnRowMouseMove(e);
			if (e.Handled) return;
			
			if (AllowDrop == true && e.Button == MouseButtons.Left)
			{
				// A drag starts once the left button moves outside the armed box. DragStart can
				// cancel it, and otherwise the whole selection collection is the drag data.
				if (_dragBoxFromMouseDown != Rectangle.Empty && !_dragBoxFromMouseDown.Contains(e.X, e.Y))
				{
					var ev = new CancelEventArgs();
					OnDragStart(ev);
					
					if (ev.Cancel == false)
					{
						_dragBoxFromMouseDown = Rectangle.Empty;
						DoDragDrop(SelectedItems, DragDropEffects.All);
					}
				}
			}
		}
		
		private void row_SubControlMouseUp(object sender, SmartRepeaterRowMouseEventArgs<T> e)
		{
		    if (Disposing || IsDisposed || e.Control == null || e.Control.Disposing || e.Control.IsDisposed) return;

		    OnRowMouseUp(e);
		    if (e.Handled || e.Button != MouseButtons.Left) return;
		    
		    // If a plain mouse button click occurred, select a single row and make it the active row.
		    if (SelectedItems.Count > 1 && Control.ModifierKeys == Keys.None)
		    {
		        SelectAndActivate(e.Row.ListItem, false);
		    }
				
		    // Ctrl-click on an item that was already selected before the press removes it on
		    // release.
		    if ((Control.ModifierKeys & Keys.Control) == Keys.Control && !_selectedOnMouseDown && SelectedItems.Contains(e.Row.ListItem))
		    {
		        SelectedItems.Remove(e.Row.ListItem);
		    }
		}
        
		private void selectedItems_CollectionChanged(object sender, CollectionChangedEventArgs<T> e)
		{
			if (Disposing || IsDisposed) return;

			try
			{
				switch (e.ChangeType)
				{
					case CollectionChangeType.Added:
					case CollectionChangeType.Removed:
						// Only rows currently on screen need restyling; BeginUpdate is entered
						// lazily on the first visible row and matched in finally.
						if (e.HasRecords == false) return;

						bool changesBegun = false;

						try
						{
							foreach (CollectionChangeRecord<T> record in e.Records)
							{
								SmartRepeaterRow<T> row = mainPanel.FindRow(record.Item);

								if (row != null)
								{
									if (changesBegun == false)
									{
										changesBegun = true;
										ControlUtility.BeginUpdate(this);
									}

									UpdateRowState(row);
								}
							}
						}
						finally
						{
							if (changesBegun) ControlUtility.EndUpdate(this);
						}
						break;
					
					// A refresh of the selection restyles every visible row inside one update
					// block.
					case CollectionChangeType.Refresh:
						try
						{
							ControlUtility.BeginUpdate(this);

							foreach (SmartRepeaterRow<T> row in mainPanel.Rows)
							{
								UpdateRowState(row);
							}
						}
						finally
						{
							ControlUtility.EndUpdate(this);
						}
						break;
				}

				mainPanel.Invalidate();
			}
			catch (Exception ex)
			{
				Telemetry.TrackException(ex);
			}
		}
		
		#endregion
		
		#region Initialization

		/// <summary>
		/// Designer initialization suppresses refreshes by setting the counter to 1 rather than
		/// nesting. EndInit sets it to 0 without refreshing, so the next RefreshInternal call does
		/// the deferred layout.
		/// </summary>
		public void BeginInit() => _suspendRefreshCounter = 1;
		public void EndInit() => _suspendRefreshCounter = 0;

		private void InitializeComponent()
		{
		}

		#endregion

		#region IControl

		protected override
		    bool IsInputKey(Keys keyData)
			{
				// These navigation keys, with or without Shift, are marked as input keys so they
				// reach OnKeyDown instead of moving focus to another control.
				switch (keyData)
				{
					case Keys.Down:
					case Keys.End:
					case Keys.Home:
					case Keys.Next:
					case Keys.Prior:
					case Keys.Up:
					case Keys.Shift | Keys.Prior:
					case Keys.Shift | Keys.Next:
					case Keys.Shift | Keys.End:
					case Keys.Shift | Keys.Home:
					case Keys.Shift | Keys.Up:
					case Keys.Shift | Keys.Down:
						return true;
				}
				
				return base.IsInputKey(keyData);
			}
		
		#endregion
	}
}
