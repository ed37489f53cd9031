/*
 * Mouse event data that copies button, clicks, position and wheel delta from an existing
 * MouseEventArgs. It adds the row, the control under the pointer and a Handled flag. Unlike the
 * non-mouse variant, Control can be reassigned after construction.
 */
using System.Windows.Forms;

namespace ZenlaNia.Citavi.Shell.Controls.SmartRepeaters
{
	public class SmartRepeaterRowMouseEventArgs<T> : MouseEventArgs where T : class
	{
		public SmartRepeaterRowMouseEventArgs(MouseEventArgs mouseEventArgs, SmartRepeaterRow<T> row, Control control) : base(mouseEventArgs.Button, mouseEventArgs.Clicks, mouseEventArgs.X, mouseEventArgs.Y, mouseEventArgs.Delta)
		{
			Row = row;
			Control = control;
		}

		public Control Control { get; set; }
		public bool Handled { get; set; }

		public SmartRepeaterRow<T> Row { get; private set; }

		public ISmartRepeaterRowControlContext<T> GetControlContext()
		{
			// Only Row is checked, so a null Control is passed on to the row's lookup.
			if (Row == null) return null;
			return Row.GetControlContext(Control);
		}
		/// <summary>
		/// Makes the same row call as GetSubCollectionContext; only the name of the type parameter
		/// differs.
		/// </summary>
		public ISubCollectionContext<THyperlink> GetHyperlinkContext<THyperlink>() where THyperlink : class
		{
			if (Row == null) return null;
			return Row.GetSubCollectionContext<THyperlink>(Control);
		}
		public ISubCollectionContext<TSubCollection> GetSubCollectionContext<TSubCollection>() where TSubCollection : class
		{
			if (Row == null) return null;
			return Row.GetSubCollectionContext<TSubCollection>(Control);
		}
	}
}
