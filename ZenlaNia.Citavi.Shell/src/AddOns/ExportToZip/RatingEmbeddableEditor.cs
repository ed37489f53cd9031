/*
 * Grid cell editor for short rating columns that holds no value of its own and leaves display and
 * clicks to RatingUIElement. It takes no focus, text or keys and reports a fixed scaled 80x16
 * size. It reuses the previous element when that element is being edited or is a RatingUIElement
 * under the same parent. Otherwise it creates a new one.
 */
using Infragistics.Win;
using Infragistics.Win.UltraWinGrid;
using ZenlaNia.Controls;
using System;
using System.Drawing;
using System.Windows.Forms;

namespace ZenlaNia.Citavi.Shell.AddOns.ExportToZip
{
	internal class RatingEmbeddableEditor : EmbeddableEditorBase
	{
		private static readonly Size IDEAL_SIZE = new Size(Control2.ScaleX(80), Control2.ScaleY(16));

		public RatingEmbeddableEditor()
		{
		}

		public RatingEmbeddableEditor(EmbeddableEditorOwnerBase defaultOwner)
			: base(defaultOwner)
		{
		}

		public override bool CanFocus => false;

		public override bool Focused => false;

		public override bool Focus()
		{
			return false;
		}

		/// <summary>
		/// Only short qualifies, matching the (short) cast in RatingUIElement.DrawForeground.
		/// </summary>
		public override bool CanEditType(Type type)
		{
			return type == typeof(short);
		}

		public override bool CanRenderType(Type type)
		{
			return type == typeof(short);
		}

		public override EmbeddableUIElementBase GetEmbeddableElement(UIElement parentElement,
			EmbeddableEditorOwnerBase owner, object ownerContext,
			bool includeEditElements, bool reserveSpaceForEditElements,
			bool drawOuterBorders, bool isToolTip, EmbeddableUIElementBase previousElement)
		{
			RatingUIElement ratingUiElement = null;
			if (previousElement is not null && previousElement.GetType() == typeof(RatingUIElement))
				ratingUiElement = previousElement as RatingUIElement;
			if (previousElement is not null && ElementBeingEdited == previousElement)
			{
				previousElement.Initialize(owner, this, ownerContext, includeEditElements, reserveSpaceForEditElements, drawOuterBorders, isToolTip);
				return previousElement;
			}
			if (ratingUiElement is not null && ratingUiElement.Parent == parentElement && previousElement is RatingUIElement)
			{
				previousElement.Initialize(owner, this, ownerContext, includeEditElements, reserveSpaceForEditElements, drawOuterBorders, isToolTip);
				return previousElement;
			}
			return new RatingUIElement(parentElement, owner, this, ownerContext, includeEditElements, reserveSpaceForEditElements, drawOuterBorders, isToolTip);
		}

		public override Type GetEmbeddableElementType()
		{
			return typeof(RatingUIElement);
		}

		protected override Size GetSize(ref EditorSizeInfo sizeInfo)
		{
			return IDEAL_SIZE;
		}

		/// <summary>
		/// The new instance is bound to the given owner and copies this editor's settings through
		/// InitializeFrom.
		/// </summary>
		public override EmbeddableEditorBase Clone(EmbeddableEditorOwnerBase defaultOwner)
		{
			var embeddableEditorBase = new RatingEmbeddableEditor(defaultOwner);
			embeddableEditorBase.InitializeFrom(this);
			return embeddableEditorBase;
		}

		public override string CurrentEditText => string.Empty;

		/// <summary>
		/// Fixed at 0, and writes are dropped. The shown rating comes from Owner.GetValue in
		/// RatingUIElement.
		/// </summary>
		public override object Value
		{
			get => 0;
			set => _ = value;
		}

		public override bool IsValid => true;

		public override bool IsInputKey(Keys keyData)
		{
			return false;
		}
	}
}
