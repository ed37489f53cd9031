namespace Infragistics.Win.UltraWinToolbars
{
	#region IPopupMenuMetricsDesignerInfo
	/// <summary>
	/// Internal interface to be used by designer types to accomodate shared functionality between WinForms and Wpf designers.
	/// </summary>
    internal interface IPopupMenuMetricsDesignerInfo
    {
        /// <summary>
        /// These are pixel measurements that the designer uses to lay out popup menu items the same
        /// way the runtime does.
        /// </summary>
        int MenuBorderThickness { get; }
        System.Drawing.Size MenuExpandButton2003Size { get; }
        int MenuitemArrowAreaWidth { get; }
        int MenuItemBorderThickness { get; }
        int MenuitemImagePaddingLeft { get; }
        int MenuitemImagePaddingRight { get; }
        int MenuitemPaddingTopBottom { get; }
        int MenuitemTextPaddingLeft { get; }
        int PaddingAroundMenuitem { get; }
	}
	#endregion //IPopupMenuMetricsDesignerInfo
}
