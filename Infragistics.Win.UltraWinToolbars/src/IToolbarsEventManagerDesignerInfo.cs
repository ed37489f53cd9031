namespace Infragistics.Win.UltraWinToolbars
{
	#region IToolbarsEventManagerDesignerInfo
	/// <summary>
	/// Internal interface to be used by designer types to accomodate shared functionality between WinForms and Wpf designers.
	/// </summary>
    internal interface IToolbarsEventManagerDesignerInfo
    {
        /// <summary>
        /// Lets the designer check or suppress individual toolbar events, for example while it
        /// changes state itself.
        /// </summary>
        bool IsEnabled( ToolbarEventIds eventid );
        void SetEnabled( ToolbarEventIds eventid, bool enabled );
    }
	#endregion //IToolbarsEventManagerDesignerInfo
}
