namespace Infragistics.Win.UltraWinToolbars
{
	#region IQuickAccessToolbarDesignerInfo
	/// <summary>
	/// Internal interface to be used by designer types to accomodate shared functionality between WinForms and Wpf designers.
	/// </summary>
    internal interface IQuickAccessToolbarDesignerInfo
    {
        /// <summary>
        /// These keys name the tools on the quick access toolbar's context menu. Setting the array
        /// replaces that whole set of tools.
        /// </summary>
        string[] ContextMenuToolKeys { get; set; }
        IToolsCollectionDesignerInfo ContextMenuTools { get; }
        void VerifyChildElementsOfUltraToolbarsDockArea();
	}
	#endregion //IQuickAccessToolbarDesignerInfo
}
