/*
 * Draws the Label1 icon in a grid cell when the bound value is true and the Label1White icon
 * otherwise. A left-click toggles HasLabel1 on the row's reference. Unlike the attachment element
 * it keeps no hit rectangle, so the whole cell shows the hand cursor and reacts to clicks. The
 * reference is read through ReferenceTableDisplayItem. Both the cursor and the toggle require the
 * project's resolved permission to be read-write.
 */
using System;
using System.Drawing;
using System.Windows.Forms;
using Infragistics.Win;
using Infragistics.Win.UltraWinGrid;
using ZenlaNia.Citavi.Shell.Properties;
using ZenlaNia.Controls;
using ZenlaNia.Drawing;

namespace ZenlaNia.Citavi.Shell.AddOns.ExportToZip
{
    class Label1UIElement : EmbeddableUIElementBase
    {
        #region Fields

        /// <summary>
        /// Shared icon pair loaded once in the static constructor. The scaled size is taken from
        /// the Label1 bitmap and applied to both icons.
        /// </summary>
        private static Bitmap _label;
        private static Bitmap _labelWhite;
        private static int _imageWidth;
        private static int _imageHeight;

        #endregion Fields

        #region Constructors

        static Label1UIElement()
        {
            _label = Shell.Properties.Resources.Label1;
            _labelWhite = Shell.Properties.Resources.Label1White;
            _imageWidth = Control2.ScaleProportional(_label.Width);
            _imageHeight = Control2.ScaleProportional(_label.Height);
        }

        public Label1UIElement(UIElement parentElement, EmbeddableEditorOwnerBase owner, EmbeddableEditorBase editor, object ownerContext, bool includeEditElements, bool reserveSpaceForEditElements, bool drawOuterBorders, bool isToolTip) : base(parentElement, owner, editor, ownerContext, includeEditElements, reserveSpaceForEditElements, drawOuterBorders, isToolTip)
        { }

        #endregion Constructors

        #region Properties

        public override Cursor Cursor
        {
            get
            {
                // The cursor is decided per cell from the row's reference; the pointer position is
                // not tracked.
                if (!(this.GetContext(typeof(UltraGridRow), true) is UltraGridRow row)) return Cursors.Default;

                var reference = row.GetSourceItem<Reference, ReferenceTableDisplayItem>();
                if (reference == null) return Cursors.Default;

                return reference.Project.DesktopProjectConfiguration.Permissions.PermissionResolved == Citavi.ProjectPermissionResolved.ReadWrite ? KnownCursors.Hand : Cursors.Default;
            }
           
        }

        #endregion Properties

        #region Methods

        protected override void DrawForeground(ref UIElementDrawParams drawParams)
        {
            var rect = this.RectInsideBorders;

            var _hasLabel1 = base.Owner.GetValue(base.OwnerContext);
            // Null and DBNull count as false; any other value is cast to bool.
            var hasLabel1 = _hasLabel1 != null && _hasLabel1 != DBNull.Value && (bool)_hasLabel1;

            // Centers the icon. For example, Top 10, Height 20 and an image height of 16 give y =
            // 10 + (20 - 16) / 2 = 12.
            Rectangle location = new Rectangle(rect.Left + ((rect.Width - _imageWidth) / 2), rect.Top + ((rect.Height - _imageHeight) / 2), _imageWidth, _imageHeight);

            // One of the two icons is drawn in every case, so the cell is never blank.
            if (hasLabel1)
                drawParams.Graphics.DrawImage(_label, location);
            else
                drawParams.Graphics.DrawImage(_labelWhite, location);
        }

        protected override bool OnMouseDown(MouseEventArgs e, bool adjustableArea, ref UIElement captureMouseForElement)
        {
            var eventArgs = new EmbeddableMouseDownEventArgs(this, adjustableArea, e, false, false);
            // A disabled owner or design mode leaves the click to the base class and does not
            // toggle.
            bool eatMessage = this.Owner != null && !this.Owner.IsEnabled(this.OwnerContext);
            bool designMode = this.Owner != null && this.Owner.DesignMode;
            if (eatMessage || designMode)
                return base.OnMouseDown(e, adjustableArea, ref captureMouseForElement);
            else
            {
                // The event is raised before the toggle, and its EatMessage is what the early
                // exits return.
                this.RaiseMouseDownEvent(eventArgs);
                eatMessage = eventArgs.EatMessage;

                if (e.Button != MouseButtons.Left) return eatMessage;

                if (!(this.GetContext(typeof(UltraGridRow)) is UltraGridRow row))
                    return eatMessage;

                var reference = row.GetSourceItem<Reference, ReferenceTableDisplayItem>();
                if (reference == null) return eatMessage;

                if (!(reference.Project.DesktopProjectConfiguration.Permissions.PermissionResolved == Citavi.ProjectPermissionResolved.ReadWrite))
                    return eatMessage;

                // Flips the flag on the reference itself. The cell is expected to show the new
                // state on its next draw through Owner.GetValue.
                reference.HasLabel1 = !reference.HasLabel1;
                return true;
            }
        }
        #endregion Methods
    }
}
