/*
 * Grid cell element that draws a rating as a row of star images, filled up to the cell's short
 * value, and lets a left click set the rating on the row's reference. DrawForeground rebuilds
 * _starRects on each paint. The Cursor getter and OnMouseDown both hit-test against that list, so
 * they react only after a paint that laid out five stars. OnMouseMove records the pointer position
 * that the Cursor getter reads. Any change requires the row's project permission to resolve to
 * ReadWrite.
 */
using Infragistics.Win;
using Infragistics.Win.Misc;
using Infragistics.Win.UltraWinGrid;
using ZenlaNia.Drawing;
using ZenlaNia.Citavi.Shell.Properties;
using System.Windows.Forms;
using System.Drawing;
using System;
using System.Collections.Generic;
using ZenlaNia.Controls;
using System.Linq;

namespace ZenlaNia.Citavi.Shell.AddOns.ExportToZip
{
	internal class RatingUIElement : EmbeddableUIElementBase
	{
		public RatingUIElement(UIElement parentElement,
			EmbeddableEditorOwnerBase owner,
			EmbeddableEditorBase editor,
			object ownerContext,
			bool includeEditElements,
			bool reserveSpaceForEditElements,
			bool drawOuterBorders,
			bool isToolTip)
			: base(
					parentElement,
					owner,
					editor,
					ownerContext,
					includeEditElements,
					reserveSpaceForEditElements,
					drawOuterBorders,
					isToolTip)
		{
			// Each instance loads both bitmaps and takes the scaled size of the filled star, which
			// is used for both images.
			_noStar = Shell.Properties.Resources.RatingNoStar12px;
			_star = Shell.Properties.Resources.RatingOneStar12px;
			_imageWidth = Control2.ScaleProportional(_star.Width);
			_imageHeight = Control2.ScaleProportional(_star.Height);
			_starRects = new List<Rectangle>(5);
		}

		public override Cursor Cursor
		{
			get
			{
				// Point.Empty stands for no mouse position recorded yet. The band test limits the
				// check to the star row, and only a point inside one of the stars gets the hand
				// cursor.
				if (_starRects.Count >= 5 &&
					 _mouseLocation != Point.Empty &&
					 _mouseLocation.Y >= _starRects[0].Top &&
					 _mouseLocation.Y <= _starRects[0].Bottom &&
					 _mouseLocation.X <= _starRects[4].Right)
				{
					if (GetContext(typeof(UltraGridRow), true) is not UltraGridRow ultraGridRow)
						return Cursors.Default;
					var sourceItem = ultraGridRow.GetSourceItem<Reference, ReferenceTableDisplayItem>();
					if (sourceItem is null)
						return Cursors.Default;
					if (sourceItem.Project.DesktopProjectConfiguration.Permissions.PermissionResolved != ProjectPermissionResolved.ReadWrite)
						return Cursors.Default;
					if (_starRects.Any(item => item.Contains(_mouseLocation)))
						return KnownCursors.Hand;
				}
				return Cursors.Default;
			}
		}

		protected override void DrawForeground(ref UIElementDrawParams drawParams)
		{
			var insideBorders = RectInsideBorders;

			var value = Owner.GetValue(OwnerContext);
			// A null or DBNull value counts as zero stars.
			var result = value is not null && value != DBNull.Value ? (short)value : (short)0;

			// Stars start 10 pixels in and 5 down, and each is followed by a 1-pixel gap. With a
			// 16-pixel scaled width, the fifth star starts at Left + 10 + 4 * 17 = Left + 78.
			var x = insideBorders.Left + 10;
			var y = insideBorders.Top + 5;

			// Reset:
			_starRects.Clear();

			for (var i = 0; i < result; i++)
			{
				// Stars past the right edge are skipped and the last one is clipped to the
				// remaining width. A narrow cell therefore records fewer than five rects, and
				// clicks and the hand cursor stay off.
				if (x > insideBorders.Right)
					break;
				var rect = new Rectangle(x, y, Math.Min(_imageWidth, insideBorders.Right - x), _imageHeight);
				_starRects.Add(rect);
				drawParams.Graphics.DrawImage(_star, rect);
				x += _imageWidth + 1;
			}
			for (var i = result; i < 5; i++)
			{
				if (x > insideBorders.Right)
					return;
				var rect = new Rectangle(x, y, Math.Min(_imageWidth, insideBorders.Right - x), _imageHeight);
				_starRects.Add(rect);
				drawParams.Graphics.DrawImage(_noStar, rect);
				x += _imageWidth + 1;
			}
		}

		protected override bool OnMouseDown(MouseEventArgs e, bool adjustableArea, ref UIElement captureMouseForElement)
		{
			var embeddableMouseDownEventArgs = new EmbeddableMouseDownEventArgs(this, false, e, false, false);

			var isEnabled = Owner is not null && Owner.IsEnabled(OwnerContext);
			var isDesignMode = Owner is not null && Owner.DesignMode; 
			if (!isEnabled || isDesignMode)
				return base.OnMouseDown(e, adjustableArea, ref captureMouseForElement);
			RaiseMouseDownEvent(embeddableMouseDownEventArgs);
			var eatMessage = embeddableMouseDownEventArgs.EatMessage;
			if (e.Button != MouseButtons.Left)
				return eatMessage;

			if (_starRects.Count >= 5 &&
					 e.Y >= _starRects[0].Top &&
					 e.Y <= _starRects[0].Bottom &&
					 e.X <= _starRects[4].Right)
			{
				// Context is really an UltraGridRow...
				if (GetContext(typeof(UltraGridRow), true) is not UltraGridRow ultraGridRow)
					return eatMessage;
				var sourceItem = ultraGridRow.GetSourceItem<Reference, ReferenceTableDisplayItem>();
				if (sourceItem is null)
					return eatMessage;
				if (sourceItem.Project.DesktopProjectConfiguration.Permissions.PermissionResolved != ProjectPermissionResolved.ReadWrite)
					return eatMessage;

				// A click in the star band but left of the first star clears the rating.
				if (e.X < _starRects[0].Left)
				{
					sourceItem.Rating = 0;
					return true;
				}

				// The index of the hit star plus one becomes the rating. Clicking the first star
				// when the rating is 1 clears it to 0. A click in a gap between stars finds -1 and
				// changes nothing.
				short X = (short)_starRects.FindIndex(item => item.Contains(e.Location));
				if (X == -1)
					return eatMessage;
				if (X == 0 &&
					 sourceItem.Rating == 1)
					sourceItem.Rating = 0;
				else
					sourceItem.Rating = (short)(X + 1);
				return true;
			}
			return eatMessage;
		}

		protected override void OnMouseMove(MouseEventArgs e)
		{
			// Stored for the Cursor getter, which gets no event args of its own.
			_mouseLocation = e.Location;
			base.OnMouseMove(e);
		}

		#region Fields

		private readonly Bitmap _noStar;
		private readonly Bitmap _star;
		private readonly int _imageWidth;
		private readonly int _imageHeight;
		private Point _mouseLocation;
		/// <summary>
		/// Rectangles of the stars laid out in the last paint, in left-to-right order.
		/// </summary>
		private readonly List<Rectangle> _starRects;

		#endregion
	}
}
