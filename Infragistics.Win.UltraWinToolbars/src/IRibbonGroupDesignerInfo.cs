namespace Infragistics.Win.UltraWinToolbars
{
	#region IRibbonGroupDesignerInfo
	/// <summary>
	/// Internal interface to be used by designer types to accomodate shared functionality between WinForms and Wpf designers.
	/// </summary>
    internal interface IRibbonGroupDesignerInfo
    {
        /// <summary>
        /// When this is false, designer code should not change the group, for example when the
        /// group is inherited.
        /// </summary>
        bool CanBeModified { get; }
        string DialogBoxLauncherKey { get; }
        void InvalidateElements();
        IRibbonGroupCollectionDesignerInfo ParentCollection { get; }
        IUltraToolbarsManagerDesignerInfo ToolbarsManager { get; }
	}
	#endregion //IRibbonGroupDesignerInfo
}
