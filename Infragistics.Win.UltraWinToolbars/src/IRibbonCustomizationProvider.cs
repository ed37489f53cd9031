using System.Windows.Forms;

namespace Infragistics.Win.UltraWinToolbars
{
	/// <summary>
	/// An interface that can be implemented for providing customizations for the ribbon and quick access toolbar vis-a-vis the quick customization dialog.
	/// <seealso cref="UltraToolbarsManager.RibbonCustomizationProvider"/>
	/// </summary>
	public interface IRibbonCustomizationProvider
	{
		/// <summary>
		/// The resolved value for whether the end user can customize ribbons.
		/// </summary>
		bool AllowRibbonCustomizationResolved { get; }

		/// <summary>
		/// The resolved value for whether the end user can customize quick access toolbars.
		/// </summary>
		bool AllowQATCustomizationResolved { get; }
		/// <summary>
		/// The customization method to invoke the quick customization dialog.
		/// </summary>
		/// <param name="manager">The manager instance invoking the method</param>
		/// <param name="customizationType">indicates at whether the customization dialog was invoked at <see cref="U:RibbonCustomizationType.RibbonGroupCustomizeDialog"/> level, 
		/// <see cref="U:RibbonCustomizationType.QuickAccessToolbarCustomizeDialog"/> level</param>
		/// <returns>The dialogresult returned from the method.</returns>
		DialogResult ShowCustomizationDialog(UltraToolbarsManager manager, RibbonCustomizationType customizationType);
	}
}
