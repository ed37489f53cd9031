using System;

namespace Infragistics.Win.UltraWinToolbars
{
	#region IRibbonTabDesignerInfo
	/// <summary>
	/// Internal interface to be used by designer types to accomodate shared functionality between WinForms and Wpf designers.
	/// </summary>
    internal interface IRibbonTabDesignerInfo
    {
        /// <summary>
        /// When this is false, designer code should not edit or remove the tab.
        /// </summary>
        bool CanBeModified { get; }
        int Index { get; }
        void InvalidateTabItem();
        IRibbonTabCollectionDesignerInfo ParentCollection { get; }
	}
	#endregion //IRibbonTabDesignerInfo
}
