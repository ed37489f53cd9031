/*
 * Grid cell editor that shows a bool column as one of two label images and toggles the row
 * reference's HasLabel2 flag on a left click. Label2EmbeddableEditor takes no focus, text or keys.
 * It supplies a fixed scaled 20x20 size and hands out Label2UIElement instances, reusing a
 * previous one where it can. Label2UIElement reads the cell value through its owner to choose the
 * image. It checks the row's project permission both for the hand cursor and before toggling.
 */
using System;
using System.Drawing;
using Infragistics.Win;
using Infragistics.Win.UltraWinGrid;
using ZenlaNia.Controls;
using ZenlaNia.Drawing;
using ZenlaNia.Citavi.Shell.Properties;
using System.Windows.Forms;

namespace ZenlaNia.Citavi.Shell.AddOns.ExportToZip
{
	internal class Label2EmbeddableEditor : EmbeddableEditorBase
	{
		/// <summary>
		/// Computed once when the type initializes, so this size does not follow later scaling
		/// changes.
		/// </summary>
		private static readonly Size IDEAL_SIZE = new Size(Control2.ScaleX(20), Control2.ScaleY(20));

		public Label2EmbeddableEditor()
		{
		}

		public Label2EmbeddableEditor(EmbeddableEditorOwnerBase defaultOwner)
			: base(defaultOwner)
		{
		}

		public override bool CanFocus => false;

		public override bool Focused => false;

		/// <summary>
		/// Reports failure, in line with CanFocus and Focused, so this editor never holds keyboard
		/// focus.
		/// </summary>
		public override bool Focus()
		{
			return false;
		}

		/// <summary>
		/// Only bool columns qualify for both editing and rendering.
		/// </summary>
		public override bool CanEditType(Type type)
		{
			return type == typeof(bool);
		}

		public override bool CanRenderType(Type type)
		{
			return type == typeof(bool);
		}

		/// <summary>
		/// Reuse order: first, the element currently being edited is reinitialized and returned
		/// whatever its parent. Next, a Label2UIElement under the same parent is reinitialized and
		/// returned. Anything else gets a new element.
		/// </summary>
		public override EmbeddableUIElementBase GetEmbeddableElement(UIElement parentElement, EmbeddableEditorOwnerBase owner, object ownerContext, bool includeEditElements, bool reserveSpaceForEditElements, bool drawOuterBorders, bool isToolTip, EmbeddableUIElementBase previousElement)
		{
			Label2UIElement label2UiElement = null;
			if (previousElement is not null && previousElement.GetType() == typeof(Label2UIElement))
				label2UiElement = previousElement as Label2UIElement;
			if (previousElement is not null && ElementBeingEdited == previousElement)
			{
				previousElement.Initialize(owner, this, ownerContext, includeEditElements, reserveSpaceForEditElements, drawOuterBorders, isToolTip);
				return previousElement;
			}
			if (label2UiElement is not null && label2UiElement.Parent == parentElement && previousElement is Label2UIElement)
			{
				previousElement.Initialize(owner, this, ownerContext, includeEditElements, reserveSpaceForEditElements, drawOuterBorders, isToolTip);
				return previousElement;
			}
			return new Label2UIElement(parentElement, owner, this, ownerContext, includeEditElements, reserveSpaceForEditElements, drawOuterBorders, isToolTip);
		}

		public override Type GetEmbeddableElementType()
		{
			return typeof(Label2UIElement);
		}

		protected override Size GetSize(ref EditorSizeInfo sizeInfo)
		{
			return IDEAL_SIZE;
		}

		public override EmbeddableEditorBase Clone(EmbeddableEditorOwnerBase defaultOwner)
		{
			var label2EmbeddableEditor = new Label2EmbeddableEditor(defaultOwner);
			label2EmbeddableEditor.InitializeFrom(this);
			return label2EmbeddableEditor;
		}

		public override string CurrentEditText => string.Empty;

		/// <summary>
		/// Reads false and ignores writes. The displayed state comes from Owner.GetValue in
		/// Label2UIElement, not from the editor.
		/// </summary>
		public override object Value
		{
			get => false;
			set => _ = value;
		}

		public override bool IsValid => true;

		public override bool IsInputKey(Keys keyData)
		{
			return false;
		}
	}

	internal class Label2UIElement : EmbeddableUIElementBase
	{
		/// <summary>
		/// The bitmaps and their scaled size are loaded once for all instances. Both images are
		/// drawn at the size of the filled label.
		/// </summary>
		static Label2UIElement()
		{
			_label = Shell.Properties.Resources.Label2;
			_labelWhite = Shell.Properties.Resources.Label2White;
			_imageWidth = Control2.ScaleProportional(_label.Width);
			_imageHeight = Control2.ScaleProportional(_label.Height);
		}

		public Label2UIElement(
			UIElement parentElement,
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
		}

		/// <summary>
		/// Shows the hand cursor only over rows whose reference's project resolves to ReadWrite,
		/// the same condition OnMouseDown needs before it toggles.
		/// </summary>
		public override Cursor Cursor
		{
			get
			{
				var ultraGridRow = GetContext(typeof(UltraGridRow), true) as UltraGridRow;
				if (ultraGridRow is null)
					return Cursors.Default;
				// Null means no Reference display item backs the row, and the default cursor is
				// used.
				var sourceItem = ultraGridRow.GetSourceItem<Reference, ReferenceTableDisplayItem>();

				if (sourceItem is null)
					return Cursors.Default;
				return sourceItem.Project.DesktopProjectConfiguration.Permissions.PermissionResolved == ProjectPermissionResolved.ReadWrite ? KnownCursors.Hand : Cursors.Default;
			}
		}

		protected override void DrawForeground(ref UIElementDrawParams drawParams)
		{
			var insideBorders = RectInsideBorders;

			var value = Owner.GetValue(OwnerContext);
			// A null, DBNull or false value shows the white image; only a boxed true shows the
			// filled label.
			var result = value is not null && value != DBNull.Value && (bool) value;

			// Centers the scaled image in the area inside the borders. A 30x24 area with a 16x16
			// image puts it at offset (7, 4).
			var imageRectangle = new Rectangle(insideBorders.Left + (insideBorders.Width - _imageWidth) / 2,
			                                          insideBorders.Top + (insideBorders.Height - _imageHeight) / 2,
			                                          _imageWidth, _imageHeight);
			if (result)
				drawParams.Graphics.DrawImage(_label, imageRectangle);
			else
				drawParams.Graphics.DrawImage(_labelWhite, imageRectangle);
		}

		protected override bool OnMouseDown(MouseEventArgs e, bool adjustableArea, ref UIElement captureMouseForElement)
		{
			var embeddableMouseDownEventArgs = new EmbeddableMouseDownEventArgs(this, false, e, false, false);

			// If the editor is not enabled, just return.
			var isEnabled = Owner is not null && Owner.IsEnabled(OwnerContext);
			var isDesignMode = Owner is not null && Owner.DesignMode; 
			// Disabled or design-mode cells fall back to base handling without raising the event
			// or toggling.
			if (!isEnabled || isDesignMode)
				return base.OnMouseDown(e, adjustableArea, ref captureMouseForElement);
			// Listeners see the mouse-down first and may set EatMessage. That value is returned on
			// every path that does not toggle.
			RaiseMouseDownEvent(embeddableMouseDownEventArgs);
			var eatMessage = embeddableMouseDownEventArgs.EatMessage;
			if (e.Button != MouseButtons.Left)
				return eatMessage;
			// Context is really an UltraGridRow...
			if (GetContext(typeof(UltraGridRow), true) is not UltraGridRow ultraGridRow)
				return eatMessage;
			var sourceItem = ultraGridRow.GetSourceItem<Reference, ReferenceTableDisplayItem>();
			if (sourceItem is null)
				return eatMessage;
			if (sourceItem.Project.DesktopProjectConfiguration.Permissions.PermissionResolved != ProjectPermissionResolved.ReadWrite)
				return eatMessage;
			// Flips the flag on the row's source item and returns true, consuming the click
			// whatever EatMessage was.
			sourceItem.HasLabel2 = !sourceItem.HasLabel2;
			return true;
		}

		private static Bitmap _label;
		private static Bitmap _labelWhite;
		private static int _imageWidth;
		private static int _imageHeight;
	}
}
