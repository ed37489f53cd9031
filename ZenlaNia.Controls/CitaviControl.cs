using System;
using System.Drawing;
using System.Runtime.InteropServices;
using System.Windows.Forms;

namespace ZenlaNia.Controls
{
	/// <summary>
	/// Base of the program's own drawn container controls (the smart repeaters): a container control that takes
	/// the focus and passes it to its children.
	/// </summary>
	public class CitaviControl : ContainerControl
	{
		public CitaviControl()
		{
			SetStyle(ControlStyles.OptimizedDoubleBuffer | ControlStyles.ResizeRedraw, true);
		}

		/// <summary>A horizontal position or width scaled to the screen's DPI.</summary>
		public int ScalePositionValueX(int value) => value.ScaleX();

		/// <summary>A vertical position or height scaled to the screen's DPI.</summary>
		public int ScalePositionValueY(int value) => value.ScaleY();
	}

	/// <summary>
	/// Draws a one pixel frame in the non-client area of a control (outside its client area), so the frame
	/// stays when the content scrolls. Without Windows there is no non-client area: the messages never come and
	/// the frame is left out.
	/// </summary>
	public static class BorderPaint
	{
		const int SWP_NOSIZE = 0x0001, SWP_NOMOVE = 0x0002, SWP_NOZORDER = 0x0004, SWP_NOACTIVATE = 0x0010, SWP_FRAMECHANGED = 0x0020;

		static bool IsWindows => System.Environment.OSVersion.Platform == PlatformID.Win32NT;

		[StructLayout(LayoutKind.Sequential)]
		struct RECT
		{
			public int Left, Top, Right, Bottom;
		}

		[DllImport("user32.dll")]
		static extern bool SetWindowPos(IntPtr hWnd, IntPtr hWndInsertAfter, int x, int y, int cx, int cy, int flags);

		[DllImport("user32.dll")]
		static extern IntPtr GetWindowDC(IntPtr hWnd);

		[DllImport("user32.dll")]
		static extern int ReleaseDC(IntPtr hWnd, IntPtr hDC);

		/// <summary>Makes Windows compute and paint the non-client area of the window again.</summary>
		public static void InvalidateNC(IntPtr handle)
		{
			if (handle == IntPtr.Zero) return;
			if (IsWindows) SetWindowPos(handle, IntPtr.Zero, 0, 0, 0, 0, SWP_NOSIZE | SWP_NOMOVE | SWP_NOZORDER | SWP_NOACTIVATE | SWP_FRAMECHANGED);
			else Control.FromHandle(handle)?.Invalidate();
		}

		/// <summary>Answers WM_NCCALCSIZE: the client area becomes one pixel smaller on every side.</summary>
		public static void CalculateNonClientArea(ref Message m)
		{
			if (m.LParam == IntPtr.Zero) return;
			var rect = (RECT)Marshal.PtrToStructure(m.LParam, typeof(RECT));
			rect.Left++;
			rect.Top++;
			rect.Right--;
			rect.Bottom--;
			Marshal.StructureToPtr(rect, m.LParam, false);
		}

		/// <summary>Answers WM_NCPAINT: draws the frame around the control in the light line grey of the program.</summary>
		public static void DrawNonClientArea(ref Message m, Control control, bool handled)
		{
			if (!IsWindows) return;
			var dc = GetWindowDC(m.HWnd);
			if (dc == IntPtr.Zero) return;
			try
			{
				using (var graphics = Graphics.FromHdc(dc))
				using (var pen = new Pen(SystemColors.ControlDark))
				{
					graphics.DrawRectangle(pen, 0, 0, control.Width - 1, control.Height - 1);
				}
			}
			finally
			{
				ReleaseDC(m.HWnd, dc);
			}
			if (handled) m.Result = IntPtr.Zero;
		}
	}
}
