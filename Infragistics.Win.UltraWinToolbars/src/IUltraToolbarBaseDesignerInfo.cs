/*
 * Designer-side view of a toolbar. It covers its key, tools, visibility, and root and underlying
 * toolbars, plus invalidation and refresh calls for redrawing it or its dock area.
 */
using System;

namespace Infragistics.Win.UltraWinToolbars
{
	#region IUltraToolbarBaseDesignerInfo
	/// <summary>
	/// Internal interface to be used by designer types to accomodate shared functionality between WinForms and Wpf designers.
	/// </summary>
    internal interface IUltraToolbarBaseDesignerInfo
    {
        bool Inherited { get; }
        void InvalidateUIElement( bool update );
        bool IsBumpedToolsToolbar { get; }
        bool IsAnyToolOpen{ get; }
        string Key { get; }
        IUltraToolbarBaseDesignerInfo MainRootToolbar { get; }
        object OwningTaskPaneToolbar { get; }
        IPopupToolBaseDesignerInfo QuickCustomizeTool { get; }
        void RefreshDockAreaContents();
        IUltraToolbarsManagerDesignerInfo ToolbarsManager { get; }
        IToolsCollectionDesignerInfo Tools { get; }
        IUltraToolbarDesignerInfo UnderlyingToolbar { get; }
        void VerifyCanBeModified();
        bool VisibleResolved { get; }

        /// <summary>
        /// Takes the property ids to watch and a callback receiving an id and a value;
        /// EndSubObjectPropertyChangeNotification below is its counterpart.
        /// </summary>
        void BeginSubObjectPropertyChangeNotification( Enum[] propertyIds, Action<Enum, object> action );
        void EndSubObjectPropertyChangeNotification();
	}
	#endregion //IUltraToolbarBaseDesignerInfo
}
