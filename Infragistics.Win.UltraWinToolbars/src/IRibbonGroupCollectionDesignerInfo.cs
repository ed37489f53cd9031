namespace Infragistics.Win.UltraWinToolbars
{
	#region IRibbonGroupCollectionDesignerInfo
	/// <summary>
	/// Internal interface to be used by designer types to accomodate shared functionality between WinForms and Wpf designers.
	/// </summary>
    internal interface IRibbonGroupCollectionDesignerInfo
    {
        /// <summary>
        /// Removes a group using the designer-info wrapper rather than the concrete group type.
        /// </summary>
        void Remove(IRibbonGroupDesignerInfo group);
	}
	#endregion //IRibbonGroupCollectionDesignerInfo
}
