/*
 * Designer-side contract for an ordered tool collection. Tools are added, inserted, moved and
 * removed, and found by position, key or instance through the IndexOf overloads and both indexers.
 * The collection reports its owner and the kind of owner, and links back to the toolbars manager.
 */
using System.Collections.Generic;

namespace Infragistics.Win.UltraWinToolbars
{
	#region IToolsCollectionBaseDesignerInfo
	/// <summary>
	/// Internal interface to be used by designer types to accomodate shared functionality between WinForms and Wpf designers.
	/// </summary>
    internal interface IToolsCollectionBaseDesignerInfo
    {
        void Add( IToolBaseDesignerInfo tool );
        void ChangeIndexOf( IToolBaseDesignerInfo tool, int newIndex );
        int Count { get; }
        bool Exists( string key );
        IEnumerator<IToolBaseDesignerInfo> GetEnumerator();
        /// <summary>
        /// Returns an int for one tool instance, separate from its position given by IndexOf.
        /// </summary>
        int GetOccurrenceNumber( IToolBaseDesignerInfo tool );
        int IndexOf( string key );
        int IndexOf( IToolBaseDesignerInfo tool );

        /// <summary>
        /// Takes both the tool and a target index, plus a boolean flag, and returns an int.
        /// </summary>
        int InternalInsertAt(IToolBaseDesignerInfo tool, int index, bool value);

        object Owner { get; }
        bool OwnerIsPopupMenu{ get; }
        bool OwnerIsQuickAccessToolbar { get; }
        bool OwnerIsToolbar { get; }
        void RefreshOwnerDropDownContents();
        void Remove( IToolBaseDesignerInfo tool );
        void ResetCustomizations();
        IToolBaseDesignerInfo this[ int index ] { get; }
        IToolBaseDesignerInfo this[ string key ] { get; }
        IUltraToolbarsManagerDesignerInfo ToolbarsManager { get; }
    }
	#endregion //IToolsCollectionBaseDesignerInfo
}
