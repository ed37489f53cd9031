namespace Infragistics.Win.UltraWinToolbars
{
	#region IPopupToolBaseDesignerInfo
	/// <summary>
	/// Internal interface to be used by designer types to accomodate shared functionality between WinForms and Wpf designers.
	/// </summary>
    internal interface IPopupToolBaseDesignerInfo : IToolBaseDesignerInfo
    {
        void ClosePopup();
        bool IsOpen{ get; }
        bool IsSegmentedDropDownArrowStyle { get; }
        IMenuAgentBaseDesignerInfo MenuAgent { get; }
        /// <summary>
        /// Rebuilds the dropdown's contents after its tools change while it is open.
        /// </summary>
        void RefreshDropDownContents();
	}
	#endregion //IPopupToolBaseDesignerInfo
}
