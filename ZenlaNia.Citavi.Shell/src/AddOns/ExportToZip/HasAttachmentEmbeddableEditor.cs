/*
 * Grid cell editor for bool columns that hands all drawing and mouse handling to
 * HasAttachmentUIElement. It cannot take focus, accepts no input keys, reports empty edit text,
 * returns a fixed Value of 0 and discards assigned values, so the element reads the real cell
 * value from its owner instead. GetEmbeddableElement reuses a previous element when it is the one
 * being edited or has the same parent, and creates a new one otherwise. Every cell is given the
 * same scaled 20 by 20 size.
 */
using Infragistics.Win;
using Infragistics.Win.UltraWinGrid;
using ZenlaNia.Controls;
using System;
using System.Drawing;
using System.Windows.Forms;

namespace ZenlaNia.Citavi.Shell.AddOns.ExportToZip
{
    class HasAttachmentEmbeddableEditor : EmbeddableEditorBase
    {
        #region Fields

        /// <summary>
        /// Scaled once when the type is initialized and returned by GetSize regardless of the size
        /// info passed in.
        /// </summary>
        private static readonly Size IDEAL_SIZE = new Size(Control2.ScaleX(20), Control2.ScaleY(20));

        #endregion Fields

        #region Constructors

        public HasAttachmentEmbeddableEditor()
        { }

        public HasAttachmentEmbeddableEditor(EmbeddableEditorOwnerBase defaultOwner) : base(defaultOwner)
        { }

        #endregion Constructors

        #region Properties

        public override bool CanFocus => false;
        public override bool Focused => false;
        public override string CurrentEditText => string.Empty;

        public override object Value
        {
            get
            {
                // A boxed int 0 is always returned. HasAttachmentUIElement gets the displayed
                // value through Owner.GetValue, not through this property.
                return 0;
            }
            // Assigned values are ignored, so the editor never holds cell state.
            set
            {

            }
        }

        public override bool IsValid => true;



        #endregion Properties

        #region Methods

        public override bool CanEditType(Type type)
        {
            return type == typeof(bool);
        }

        public override bool CanRenderType(Type type)
        {
            return type == typeof(bool);
        }

        public override bool Focus()
        {
            return false;
        }

        public override EmbeddableUIElementBase GetEmbeddableElement(UIElement parentElement, EmbeddableEditorOwnerBase owner, object ownerContext, bool includeEditElements, bool reserveSpaceForEditElements, bool drawOuterBorders, bool isToolTip, EmbeddableUIElementBase previousElement)
        {
            #region Check for valid previousElement

            HasAttachmentUIElement previousTypedElement = null;
            // The typed reference is set only on an exact type match; subclasses of
            // HasAttachmentUIElement are not reused here.
            if (previousElement != null && previousElement.GetType() == typeof(HasAttachmentUIElement))
                previousTypedElement = previousElement as HasAttachmentUIElement;

            // The element currently being edited is reinitialized with the new owner and context
            // and kept, so the edit is not lost by swapping elements.
            if (previousElement != null && this.ElementBeingEdited == previousElement)
            {
                previousElement.Initialize(owner, this, ownerContext, includeEditElements, reserveSpaceForEditElements, drawOuterBorders, isToolTip);
                return previousElement;
            }
            else if (previousTypedElement != null && previousTypedElement.Parent == parentElement && previousElement is HasAttachmentUIElement)
            {
                // An element of the right type under the same parent is also reused after
                // reinitialization, which avoids allocating a new element on every layout pass.
                previousElement.Initialize(owner, this, ownerContext, includeEditElements, reserveSpaceForEditElements, drawOuterBorders, isToolTip);
                return previousElement;
            }
            // In every other case, including a null previousElement, a fresh element is created.
            return new HasAttachmentUIElement(parentElement, owner, this, ownerContext, includeEditElements, reserveSpaceForEditElements, drawOuterBorders, isToolTip);
            #endregion Check for valid previousElement
        }

        public override Type GetEmbeddableElementType()
        {
            return typeof(HasAttachmentUIElement);
        }

        public override bool IsInputKey(Keys keyData)
        {
            return false;
        }

        protected override Size GetSize(ref EditorSizeInfo sizeInfo)
        {
            return IDEAL_SIZE;
        }

        public override EmbeddableEditorBase Clone(EmbeddableEditorOwnerBase defaultOwner)
        {
            var clone = new HasAttachmentEmbeddableEditor(defaultOwner);
            // The clone is bound to the given owner and then copies this editor's settings via
            // InitializeFrom.
            clone.InitializeFrom(this);
            return clone;
        }

        #endregion Methods
    }
}
