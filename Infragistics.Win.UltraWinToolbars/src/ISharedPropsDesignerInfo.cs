using System.Collections.Generic;
using System.Windows.Forms;


namespace Infragistics.Win.UltraWinToolbars
{
    #region ISharedPropsDesignerInfo

    /// <summary>
    /// Internal interface to be used by designer types to accomodate shared functionality between WinForms and Wpf designers.
    /// </summary>
    internal interface ISharedPropsDesignerInfo : IToolPropsBaseDesignerInfo
    {
        /// <summary>
        /// The customized shortcut is stored separately from Shortcut. ResetCustomizedShortcut
        /// discards it, and IsShortcutCustomized reports whether one is present.
        /// </summary>
        Shortcut CustomizedShortcut { get; set; }

        string CustomizerCaption { get; set; }

        string Category { get; set; }

        bool Enabled { get; set; }

        bool HasAppearancePropertyBeenSet( bool large, AppearancePropFlags requestedProp );

        bool IsShortcutCustomized { get; }

        void ResetCustomizedShortcut();

        IToolBaseDesignerInfo RootTool { get; }

        Shortcut Shortcut { get; set; }

        bool ShowInCustomizer { get; set; }

        /// <summary>
        /// Returns every tool instance that shares these properties, so a change to the shared
        /// properties affects all of them.
        /// </summary>
        IEnumerable<IToolBaseDesignerInfo> ToolInstances { get; }

        bool Visible { get; set; }
    }
    #endregion //ISharedPropsDesignerInfo

}
