namespace Infragistics.Win.UltraWinToolbars
{
    #region IToolPropsBaseDesignerInfo
	/// <summary>
	/// Internal interface to be used by designer types to accomodate shared functionality between WinForms and Wpf designers.
	/// </summary>
    internal interface IToolPropsBaseDesignerInfo
    {
        IToolAppearancesDesignerInfo AppearancesLarge { get; }
        IToolAppearancesDesignerInfo AppearancesSmall { get; }
        string Caption { get; set; }
        ToolDisplayStyle DisplayStyle { get; set; }
		/// <summary>
		/// Reports whether the caption differs from its default, so the designer knows whether to
		/// persist it.
		/// </summary>
		bool ShouldSerializeCaption();
    }
    #endregion //IToolPropsBaseDesignerInfo
}
