/*
 * Draws five stars for a short grid value and lets a left click set the row's Reference.Rating
 * when the project permission resolves to ReadWrite. DrawForeground rebuilds _starRects on every
 * paint. Both Cursor and OnMouseDown hit-test against that list, so they follow the layout of the
 * last paint. OnMouseMove records the pointer in _mouseLocation, which Cursor reads to show a hand
 * over a star. The bitmaps and their scaled size are per instance and are loaded in the
 * constructor.
 */
using Infragistics.Win;
using ZenlaNia.Citavi.Shell.Properties;
using ZenlaNia.Controls;
using ZenlaNia.Drawing;
using System;
using System.Drawing;
using System.Collections.Generic;
using System.Linq;
using System.Windows.Forms;

namespace ZenlaNia.Citavi.Shell
{
  internal class RatingUIElement : EmbeddableUIElementBase
  {
    #region Variables

    private Bitmap _noStar;
    private Bitmap _star;
    private int _imageWidth;
    private int _imageHeight;
    private Point _mouseLocation;
    /// <summary>
    /// Star rectangles from the last paint, filled ones first; the list is empty until the first
    /// draw.
    /// </summary>
    private List<Rectangle> _starRects;

    #endregion

    #region Properties

    public override Cursor Cursor
    {
      get
      {
        // Fewer than five rectangles means either no paint yet or stars cut off by a narrow cell;
        // either way no hand cursor is shown. Point.Empty also covers a pointer that has never
        // moved over the element.
        if (_starRects.Count < 5 || _mouseLocation == Point.Empty || _mouseLocation.Y < _starRects[0].Top || _mouseLocation.Y > _starRects[0].Bottom || _mouseLocation.X > _starRects[4].Right)
          return Cursors.Default;

        var ugr = GetContext(typeof(Infragistics.Win.UltraWinGrid.UltraGridRow), true) as Infragistics.Win.UltraWinGrid.UltraGridRow;
        if (ugr == null)
          return Cursors.Default;

        var rt = UltraGridUtility.GetSourceItem<Reference, ReferenceTableDisplayItem>(ugr);
        if (rt is null)
          return Cursors.Default;

        if (rt.Project.DesktopProjectConfiguration.Permissions.PermissionResolved != ProjectPermissionResolved.ReadWrite)
          return Cursors.Default;

        if (_starRects.Any(item => item.Contains(_mouseLocation)))
          return KnownCursors.Hand;

        return Cursors.Default;
      }
    }

    #endregion

    #region Constructors

    public RatingUIElement(UIElement parentElement, EmbeddableEditorOwnerBase owner, EmbeddableEditorBase editor, object ownerContext, bool includeEditElements, bool reserveSpaceForEditElements, bool drawOuterBorders, bool isToolTip)
        : base(parentElement, owner, editor, ownerContext, includeEditElements, reserveSpaceForEditElements, drawOuterBorders, isToolTip)
    {
      _noStar = Properties.Resources.RatingNoStar12px;
      _star = Properties.Resources.RatingOneStar12px;

      _imageWidth = Control2.ScaleProportional(_star.Width);
      _imageHeight = Control2.ScaleProportional(_star.Height);
      _starRects = new List<Rectangle>(5);
    }

    #endregion

    #region Methods

    protected override void DrawForeground(ref UIElementDrawParams drawParams)
    {
      Rectangle rect = this.RectInsideBorders;

      object value = Owner.GetValue(OwnerContext);

      // Null and DBNull draw as zero stars; any other value is unboxed as short.
      short rating = value == null || value == DBNull.Value ? (short)0 : (short)value;

      // Stars start 10 pixels in and 5 down, each spaced by the image width plus 1. With 12-pixel
      // stars at Left 0 they sit at 10, 23, 36, 49 and 62, and a rating of 3 fills the first
      // three.
      int left = rect.Left + 10;
      int top = rect.Top + 5;

      _starRects.Clear();

      for (int i = 0; i < rating; i++)
      {
        if (left > rect.Right)
          break;

        Rectangle imageRectangle = new Rectangle(left, top,
            Math.Min(_imageWidth, rect.Right - left), _imageHeight);

        _starRects.Add(imageRectangle);
        drawParams.Graphics.DrawImage(_star, imageRectangle);

        left += _imageWidth + 1;
      }

      for (int i = rating; i < 5; i++)
      {
        // Once past the right edge nothing more is drawn, leaving fewer than five rectangles, and
        // clicks are then ignored.
        if (left > rect.Right)
          return;

        Rectangle imageRectangle = new Rectangle(left, top,
            Math.Min(_imageWidth, rect.Right - left), _imageHeight);

        _starRects.Add(imageRectangle);

        drawParams.Graphics.DrawImage(_noStar, imageRectangle);

        left += _imageWidth + 1;
      }
    }

    protected override bool OnMouseDown(MouseEventArgs e, bool adjustableArea, ref UIElement captureMouseForElement)
    {
      EmbeddableMouseDownEventArgs args = new EmbeddableMouseDownEventArgs(this, false, e, false, false);
      bool isEditorDisabled = Owner != null && !Owner.IsEnabled(OwnerContext);
      bool isEditorInDesignMode = Owner != null && Owner.DesignMode;
      if (isEditorDisabled || isEditorInDesignMode)
        return base.OnMouseDown(e, adjustableArea, ref captureMouseForElement);


      this.RaiseMouseDownEvent(args);
      var eat = args.EatMessage;

      if (e.Button != MouseButtons.Left)
        return eat;

      if (_starRects.Count < 5 || e.Y < _starRects[0].Top || e.Y > _starRects[0].Bottom || e.X > _starRects[4].Right)
        return eat;

      var ugr = GetContext(typeof(Infragistics.Win.UltraWinGrid.UltraGridRow), true) as Infragistics.Win.UltraWinGrid.UltraGridRow;
      if (ugr == null)
        return eat;

      var rt = UltraGridUtility.GetSourceItem<Reference, ReferenceTableDisplayItem>(ugr);
      if (rt is null)
        return eat;

      if (rt.Project.DesktopProjectConfiguration.Permissions.PermissionResolved != ProjectPermissionResolved.ReadWrite)
        return eat;

      // A click within the star row but left of the first star clears the rating.
      if (e.X < _starRects[0].Left)
      {
        rt.Rating = 0;

        return true;
      }

      short rating = (short)_starRects.FindIndex(item => item.Contains(e.Location));

      // A value of -1 means no star contains the point, for example a click in the 1-pixel gap
      // between stars.
      if (rating == -1)
        return eat;

      // Clicking the first star when the rating is 1 clears it. Otherwise the rating becomes index
      // + 1, so the third star (index 2) sets 3.
      if (rating == 0 && rt.Rating == 1)
        rt.Rating = 0;
      else
        rt.Rating = (short)(rating + 1);

      return true;
    }

    protected override void OnMouseMove(MouseEventArgs e)
    {
      // Stored before base handling so the Cursor getter sees the current position.
      _mouseLocation = e.Location;
      base.OnMouseMove(e);
    }
    #endregion
  }
}
