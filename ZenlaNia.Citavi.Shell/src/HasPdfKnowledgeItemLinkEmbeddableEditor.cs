/*
 * Supplies a grid editor for boolean cells that only renders and never takes focus, keys or text.
 * For each cell, GetEmbeddableElement hands the grid a HasPdfKnowledgeItemLinkUIElement, reusing
 * the previous element where it can, and that element does the drawing and click handling. The
 * editor's size is fixed by IDEAL_SIZE, and Clone builds a copy bound to another owner.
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
	internal class HasPdfKnowledgeItemLinkEmbeddableEditor : EmbeddableEditorBase
	{
		/// <summary>
		/// Scaled through Control2.ScaleX and ScaleY so the 20 by 20 box follows display scaling;
		/// it is computed once, when the type is first used.
		/// </summary>
		private static readonly Size IDEAL_SIZE = new Size(Control2.ScaleX(20), Control2.ScaleY(20));

		public HasPdfKnowledgeItemLinkEmbeddableEditor()
		{
		}

		public HasPdfKnowledgeItemLinkEmbeddableEditor(EmbeddableEditorOwnerBase defaultOwner) : base(defaultOwner)
		{
		}

		/// <summary>
		/// CanFocus, Focused, Focus and IsInputKey all report false, so the editor claims neither
		/// focus nor keystrokes.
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
			// Only an exact bool is accepted, so a nullable bool or any other type gives false.
			return type == typeof(bool);
		}

		[SuppressMessage("Design", "CA1062:Validate arguments of public methods", Justification = "<Ausstehend>")]
		public override bool CanRenderType(Type type)
		{
			return type == typeof(bool);
		}

		/// <summary>
		/// There are three outcomes. An element that is currently being edited is reinitialized and
		/// returned whatever its type. An element of exactly this element type under the same
		/// parent is also reinitialized and returned. Anything else is replaced by a new element.
		/// </summary>
		public override EmbeddableUIElementBase GetEmbeddableElement(UIElement parentElement, EmbeddableEditorOwnerBase owner, object ownerContext, bool includeEditElements, bool reserveSpaceForEditElements, bool drawOuterBorders, bool isToolTip, EmbeddableUIElementBase previousElement)
		{
			HasPdfKnowledgeItemLinkUIElement previousAsElement = null;

			// The exact type comparison excludes subclasses, so for them previousAsElement stays
			// null and they get a new element unless they are being edited.
			if (previousElement != null && previousElement.GetType() == typeof(HasPdfKnowledgeItemLinkUIElement))
			{
				previousAsElement = previousElement as HasPdfKnowledgeItemLinkUIElement;
			}

			if (previousElement != null && ElementBeingEdited == previousElement)
			{
				previousElement.Initialize(owner, this, ownerContext, includeEditElements, reserveSpaceForEditElements, drawOuterBorders, isToolTip);

				return previousElement;
			}
			else if (previousAsElement != null && previousAsElement.Parent == parentElement && previousElement is HasPdfKnowledgeItemLinkUIElement)
			{
				previousElement.Initialize(owner, this, ownerContext, includeEditElements, reserveSpaceForEditElements, drawOuterBorders, isToolTip);

				return previousElement;
			}
			else
			{
				return new HasPdfKnowledgeItemLinkUIElement(parentElement, owner, this, ownerContext, includeEditElements, reserveSpaceForEditElements, drawOuterBorders, isToolTip);
			}
		}		

		public override Type GetEmbeddableElementType()
		{
			return typeof(HasPdfKnowledgeItemLinkUIElement);
		}

		/// <summary>
		/// sizeInfo is ignored, so the requested size is always IDEAL_SIZE.
		/// </summary>
		protected override Size GetSize(ref EditorSizeInfo sizeInfo)
		{
			return IDEAL_SIZE;
		}

		public override EmbeddableEditorBase Clone(EmbeddableEditorOwnerBase defaultOwner)
		{
			var clone = new HasPdfKnowledgeItemLinkEmbeddableEditor(defaultOwner);
			// The clone is tied to defaultOwner and then initialized from this editor before it is
			// returned.
			clone.InitializeFrom(this);

			return clone;
		}		

		/// <summary>
		/// CurrentEditText, Value and IsValid are constants, and the Value setter discards what it
		/// is given; the cell's real flag is read from the owner inside the UI element.
		/// </summary>
		public override string CurrentEditText => string.Empty;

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
