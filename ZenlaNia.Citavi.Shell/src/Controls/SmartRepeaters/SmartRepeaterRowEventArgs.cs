/*
 * Event data naming a row and one of its controls, with a Handled flag that handlers can set. Both
 * lookups are passed on to the row.
 */
using System;
using System.Windows.Forms;

namespace ZenlaNia.Citavi.Shell.Controls.SmartRepeaters
{
	public class SmartRepeaterRowEventArgs<T> : EventArgs where T : class
	{
		public SmartRepeaterRowEventArgs(SmartRepeaterRow<T> row, Control control)
		{
			Row = row;
			Control = control;
		}

		public Control Control { get; private set; }

		public bool Handled { get; set; }

		public SmartRepeaterRow<T> Row { get; private set; }

		public ISmartRepeaterRowControlContext<T> GetControlContext()
		{
			// Returns null unless both a row and a control are present.
			if (Row == null || Control == null) return null;
			return Row.GetControlContext(Control);
		}

		public ISubCollectionContext<TSubCollection> GetSubCollectionContext<TSubCollection>() where TSubCollection : class
		{
			if (Row == null) return null;
			// Only Row is checked here, so a null Control is passed on to the row unchanged.
			return Row.GetSubCollectionContext<TSubCollection>(Control);
		}
	}
}
