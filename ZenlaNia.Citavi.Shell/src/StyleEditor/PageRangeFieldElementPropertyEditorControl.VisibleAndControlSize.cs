/*
 * Routes IPropertyEditorControl.Visible to the base control's Visible property for the page range
 * editor and declares its two-value ControlSize enumeration, Small and Large.
 */
using ZenlaNia.Citavi.Citations;
using System.Windows.Forms;
using ZenlaNia.Drawing;
using ZenlaNia.Controls;
using ZenlaNia.Resources;

namespace ZenlaNia.Citavi.Shell.StyleEditor
{
    partial class PageRangeFieldElementPropertyEditorControl : UserControl, IPropertyEditorControl
    {
        #region Interface
        bool IPropertyEditorControl.Visible
        {
            get => base.Visible;
            set => base.Visible = value;
        }
        #endregion
        #region Nested Types
        public enum ControlSize
        {
            Small,
            Large
        }
        #endregion
    }
}
