namespace Infragistics.Win.UltraWinToolbars
{
	#region IUltraToolbarDesignerInfo
	/// <summary>
	/// Internal interface to be used by designer types to accomodate shared functionality between WinForms and Wpf designers.
	/// </summary>
	internal interface IUltraToolbarDesignerInfo : IUltraToolbarBaseDesignerInfo
	{
		bool CanBeModified { get; }
		DockedPosition DockedPosition { get; set; }
		/// <summary>
		/// Sets Visible internally. When bypassDockUpdateForMergedToolbars is true, the dock area
		/// is not updated for toolbars involved in an MDI merge.
		/// </summary>
		void InternalSetVisible( bool newVisibleValue, bool bypassDockUpdateForMergedToolbars );
		bool IsHiddenByMdiMerge { get; }
		bool IsMainMenuBar { get; set; }
		bool IsMdiMergeToolbar { get; }
        bool IsStockToolbar { get; }
        IToolbarsCollectionDesignerInfo ParentCollection { get; }
		void ResetState();
		IToolbarSettingsResolvedDesignerInfo SettingsResolved { get; }
		bool ShowInToolbarList{ get; }
		object ToolbarForPropertyGrid { get; }
		string Text { get; set; }
		bool Visible { get; }
	}
	#endregion //IUltraToolbarDesignerInfo
}
