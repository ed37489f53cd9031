/*
 * Combinable flags for a popup item's state; every value except Normal is its own bit.
 */
using System;

namespace Infragistics.Win.UltraWinToolbars
{
	#region PopupItemInfo
	[Flags]
	internal enum PopupItemInfo
	{
		Normal = 0,
		Active = 1,
		Selected = 2,
		LabelHeader = 4,
		NavigationMenuItem = 8,
		NavigationMenuItemBack = 16,
		NavigationMenuItemForward = 32
	}
	#endregion //PopupItemInfo
}
