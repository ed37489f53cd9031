/*
 * Draws a centered chain image in a grid cell when the owner's value for that cell is true, and on
 * a left click opens the PDF link of the row's knowledge item. The bitmap and its scaled size are
 * loaded once in the static constructor and shared by every instance. Cursor and OnMouseDown both
 * look up the UltraGridRow that contains the element and then that row's source item. Cursor
 * decides by the display item's HasPdfKnowledgeItemLink, while DrawForeground decides by the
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
	internal class HasPdfKnowledgeItemLinkUIElement : EmbeddableUIElementBase
	{
		/// <summary>
		/// These are static, so they are shared by all instances and set only in the static
		/// constructor.
		/// </summary>
		private static Bitmap _chain;
		private static int _imageWidth;
		private static int _imageHeight;

		static HasPdfKnowledgeItemLinkUIElement()
		{
			_chain = Properties.Resources.Chain;
			// Drawn width and height come from Control2.ScaleProportional, not from the raw bitmap
			// pixels, so the icon follows display scaling.
			_imageWidth = Control2.ScaleProportional(_chain.Width);
			_imageHeight = Control2.ScaleProportional(_chain.Height);
		}

		public HasPdfKnowledgeItemLinkUIElement(UIElement parentElement, EmbeddableEditorOwnerBase owner, EmbeddableEditorBase editor, object ownerContext, bool includeEditElements, bool reserveSpaceForEditElements, bool drawOuterBorders, bool isToolTip) : base(parentElement, owner, editor, ownerContext, includeEditElements, reserveSpaceForEditElements, drawOuterBorders, isToolTip)
		{
		}

		public override Cursor Cursor
		{
			get
			{
				// The hand cursor appears only when a row and its display item are both found and
				// the flag is true; in every other case the cursor is the default.
				var gridRow = this.GetContext(typeof(UltraGridRow), true) as UltraGridRow;
				if(gridRow == null) return Cursors.Default;
				var displayItem = UltraGridUtility.GetSourceItem<KnowledgeOrganizerDisplayItem>(gridRow);
				if(displayItem == null) return Cursors.Default;
				else return displayItem.HasPdfKnowledgeItemLink ? KnownCursors.Hand : Cursors.Default;
			}
		}

		protected override void DrawForeground(ref UIElementDrawParams drawParams)
		{	
			var r = RectInsideBorders;
			var itemHasPdfKnowledgeItemLink = Owner.GetValue(OwnerContext);
			// A null, DBNull or false value means no link and nothing is drawn. Any non-bool value
			// would make the cast throw InvalidCastException.
			var hasPdfKnowledgeItemLink = itemHasPdfKnowledgeItemLink != null && itemHasPdfKnowledgeItemLink != System.DBNull.Value && (bool) itemHasPdfKnowledgeItemLink;
			// Centering example: with r.Left 10, r.Width 40 and _imageWidth 16, the left edge is
			// 10 + (40 - 16) / 2 = 22. Integer division drops an odd leftover pixel, and an image
			// wider than the cell gets a negative offset.
			var rect = new Rectangle(r.Left + (r.Width - _imageWidth) / 2, r.Top + (r.Height - _imageHeight) / 2, _imageWidth, _imageHeight);
			if (hasPdfKnowledgeItemLink)
			{
				drawParams.Graphics.DrawImage(_chain, rect);
			}
		}

		protected override bool OnMouseDown(MouseEventArgs e, bool adjustableArea, ref UIElement captureMouseForElement)
		{
			var eventArgs = new EmbeddableMouseDownEventArgs(this, false, e, false, false);
			// When the owner is disabled or in design mode, handling goes to the base class; no
			// event is raised and nothing is opened.
			var isOwnerDisabled = Owner != null && !Owner.IsEnabled(OwnerContext);
			var isDesignMode = Owner != null && Owner.DesignMode;

			if (isOwnerDisabled || isDesignMode)
			{
				return base.OnMouseDown(e, adjustableArea, ref captureMouseForElement);
			}

			// The mouse-down event is raised for every button. Its EatMessage is returned on each
			// path that does not open a link.
			RaiseMouseDownEvent(eventArgs);

			var eatMessage = eventArgs.EatMessage;

			if(e.Button != MouseButtons.Left)
			{
				return eatMessage;
			}

			var gridRow = this.GetContext(typeof(UltraGridRow), true) as UltraGridRow;
			if(gridRow == null) return eatMessage;
			var knowledgeItem = UltraGridUtility.GetSourceItem<KnowledgeItem, KnowledgeOrganizerDisplayItem>(gridRow);
			if(knowledgeItem == null || knowledgeItem.Reference == null) return eatMessage;
			var ultraGrid = (ZenlaNia.Controls.UltraGrid) Control;
			// Only this row is left selected and it is made active before opening, so the
			// selection matches the item being opened.
			ultraGrid.Selected.Rows.Clear();
			gridRow.Selected = true;
			ultraGrid.ActiveRow = gridRow;

			var mainForm = (MainForm) Control.TopLevelControl;
			// The call is not awaited, and true is returned right away whatever EatMessage said.
			mainForm.CreateOrShowPdfLinkAsync(knowledgeItem, true, MainFormReferencesTabPage.Quotations);

			return true;
		}
	}
}
