namespace Infragistics.Win.UltraWinToolbars
{
	#region IRibbonDesignerInfo
	/// <summary>
	/// Internal interface to be used by designer types to accomodate shared functionality between WinForms and Wpf designers.
	/// </summary>
    internal interface IRibbonDesignerInfo
    {
        /// <summary>
        /// Both application menu styles are exposed as object. FileMenuStyleResolved tells the
        /// caller which of the two is in effect.
        /// </summary>
        object ApplicationMenu { get; }
        object ApplicationMenu2010 { get; }
        FileMenuStyle FileMenuStyleResolved { get; }
        void InvalidateApplicationMenuButton();
        IQuickAccessToolbarDesignerInfo QuickAccessToolbar { get; }
		IRibbonTabDesignerInfo SelectedTab { get; set; }
	}
	#endregion //IRibbonDesignerInfo
}
