namespace Infragistics.Win.UltraWinToolbars
{
	#region IRibbonTabCollectionDesignerInfo
	/// <summary>
	/// Internal interface to be used by designer types to accomodate shared functionality between WinForms and Wpf designers.
	/// </summary>
    internal interface IRibbonTabCollectionDesignerInfo
    {
        int Count { get; }
        /// <summary>
        /// Gives access back to the owning ribbon, for example so its SelectedTab can be updated
        /// after a tab is removed.
        /// </summary>
        IRibbonDesignerInfo Ribbon { get; }
        void RemoveAt(int index);
        IRibbonTabDesignerInfo this[int index] { get; }
	}
	#endregion //IRibbonTabCollectionDesignerInfo
}
