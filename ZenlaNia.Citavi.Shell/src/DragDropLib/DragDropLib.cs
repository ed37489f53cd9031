using System;
using System.ComponentModel;
using System.Drawing;
using System.Drawing.Imaging;
using System.Windows.Forms;
using System.Runtime.InteropServices.ComTypes;
using DataObject=System.Windows.Forms.DataObject;

namespace DragDropLib
{
	public static class SwfDragDropLibExtensions
	{
		/// <summary>
		/// Convert System.Drawing.Point to Win32Point
		/// </summary>
		public static Win32Point ToWin32Point(this Point pt)
		{
			Win32Point Win32Pt;
			Win32Pt.x = pt.X;
			Win32Pt.y = pt.Y;

			return Win32Pt;
		}
	}


	public static class SwfDropTargetHelperExtensions
	{
		/// <summary>
		/// Called by a target when the cursor hovers over a drop target 
		/// where that target accepts drops of the type provided by data.
		/// </summary>
		public static void DragEnter(this IDropTargetHelper dropHelper, Control control, System.Windows.Forms.IDataObject data, Point cursorOffset, DragDropEffects effect)
		{
			IntPtr hDC = IntPtr.Zero;
			if (control != null)
				hDC = control.Handle;
			Win32Point pt = cursorOffset.ToWin32Point();

			dropHelper.DragEnter(hDC, (System.Runtime.InteropServices.ComTypes.IDataObject)data, ref pt, (int)effect);
		}

		/// <summary>
		/// Called by a target when the cursor hovers over a drop target 
		/// where that target accepts drops of the type provided by data. 
		/// This overload is intended for shell drag operations, as it does 
		/// not take any Control parameters.
		/// </summary>
		public static void DragOver(this IDropTargetHelper dropHelper, Point cursorOffset, DragDropEffects effect)
		{
			Win32Point pt = cursorOffset.ToWin32Point();

			dropHelper.DragOver(ref pt, (int)effect);
		}

		/// <summary>
		/// Called by a target when a drop occurs over it.
		/// </summary>
		public static void Drop(this IDropTargetHelper dropHelper, System.Windows.Forms.IDataObject data, Point cursorOffset, DragDropEffects effect)
		{
			Win32Point pt = new Win32Point();
			pt.x = cursorOffset.X;
			pt.y = cursorOffset.Y;

			dropHelper.Drop((System.Runtime.InteropServices.ComTypes.IDataObject)data, ref pt, (int)effect);
		}
	}
}
