/*
 * Paints a centered chain image in a task grid cell whose owner value is true, and on a left click
 * opens the PDF link of that row's task item. A single bitmap and its scaled dimensions are shared
 * statically by all instances. Cursor and OnMouseDown find the containing UltraGridRow and its
 * source item. Cursor reads the display item's HasPdfTaskItemLink, while DrawForeground reads the
 * owner's cell value.
 */
using System.Drawing;
using System.Windows.Forms;
using ZenlaNia.Citavi.Shell.Properties;
using ZenlaNia.Controls;
using ZenlaNia.Drawing;
using Infragistics.Win;
using Infragistics.Win.UltraWinGrid;

namespace ZenlaNia.Citavi.Shell
{
	internal class HasPdfTaskItemLinkUIElement : EmbeddableUIElementBase
	{
		/// <summary>
		/// These are loaded once by the static constructor and are not reassigned afterwards.
		/// </summary>
		private static Bitmap _chain;
		private static int _imageWidth;
		private static int _imageHeight;

		static HasPdfTaskItemLinkUIElement()
		{
			_chain = Properties.Resources.Chain;
			_imageWidth = Control2.ScaleProportional(_chain.Width);
			// Control2.ScaleProportional scales the bitmap's pixel size so the drawn icon follows
			// display scaling.
			_imageHeight = Control2.ScaleProportional(_chain.Height);
		}

		public HasPdfTaskItemLinkUIElement(UIElement parentElement, EmbeddableEditorOwnerBase owner, EmbeddableEditorBase editor, object ownerContext, bool includeEditElements, bool reserveSpaceForEditElements, bool drawOuterBorders, bool isToolTip) : base(parentElement, owner, editor, ownerContext, includeEditElements, reserveSpaceForEditElements, drawOuterBorders, isToolTip)
		{
		}

		public override Cursor Cursor
		{
			get
			{
				// A missing row, a missing display item or a false flag each give the default
				// cursor; only the full chain gives the hand.
				var gridRow = this.GetContext(typeof(UltraGridRow), true) as UltraGridRow;
				if(gridRow == null) return Cursors.Default;
				var displayItem = UltraGridUtility.GetSourceItem<TaskPlannerDisplayItem>(gridRow);
				if(displayItem == null) return Cursors.Default;
				else return displayItem.HasPdfTaskItemLink ? KnownCursors.Hand : Cursors.Default;
			}
		}

		protected override void DrawForeground(ref UIElementDrawParams drawParams)
		{	
			var r = RectInsideBorders;
			var itemHasPdfTaskItemLink = Owner.GetValue(OwnerContext);
			// The value null, the value DBNull and the value false each mean no image is drawn. A
			// non-bool value would fail the cast.
			var hasPdfTaskItemLink = itemHasPdfTaskItemLink != null && itemHasPdfTaskItemLink != System.DBNull.Value && (bool) itemHasPdfTaskItemLink;
			// Example: with r.Top 4, r.Height 24 and _imageHeight 16, the top is 4 + (24 - 16) / 2
			// = 8. Odd remainders are truncated.
			var rect = new Rectangle(r.Left + (r.Width - _imageWidth) / 2, r.Top + (r.Height - _imageHeight) / 2, _imageWidth, _imageHeight);
			if (hasPdfTaskItemLink)
			{
				drawParams.Graphics.DrawImage(_chain, rect);
			}
		}

		protected override bool OnMouseDown(MouseEventArgs e, bool adjustableArea, ref UIElement captureMouseForElement)
		{
			var eventArgs = new EmbeddableMouseDownEventArgs(this, false, e, false, false);
			// A disabled owner or design mode hands the click to the base class without raising
			// the event or opening a link.
			var isOwnerDisabled = Owner != null && !Owner.IsEnabled(OwnerContext);
			var isDesignMode = Owner != null && Owner.DesignMode;

			if (isOwnerDisabled || isDesignMode)
			{
				return base.OnMouseDown(e, adjustableArea, ref captureMouseForElement);
			}

			RaiseMouseDownEvent(eventArgs);

			// This flag from the raised event is the result for right clicks, for a missing row
			// and for a task without a Reference.
			var eatMessage = eventArgs.EatMessage;

			if(e.Button != MouseButtons.Left)
			{
				return eatMessage;
			}

			var gridRow = this.GetContext(typeof(UltraGridRow), true) as UltraGridRow;
			if(gridRow == null) return eatMessage;
			var taskItem = UltraGridUtility.GetSourceItem<TaskItem, TaskPlannerDisplayItem>(gridRow);
			if(taskItem == null || taskItem.Reference == null) return eatMessage;
			var ultraGrid = (ZenlaNia.Controls.UltraGrid) Control;
			// The selection is reduced to this single row, which is also made active, before the
			// link is opened.
			ultraGrid.Selected.Rows.Clear();
			gridRow.Selected = true;
			ultraGrid.ActiveRow = gridRow;

			var mainForm = (MainForm) Control.TopLevelControl;
			// The link is opened without awaiting the call, and true is returned regardless of
			// EatMessage.
			mainForm.CreateOrShowPdfLinkAsync(taskItem, "PdfTaskItem", true);

			return true;
		}
	}
}
