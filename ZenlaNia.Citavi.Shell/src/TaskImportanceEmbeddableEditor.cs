/*
 * An Infragistics embeddable editor that only renders TaskImportance values and never enters real
 * edit mode. It reports no focus, no input keys, empty edit text and always-valid state, and its
 * Value is a fixed placeholder. The displayed importance comes from TaskImportanceUIElement, which
 * reads the owner's value in DrawForeground and changes the TaskItem directly on a left click.
 * GetEmbeddableElement reuses an existing element where possible instead of allocating one per
 * paint.
 */
using Infragistics.Win;
using ZenlaNia.Controls;
using ZenlaNia.Drawing;
using System;
using System.Drawing;
using System.Windows.Forms;

namespace ZenlaNia.Citavi.Shell
{
	internal class TaskImportanceEmbeddableEditor : EmbeddableEditorBase
	{
		#region Private Fields

		/// <summary>
		/// Computed once at type load as 20x20 scaled by Control2; GetSize returns it regardless of
		/// the sizeInfo passed in.
		/// </summary>
		private static readonly Size IDEAL_SIZE = new Size(Control2.ScaleX(20), Control2.ScaleY(20));

		#endregion // Private Const Fields

		#region Constructors
		public TaskImportanceEmbeddableEditor()
		{
		}
		public TaskImportanceEmbeddableEditor(EmbeddableEditorOwnerBase defaultOwner)
			: base(defaultOwner)
		{
		}
		#endregion // Constructors

		#region Public Properties

		/// <summary>
		/// CanFocus, Focused and Focus all report false. Changes are made through mouse clicks
		/// handled by the element, not through a focused editor.
		/// </summary>
		public override bool CanFocus
		{
			get { return false; }
		}

		public override bool Focused
		{
			get { return false; }
		}

		#endregion // Public Properties

		#region Public Methods

		#region Focus

		public override bool Focus()
		{
			return false;
		}

		#endregion // Focus

		#region CanEditType

		/// <summary>
		/// The exact type must match: TaskImportance? or any other type is rejected.
		/// </summary>
		public override bool CanEditType(Type type)
		{
			return type == typeof(TaskImportance);
		}
		#endregion // CanEditType
		#region CanRenderType

		public override bool CanRenderType(Type type)
		{
			return type == typeof(TaskImportance);
		}
		#endregion // CanRenderType

		#region GetEmbeddableElement

		public override EmbeddableUIElementBase GetEmbeddableElement(UIElement parentElement, EmbeddableEditorOwnerBase owner, object ownerContext, bool includeEditElements, bool reserveSpaceForEditElements, bool drawOuterBorders, bool isToolTip, EmbeddableUIElementBase previousElement)
		{
			// If we're being passed back our own element and it has
			// the same parent, then we can return it. Also, if the editor is
			// already in edit mode then just return the element being edited.
			//
			TaskImportanceUIElement checkboxElem = null;

			// A previous element of exactly TaskImportanceUIElement is reinitialized for the new
			// owner and context, and reused only while it still has the same parent.
			if(previousElement != null && previousElement.GetType() == typeof(TaskImportanceUIElement))
			{
				checkboxElem = previousElement as TaskImportanceUIElement;

				if(null != checkboxElem &&
					checkboxElem.Parent == parentElement &&
					previousElement is TaskImportanceUIElement)
				{
					previousElement.Initialize(owner, this, ownerContext, includeEditElements, reserveSpaceForEditElements, drawOuterBorders, isToolTip);
					return previousElement;
				}
			}

			// The element currently being edited is reused even under a different parent, so it is
			// not replaced mid-edit.
			if(null != previousElement && this.ElementBeingEdited == previousElement)
			{
				previousElement.Initialize(owner, this, ownerContext, includeEditElements, reserveSpaceForEditElements, drawOuterBorders, isToolTip);
				return previousElement;
			}

			// Otherwise a new element is created under parentElement.
			return new TaskImportanceUIElement(parentElement, owner, this, ownerContext, includeEditElements, reserveSpaceForEditElements, drawOuterBorders, isToolTip);
		}
		#endregion // GetEmbeddableElement

		#region GetEmbeddableElementType

		public override Type GetEmbeddableElementType()
		{
			return typeof(TaskImportanceUIElement);
		}

		#endregion // GetEmbeddableElementType

		#region GetSize

		protected override Size GetSize(ref EditorSizeInfo sizeInfo)
		{
			return IDEAL_SIZE;
		}

		#endregion // GetSize

		#region Clone

		/// <summary>
		/// The clone is built with the new default owner, and then this editor's settings are
		/// copied into it through InitializeFrom.
		/// </summary>
		public override EmbeddableEditorBase Clone(EmbeddableEditorOwnerBase defaultOwner)
		{
			TaskImportanceEmbeddableEditor clone = new TaskImportanceEmbeddableEditor(defaultOwner);
			clone.InitializeFrom(this);
			return clone;
		}
		#endregion // Clone
		#endregion // Public Methods

		#region Public Overrides

		public override string CurrentEditText
		{
			get { return string.Empty; }
		}

		/// <summary>
		/// The getter always returns Middle and the setter discards its value; the real importance
		/// is read through Owner.GetValue in the UI element, not from here.
		/// </summary>
		public override object Value
		{
			get
			{
				return TaskImportance.Middle;
			}
			set
			{
			}
		}

		/// <summary>
		/// Nothing is ever typed, so there is no text to validate; CurrentEditText is always empty.
		/// </summary>
		public override bool IsValid
		{
			get { return true; }
		}
		#endregion // Public Overrides

		#region IsInputKey

		/// <summary>
		/// No key counts as input, so all keys are passed on to the owner.
		/// </summary>
		public override bool IsInputKey(Keys keyData)
		{
			return false;
		}

		#endregion // IsInputKey
	}
}
