/*
 * Common base for the main form's command bar managers, wrapping an UltraToolbarsManager and
 * adding no members beyond the constructor.
 */
using Infragistics.Win.UltraWinToolbars;
using ZenlaNia.Controls;

namespace ZenlaNia.Citavi.Shell
{
    public class MainFormCommandbarManager : CommandbarManager
	{
		internal MainFormCommandbarManager(UltraToolbarsManager toolbarsManager) : base(toolbarsManager)
		{

		}
	}
}
