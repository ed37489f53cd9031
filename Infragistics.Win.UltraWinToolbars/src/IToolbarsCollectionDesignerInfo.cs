using System.Collections.Generic;

namespace Infragistics.Win.UltraWinToolbars
{
    #region IToolbarsCollectionDesignerInfo
	/// <summary>
	/// Internal interface to be used by designer types to accomodate shared functionality between WinForms and Wpf designers.
	/// </summary>
    internal interface IToolbarsCollectionDesignerInfo
    {
        /// <summary>
        /// Returns the index at which the toolbar was added. Call Exists first to avoid adding a
        /// duplicate key.
        /// </summary>
        int Add( IUltraToolbarDesignerInfo toolbar );
        bool Exists( string key );
        void Remove( IUltraToolbarDesignerInfo toolbar );
        IEnumerator<IUltraToolbarDesignerInfo> GetEnumerator();
    }
    #endregion //IToolbarsCollectionDesignerInfo
}
