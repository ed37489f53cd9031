namespace Infragistics.Win.UltraWinToolbars
{
    #region IToolbarSettingsResolvedDesignerInfo
	/// <summary>
	/// Internal interface to be used by designer types to accomodate shared functionality between WinForms and Wpf designers.
	/// </summary>
    internal interface IToolbarSettingsResolvedDesignerInfo
    {
        /// <summary>
        /// When this is false, the designer should not let the toolbar be hidden.
        /// </summary>
        bool AllowHidingResolved { get; }
    }
    #endregion //IToolbarSettingsResolvedDesignerInfo
}
