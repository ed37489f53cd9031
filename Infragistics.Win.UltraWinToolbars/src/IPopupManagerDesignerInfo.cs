namespace Infragistics.Win.UltraWinToolbars
{
	#region IPopupManagerDesignerInfo
	/// <summary>
	/// Internal interface to be used by designer types to accomodate shared functionality between WinForms and Wpf designers.
	/// </summary>
    internal interface IPopupManagerDesignerInfo
    {
        /// <summary>
        /// Closes every open popup at once, for example before the designer changes the tool
        /// layout.
        /// </summary>
        void CloseAllPopups();
    }
	#endregion //IPopupManagerDesignerInfo
}
