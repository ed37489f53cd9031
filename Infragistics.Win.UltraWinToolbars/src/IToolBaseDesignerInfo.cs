/*
 * Designer-side view of a single tool that lets designer code work with it through this interface
 * alone. It covers identity (Key, Index, type checks), display values, customization overrides and
 * ownership queries. Many members return other designer-info interfaces, so callers can walk from
 * a tool to its shared props, instance props, parent collection, owning menu or toolbar, and
 * toolbars manager. Several values come in pairs, such as CustomizedCaption and CaptionResolved or
 * CustomizedDisplayStyle and DisplayStyleResolved.
 */
using System;

namespace Infragistics.Win.UltraWinToolbars
{
    #region IToolBaseDesignerInfo

    /// <summary>
    /// Internal interface to be used by designer types to accomodate shared functionality between WinForms and Wpf designers.
    /// </summary>
    internal interface IToolBaseDesignerInfo
    {
        bool CanAddToQuickAccessToolbar { get; }

        bool CanBeModified { get; }

        bool CanSetDisplayStyle { get; }

        string CaptionResolved { get; }

        string CategoryResolved { get; }

        /// <summary>
        /// Returns this same interface type, so the result can itself be cloned; ClonedFromTool is
        /// also typed as this interface.
        /// </summary>
        IToolBaseDesignerInfo Clone( bool cloneNewInstance );

        IToolBaseDesignerInfo ClonedFromTool { get; }

        object Control { get; set; }

        void CopyToolSettings( IToolBaseDesignerInfo sourceToolBase );

        string CustomizerCaptionResolved { get; }

        string CustomizerDescriptionResolved { get; }

        ToolDisplayStyle CustomizedDisplayStyle { get; set; }

        System.Drawing.Image CustomizedImage { get; set; }

        string CustomizedCaption { get; set; }

        DefaultableBoolean CustomizedIsFirstInGroup { get; set; }

        DefaultableBoolean CustomizedRecentlyUsed { get; set; }

        void Delete();

		void DirtyChildElementsOfParentElement( bool invalidate );

        ToolDisplayStyle DisplayStyleResolved { get; }

        object Editor { get; }

        Type GetDNFType();

        System.Drawing.Image GetToolImage();

        /// <summary>
        /// The flag picks between the small and large image; GetToolImage takes no such choice.
        /// </summary>
        System.Drawing.Image GetResolvedImage(bool small);

        string GetTypeName();

        bool HasImage { get; }

        bool HasInstanceProps { get; }

        int Index { get; }

        bool Inherited { get; }

        /// <summary>
        /// The object overload checks a single type; the overload below takes a Type array to check
        /// against several in one call.
        /// </summary>
        bool IsExactType( object type );

        bool IsExactType( Type[] types );

        bool InheritedResolved { get; }

        bool InstanceDisplaysImage { get; }

        IInstancePropsDesignerInfo InstanceProps { get; }

        void InvalidateParentElement( bool update );

        bool IsArrangedVertically { get; }

        bool IsButtonTool { get; }

        bool IsControlContainer { get; }

        /// <summary>
        /// Like the IsExactType(object) overload, the type to compare against is passed as object
        /// rather than Type.
        /// </summary>
        bool IsDerivedFrom( object limitToType );

        bool IsFirstInGroupResolved { get; }

        bool IsHiddenByMdiMerge { get; }

        bool IsMdiMergeTool { get; }

        bool IsOnQat { get; }

        bool IsRootTool { get; }

        bool IsVisibleOnRibbonGroup { get; }

        bool IsVisibleOnToolbars { get; }

        bool IsVisibleOnVerticalToolbars { get; }

        bool IsSameLogicalTool( IToolBaseDesignerInfo tool );

        bool IsSpecialTool { get; }

        bool IsTaskPaneTool();

        /// <summary>
        /// Asks about one given popup menu, where IsVisibleOnMenus asks about menus in general.
        /// </summary>
        bool IsVisibleOnMenu( IPopupMenuToolDesignerInfo popupMenuTool );

        bool IsVisibleOnMenus { get; }

        string Key { get; set; }

        /// <summary>
        /// ObjectForPropertyGrid and ToolForPropertyGrid are both typed as object, so callers must
        /// not assume a particular tool class.
        /// </summary>
        object ObjectForPropertyGrid { get; }

        IApplicationMenuAreaDesignerInfo OwningApplicationMenuArea { get; }

        IPopupMenuToolDesignerInfo OwningMenuInternal { get; }

        IUltraToolbarBaseDesignerInfo OwningToolbarInternal { get; }

        object OwnerInternal { get; }

        bool OwnerIsApplicationMenuArea { get; }

        bool OwnerIsApplicationMenu2010NavigationMenu { get; }

        bool OwnerIsMenu { get; }

        bool OwnerIsMenuInternal { get; }

        bool OwnerIsNull { get; }

        bool OwnerIsRibbonGroup { get; }

        bool OwnerIsToolbar { get; }

        bool OwnerIsToolbarInternal { get; }

        bool OwningToolbarIsUltraTaskPaneToolbar { get; }

        bool OwnerIsToolbarsManager { get; }

        /// <summary>
        /// Typed as the base collection interface, which gives access to ordering, lookup by key
        /// and the collection's owner.
        /// </summary>
        IToolsCollectionBaseDesignerInfo ParentCollection { get; }

        IPopupToolBaseDesignerInfo PopupTool { get; }
        
        bool RequiresOffice2007Support { get; }

        bool RecentlyUsedResolved { get; }

        void ResetClickCount();

        void ResetState();

        ISharedPropsDesignerInfo SharedProps { get; }

        System.Windows.Forms.Shortcut ShortcutResolved { get; }

        IUltraToolbarsManagerDesignerInfo ToolbarsManager { get; }

        IUltraToolbarsManagerDesignerInfo ToolbarsManagerInControl { get; }

        object ToolForPropertyGrid { get; }

        IToolBaseDesignerInfo UnderlyingTool { get; }

		object GetToolType();

		/// <summary>
		/// Takes the property ids to watch and a callback that receives an id and a value;
		/// EndSubObjectPropertyChangeNotification below is its counterpart.
		/// </summary>
		void BeginObjectSubPropertyChangeNotification(Enum[] propertyIds, Action<Enum, object> action);
        void EndSubObjectPropertyChangeNotification();
    }

    #endregion //IToolBaseDesignerInfo

}
