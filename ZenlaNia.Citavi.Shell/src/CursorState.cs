using System;
using System.Windows.Forms;

namespace ZenlaNia.Citavi.Shell
{
	/// <summary>
	/// Shows a cursor while the object lives (in a using block) and the previous cursor again when it is
	/// disposed; application-wide, the wait cursor is shown on every window of the program.
	/// </summary>
	public sealed class CursorState : IDisposable
	{
		public static Cursor Wait => Cursors.WaitCursor;

		readonly Cursor _previousCursor;
		readonly bool _applicationWide;

		public CursorState(Cursor cursor, bool applicationWide)
		{
			_applicationWide = applicationWide;
			_previousCursor = Cursor.Current;
			Cursor.Current = cursor;
			if (applicationWide) Application.UseWaitCursor = cursor == Cursors.WaitCursor;
		}

		public void Dispose()
		{
			if (_applicationWide) Application.UseWaitCursor = false;
			Cursor.Current = _previousCursor;
		}
	}
}
