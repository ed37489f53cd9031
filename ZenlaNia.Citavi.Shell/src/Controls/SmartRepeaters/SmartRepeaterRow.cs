/*
 * Base control for one row of a SmartRepeater<T>. It holds the list item shown and forwards mouse
 * events as row-level Control* events that carry the row and the source control; the sources are
 * the row itself and any control passed to ObserveControl. It also paints a focus rectangle for
 * the active or selected row. Subclasses supply Localize and Refresh(action), and both setting
 * ListItem and calling Refresh(listItem, action) route into that Refresh. Selection is not stored
 * in the row but read from and written to the owning repeater's SelectedItems, and Dispose unhooks
 * every observed control.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Drawing;
using System.Linq;
using System.Windows.Forms;
using ZenlaNia.Controls;
using ZenlaNia.Citavi.Shell.Controls.StartForm;

namespace ZenlaNia.Citavi.Shell.Controls.SmartRepeaters
{
	/// <summary>
	/// The internal used Rows for the control house.
	/// </summary>
	[ToolboxItem(false)]
	[DesignerCategory("code")]
	public abstract class SmartRepeaterRow<T> : Control where T : class
	{
		#region Constants

		internal const int ScrollBarBorder	= 20;

		/// <summary>The value in pixels for the screen's scaling, horizontally and vertically.</summary>
		protected static int ScaleX(int value) => Control2.ScaleX(value);
		protected static int ScaleY(int value) => Control2.ScaleY(value);

		#endregion

		#region Variables

		/// <summary>
		/// Drives the focus rectangle in OnPaint; it is written through IsActiveListItem so that
		/// each change repaints.
		/// </summary>
		bool _isActiveListItem;
		T _listItem;
		/// <summary>
		/// Every control currently hooked by ObserveControl, including the row itself; Dispose
		/// walks it to unhook them.
		/// </summary>
		protected List<Control> _observedControls;

		#endregion

		#region Events
		
		public event SmartRepeaterRowMouseEventHandler<T> ControlClick;
		/// <summary>
		/// Each On* method raises its event and can be overridden by subclasses; the arguments
		/// carry this row and the control that received the mouse input.
		/// </summary>
		protected virtual void OnControlClick(SmartRepeaterRowMouseEventArgs<T> e)
		{
			this.ControlClick?.Invoke(this, e);
		}

		public event SmartRepeaterRowMouseEventHandler<T> ControlDoubleClick;
		protected virtual void OnControlDoubleClick(SmartRepeaterRowMouseEventArgs<T> e)
		{
			this.ControlDoubleClick?.Invoke(this, e);
		}

		public event SmartRepeaterRowMouseEventHandler<T> ControlMouseDown;
		protected virtual void OnControlMouseDown(SmartRepeaterRowMouseEventArgs<T> e)
		{
			this.ControlMouseDown?.Invoke(this, e);
		}
		
		public event SmartRepeaterRowEventHandler<T> ControlMouseEnter;
		protected virtual void OnControlMouseEnter(SmartRepeaterRowEventArgs<T> e)
		{
			this.ControlMouseEnter?.Invoke(this, e);
		}
		
		public event SmartRepeaterRowEventHandler<T> ControlMouseLeave;
		protected virtual void OnControlMouseLeave(SmartRepeaterRowEventArgs<T> e)
		{
			this.ControlMouseLeave?.Invoke(this, e);
		}

		public event SmartRepeaterRowMouseEventHandler<T> ControlMouseMove;
		protected virtual void OnControlMouseMove(SmartRepeaterRowMouseEventArgs<T> e)
		{
			this.ControlMouseMove?.Invoke(this, e);
		}


		public event SmartRepeaterRowMouseEventHandler<T> ControlMouseUp;
		protected virtual void OnControlMouseUp(SmartRepeaterRowMouseEventArgs<T> e)
		{
			this.ControlMouseUp?.Invoke(this, e);
		}

		protected override void OnPaint(PaintEventArgs e)
		{
			base.OnPaint(e);

			// The rectangle is drawn in two cases: the repeater draws focus rectangles, holds
			// focus and this row is the active one; or this row type asks for FocusRectangle
			// selection and is selected. The design-time check comes first because SmartRepeater
			// is left unset at design time.
			if (!Environment.DesignTime && (((this.SmartRepeater.DrawFocusRectangle && this.SmartRepeater.ContainsFocus && this.IsActiveListItem) || (this.SelectionType == SmartRepeaterRowSelectionType.FocusRectangle && this.Selected))))
			{
				// The rectangle leaves out the vertical scroll bar, and two more pixels with a
				// FixedSingle border: a client width of 300 with a visible 17-pixel scroll bar
				// gives 300 - 17 - 2 = 281.
				var width = this.SmartRepeater.mainScrollBar.Visible ? this.ClientRectangle.Width - this.SmartRepeater.mainScrollBar.Width : ClientRectangle.Width;
				if (this.SmartRepeater.BorderStyle == ZenlaNia.Controls.BorderStyle.FixedSingle) width -= 2;
				ControlPaint.DrawFocusRectangle(e.Graphics, new Rectangle(this.ClientRectangle.Left, this.ClientRectangle.Top, width, this.ClientRectangle.Height));
			}
		}

		
		/// <summary>
		/// Occurs when <see cref="Selected"/> property changes.
		/// </summary>
		public event EventHandler SelectionChanged;
		protected internal virtual void OnSelectionChanged()
		{
			this.SelectionChanged?.Invoke(this, System.EventArgs.Empty);
		}

		#endregion

		#region Constructor

		internal SmartRepeaterRow(SmartRepeater<T> smartRepeater)
		{
			// At design time the row gets no repeater, no click styles and no mouse forwarding.
			if (Environment.DesignTime) return;

			this.SmartRepeater = smartRepeater;

			this.SetStyle(ControlStyles.StandardClick | ControlStyles.StandardDoubleClick, true);
			this.SetStyle(ControlStyles.Selectable, false);
			// The row observes itself, so mouse input on its own background is reported the same
			// way as input on hooked child controls.
			this.ObserveControl(this, true);
		}

		#endregion

		#region Properties

		
		/// <summary>
		/// Gets or sets true if events in controls should be suspended.
		/// </summary>
		internal bool EventsSuspended { get; set; }

		/// <summary>
		/// Gets true if this <see cref="SmartRepeaterRow"/> is the ActiveListItem.
		/// </summary>
		/// <remarks>If set to true, then the row would be invalidated.</remarks>
		internal bool IsActiveListItem
		{
			get { return this._isActiveListItem; }
			set
			{
				if (value == this._isActiveListItem) return;

				this._isActiveListItem = value;
				// Repaints so that OnPaint can add or drop the focus rectangle.
				this.Invalidate();
			}
		}

		/// <summary>
		/// Gets true if this is a dummy row.
		/// </summary>
		/// <remarks>
		/// Dummy rows are used to draw shadows in the header or footer of the control.
		/// </remarks>
		internal bool IsDummy { get; set; }
		
		[Browsable(false)]
		[DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
		public T ListItem
		{
			get { return this._listItem; }
			set
			{
				// With T constrained to class this is a reference comparison, so assigning the
				// same instance again skips the reload.
				if (value == this._listItem) return;
				this._listItem = value;
				this.Refresh(SmartRepeaterRefresh.ReloadData);
			}
		}

		public SmartRepeater<T> SmartRepeater { get; private set; }
		
		/// <summary>
		/// Gets true if the row is part of the <see cref="SmartRepeater.SelectedItems"/> collection.
		/// </summary>
		public bool Selected
		{
			get
			{
				// Returns false while there is no repeater or no SelectedItems collection, as in
				// rows built at design time.
				return (
					this.SmartRepeater != null &&
					this.SmartRepeater.SelectedItems != null &&
					this.SmartRepeater.SelectedItems.Contains(this.ListItem)
				);
			}
			set
			{
				if (this.SmartRepeater == null || this.SmartRepeater.SelectedItems == null) return;

				if (value)
				{
					// Selecting calls SelectSingleListItem only when the item is not yet in
					// SelectedItems; deselecting removes the item from the collection directly.
					if(!this.SmartRepeater.SelectedItems.Contains(this.ListItem))
					{
						this.SmartRepeater.SelectSingleListItem(this.ListItem);
					}
				}
				else
				{
					this.SmartRepeater.SelectedItems.Remove(this.ListItem);
				}
			}
		}

		/// <summary>
		/// Gets the desired SelectionType of a row
		/// </summary>
		internal virtual SmartRepeaterRowSelectionType SelectionType
		{
			// With Default, OnPaint draws the focus rectangle only through the active-row branch;
			// a subclass returning FocusRectangle also gets it whenever the row is selected.
			get { return SmartRepeaterRowSelectionType.Default; }
		}

		#endregion

		#region Methods

		internal virtual void ChangeColorScheme()
		{
			// Only selected rows take the scheme's Middle color; unselected rows keep their
			// current BackColor.
			if(this.Selected)	this.BackColor = SmartRepeater.ColorScheme.Middle;
		}

		protected override void Dispose(bool disposing)
		{
			if(disposing)
			{
				if(this._observedControls != null)
				{
					// A copy is iterated because ObserveControl(control, false) removes entries
					// from _observedControls, and changing a List<T> while enumerating it would
					// throw.
					var observedControls = this._observedControls.ToList();
					foreach (var control in observedControls)
					{
						this.ObserveControl(control, false);
					}
				}

				// Releases the item reference so that a disposed row no longer holds it.
				this._listItem = default(T);
			}

			base.Dispose(disposing);
		}

		internal abstract void Localize();

		public virtual ISmartRepeaterRowControlContext<T> GetControlContext(Control control)
		{
			// Returns null by default; rows that expose per-control contexts override these
			// methods.
			return null;
		}

		public virtual ISubCollectionContext GetSubCollectionContext(Control control)
		{
			return null;
		}

		public virtual SubCollectionContext<TSubCollection> GetSubCollectionContext<TSubCollection>(Control control) where TSubCollection : class
		{
			return null;
		}

		/// <summary>
		/// Determines how the row should refresh it self.
		/// </summary>
		/// <param name="action">The refresh action.</param>
		internal abstract void Refresh(SmartRepeaterRefresh action);

		/// <summary>
		/// Refreshes the row with the given list item.
		/// </summary>
		/// <param name="listItem">The list item.</param>
		/// <param name="action">The refresh action.</param>
		/// <remarks>This method is used internally while refreshing rows in a <see cref="SmartRepeater"/>.</remarks>
		internal void Refresh(T listItem, SmartRepeaterRefresh action)
		{
			// Unlike the ListItem setter, this writes the field directly, so the row refreshes
			// with the given action even when the item is unchanged.
			this._listItem = listItem;
			this.Refresh(action);
		}
		
		/// <summary>
		/// Observes or unobserves a <see cref="Control"/> for mouse events.
		/// </summary>
		/// <param name="control">The control.</param>
		/// <param name="start">
		/// If set to true, the method observe for events; otherwise it unobserves.
		/// </param>
		protected virtual void ObserveControl(Control control, bool start)
		{
			// Created on first use, which is the constructor's call for the row itself.
			if (this._observedControls == null) this._observedControls = new List<Control>();

			if (start)
			{
				control.MouseClick += new MouseEventHandler(control_MouseClick);
				control.MouseDoubleClick += new MouseEventHandler(control_MouseDoubleClick);
				control.MouseDown += new MouseEventHandler(control_MouseDown);
				control.MouseEnter += new EventHandler(control_MouseEnter);
				control.MouseLeave += new EventHandler(control_MouseLeave);
				control.MouseMove += new MouseEventHandler(control_MouseMove);
				control.MouseUp += new MouseEventHandler(control_MouseUp);

				// A WordProcessorControl additionally has its height recomputed whenever its page
				// size changes.
				if(control is ZenlaNia.Controls.WordProcessor.WordProcessorControl) (control as ZenlaNia.Controls.WordProcessor.WordProcessorControl).PageSizeChanging += this.wordProcessor_PageSizeChanging;

				this._observedControls.Add(control);
			}
			else
			{
				// Removing with new delegate instances works because delegates with the same
				// target and method compare equal.
				control.MouseClick -= new MouseEventHandler(control_MouseClick);
				control.MouseDoubleClick -= new MouseEventHandler(control_MouseDoubleClick);
				control.MouseDown -= new MouseEventHandler(control_MouseDown);
				control.MouseEnter -= new EventHandler(control_MouseEnter);
				control.MouseLeave -= new EventHandler(control_MouseLeave);
				control.MouseMove -= new MouseEventHandler(control_MouseMove);
				control.MouseUp -= new MouseEventHandler(control_MouseUp);

				if (control is ZenlaNia.Controls.WordProcessor.WordProcessorControl) (control as ZenlaNia.Controls.WordProcessor.WordProcessorControl).PageSizeChanging -= this.wordProcessor_PageSizeChanging;

				this._observedControls.Remove(control);
			}
		}

		#endregion

		#region Event Handlers

		private void control_MouseClick(object sender, MouseEventArgs e)
		{
			// sender is the control that raised the event, either the row itself or a hooked
			// child; a sender that is not a Control yields null.
			this.OnControlClick(new SmartRepeaterRowMouseEventArgs<T>(e, this, sender as Control));
		}

		protected void control_MouseDoubleClick(object sender, MouseEventArgs e)
		{
			this.OnControlDoubleClick(new SmartRepeaterRowMouseEventArgs<T>(e, this, sender as Control));
		}

		protected void control_MouseDown(object sender, MouseEventArgs e)
		{
			this.OnControlMouseDown(new SmartRepeaterRowMouseEventArgs<T>(e, this, sender as Control));
		}

		private void control_MouseEnter(object sender, EventArgs e)
		{
			this.OnControlMouseEnter(new SmartRepeaterRowEventArgs<T>(this, sender as Control));
		}

		private void control_MouseLeave(object sender, EventArgs e)
		{
			this.OnControlMouseLeave(new SmartRepeaterRowEventArgs<T>(this, sender as Control));
		}

		protected void control_MouseMove(object sender, MouseEventArgs e)
		{
			this.OnControlMouseMove(new SmartRepeaterRowMouseEventArgs<T>(e, this, sender as Control));
		}

		protected void control_MouseUp(object sender, MouseEventArgs e)
		{
			this.OnControlMouseUp(new SmartRepeaterRowMouseEventArgs<T>(e, this, sender as Control));
		}

		private void wordProcessor_PageSizeChanging(object Sender, ref int NewPageSize)
		{
			ZenlaNia.Controls.WordProcessor.WordProcessorControl wpControl = (ZenlaNia.Controls.WordProcessor.WordProcessorControl)Sender;
			int Left,Top,Width,Height,PageWidth;
			wpControl.TerGetMarginEx(0, out Left,out Top,out Width,out Height,out PageWidth,out int PageNo);

			// The height is the new page size minus the Width and Height outputs of
			// TerGetMarginEx, converted from twips to pixels by integer division, plus 15 pixels
			// scaled by ScaleY. For example, NewPageSize 3000, Width 300, Height 300 and 15 twips
			// per pixel give 2400 / 15 = 160, plus the scaled 15.
			wpControl.Height = (NewPageSize - Width - Height) / Environment.TwipsPerPixelY + 15.ScaleY();
		}

		#endregion
	}
}
