/*
 * Supplies the grid editor for boolean task cells. It has no focus, input or text of its own.
 * GetEmbeddableElement gives the grid a HasPdfTaskItemLinkUIElement, reusing the previous one when
 * it can, and that element paints and handles clicks. Size is fixed, and Clone rebinds a copy to
 * another owner.
 */
using System;
using System.Diagnostics.CodeAnalysis;
using System.Drawing;
using System.Windows.Forms;
using ZenlaNia.Controls;
using Infragistics.Win;
using Infragistics.Win.UltraWinGrid;

namespace ZenlaNia.Citavi.Shell
{
	internal class HasPdfTaskItemLinkEmbeddableEditor : EmbeddableEditorBase
	{
		/// <summary>
		/// The scaled 20 by 20 size is built once per type, so columns using this editor size
		/// themselves from display scaling.
		/// </summary>
		private static readonly Size IDEAL_SIZE = new Size(Control2.ScaleX(20), Control2.ScaleY(20));

		public HasPdfTaskItemLinkEmbeddableEditor()
		{
		}

		public HasPdfTaskItemLinkEmbeddableEditor(EmbeddableEditorOwnerBase defaultOwner) : base(defaultOwner)
		{
		}

		/// <summary>
		/// Every focus-related member and IsInputKey report false, so the editor never takes focus
		/// or keystrokes.
		/// </summary>
		public override bool CanFocus => false;
		public override bool Focused => false;

		[SuppressMessage("Style", "IDE0060:Nicht verwendete Parameter entfernen", Justification = "<Ausstehend>")]
		public override bool Focus()
		{
			return false;
		}

		[SuppressMessage("Design", "CA1062:Validate arguments of public methods", Justification = "<Ausstehend>")]
		public override bool CanEditType(Type type)
		{
			// The type must be exactly bool; a nullable bool or a string gives false.
			return type == typeof(bool);
		}

		[SuppressMessage("Design", "CA1062:Validate arguments of public methods", Justification = "<Ausstehend>")]
		public override bool CanRenderType(Type type)
		{
			return type == typeof(bool);
		}

		/// <summary>
		/// An element still being edited is reinitialized and kept whatever its type. An element of
		/// exactly HasPdfTaskItemLinkUIElement with the same parent is reinitialized and kept too.
		/// Otherwise a new element is created.
		/// </summary>
		public override EmbeddableUIElementBase GetEmbeddableElement(UIElement parentElement, EmbeddableEditorOwnerBase owner, object ownerContext, bool includeEditElements, bool reserveSpaceForEditElements, bool drawOuterBorders, bool isToolTip, EmbeddableUIElementBase previousElement)
		{
			HasPdfTaskItemLinkUIElement previousAsElement = null;

			// GetType equality rejects subclasses, which then fall through to a new element unless
			// they are the edited element.
			if (previousElement != null && previousElement.GetType() == typeof(HasPdfTaskItemLinkUIElement))
			{
				previousAsElement = previousElement as HasPdfTaskItemLinkUIElement;
			}

			if (previousElement != null && ElementBeingEdited == previousElement)
			{
				previousElement.Initialize(owner, this, ownerContext, includeEditElements, reserveSpaceForEditElements, drawOuterBorders, isToolTip);

				return previousElement;
			}
			else if (previousAsElement != null && previousAsElement.Parent == parentElement && previousElement is HasPdfTaskItemLinkUIElement)
			{
				previousElement.Initialize(owner, this, ownerContext, includeEditElements, reserveSpaceForEditElements, drawOuterBorders, isToolTip);

				return previousElement;
			}
			else
			{
				return new HasPdfTaskItemLinkUIElement(parentElement, owner, this, ownerContext, includeEditElements, reserveSpaceForEditElements, drawOuterBorders, isToolTip);
			}
		}		

		public override Type GetEmbeddableElementType()
		{
			return typeof(HasPdfTaskItemLinkUIElement);
		}

		/// <summary>
		/// sizeInfo plays no part; every request gets IDEAL_SIZE.
		/// </summary>
		protected override Size GetSize(ref EditorSizeInfo sizeInfo)
		{
			return IDEAL_SIZE;
		}

		public override EmbeddableEditorBase Clone(EmbeddableEditorOwnerBase defaultOwner)
		{
			var clone = new HasPdfTaskItemLinkEmbeddableEditor(defaultOwner);
			// The new instance is bound to defaultOwner and set up from this editor before it is
			// returned.
			clone.InitializeFrom(this);

			return clone;
		}		

		public override string CurrentEditText => string.Empty;

		/// <summary>
		/// The getter is a constant false and the setter ignores its value; the element reads the
		/// real flag through its owner.
		/// </summary>
		public override object Value
		{
			get => false;
			set { }
		}

		public override bool IsValid => true;

		public override bool IsInputKey(Keys keyData)
		{
			return false;
		}
	}
}
