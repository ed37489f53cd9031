namespace Infragistics.Win.UltraWinToolbars
{
	#region IPopupMenuToolDesignerInfo
	/// <summary>
	/// Internal interface to be used by designer types to accomodate shared functionality between WinForms and Wpf designers.
	/// </summary>
    internal interface IPopupMenuToolDesignerInfo : IPopupToolBaseDesignerInfo
    {
        /// <summary>
        /// This popup menu tool owns its tools through a tools collection, so designer code adds
        /// and removes menu items through this property.
        /// </summary>
        IToolsCollectionDesignerInfo Tools { get; }
	}
	#endregion //IPopupMenuToolDesignerInfo
}
