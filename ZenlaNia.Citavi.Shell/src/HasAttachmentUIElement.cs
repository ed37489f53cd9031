/*
 * Draws an attachment image centred in a grid cell when the owner's value is true, and opens a
 * file preview when that image is left-clicked. DrawForeground stores where the image was drawn in
 * _rectangle, and OnMouseMove stores the pointer position in _mouseLocation. The Cursor getter and
 * OnMouseDown both test against that shared state, so the hand cursor and the click only work
 * after the cell has been painted. Both resolve the grid row to its Reference, and the hand cursor
 * also requires that the project's permission resolves to read-write.
 */
using Infragistics.Win;
using Infragistics.Win.UltraWinGrid;
using ZenlaNia.Citavi.Metadata;
using ZenlaNia.Controls;
using ZenlaNia.Drawing;
using System;
using System.Data;
using System.Drawing;
using System.Linq;
using System.Windows.Forms;

namespace ZenlaNia.Citavi.Shell
{
    class HasAttachmentUIElement : EmbeddableUIElementBase
    {
        #region Fields

        /// <summary>
        /// Loaded once in the static constructor and shared by every element; the white variant is
        /// chosen on dark backgrounds.
        /// </summary>
        static Bitmap _attachment;
        static Bitmap _attachmentWhite;
        /// <summary>
        /// Image size scaled for the display, used to centre the image in DrawForeground.
        /// </summary>
        static int _imageWidth;
        static int _imageHeight;

        /// <summary>
        /// Last pointer position seen by OnMouseMove; while it is Point.Empty, the Cursor getter
        /// shows the default cursor. A pointer exactly at (0, 0) is therefore treated the same as
        /// no movement.
        /// </summary>
        Point _mouseLocation;
        /// <summary>
        /// Where the image was drawn on the last paint, or Rectangle.Empty when nothing was drawn,
        /// so hit tests fail for cells without an attachment.
        /// </summary>
        Rectangle _rectangle;

        #endregion

        #region Static Constructors
        static HasAttachmentUIElement()
        {
            _attachment = Properties.Resources.Attachment;
            _attachmentWhite = Properties.Resources.AttachmentWhite;
            _imageWidth = Control2.ScaleProportional(_attachment.Width);
            _imageHeight = Control2.ScaleProportional(_attachment.Height);
        }

        #endregion

        #region Constructors

        public HasAttachmentUIElement(
            UIElement parentElement,
            EmbeddableEditorOwnerBase owner,
            EmbeddableEditorBase editor,
            object ownerContext,
            bool includeEditElements,
            bool reserveSpaceForEditElements,
            bool drawOuterBorders,
            bool isToolTip) : base(parentElement, owner, editor, ownerContext, includeEditElements, reserveSpaceForEditElements, drawOuterBorders, isToolTip) { }

        #endregion

        #region Public Properties

        public override Cursor Cursor
        {
            get
            {
                // Either field at its empty value means no image was drawn or no move was seen, so
                // the default cursor is kept.
                if (_rectangle == Rectangle.Empty || _mouseLocation == Point.Empty)
                    return Cursors.Default;

                if (_rectangle.Contains(_mouseLocation))
                {
                    // The hand appears only when the row maps to a Reference whose project
                    // resolves to read-write; any missing link falls back to the default cursor.
                    var gridRow = GetContext(typeof(UltraGridRow), true) as UltraGridRow;
                    if (gridRow == null)
                        return Cursors.Default;
                    var reference = UltraGridUtility.GetSourceItem<Reference, ReferenceNavigationGridDisplayItem>(gridRow);
                    if (reference == null)
                        return Cursors.Default;
                    if (reference.Project.DesktopProjectConfiguration.Permissions.PermissionResolved != ProjectPermissionResolved.ReadWrite)
                        return Cursors.Default;
                    return KnownCursors.Hand;
                }
                return Cursors.Default;
            }
        }

        #endregion

        #region Protected Methods

        protected override void DrawForeground(ref UIElementDrawParams drawParams)
        {
            var rect = RectInsideBorders;

            var value = Owner.GetValue(OwnerContext);

            // Null and DBNull both count as no attachment; any other value must be a boxed bool
            // for the cast to succeed.
            var hasAttachment = (value != null && value != DBNull.Value && (bool)value);
            if (hasAttachment)
            {
                // Centred with integer division: a 30 by 24 inner rectangle at (10, 5) and a 16 by
                // 16 image give left 10 + (30 - 16) / 2 = 17 and top 5 + (24 - 16) / 2 = 9.
                _rectangle = new Rectangle(rect.Left + ((rect.Width - _imageWidth) / 2), rect.Top + (rect.Height - _imageHeight) / 2, _imageWidth, _imageHeight);
                var back = (SolidBrush)drawParams.BackBrush;
                // The back brush is cast to SolidBrush; a brightness below 0.5 counts as a dark
                // background and selects the white image.
                if(back.Color.GetBrightness() < 0.5)
                {
                    drawParams.Graphics.DrawImage(_attachmentWhite, _rectangle);
                }
                else
                {
                    drawParams.Graphics.DrawImage(_attachment, _rectangle);
                }
            }
            else
            { 
                // Clearing the rectangle turns off the hand cursor and click handling for a cell
                // whose value is now false.
                _rectangle = Rectangle.Empty;
            }
        }

        protected override bool OnMouseDown(MouseEventArgs e, bool adjustableArea, ref UIElement captureMouseForElement)
        {
            var mouseDownEvent = new EmbeddableMouseDownEventArgs(this, false, e, false, false);

            // Disabled owners and design mode get the base behaviour and skip both the raised
            // event and the preview.
            bool isDisabled = Owner != null && !Owner.IsEnabled(OwnerContext);
            bool isInDesignMode = Owner != null && Owner.DesignMode;

            if (isDisabled || isInDesignMode)
                return base.OnMouseDown(e, adjustableArea, ref captureMouseForElement);
            // fire event
            RaiseMouseDownEvent(mouseDownEvent);
            // Whatever listeners put in EatMessage is returned on every early exit below; only a
            // preview that is actually opened returns true.
            var cancel = mouseDownEvent.EatMessage;
            if (e.Button != MouseButtons.Left)
                return cancel;
            // Only a left click inside the image drawn on the last paint can open a preview.
            if (_rectangle == Rectangle.Empty || !_rectangle.Contains(e.Location))
                return cancel;

            var gridRow = GetContext(typeof(UltraGridRow)) as UltraGridRow;
            if (gridRow == null)
                return cancel;
            var reference = UltraGridUtility.GetSourceItem<Reference, ReferenceNavigationGridDisplayItem>(gridRow);
            if (reference == null)
                return cancel;

            var topLevelControl = Control.TopLevelControl as MainForm;
            if (topLevelControl == null)
                return cancel;

            // Keeps electronic-address locations whose linked resource is not in error and is one
            // of the four file kinds: attachment, absolute file URI, relative file URI or remote
            // attachment.
            var locations = reference.Locations.Where(location => location.Address.LinkedResourceStatus != LinkedResourceStatus.Error
                                                           && location.LocationType == LocationType.ElectronicAddress
                                                           && (
                                                            location.Address.LinkedResourceType == LinkedResourceType.AttachmentFile
                                                            || location.Address.LinkedResourceType == LinkedResourceType.AbsoluteFileUri
                                                            || location.Address.LinkedResourceType == LinkedResourceType.RelativeFileUri
                                                            || location.Address.LinkedResourceType == LinkedResourceType.AttachmentRemote)).ToList();
            if (!locations.Any())
                return cancel;
            Location location = null;
            // A per-reference default stored in the project user settings wins while it is still
            // among the filtered locations; otherwise the general default file location is used.
            if (reference.Project.ProjectUserSettings.DefaultLocations.TryGetValue(reference.Id, out var locationId))
            {
                location = locations.FindId(locationId);
            }
            if (location == null)
                location = LocationCollectionUtility.GetDefaultFileLocation(locations);
            if (location == null)
                return cancel;
            topLevelControl.ShowLocationPreview(location, PreviewBehaviour.ShowFile);
            // Returning true marks the mouse-down as handled.
            return true;

        }
        protected override void OnMouseMove(MouseEventArgs e)
        {
            // Stored before calling the base, so the next Cursor query sees the new position.
            _mouseLocation = e.Location;
            base.OnMouseMove(e);
        }

        #endregion
    }
}
