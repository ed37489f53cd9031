/*
 * Designer-side view of the toolbars manager component, the object that tool, toolbar, ribbon
 * group and tool collection interfaces point back to through their ToolbarsManager members. It
 * creates toolbars and tools by key and exposes the tools, toolbars, ribbon, option sets, popup
 * manager and event manager. It also carries customize-mode and drag state. The remaining members
 * cover loading and saving layouts to streams, importing a form's MainMenu and ToolBar controls,
 * image and metric lookup, and turning proxy objects into designer-info interfaces. As an
 * IComponent it can be sited on a design surface.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;

namespace Infragistics.Win.UltraWinToolbars
{
	#region IUltraToolbarsManagerDesignerInfo
	/// <summary>
	/// Internal interface to be used by designer types to accomodate shared functionality between WinForms and Wpf designers.
	/// </summary>
	internal interface IUltraToolbarsManagerDesignerInfo : IComponent
	{
        /// <summary>
        /// DesignerSerializationVisibility.Hidden keeps the component serializer from writing this
        /// property into designer-generated code; the other settable options below carry the same
        /// attribute.
        /// </summary>
        [DesignerSerializationVisibility( DesignerSerializationVisibility.Hidden )]
		DefaultableBoolean AlwaysShowMenusExpanded { get; set; }
		bool AlwaysShowMenusExpandedResolved { get; }
		/// <summary>
		/// BeginUpdate and EndUpdate form a pair that brackets a batch of changes.
		/// </summary>
		void BeginUpdate();
		bool CanCustomizerAffectRibbon { get; }
		IComponent ComponentForPropertyGrid { get; }
		bool ComponentRoleEnabled { get; }
		string ComponentRoleStyleSetNameResolved { get; }
		/// <summary>
		/// Each CreateNew member takes only a key and returns the designer-info interface of the
		/// new tool or toolbar.
		/// </summary>
		IButtonToolDesignerInfo CreateNewButtonTool( string key );
		IComboBoxToolDesignerInfo CreateNewComboBoxTool( string key );
		IListToolDesignerInfo CreateNewListTool( string key );
		IPopupMenuToolDesignerInfo CreateNewPopupMenuTool( string key );
        IUltraToolbarDesignerInfo CreateNewToolbar( string key );

        IUltraToolbarDesignerInfo CreateNewUltraTaskPaneToolbar(string key);

		/// <summary>
		/// Builds a tool from a definition and key; definitions are found by Guid with
		/// GetToolDefinition or listed by GetToolDefinitions.
		/// </summary>
		IToolBaseDesignerInfo CreateToolInstance( IToolDefinition toolDefinition, string key );
		Design.IToolbarCustomizer CustomizeDialog { get; }
		bool CustomizeDialogHasCapture { get; }
		bool Customizing { get; }
		void DirtyAllElements();
		System.Windows.Forms.IWin32Window DockWithinContainer { get; }
		void DragToolCancelled();
		void EndUpdate();
		bool EnforceOffice2007Resolution { get; }
		/// <summary>
		/// Enter takes an in-place customizer, while ExitCustomizeMode takes the customizer dialog
		/// interface that CustomizeDialog also returns.
		/// </summary>
		void EnterCustomizeMode( Design.InPlaceCustomizerBase inPlaceCustomizerBase );
		IToolbarsEventManagerDesignerInfo EventManager { get; }
		void ExitCustomizeMode( Design.IToolbarCustomizer dlg );
		/// <summary>
		/// Whether a given event id is enabled can be queried or switched through EventManager.
		/// </summary>
		void FireEvent( ToolbarEventIds id, EventArgs e );
        System.Windows.Forms.MainMenu FormMainMenu { get; }
        System.Windows.Forms.ToolBar[] FormToolbarControls { get; }
        [DesignerSerializationVisibility( DesignerSerializationVisibility.Hidden )]
		int FloatingToolbarFadeDelay { get; set; }
		GdiDrawStringFlags GdiDrawStringFlags { get; }
		System.Drawing.Image GetArrowBitmap1( bool upArrow );
        System.Drawing.Image GetArrowBitmap2(Infragistics.Win.UltraWinToolbars.ArrowUIElement.ArrowOrientation arrowOrientation, Infragistics.Win.UltraWinToolbars.ArrowUIElement.ArrowSize arrowSize);
		object GetComponentRoleProperty( string propertyName );
		System.Drawing.Image GetDefaultButtonBitmap();
		System.Windows.Forms.Control GetDialogOwner();
        System.Windows.Forms.Control[] GetDockAreas();
        Infragistics.Win.AppStyling.ResolutionOrderInfo GetResolutionOrder();
		/// <summary>
		/// These three map an opaque proxy object to the matching toolbar-base, toolbar or tool
		/// designer-info interface.
		/// </summary>
		IUltraToolbarBaseDesignerInfo GetToolbarBaseDesignerInfo( object toolbarBaseProxy );
		IUltraToolbarDesignerInfo GetToolbarDesignerInfo( object toolbarProxy );
		IToolBaseDesignerInfo GetToolBaseDesignerInfo( object toolbaseProxy );
		IToolDefinition GetToolDefinition( Guid toolId );
        IEnumerable<IToolDefinition> GetToolDefinitions();
        /// <summary>
        /// The image comes back through the out parameter; the bool result is returned separately
        /// from it.
        /// </summary>
        bool GetToolEditorImage(IToolBaseDesignerInfo tool, System.Drawing.Size editorElementSize, out System.Drawing.Image editorImage);
        System.Drawing.Size GetToolImageSize(IToolBaseDesignerInfo tool);

		/// <summary>
		/// This will return a collection of the 
		/// actual control instances that the ControlContainerTool 
		/// represents.
		/// </summary>
		System.Collections.ICollection GetControlContainerControls(IToolBaseDesignerInfo tool);
		/// <summary>
		/// Reports an old and a new color through the two out parameters; the small-image-list
		/// choice is a DefaultableBoolean, so it can also be left to the default.
		/// </summary>
		bool GetTransparentColorMap( object image, bool toolbar, DefaultableBoolean smallImageList, out System.Drawing.Color oldColor, out System.Drawing.Color newColor );
        System.Windows.Forms.ImageList ImageListLargeResolved { get; }
        System.Windows.Forms.ImageList ImageListSmallResolved { get; }
        System.Drawing.Size ImageSizeLargeResolved { get; }
        System.Drawing.Size ImageSizeSmallResolved { get; }
        System.Drawing.Color ImageTransparentColorResolved { get; }
        void ImportMainMenu();
        void ImportToolbarControls();
		bool IsCustomizeOptionEnabled( RuntimeCustomizationOptions option );
		bool IsDesignMode { get; }
		bool IsInherited { get; }
		bool IsNetCoreDesigner { get; }

        bool IsNonOffice2000Style { get; }
        
        /// <summary>
        /// Binary and XML loading both read from a caller-supplied stream; the matching saves take
        /// an extra flag that decides whether customizations are written.
        /// </summary>
        void LoadFromBinary(System.IO.Stream stream);
		void LoadFromXml( System.IO.Stream stream );
		int LoadVersion { get; }
		/// <summary>
		/// The appearance data is passed by reference rather than copied.
		/// </summary>
		System.Drawing.Size MeasureString( ref AppearanceData appearance, System.Drawing.Font baseFont, string stringToMeasure );

		[ DesignerSerializationVisibility( DesignerSerializationVisibility.Hidden ) ]
		MenuAnimationStyle MenuAnimationStyle { get; set; }
		IToolsCollectionBaseDesignerInfo MergedTools { get; }
		MicrosoftColorTable MSColors { get; }
		IPopupMenuMetricsDesignerInfo Metrics { get; }
		MiniToolbarDesigner MiniToolbarDesigner { get; }
		/// <summary>
		/// The customize dialog forwards its mouse down, up and move events here.
		/// </summary>
		void OnCustomizeDialogMouseDown( System.Windows.Forms.MouseEventArgs e );
		void OnCustomizeDialogMouseUp( System.Windows.Forms.MouseEventArgs e );
		void OnCustomizeDialogMouseMove( System.Windows.Forms.MouseEventArgs e );
		void OnDragToolBegin( IToolBaseDesignerInfo tool );
		IOptionSetsCollectionDesignerInfo OptionSets { get; }
		IPopupManagerDesignerInfo PopupManager { get; }
		IRibbonDesignerInfo Ribbon { get; }
		void SaveAsBinary( System.IO.Stream stream, bool saveCustomizations );
		void SaveAsXml( System.IO.Stream stream, bool saveCustomizations );
		bool ShowBuiltInToolTypesInCustomizer { get; }
        [DesignerSerializationVisibility( DesignerSerializationVisibility.Hidden )]
        bool ShowFontNamesInFont { get; set; }
        [DesignerSerializationVisibility( DesignerSerializationVisibility.Hidden )]
        int ShowFullMenusDelay { get; set; }
        [DesignerSerializationVisibility( DesignerSerializationVisibility.Hidden )]
        bool ShowShortcutsInToolTips { get; set; }
        [DesignerSerializationVisibility( DesignerSerializationVisibility.Hidden )]
        bool ShowToolTips { get; set; }
		ToolbarStyle StyleResolved { get; }
        bool SupportsOffice2007ViewStyle { get; }
        bool SupportsSoap { get; }
        /// <summary>
        /// Drag and resize state: the toolbar and tool being dragged, and the tool being resized.
        /// </summary>
        IUltraToolbarBaseDesignerInfo ToolbarBeingDragged { get; }
		IToolBaseDesignerInfo ToolBeingDragged { get; }
        IToolBaseDesignerInfo ToolBeingResized { get; }
        IToolbarsCollectionDesignerInfo Toolbars { get; }
        [DesignerSerializationVisibility( DesignerSerializationVisibility.Hidden )]
		IToolBaseDesignerInfo ToolBeingCustomized { get; set; }
		IToolsCollectionBaseDesignerInfo Tools { get; }
        [DesignerSerializationVisibility( DesignerSerializationVisibility.Hidden )]
        bool UseLargeImagesOnMenu { get; set; }
        [DesignerSerializationVisibility( DesignerSerializationVisibility.Hidden )]
        bool UseLargeImagesOnToolbar { get; set; }
	}
	#endregion //IUltraToolbarsManagerDesignerInfo
}
