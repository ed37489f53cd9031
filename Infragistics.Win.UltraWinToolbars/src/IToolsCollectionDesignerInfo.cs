namespace Infragistics.Win.UltraWinToolbars
{
	#region IToolsCollectionDesignerInfo
	/// <summary>
	/// Internal interface to be used by designer types to accomodate shared functionality between WinForms and Wpf designers.
	/// </summary>
	internal interface IToolsCollectionDesignerInfo : IToolsCollectionBaseDesignerInfo
	{
		IToolBaseDesignerInfo AddTool( string key );
		IToolBaseDesignerInfo InsertTool( int index, string key );
        /// <summary>
        /// Inserts the tools named by keys one after another, starting at index.
        /// </summary>
        void InsertToolRange(int index, string[] keys);
    }
	#endregion //IToolsCollectionDesignerInfo
}
