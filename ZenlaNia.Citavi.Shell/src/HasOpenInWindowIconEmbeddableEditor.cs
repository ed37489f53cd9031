/*
 * Displays an icon in bool grid cells without ever editing them, built on Infragistics' embeddable
 * editor. It reports that it cannot take focus, claims no input keys, always returns false as its
 * value and ignores writes to it. Drawing and clicks are handled by HasOpenInWindowIconUIElement,
 * which reads the cell value from the owner itself. This editor only supplies that element,
 * reusing or creating it, and fixes its size.
 */
using Infragistics.Win;
using Infragistics.Win.UltraWinGrid;
using ZenlaNia.Controls;
using System;
using System.ComponentModel;
using System.Drawing;
using System.Windows.Forms;


namespace ZenlaNia.Citavi.Shell
{
	internal class HasOpenInWindowIconEmbeddableEditor : EmbeddableEditorBase
	{
		/// <summary>
		/// DPI-scaled once at type load from 20 by 20, and returned by GetSize whatever the size
		/// info asks for.
		/// </summary>
		private static readonly Size IDEAL_SIZE = new Size(Control2.ScaleX(20), Control2.ScaleY(20));

		public HasOpenInWindowIconEmbeddableEditor() : base()
		{
		}

		public HasOpenInWindowIconEmbeddableEditor(EmbeddableEditorOwnerBase defaultOwner) : base(defaultOwner)
		{
		}

		public override bool CanFocus => false;

		public override bool Focused => false;

		public override bool Focus() => false;

		/// <summary>
		/// Only bool columns are accepted, since the element casts the owner value to bool.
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
		/// Reuses previousElement, re-initialized with the new owner context, when it is the
		/// element being edited or when it is a HasOpenInWindowIconUIElement with the same parent.
		/// Otherwise it builds a new element.
		/// </summary>
		public override EmbeddableUIElementBase GetEmbeddableElement(UIElement parentElement, EmbeddableEditorOwnerBase owner, object ownerContext, bool includeEditElements, bool reserveSpaceForEditElements, bool drawOuterBorders, bool isToolTip, EmbeddableUIElementBase previousElement)
		{
			HasOpenInWindowIconUIElement cachedElement = null;

			if (previousElement != null && previousElement.GetType() == typeof(HasOpenInWindowIconUIElement))
				cachedElement = previousElement as HasOpenInWindowIconUIElement;

			if (previousElement != null && ElementBeingEdited == previousElement)
			{
				previousElement.Initialize(owner, this, ownerContext, includeEditElements, reserveSpaceForEditElements, drawOuterBorders, isToolTip);
				return previousElement;
			}
			if (cachedElement != null && cachedElement.Parent == parentElement && previousElement is HasOpenInWindowIconUIElement)
			{
				previousElement.Initialize(owner, this, ownerContext, includeEditElements, reserveSpaceForEditElements, drawOuterBorders, isToolTip);
				return previousElement;
			}
			else
				return new HasOpenInWindowIconUIElement(parentElement, owner, this, ownerContext, includeEditElements, reserveSpaceForEditElements, drawOuterBorders, isToolTip);
		}

		public override Type GetEmbeddableElementType()
		{
			return typeof(HasOpenInWindowIconUIElement);
		}

		protected override Size GetSize(ref EditorSizeInfo sizeInfo)
		{
			return IDEAL_SIZE;
		}

		/// <summary>
		/// Clones this instance.
		/// </summary>
		/// <param name="defaultOwner">The default owner.</param>
		public override EmbeddableEditorBase Clone(EmbeddableEditorOwnerBase defaultOwner)
		{
			// InitializeFrom copies this editor's settings onto the clone created for the new
			// owner.
			HasOpenInWindowIconEmbeddableEditor clone = new HasOpenInWindowIconEmbeddableEditor(defaultOwner);

			clone.InitializeFrom(this);

			return clone;
		}

		public override string CurrentEditText
		{
			get { return string.Empty; }
		}

		/// <summary>
		/// Always false, because the element takes the displayed value from Owner.GetValue and not
		/// from this property.
		/// </summary>
		[Browsable(false)]
		public override object Value
		{
			get
			{
				return false;
			}
			set
			{

			}
		}

		[Browsable(false)]
		public override bool IsValid { get { return true; } }

		/// <summary>
		/// No key is treated as input for this editor, so keystrokes stay with the grid.
		/// </summary>
		public override bool IsInputKey(Keys keyData)
		{
			return false;
		}
	}
}
