/*
 * Draws the open-in-window icon centered in a grid cell whose bool value is true, and opens the
 * knowledge item's form on a left click. The bitmap and its scaled size are loaded once in the
 * static constructor and shared by all elements. Both the cursor and the click resolve the cell's
 * UltraGridRow and its source item. The click then selects and activates that row before asking
 * the main form's project shell to open the item.
 */
using Infragistics.Win;
using Infragistics.Win.UltraWinGrid;
using ZenlaNia.Controls;
using ZenlaNia.Drawing;
using System.Drawing;
using System.Windows.Forms;


namespace ZenlaNia.Citavi.Shell
{
	internal class HasOpenInWindowIconUIElement : EmbeddableUIElementBase
	{
		#region Variables

		private static Bitmap _openInWindow;
		private static int    _imageWidth;
		private static int    _imageHeight;
		#endregion

		/// <summary>
		/// Runs once per type, so every element shares one bitmap and one pair of scaled
		/// dimensions.
		/// </summary>
		static HasOpenInWindowIconUIElement()
		{
			_openInWindow = Properties.Resources.OpenInWindow;
			_imageWidth = Control2.ScaleProportional(_openInWindow.Width);
			_imageHeight = Control2.ScaleProportional(_openInWindow.Height);

		}

		public HasOpenInWindowIconUIElement(UIElement parentElement, EmbeddableEditorOwnerBase owner, EmbeddableEditorBase editor, object ownerContext, bool includeEditElements, bool reserveSpaceForEditElements, bool drawOuterBorders, bool isToolTip) : base(parentElement, owner, editor, ownerContext, includeEditElements, reserveSpaceForEditElements, drawOuterBorders, isToolTip)
		{
		}
		/// <summary>
		/// Shows the hand cursor only over rows whose display item reports HasOpenInWindowIcon, and
		/// the default cursor otherwise.
		/// </summary>
		public override Cursor Cursor
		{
			get
			{
				var row = GetContext(typeof(UltraGridRow), true) as UltraGridRow;
				if (row == null)
					return Cursors.Default;

				var item = row.GetSourceItem<KnowledgeOrganizerDisplayItem>();
				if (item == null)
					return Cursors.Default;

				return item.HasOpenInWindowIcon ? KnownCursors.Hand : Cursors.Default;
			}
		}

		protected override void DrawForeground(ref UIElementDrawParams drawParams)
		{
			var r = RectInsideBorders;
			var ownerValue = Owner.GetValue(OwnerContext);
			// A null or DBNull value counts as false. Any other value is cast directly to bool.
			var openInWindow = ownerValue != null && ownerValue != System.DBNull.Value && (bool)ownerValue;
			// Centers the image within the cell; for example, a cell at Left 0 and 40 wide with a
			// 16-wide image draws at x = (40 - 16) / 2 = 12.
			var destRect = new Rectangle(r.Left + (r.Width - _imageWidth) / 2, r.Top + (r.Height - _imageHeight) / 2, _imageWidth, _imageHeight);

			if (openInWindow)
				drawParams.Graphics.DrawImage(_openInWindow, destRect);
		}

		/// <summary>
		/// Disabled or design-time owners get the base behavior. Otherwise the mouse-down event is
		/// raised and its EatMessage result is returned, unless a left click lands on a row with a
		/// knowledge item, which opens that item and returns true.
		/// </summary>
		protected override bool OnMouseDown(MouseEventArgs e, bool adjustableArea, ref UIElement captureMouseForElement)
		{
			var mouseDownEventArgs = new EmbeddableMouseDownEventArgs(this, false, e, false, false);

			bool enabled = Owner != null && Owner.IsEnabled(OwnerContext);
			bool designTime = Owner != null && Owner.DesignMode;
			if (!enabled || designTime)
				return base.OnMouseDown(e, adjustableArea, ref captureMouseForElement);

			base.RaiseMouseDownEvent(mouseDownEventArgs);
			
			var retValue = mouseDownEventArgs.EatMessage;

			if (e.Button != MouseButtons.Left)
				return retValue;

			var row = GetContext(typeof(UltraGridRow), true) as UltraGridRow;
			if (row == null)
				return retValue;

			var knowledgeItem = row.GetSourceItem<KnowledgeItem, KnowledgeOrganizerDisplayItem>();

			if (knowledgeItem == null)
				return retValue;

			var grid = (ZenlaNia.Controls.UltraGrid)Control;
			// Clearing the selection first leaves the clicked row as the only selected and active
			// row when the form opens.
			grid.Selected.Rows.Clear();
			row.Selected = true;
			grid.ActiveRow = row;
			// The casts expect the grid to be this project's UltraGrid and the top-level control
			// to be MainForm.
			var form = (MainForm)Control.TopLevelControl;
			form.ProjectShell.ShowKnowledgeItemFormForExistingItem(form, knowledgeItem);

			return true;
		}
	}
}
