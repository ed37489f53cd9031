/*
 * Eight navigation moves: four directions, page up and down, home and end.
 */
namespace Infragistics.Win.UltraWinToolbars
{
	#region NavigationAction

	internal enum NavigationAction
	{
		Up,
		Down,
		Left,
		Right,
		PageDown,
		PageUp,
		Home,
		End
	}

	#endregion // NavigationAction
}
