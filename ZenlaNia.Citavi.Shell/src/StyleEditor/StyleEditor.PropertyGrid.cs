using System.ComponentModel;
using System.Security;
using System.Windows.Forms;

namespace ZenlaNia.Citavi.Shell.StyleEditor
{
    /// <summary>
    /// Defines an interface for all property editor controls which can be embedded into the Citavi Style Editor's PropertyGrid.
    /// </summary>
    internal interface IPropertyEditorControl
    {
        /// <summary>
        /// The control uses AcceptsObject to decide whether it can take an object as
        /// SelectedObject.
        /// </summary>
        object SelectedObject { get; set; }
        bool Visible { get; set; }
        /// <summary>
        /// Accept applies the edits made in the control.
        /// </summary>
        void Accept();
        bool AcceptsObject( object selectedObject );
        /// <summary>
        /// The type name is fully qualified in this interface, while ISmartRepeater uses a using
        /// directive for the same namespace.
        /// </summary>
        void ChangeColorScheme( ZenlaNia.Drawing.ColorScheme colorScheme );
        void Localize();
        void UpdateGui();
    }

    /// <summary>
    /// Handler signature for the property editor initialization event.
    /// </summary>
    internal delegate void InitializePropertyEditorEventHandler( object sender, InitializePropertyEditorEventArgs e );
}
