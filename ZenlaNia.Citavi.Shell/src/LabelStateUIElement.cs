/*
 * Draws two small label toggles inside a grid cell and lets a left click flip either one on the
 * row's Reference. DrawForeground reads the cell value as LabelState flags, paints a coloured or
 * gray bitmap for each label and stores their rectangles. OnMouseDown and the Cursor getter
 * hit-test against those stored rectangles, so nothing reacts until the cell has been painted
 * once. OnMouseMove records the pointer position that the Cursor getter relies on. Both the toggle
 * and the hand cursor require the reference's project permission to resolve to ReadWrite.
 */
using System;
using Infragistics.Win;
using Infragistics.Win.UltraWinGrid;
using System.Drawing;
using System.Windows.Forms;
using ZenlaNia.Drawing;
using ZenlaNia.Controls;

namespace ZenlaNia.Citavi.Shell
{
    class LabelStateUIElement : EmbeddableUIElementBase
    {
        #region Variables

        private Bitmap _label1;
        private Bitmap _label1White;

        private Bitmap _label2;
        private Bitmap _label2White;

        private int _imageWidth;
        private int _imageHeight;

        /// <summary>
        /// Last pointer position from OnMouseMove; Point.Empty means none recorded, so a pointer
        /// exactly at (0,0) is treated the same way.
        /// </summary>
        private Point _mouseLocation;
        /// <summary>
        /// Hit-test areas set by DrawForeground; they stay Rectangle.Empty until the first paint.
        /// </summary>
        private Rectangle _label1Rectangle;
        private Rectangle _label2Rectangle;

        #endregion

        #region Constructors

        public LabelStateUIElement(UIElement parentElement, EmbeddableEditorOwnerBase owner, EmbeddableEditorBase editor, object ownerContext, bool includeEditElements, bool reserveSpaceForEditElements, bool drawOuterBorders, bool isToolTip)
            : base(parentElement, owner, editor, ownerContext, includeEditElements, reserveSpaceForEditElements, drawOuterBorders, isToolTip)
        {
            _label1 = Properties.Resources.Label1Mini;
            _label1White = Properties.Resources.Label1MiniGray;
            _label2 = Properties.Resources.Label2Mini;
            _label2White = Properties.Resources.Label2MiniGray;

            // Both labels are drawn at the first label bitmap's size, scaled by ScaleProportional.
            _imageWidth = _label1.Width.ScaleProportional();
            _imageHeight = _label1.Height.ScaleProportional();
        }

        #endregion

        public override Cursor Cursor
        {
            get
            {
                // Without a paint and a mouse move there is nothing to hit-test, so the default
                // cursor is shown.
                if ((_label1Rectangle != Rectangle.Empty
                    &&
                    _label2Rectangle != Rectangle.Empty)
                    &&
                    _mouseLocation != Point.Empty)
                {
                    if (_label1Rectangle.Contains(_mouseLocation) ||
                        _label2Rectangle.Contains(_mouseLocation))
                    {
                        var row = GetContext(typeof(UltraGridRow), true) as UltraGridRow;
                        if (row == null) return Cursors.Default;

                        var reference = row.GetSourceItem<Reference, ReferenceNavigationGridDisplayItem>();
                        if (reference == null) return Cursors.Default;

                        if (reference.Project.DesktopProjectConfiguration.Permissions.PermissionResolved != ProjectPermissionResolved.ReadWrite) return Cursors.Default;

                        return KnownCursors.Hand;
                    }
                    return Cursors.Default;
                }
                return Cursors.Default;
            }
        }

        protected override void DrawForeground(ref UIElementDrawParams drawParams)
        {
            #region Paint labels 

            /// Get rectangle which we can draw in:
            var rectInsideBorders = RectInsideBorders;

            /// Determine which label states we have:
            var value = Owner.GetValue(OwnerContext);
            // A null or DBNull cell value shows both labels gray; any other value must be a
            // LabelState.
            var state = value == null || value == DBNull.Value ? LabelState.None : (LabelState)value;

            /// Calculate first X position:
            var x = rectInsideBorders.Left + 5.ScaleX();
            var y = rectInsideBorders.Top + 9.ScaleY();
            // Label2 sits at the left: with Left 10, Top 0, no scaling and 16x16 images it covers
            // x 15 to 30 and y 9 to 24.
            _label2Rectangle = new Rectangle(x, y, _imageWidth, _imageHeight);

            /// Paint image:
            drawParams.Graphics.DrawImage(((state & LabelState.Label2) == LabelState.Label2 ? _label2 : _label2White), _label2Rectangle);

            /// Calcual second X positon:
            x = _label2Rectangle.Right + 1;
            // Label1 starts one pixel right of Label2, at x 32 in the example above, so the two
            // rectangles never overlap and a point hits at most one.
            _label1Rectangle = new Rectangle(x, y, _imageWidth, _imageHeight);

            /// Paint image:
            drawParams.Graphics.DrawImage(((state & LabelState.Label1) == LabelState.Label1 ? _label1 : _label1White), _label1Rectangle);

            #endregion
        }

        protected override bool OnMouseDown(MouseEventArgs e, bool adjustableArea, ref UIElement captureMouseForElement)
        {
            var eventArgs = new EmbeddableMouseDownEventArgs(this, false, e, false, false);

            bool isDisabled = Owner != null && !Owner.IsEnabled(OwnerContext);
            bool isDesignMode = Owner != null && Owner.DesignMode;

            // Disabled or design-time cells fall back to base handling and are never toggled.
            if (isDisabled || isDesignMode)
                return base.OnMouseDown(e, adjustableArea, ref captureMouseForElement);

            // Listeners run before any toggle and may set EatMessage; every early exit below
            // returns that value unchanged.
            this.RaiseMouseDownEvent(eventArgs);
            var eatMessage = eventArgs.EatMessage;
            if (e.Button != MouseButtons.Left) return eatMessage;
            if (_label1Rectangle == Rectangle.Empty
                ||
                _label2Rectangle == Rectangle.Empty)
            {
                return eatMessage;
            }
            if (!_label1Rectangle.Contains(e.Location) &&
                !_label2Rectangle.Contains(e.Location)) return eatMessage;

            var row = GetContext(typeof(UltraGridRow), true) as UltraGridRow;
            if (row == null) return eatMessage;

            var reference = row.GetSourceItem<Reference>();
            if (reference == null) return eatMessage;

            if (reference.Project.DesktopProjectConfiguration.Permissions.PermissionResolved != ProjectPermissionResolved.ReadWrite) return eatMessage;

            // Flipping the Reference property changes the model directly; the cell shows the new
            // state only after the grid refresh below.
            if (_label1Rectangle.Contains(e.Location))
            {
                reference.HasLabel1 = !reference.HasLabel1;
                eatMessage = true;
            }
            else if (_label2Rectangle.Contains(e.Location))
            {
                reference.HasLabel2 = !reference.HasLabel2;
                eatMessage = true;
            }

            // Reaching here means one label was flipped, so the grid repaints; a missing Band,
            // Layout or Grid skips the refresh.
            if (eatMessage) row.Band?.Layout?.Grid?.Refresh();

            return eatMessage;
        }

        protected override void OnMouseMove(MouseEventArgs e)
        {
            // Only the Cursor getter reads this; OnMouseDown hit-tests with its own event
            // location.
            _mouseLocation = e.Location;
            base.OnMouseMove(e);
        }
    }
}
