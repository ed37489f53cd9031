namespace Infragistics.Win.UltraWinToolbars
{
	/// <summary>
	/// This interface is implemented by the UltraTool in order to provide consumers with a mechanism to determine information about the tool, partlculary to help with tool customizing.
	/// </summary>
	/// <remarks>
	/// <para class="note"><b>Note: </b>The UltraTool provides a number of properties to help determine the status of the UltraTool for customization purposes. For example, it's possible that the UltraTool may exist on the RibbonTabItemUIElement if the UltraToolbarsManager.Ribbon is visible. OwnerIsToolbar and OwnerIsMenu will both return true if the UltraTool is on the Ribbon. To determine if the tool is non standard, check the return values for both properties. Also, it's possible for the OwningMenu and OwningToolbar properties will both return non null if they are both visible.
	/// </para>
	/// </remarks>
	public interface IProvideToolCustomizeInfo
	{
		/// <summary>
		/// Indicates whether the UltraTool is on the UltraToolbar or RibbonToolbar.
		/// </summary>
		bool OwnerIsToolbar{ get; }

		/// <summary>
		/// Indicates whether the UltraTool is on a menu, menu list, take task pane, or the ribbon's application menu.
		/// </summary>
		bool OwnerIsMenu{ get; }

		/// <summary>
		/// Indicates the UltraToolbar parent of the UltraTool. Can be null if its owner isn't a UltraToolbar.
		/// </summary>
		UltraToolbar OwningToolbar{ get; }

		/// <summary>
		/// Indicates the PopupMenuTool parent of the UltraTool. Can be null if its owner isn't a PopupMenuTool.
		/// </summary>
		PopupMenuTool OwningMenu{ get; }

		/// <summary>
		/// Indicates the UIElement instance of the using implementing this interface.
		/// </summary>
		Infragistics.Win.UIElement UIElement { get; }

		/// <summary>
		/// Indicates the owner instance using the implementing this interface.
		/// </summary>
		object Owner { get;  }
	}
}
