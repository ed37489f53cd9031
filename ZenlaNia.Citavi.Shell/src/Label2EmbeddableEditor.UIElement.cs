/*
 * Shows a boolean grid cell as one of two Label2 bitmaps centered in the cell. A left click
 * toggles HasLabel2 on the row's Reference when the reference's project permission resolves to
 * ReadWrite. The static constructor loads and scales the bitmaps once for all instances. The
 * Cursor getter repeats the row lookup and permission test from OnMouseDown, so the hand cursor
 * appears only over cells whose reference can be written.
 */
using Infragistics.Win;
using ZenlaNia.Citavi.Shell.Properties;
using ZenlaNia.Controls;
using ZenlaNia.Drawing;
using System;
using System.Drawing;
using System.Windows.Forms;

namespace ZenlaNia.Citavi.Shell
{
  internal class Label2UIElement : EmbeddableUIElementBase
  {
    #region Variables

    private static Bitmap _label;
    private static Bitmap _labelWhite;
    private static int _imageWidth;
    private static int _imageHeight;

    #endregion

    #region Properties

    public override Cursor Cursor
    {
      get
      {
        var ugr = GetContext(typeof(Infragistics.Win.UltraWinGrid.UltraGridRow), true) as Infragistics.Win.UltraWinGrid.UltraGridRow;
        if (ugr == null)
          return Cursors.Default;

        var reference = UltraGridUtility.GetSourceItem<Reference, ReferenceTableDisplayItem>(ugr);
        if (reference is null)
          return Cursors.Default;

        return reference.Project.DesktopProjectConfiguration.Permissions.PermissionResolved == ProjectPermissionResolved.ReadWrite ? KnownCursors.Hand : Cursors.Default;
      }
    }

    #endregion

    #region Constructors

    public Label2UIElement(UIElement parentElement, EmbeddableEditorOwnerBase owner, EmbeddableEditorBase editor, object ownerContext, bool includeEditElements, bool reserveSpaceForEditElements, bool drawOuterBorders, bool isToolTip)
        : base(parentElement, owner, editor, ownerContext, includeEditElements, reserveSpaceForEditElements, drawOuterBorders, isToolTip)
    {
    }

    static Label2UIElement()
    {
      _label = Properties.Resources.Label2;
      _labelWhite = Properties.Resources.Label2White;

      // The size comes from the filled bitmap alone and is reused for the white one when drawing.
      _imageWidth = Control2.ScaleProportional(_label.Width);
      _imageHeight = Control2.ScaleProportional(_label.Height);
    }

    #endregion

    #region Methods

    protected override void DrawForeground(ref UIElementDrawParams drawParams)
    {
      Rectangle rect = this.RectInsideBorders;

      object value = Owner.GetValue(OwnerContext);

      // A null or DBNull value draws the white bitmap; anything else must unbox as bool.
      bool isChecked = value != null && value != DBNull.Value && (bool)value;

      // With an inner rectangle at Top 50 that is 20 high and a 16-pixel image, the image starts
      // at y = 50 + 2 = 52.
      Rectangle imageRectangle = new Rectangle(rect.Left + (rect.Width - _imageWidth) / 2,
          rect.Top + (rect.Height - _imageHeight) / 2, _imageWidth, _imageHeight);

      if (isChecked)
        drawParams.Graphics.DrawImage(_label, imageRectangle);
      else
        drawParams.Graphics.DrawImage(_labelWhite, imageRectangle);
    }

    protected override bool OnMouseDown(MouseEventArgs e, bool adjustableArea, ref UIElement captureMouseForElement)
    {
      EmbeddableMouseDownEventArgs args = new EmbeddableMouseDownEventArgs(this, false, e, false, false);
      bool isEditorDisabled = Owner != null && !Owner.IsEnabled(OwnerContext);
      bool isEditorInDesignMode = Owner != null && Owner.DesignMode;
      // A disabled owner or design mode skips the event and the toggle entirely.
      if (isEditorDisabled || isEditorInDesignMode)
        return base.OnMouseDown(e, adjustableArea, ref captureMouseForElement);


      this.RaiseMouseDownEvent(args);
      // Non-left clicks, rows without a Reference and read-only projects all return this value
      // unchanged.
      var eat = args.EatMessage;

      if (e.Button != MouseButtons.Left)
        return eat;

      var ugr = GetContext(typeof(Infragistics.Win.UltraWinGrid.UltraGridRow), true) as Infragistics.Win.UltraWinGrid.UltraGridRow;
      if (ugr == null)
        return eat;

      var reference = UltraGridUtility.GetSourceItem<Reference, ReferenceTableDisplayItem>(ugr);
      if (reference is null)
        return eat;

      if (reference.Project.DesktopProjectConfiguration.Permissions.PermissionResolved != ProjectPermissionResolved.ReadWrite)
        return eat;

      // Toggles the reference's flag, then reports the click as handled by returning true.
      reference.HasLabel2 = !reference.HasLabel2;

      return true;
    }

    #endregion
  }
}
