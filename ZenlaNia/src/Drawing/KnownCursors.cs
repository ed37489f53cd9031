using System.Windows.Forms;

namespace ZenlaNia.Drawing
{
	/// <summary>
	/// The cursors the program shows over links and splitters.
	/// </summary>
	public static class KnownCursors
	{
		public static Cursor Hand => Cursors.Hand;

		public static Cursor HSplit => Cursors.HSplit;

		public static Cursor VSplit => Cursors.VSplit;
	}
}
