namespace Infragistics.Win.UltraWinToolbars
{
    #region IToolAppearancesDesignerInfo
	/// <summary>
	/// Internal interface to be used by designer types to accomodate shared functionality between WinForms and Wpf designers.
	/// </summary>
    internal interface IToolAppearancesDesignerInfo
    {
        object Appearance { get; }
		/// <summary>
		/// The image is passed as object so that WinForms and WPF designers can each supply their
		/// own image type.
		/// </summary>
		object GetAppearanceImage();
		void SetAppearanceImage( object image );
    }
    #endregion //IToolAppearancesDesignerInfo
}
