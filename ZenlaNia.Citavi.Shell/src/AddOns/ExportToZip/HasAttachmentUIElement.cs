/*
 * Draws an attachment icon centered in a grid cell whose bound value is true, and opens a preview
 * of the row reference's file when that icon is left-clicked. DrawForeground records the icon
 * bounds in _rectangle and OnMouseMove records the pointer in _mouseLocation. Cursor and
 * OnMouseDown both test against that rectangle, so a cell reacts only after it has been drawn with
 * a true value. The hand cursor and the click action also require the reference's project to have
 * resolved read-write permission. Both icon variants and their scaled size are loaded once per
 * type in the static constructor.
 */
using System;
using System.Drawing;
using System.Windows.Forms;
using Infragistics.Win;
using Infragistics.Win.UltraWinGrid;
using ZenlaNia.Citavi.Shell.Properties;
using ZenlaNia.Controls;
using ZenlaNia.Drawing;
using System.Linq;

namespace ZenlaNia.Citavi.Shell.AddOns.ExportToZip
{
    class HasAttachmentUIElement : EmbeddableUIElementBase
    {
        #region Fields

        /// <summary>
        /// Shared by all instances. The white variant is drawn on dark cell backgrounds.
        /// </summary>
        private static Bitmap _attachment;
        private static Bitmap _attachmentWhite;
        /// <summary>
        /// Icon size after proportional scaling. It is taken from the normal bitmap and used for
        /// both variants.
        /// </summary>
        private static int _imageWidth;
        private static int _imageHeight;

        /// <summary>
        /// Point.Empty until the first mouse move over the element. A pointer exactly at (0,0) is
        /// also treated as unknown by Cursor.
        /// </summary>
        private Point _mouseLocation = Point.Empty;
        /// <summary>
        /// Empty whenever the value is false or nothing has been drawn yet; clicks and cursor
        /// changes are ignored in that state.
        /// </summary>
        private Rectangle _rectangle = Rectangle.Empty;

        #endregion Fields

        #region Constructors

        static HasAttachmentUIElement()
        {
            _attachment = Shell.Properties.Resources.Attachment;
            _attachmentWhite = Shell.Properties.Resources.AttachmentWhite;
            _imageWidth = Control2.ScaleProportional(_attachment.Width);
            _imageHeight = Control2.ScaleProportional(_attachment.Height);
        }

        public HasAttachmentUIElement(UIElement parentElement, EmbeddableEditorOwnerBase owner, EmbeddableEditorBase editor, object ownerContext, bool includeEditElements, bool reserveSpaceForEditElements, bool drawOuterBorders, bool isToolTip) : base(parentElement, owner, editor, ownerContext, includeEditElements, reserveSpaceForEditElements, drawOuterBorders, isToolTip)
        { }

        #endregion Constructors

        #region Properties

        public override Cursor Cursor
        {
            get
            {
                // Without both a drawn icon and a known pointer position, the default cursor is
                // shown.
                if (_rectangle == Rectangle.Empty || _mouseLocation == Point.Empty) return Cursors.Default;

                if (_rectangle.Contains(_mouseLocation))
                {
                    if (!(this.GetContext(typeof(UltraGridRow), true) is UltraGridRow row)) return Cursors.Default;

                    var reference = row.GetSourceItem<Reference, ReferenceNavigationGridDisplayItem>();
                    if (reference == null) return Cursors.Default;

                    // The hand cursor appears only over the icon of a reference in a read-write
                    // project.
                    if (!(reference.Project.DesktopProjectConfiguration.Permissions.PermissionResolved == Citavi.ProjectPermissionResolved.ReadWrite)) return Cursors.Default;

                    return KnownCursors.Hand;
                }
                else
                    return Cursors.Default;
            }
        }

        #endregion Properties

        #region Methods

        protected override void DrawForeground(ref UIElementDrawParams drawParams)
        {
            var rect = this.RectInsideBorders;

            var _isSelected = base.Owner.GetValue(base.OwnerContext);
            // Null and DBNull count as false. Any other value is cast to bool, so the bound column
            // must hold bools.
            var isSelected = _isSelected != null && _isSelected != DBNull.Value && (bool)_isSelected;

            if (isSelected)
            {

                // Centers the icon in the cell. For example, Left 100, Width 40 and an image width
                // of 16 give x = 100 + (40 - 16) / 2 = 112.
                this._rectangle = new Rectangle(rect.Left + ((rect.Width - _imageWidth) / 2), rect.Top + ((rect.Height - _imageHeight) / 2), _imageWidth, _imageHeight);
                // The back brush is cast to SolidBrush, so the cell background must be painted
                // with a solid brush for this cast to succeed.
                var color = (SolidBrush)drawParams.BackBrush;

                // A background brightness below 0.5 selects the white icon so it stays visible.
                if (color.Color.GetBrightness() < 0.5)
                    drawParams.Graphics.DrawImage(_attachmentWhite, this._rectangle);
                else
                    drawParams.Graphics.DrawImage(_attachment, this._rectangle);
            }
            else
            {
                // Clearing the rectangle makes later clicks and cursor checks on a false cell do
                // nothing.
                _rectangle = Rectangle.Empty;
            }

        }

        protected override bool OnMouseDown(MouseEventArgs e, bool adjustableArea, ref UIElement captureMouseForElement)
        {
            var eventArgs = new EmbeddableMouseDownEventArgs(this, adjustableArea, e, false, false);
            // A disabled owner or design mode leaves the click to the base class without any
            // preview.
            bool eatMessage = this.Owner != null && !this.Owner.IsEnabled(this.OwnerContext);
            bool designMode = this.Owner != null && this.Owner.DesignMode;
            if (eatMessage || designMode)
                return base.OnMouseDown(e, adjustableArea, ref captureMouseForElement);
            else
            {
                // The event is raised first so handlers can set EatMessage. That flag is what the
                // method returns on every early exit below.
                this.RaiseMouseDownEvent(eventArgs);
                eatMessage = eventArgs.EatMessage;

                // Only the left button opens a preview.
                if (e.Button != MouseButtons.Left) return eatMessage;

                // Clicks outside the last drawn icon bounds are not handled here.
                if (this._rectangle == Rectangle.Empty || !this._rectangle.Contains(e.Location))
                    return eatMessage;

                if (!(this.GetContext(typeof(UltraGridRow)) is UltraGridRow row))
                    return eatMessage;

                var reference = row.GetSourceItem<Reference, ReferenceNavigationGridDisplayItem>();
                if (reference == null) return eatMessage;

                if (!(reference.Project.DesktopProjectConfiguration.Permissions.PermissionResolved == Citavi.ProjectPermissionResolved.ReadWrite))
                    return eatMessage;

                if (!(this.Control.TopLevelControl is MainForm mainForm))
                    return eatMessage;

                // Candidate locations are electronic addresses without error status whose linked
                // resource is an attachment file, a remote attachment, a PDF, or an absolute or
                // relative file URI.
                var locations = reference.Locations.Where(item => item.Address.LinkedResourceStatus != Citavi.LinkedResourceStatus.Error && item.LocationType == Citavi.LocationType.ElectronicAddress && (item.Address.LinkedResourceType == Citavi.LinkedResourceType.AttachmentFile || item.Address.LinkedResourceType == Citavi.LinkedResourceType.AttachmentRemote || item.Address.LinkedResourceType == Citavi.LinkedResourceType.Pdf || item.Address.LinkedResourceType == Citavi.LinkedResourceType.AbsoluteFileUri || item.Address.LinkedResourceType == Citavi.LinkedResourceType.RelativeFileUri)).ToList();
                if (!locations.Any())
                    return eatMessage;

                Location location = null;
                //Get the location that is marked as default in project user settings
                if (reference.Project.ProjectUserSettings.DefaultLocations.TryGetValue(reference.Id, out var locationId))
                {
                    // The user's default location is looked up only among the filtered candidates.
                    // If it was filtered out, location stays null and the fallback below applies.
                    location = locations.FindId(locationId);
                }

                // Falls back to GetDefaultFileLocation over the same candidate list.
                if (location == null)
                    location = locations.GetDefaultFileLocation();

                if (location == null)
                    return eatMessage;

                // After showing the preview the method returns true to mark the click as handled,
                // regardless of EatMessage.
                mainForm.ShowLocationPreview(location, PreviewBehaviour.ShowFile);

                return true;
            }
        }

        protected override void OnMouseMove(MouseEventArgs e)
        {
            // The position is stored before calling base so that Cursor sees the current pointer.
            _mouseLocation = e.Location;
            base.OnMouseMove(e);
        }

        #endregion Methods
    }
}
